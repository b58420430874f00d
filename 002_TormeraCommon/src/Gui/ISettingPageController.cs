/*
 * Describes a settings page by its caption and content, which is exposed both as an obsolete
 * Windows Forms view and as a data context.
 */
namespace Tormera.Common.Gui
{
    public interface ISettingPageController
    {
        string Caption { get; }
        [System.Obsolete("This is the old WindowsForms view. DataContext should be used instead and populated with the appropriate WPF ViewModel.")]
        IPropertyPage View { get; }
        object DataContext { get; }
    }
}
