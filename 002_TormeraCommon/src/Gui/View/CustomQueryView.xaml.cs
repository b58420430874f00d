using System.Windows;

namespace Tormera.Common.Gui.View;

/// <summary>
/// The dialog of a CustomQueryViewModel: caption, message, image and one button per answer.
/// </summary>
public partial class CustomQueryView : Window, IDialog
{
  public CustomQueryView()
  {
    InitializeComponent();
  }
}
