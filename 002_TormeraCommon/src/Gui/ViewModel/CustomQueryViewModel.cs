/*
 * Describes a custom message box: caption, message, optional image, and a list of buttons that
 * each carry a result object. Result holds one chosen value. The static arrays provide ready-made
 * button sets whose results are MessageBoxResult values, in the order the arrays list them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Tormera.Common.Commands;
using CommonResources = Tormera.Common.Properties.Resources;

namespace Tormera.Common.Gui.ViewModel
{
    public class CustomQueryViewModel : NotifyPropertyChangedBase
    {
        private string _caption;
        private string _message;
        private object _result;
        private ImageSource _imageSource;

        public CustomQueryViewModel()
        {
        }

        public string Caption
        {
            get => _caption;
            set => SetField(ref _caption, value);
        }

        public string Message
        {
            get => _message;
            set => SetField(ref _message, value);
        }

        public ImageSource ImageSource
        {
            get => _imageSource;
            set => SetField(ref _imageSource, value);
        }

        public object Result
        {
            get => _result;
            set => SetField(ref _result, value);
        }

        public override string ToString()
        {
            return "{CustomQueryViewModel Caption:" + Caption + "}";
        }

        /// <summary>
        /// Clears and then refills the same collection instance, so bound views see a reset
        /// followed by one add per button.
        /// </summary>
        public void UpdateButtonList(IEnumerable<CustomQueryButtonViewModel> newButtons)
        {
            Buttons.Clear();
            foreach (CustomQueryButtonViewModel item in newButtons)
            {
                Buttons.Add(item);
            }
        }

        /// <summary>
        /// The protected setter lets subclasses swap the whole collection. No change notification
        /// is raised when that happens.
        /// </summary>
        public ObservableCollection<CustomQueryButtonViewModel> Buttons { get; protected set; } = new();

        public class CustomQueryButtonViewModel : NotifyPropertyChangedBase
        {
            public CustomQueryButtonViewModel(string caption, string toolTip, object result)
            {
                Caption = caption;
                ToolTip = toolTip;
                Result = result;
                // The default command does nothing. The internal setter lets code in this assembly
                // attach a real action later.
                Command = new WpfUiRelayCommand(caption, toolTip, _ => { });
            }

            public string Caption { get; }
            public string ToolTip { get; }
            public object Result { get; }

            public IWpfUiCommand Command { get; internal set; }

            public override string ToString()
            {
                return "{CustomQueryButtonViewModel Caption:" + Caption + "}";
            }
        }

        /// <summary>
        /// These arrays and their button objects are static and shared, so every dialog given the
        /// same set uses the same button instances and Command objects. Every standard button has a
        /// null tooltip.
        /// </summary>
        public static readonly CustomQueryButtonViewModel[] StandardButtonSetOk =
        {
            new(CommonResources.CustomQuery_OK, null, MessageBoxResult.OK)
        };

        public static readonly CustomQueryButtonViewModel[] StandardButtonSetOkCancel =
        {
            new(CommonResources.CustomQuery_OK, null, MessageBoxResult.OK),
            new(CommonResources.CustomQuery_Cancel, null, MessageBoxResult.Cancel)
        };

        public static readonly CustomQueryButtonViewModel[] StandardButtonSetYesNoCancel =
        {
            new(CommonResources.CustomQuery_Yes, null, MessageBoxResult.Yes),
            new(CommonResources.CustomQuery_No, null, MessageBoxResult.No),
            new(CommonResources.CustomQuery_Cancel, null, MessageBoxResult.Cancel)
        };

        public static readonly CustomQueryButtonViewModel[] StandardButtonSetYesNo =
        {
            new(CommonResources.CustomQuery_Yes, null, MessageBoxResult.Yes),
            new(CommonResources.CustomQuery_No, null, MessageBoxResult.No)
        };
    }
}
