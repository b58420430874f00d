/*
 * Window code-behind that routes closing through the front-end view model's navigation by
 * requesting an "Exit" location, and forwards context-help routed commands to a shared command.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Tormera.Common.Commands;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Gui.View;

public partial class MainView : Window
{
  public MainView()
  {
    InitializeComponent();
  }

  private void DelegateCloseToNavigation(object sender, CancelEventArgs e)
  {
    NavigationViewModel? navigation =
      (DataContext as FrontEndViewModel)?.Navigation;

    if (navigation is not null)
    {
      const string exitTag = "Exit";
      navigation.PendingLocation = exitTag;

      // Cancels the event unless navigation already reports "Exit" (ignoring case) as current;
      // without a FrontEndViewModel navigation, nothing is cancelled.
      if (!string.Equals(navigation.CurrentLocation, exitTag, StringComparison.OrdinalIgnoreCase))
      {
        e.Cancel = true;
      }
    }
  }

  private void CanShowContextHelp(object sender, CanExecuteRoutedEventArgs e)
  {
    e.CanExecute = CommonCommands.ShowContextHelp.CanExecute(e.Parameter);
  }

  private void ExecuteShowContextHelp(object sender, ExecutedRoutedEventArgs e)
  {
    CommonCommands.ShowContextHelp.Execute(e.Parameter);
  }
}
