/*
 * Code-behind whose constructor only loads the control's markup-defined content.
 */
using System.Windows.Controls;

namespace Tormera.Common.Gui.View;

public partial class AboutPanelView : UserControl
{
  public AboutPanelView()
  {
    InitializeComponent();
  }
}
