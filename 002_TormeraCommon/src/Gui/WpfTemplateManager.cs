using System.Windows;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// Registers, application-wide, the view WPF shows for each view model type.
    /// </summary>
    public class WpfTemplateManager
    {
        /// <summary>
        /// Adds an implicit DataTemplate (keyed by the view model type) to the application resources,
        /// so any ContentControl whose content is a TViewModel shows a TView. The last registration wins.
        /// </summary>
        public void RegisterDataTemplate<TViewModel, TView>() where TView : FrameworkElement
        {
            var resources = Application.Current?.Resources;
            if (resources == null) return;

            var template = new DataTemplate(typeof(TViewModel))
            {
                VisualTree = new FrameworkElementFactory(typeof(TView))
            };
            resources[template.DataTemplateKey] = template;
        }
    }
}
