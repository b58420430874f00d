/*
 * WinForms property page for archive settings, where a date picker holds the cutoff date for
 * archiving data files and an embedded naming control chooses how they are named. The constructor
 * registers the selectable name handlers with that control and relays the picker's and the
 * control's change events as this view's own events, with this view as sender and empty arguments.
 * Both properties read and write the child controls directly, so the view keeps no state of its
 * own. Because the Obsolete attribute's error flag is set, any reference to this type is a compile
 * error.
 */
using System;
using Tormera.Common.NameHandling;

namespace Tormera.Common.Gui
{
    [Obsolete("View replaced with a WPF Version", true)]
    public partial class DataArchiveSettingsView : PropertyPageBase
    {
        public event EventHandler NamingChanged;
        public event EventHandler FilesOlderThanChanged;

        public DataArchiveSettingsView()
        {
            InitializeComponent();
            Caption = "Archive Data";

            // Each handler is registered with a resource string as its label, and the two date
            // handlers differ only in their format strings.
            configureNaming.AddSelectableNameHandler(CommonResources.StartYear, new DateNameHandler("{0,4:yyyy}"));
            configureNaming.AddSelectableNameHandler(CommonResources.StartMonthNumericAndText, new DateNameHandler("{0,2:MM} {0:MMMM}"));
            configureNaming.AddSelectableNameHandler(CommonResources.SiteId, new SiteNameHandler());
            configureNaming.AddSelectableNameHandler(CommonResources.StationId, new StationNameHandler());
            configureNaming.AddSelectableNameHandler(CommonResources.StationType, new StationTypeNameHandler());
            configureNaming.AddSelectableNameHandler(CommonResources.FileType, new FileTypeNameHandler());
            configureNaming.AddSelectableNameHandler(CommonResources.StandardLongName, new LongNameHandler { OriginalExtension = true });
            configureNaming.AddSelectableNameHandler(CommonResources.StationDateAndESN, new EsnSiteDateNaming());
            configureNaming.AddSelectableNameHandler(CommonResources.OriginalFilename, new OriginalNameHandler());

            configureNaming.NamingChanged += (s, e) =>
            {
                if (NamingChanged != null)
                {
                    NamingChanged(this, EventArgs.Empty);
                }
            };

            dateTimePicker.ValueChanged += (s, e) =>
            {
                if (FilesOlderThanChanged != null)
                {
                    FilesOlderThanChanged(this, EventArgs.Empty);
                }
            };
        }

        public DateTime FilesOlderThan
        {
            get { return dateTimePicker.Value; }
            set { dateTimePicker.Value = value; }
        }

        public INameHandler NameHander
        {
            get { return configureNaming.NameHandler; }
            set { configureNaming.NameHandler = value; }
        }
    }
}
