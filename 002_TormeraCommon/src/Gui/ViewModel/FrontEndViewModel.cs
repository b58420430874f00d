/*
 * Top-level view model for the main window. It gathers navigation, a main content object, a tool
 * list, menus, a title and a progress and status area. The parameterless constructor chains to the
 * main one with fresh parts and then adds placeholder content and a sample menu.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Tormera.Common.Commands;

namespace Tormera.Common.Gui.ViewModel
{
    public class FrontEndViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Replaced by the parameterless constructor. The main constructor keeps this initial text.
        /// </summary>
        private object _mainAreaDataContext = "Original value";
        private List<IToolDetails> _tools;
        private string _title;

        public FrontEndViewModel() : this(new NavigationViewModel(), new DualProgressWithCancelViewModel())
        {
            // Runs after the chained constructor, so TopLevelMenuItems already exists for the
            // sample menu added below.
            MainAreaDataContext = "Original Content";
            // The sample menu and its single child both use commands that do nothing.
            MenuDetails sampleMenu = new MenuDetails("menu1", "Menu 1",
                new RelayCommand(o => { }, null), null);
            sampleMenu.AddChild(new MenuDetails("menu1child1", "Child 1 a",
                new RelayCommand(o => { }, null), null));
            TopLevelMenuItems.Add(sampleMenu);
        }

        public FrontEndViewModel(NavigationViewModel navigation, DualProgressWithCancelViewModel mainProgress)
        {
            Navigation = navigation;
            _tools = new List<IToolDetails>();

            Menu = new List<Control>();

            // Sets left alignment on the progress instance passed in, so the caller's object is
            // changed.
            mainProgress.Primary.TextHorizontalAlignment = HorizontalAlignment.Left;
            mainProgress.Secondary.TextHorizontalAlignment = HorizontalAlignment.Left;

            ProgressAndStatus = mainProgress;

            TopLevelMenuItems = new ObservableCollection<IMenuDetails>();
        }

        public object MainAreaDataContext
        {
            get => _mainAreaDataContext;
            set => SetField(ref _mainAreaDataContext, value);
        }

        /// <summary>
        /// Notifies only when the whole list is replaced. Adding to the existing list raises
        /// nothing.
        /// </summary>
        public List<IToolDetails> Tools
        {
            get => _tools;
            set => SetField(ref _tools, value);
        }

        public NavigationViewModel Navigation { get; }

        /// <summary>
        /// A plain List set once in the constructor, so additions to it are not reported to
        /// bindings.
        /// </summary>
        public List<Control> Menu { get; }

        

        public ObservableCollection<IMenuDetails> TopLevelMenuItems { get; }

        public DualProgressWithCancelViewModel ProgressAndStatus { get; }
        public string Title
        {
            get => _title;
            set => SetField(ref _title, value);
        }
    }
}
