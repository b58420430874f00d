using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using log4net;
using Tormera.Common.Commands;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// This class is implements a cross platform implementation of menu details.
    /// </summary>
    public class MenuDetails : IMenuDetails
    {
        /// <summary>
        /// The observable collection raises change notifications when AddChild adds an item.
        /// </summary>
        private readonly ObservableCollection<IMenuDetails> _items = new ObservableCollection<IMenuDetails>(); 
        private string _myCaption;
        private string _myToolTip;
        private readonly ILog _logger = LogManager.GetLogger(typeof(MenuDetails));

        /// <summary>
        /// Create and instance of MenuDetails with a caption and action.
        /// </summary>
        /// <param name="id">An identifier string for this menu entry.</param>
        /// <param name="caption">The caption to be displayed to the user.</param>
        /// <param name="clickCommand">The command to be executed when the menu is clicked.</param>
        public MenuDetails(string id, string caption, ICommand clickCommand, object clickCommandParameter = null)
        {
            Id = id;
            Caption = caption;
            OnClickCommand = clickCommand;
            OnClickCommandParameter = clickCommandParameter;
        }

        /// <summary>
        /// Create and instance of MenuDetails with a caption and action, caption is taken from command.
        /// </summary>
        /// <param name="id">An identifier string for this menu entry.</param>
        /// <param name="clickCommand">The command to be executed when the menu is clicked.</param>
        public MenuDetails(string id, IWpfUiCommand clickCommand, object clickCommandParameter = null)
        {
            Id = id;
            // No caption is stored here, so Caption and ToolTip fall back to the command's Text
            // and ToolTip.
            OnClickCommand = clickCommand;
            OnClickCommandParameter = clickCommandParameter;
        }

        public string Id { get; }

        public string Caption 
        { 
            // An explicit caption wins; otherwise Caption is the command's Text if the command is
            // an IWpfUiCommand, and null if not.
            get => _myCaption ?? (OnClickCommand as IWpfUiCommand)?.Text; 
            set
            {
                // Ampersand access-key markers become the WPF underscore form, so "&File" is
                // stored as "_File". The value must not be null.
                _myCaption = value.Replace('&', '_');
                if (value.Contains("&")) _logger.Debug($"The caption {value} (for the menu item with key {Id}) contains an ampersand. WPF menus should use the underscore instead.");
            }
        }

        public string ToolTip
        {
            get => _myToolTip ?? (OnClickCommand as IWpfUiCommand)?.ToolTip;
            set => _myToolTip = value;
        }

        /// <summary>
        /// The children of this menu
        /// </summary>
        public IEnumerable<IMenuDetails> Items => _items;

        /// <summary>
        /// The command that is to be executed when the menu item is clicked;
        /// </summary>
        public ICommand OnClickCommand { get; }

        /// <summary>
        /// Extra custom data that the command can use to do its job.
        /// </summary>
        public object OnClickCommandParameter { get; set; }

        public void AddChild(MenuDetails menuDetails)
        {
            _items.Add(menuDetails);
        }
    }
}
