/*
 * Code-behind that does nothing beyond loading its markup in the constructor.
 */
using System.Windows.Controls;

namespace Tormera.Common.Gui.View;

public partial class PropertyEditingView : UserControl
{
  public PropertyEditingView()
  {
    InitializeComponent();
  }
}
