/*
 * Code-behind limited to loading the control's markup when it is constructed.
 */
using System.Windows.Controls;

namespace Tormera.Common.Gui.View;

public partial class SystemLogView : UserControl
{
  public SystemLogView()
  {
    InitializeComponent();
  }
}
