using System;

namespace Tormera.Common.Gui.ViewModel
{
    /// <summary>
    /// The data-archive settings: how archived files are named, and the date before which files
    /// are archived.
    /// </summary>
    public class DataArchiveSettingsWpfViewModel : NotifyPropertyChangedBase
    {
        private INameHandler _nameHander;
        private DateTime _filesOlderThan;

        public INameHandler NameHander
        {
            get { return _nameHander; }
            set { SetField(ref _nameHander, value); }
        }

        public DateTime FilesOlderThan
        {
            get { return _filesOlderThan; }
            set { SetField(ref _filesOlderThan, value); }
        }
    }
}
