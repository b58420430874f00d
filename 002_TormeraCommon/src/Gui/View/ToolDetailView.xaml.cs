/*
 * Code-behind whose constructor just loads the control's markup-defined content.
 */
using System.Windows.Controls;

namespace Tormera.Common.Gui.View;

public partial class ToolDetailView : UserControl
{
  public ToolDetailView()
  {
    InitializeComponent();
  }
}
