/*
 * Code-behind whose only work is loading the markup-defined control content.
 */
using System.Windows.Controls;

namespace Tormera.Common.Gui.View;

public partial class SystemLogToolDetailView : UserControl
{
  public SystemLogToolDetailView()
  {
    InitializeComponent();
  }
}
