/*
 * Code-behind with no logic beyond loading its markup in the constructor.
 */
using System.Windows.Controls;

namespace Tormera.Common.Gui.View;

public partial class SystemUnitSettingsView : UserControl
{
  public SystemUnitSettingsView()
  {
    InitializeComponent();
  }
}
