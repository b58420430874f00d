// ReSharper disable once CheckNamespace

namespace Tormera.Common.Gui
{
    /// <summary>
    /// Lets an add-in add its WPF templates to the shared manager.
    /// </summary>
    public interface IWpfTemplateRegistration
    {
        void Register(WpfTemplateManager templateManager);
    }
}
