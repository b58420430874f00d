using System;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// A settings page given by its caption and the WPF view model shown for it.
    /// </summary>
    public abstract class SettingPageControllerBase : ISettingPageController
    {
        protected SettingPageControllerBase(string caption, object dataContext)
        {
            Caption = caption;
            DataContext = dataContext;
        }

        public string Caption { get; }

        [Obsolete("This is the old WindowsForms view. DataContext should be used instead and populated with the appropriate WPF ViewModel.")]
        public IPropertyPage View => null;

        public object DataContext { get; }
    }
}
