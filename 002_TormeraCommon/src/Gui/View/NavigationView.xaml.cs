/*
 * Code-behind for a user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Tormera.Common.Gui.View;

public partial class NavigationView : UserControl
{
  public NavigationView()
  {
    InitializeComponent();
  }
}
