/*
 * Registers the common GUI add-ins, context help, button query and settings page controllers with
 * StructureMap. Each add-in is a container-scoped IGuiAddInObserver named by its full type name,
 * so a single add-in can be fetched by that name.
 */
using Tormera.Common.Gui;
using Tormera.Common.Gui.Controller;
using Tormera.Common.Gui.View;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Help;
using StructureMap;

namespace Tormera.Common.Registration;

public class ControlsRegistry : Registry
{
    public ControlsRegistry()
    {
        For<IGuiAddInObserver>().ContainerScoped().Add<PropertyEditing>().Named(typeof(PropertyEditing).FullName);
        For<IGuiAddInObserver>().ContainerScoped().Add<SettingsAddIn>().Named(typeof(SettingsAddIn).FullName);
        For<IGuiAddInObserver>().ContainerScoped().Add<SystemLogAddIn>().Named(typeof(SystemLogAddIn).FullName);
        For<IGuiAddInObserver>().ContainerScoped().Add<AboutAddIn>().Named(typeof(AboutAddIn).FullName);
        // One About panel: the add-in shows it, and the add-in loader fills it as the IAboutControl.
        ForSingletonOf<AboutPanelViewModel>().Use<AboutPanelViewModel>();
        For<IAboutControl>().Use(c => c.GetInstance<AboutPanelViewModel>());

        For<IContextHelpRegistration>().Add<CommonGuiHelpRegistration>();
        // The container is told to use the parameterless constructor, whatever other constructors
        // CustomButtonQuery has.
        For<ICustomButtonQuery>().Use<CustomButtonQuery>()
            .SelectConstructor(() => new CustomButtonQuery());
	For<ISettingPageController>().Add<ConfigurationArchiveSettingsController>();
        For<ISettingPageController>().Add<SystemUnitSettingsController>();
    }
}
