/*
 * Pairs each common view model or detail type with the WPF view that displays it, by registering
 * data templates with the template manager. CommonRegistry adds this class to the container as an
 * IWpfTemplateRegistration.
 */
using Tormera.Common.Gui;
using Tormera.Common.Gui.View;
using Tormera.Common.Gui.ViewModel;
using System.Windows;

namespace Tormera.Common.Registration;

internal class RegisterCommonWpfTemplates : IWpfTemplateRegistration
{
    /// <summary>
    /// Each call maps a data type to a view type, so content of that type is shown with that view.
    /// A type with no pair here gets no template from this class.
    /// </summary>
    public void Register(WpfTemplateManager templateManager)
    {
        templateManager.RegisterDataTemplate<ToolDetails, ToolDetailView>();
        templateManager.RegisterDataTemplate<SystemLogToolDetails, SystemLogToolDetailView>();
        templateManager.RegisterDataTemplate<WindowsFormsControlShim, LegacyControlView>();
        templateManager.RegisterDataTemplate<MainSettingsViewModel, MainSettingsView>();
        templateManager.RegisterDataTemplate<PropertyEditingViewModel,PropertyEditingView>();
        templateManager.RegisterDataTemplate<SystemUnitSettingsViewModel, SystemUnitSettingsView>();
        templateManager.RegisterDataTemplate<AboutPanelViewModel, AboutPanelView>();
	templateManager.RegisterDataTemplate<ArchiveAndRestoreModel, SystemSettingArchiveView>();
        templateManager.RegisterDataTemplate<SystemLogViewModel, SystemLogView>();
    }
}
