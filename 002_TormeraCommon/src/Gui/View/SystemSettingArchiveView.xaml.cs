/*
 * Code-behind that only calls InitializeComponent to build the markup-defined content.
 */
using System.Windows.Controls;

namespace Tormera.Common.Gui.View;

public partial class SystemSettingArchiveView : UserControl
{
  public SystemSettingArchiveView()
  {
    InitializeComponent();
  }
}
