/*
 * Registers StatusMessageCollectionView with the given template manager as the data template for
 * StatusMessageCollection.
 */
using Tormera.Common.Gui;
using StructureMap;

namespace Tormera.Common.WPF.Registration;
using WPF.ViewModel;
using WPF.Views;

internal class CommonWpfTemplateRegistration : IWpfTemplateRegistration
{
    public void Register(WpfTemplateManager templateManager)
    {
        templateManager.RegisterDataTemplate<StatusMessageCollection, StatusMessageCollectionView>();
    }
}
