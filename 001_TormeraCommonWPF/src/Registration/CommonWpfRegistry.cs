/*
 * Adds this library's dialog and template registrations to StructureMap; Add lets other registries
 * supply further implementations of each interface.
 */
using Tormera.Common.Gui;
using StructureMap;

namespace Tormera.Common.WPF.Registration;

public class CommonWpfRegistry : Registry
{
    public CommonWpfRegistry()
    {
        For<IWpfDialogRegistration>().Add<CommonWpfDialogRegistration>();
        For<IWpfTemplateRegistration>().Add<CommonWpfTemplateRegistration>();
    }
}
