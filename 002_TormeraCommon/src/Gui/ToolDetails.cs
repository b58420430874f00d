/*
 * Describes one entry of a tool list. Id and Command are fixed at construction, while Name,
 * ToolImage and Selected are written through SetField for change notification. A ToolImage
 * assignment also raises ImageChanged, but only when SetField returns true.
 */
using System;
using System.Drawing;
using System.Windows.Input;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// A tool shown in the tool list of the main window: an image and a name, and the command run
    /// when it is chosen.
    /// </summary>
    public class ToolDetails : NotifyPropertyChangedBase, IToolDetails
    {
        private string _name;
        private Image _toolImage;
        private bool _selected;

        public ToolDetails(string id, string name, Image image, ICommand command, object commandParameter)
        {
            Id = id;
            _name = name;
            _toolImage = image;
            Command = command;
            CommandParameter = commandParameter;
        }

        public string Id { get; }

        public string Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }

        public Image ToolImage
        {
            get => _toolImage;
            set
            {
                // SetField's result gates ImageChanged, so assigning the image already held leaves
                // ImageChanged unraised.
                if (SetField(ref _toolImage, value))
                {
                    ImageChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Tag and CommandParameter are plain auto-properties and raise no change notice when set.
        /// </summary>
        public object Tag { get; set; }

        public event EventHandler ImageChanged;

        public bool Selected
        {
            get => _selected;
            set => SetField(ref _selected, value);
        }

        public ICommand Command { get; }

        public object CommandParameter { get; set; }
    }
}
