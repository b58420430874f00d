/*
 * Code-behind for three WPF user controls, each of whose constructors only loads its XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Tormera.Common.Gui.View {
    public partial class ConfigureNamingView : UserControl {
        public ConfigureNamingView() {
            InitializeComponent();
        }
    }

    public partial class DataArchiveSettingsWfpView : UserControl {
        public DataArchiveSettingsWfpView() {
            InitializeComponent();
        }
    }

    public partial class SelectDateTimeView : UserControl {
        public SelectDateTimeView() {
            InitializeComponent();
        }
    }
}
