using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Tormera.Common.Gui.ViewModel
{
    /// <summary>
    /// Represents a collection of options and the single selection the user has made.  An option
    /// set can be bound to any two-way list selection UI such as a ComboBox.
    /// </summary>
    /// <typeparam name="TOptionType">The type of option that a user will be choosing from.</typeparam>
    public class OptionSet<TOptionType> : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Used by BuildOptionListFrom and AddOption(TOptionType). The fallback uses ToString, so a
        /// null option would throw there.
        /// </summary>
        private readonly Func<TOptionType, ListOption<TOptionType>> _optionBuilder;
        private ObservableCollection<ListOption<TOptionType>> _itemsSource;
        private ListOption<TOptionType> _selectedItem;
        private TOptionType _defaultOption;

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionSet{TOptionType}"/> class.
        /// </summary>
        /// <param name="options">
        /// The available options
        /// </param>
        public OptionSet(params TOptionType[] options) : this(null, options)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionSet{TOptionType}"/> class.
        /// </summary>
        /// <param name="optionBuilder">
        /// An optional function to extract the display text from an option.  If a presentation
        /// function isn't specified the value's ToString will be used.
        /// </param>
        /// <param name="options">
        /// The available options
        /// </param>
        public OptionSet(Func<TOptionType, ListOption<TOptionType>> optionBuilder = null,
            params TOptionType[] options) : this(options, optionBuilder)
        {
        }

        public OptionSet(IEnumerable<TOptionType> options,
            Func<TOptionType, ListOption<TOptionType>> optionBuilder = null)
        {
            _optionBuilder = optionBuilder ?? new Func<TOptionType, ListOption<TOptionType>>(
                o => new ListOption<TOptionType>(o, o.ToString()));
            // There is no prior selection yet, so this selects the first option, or null if the
            // list is empty.
            ItemsSource = BuildOptionListFrom(options);
            _defaultOption = default;
        }

        internal OptionSet(IEnumerable<ListOption<TOptionType>> options)
        {
            _optionBuilder = new Func<TOptionType, ListOption<TOptionType>>(
                o => new ListOption<TOptionType>(o, o.ToString()));
            // Options arrive already built with their text. The builder here only serves later
            // AddOption calls.
            ItemsSource = new ObservableCollection<ListOption<TOptionType>>(options);
            _defaultOption = default;
        }

        /// <summary>
        /// Gets or sets the list of options available to the user.
        /// </summary>
        public ObservableCollection<ListOption<TOptionType>> ItemsSource
        {
            get => _itemsSource;
            set 
            {
                // Captured before the swap so the selection can be carried into the new list.
                var previousSelection = _selectedItem;
                if (SetField(ref _itemsSource, value))
                {
                    // The selection is kept by value when the new list has an equal value,
                    // otherwise it falls to the first entry. A null or empty list leaves it null.
                    var matchingEntry = previousSelection == null ? null : _itemsSource?.FirstOrDefault(p => Equals(p.Value, previousSelection.Value));
                    SelectedItem = matchingEntry ?? _itemsSource?.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Gets or sets the option currently selected by the user.
        /// </summary>
        public ListOption<TOptionType> SelectedItem
        {
            get => _selectedItem;
            set
            {
                // SelectedValue is raised only when the value differs. Switching between two
                // ListOption instances holding equal values raises only SelectedItem.
                var originalValue = SelectedValue;
                if (SetField(ref _selectedItem, value))
                {
                    if (!Equals(originalValue, SelectedValue)) OnPropertyChanged(nameof(SelectedValue));
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected option value.
        /// </summary>
        public TOptionType SelectedValue
        {
            get => _selectedItem == null ? default : _selectedItem.Value;
            // Fallback order is the exact value, then DefaultOption, then the first entry. With
            // items present, an unknown value still changes the selection. A null ItemsSource
            // gives null.
            set => SelectedItem = _itemsSource?.FirstOrDefault(p => Equals(p.Value, value))
                ?? _itemsSource?.FirstOrDefault(p => Equals(p.Value, _defaultOption)) ?? _itemsSource?.FirstOrDefault();
        }

        /// <summary>
        /// Constructs a collection of option entries that can be bound to a two-way list selection
        /// control.
        /// </summary>
        /// <param name="values">
        /// The specific options the list is being created for.
        /// </param>
        public ObservableCollection<ListOption<TOptionType>> BuildOptionListFrom(IEnumerable<TOptionType> values)
        {
            return new ObservableCollection<ListOption<TOptionType>>(
                (from value in values
                 select _optionBuilder(value)));
        }

        /// <summary>
        /// Adds the option to the list of available options.
        /// </summary>
        public void AddOption(TOptionType option, string text)
        {
            // The field is written directly, so no ItemsSource notification is raised and the
            // selection is left as it is.
            if (_itemsSource == null) _itemsSource = new ObservableCollection<ListOption<TOptionType>>();
            _itemsSource.Add(new ListOption<TOptionType>(option, text));
        }

        /// <summary>
        /// Adds an option using the presentation function originally assigned to this set of options.
        /// </summary>
        public void AddOption(TOptionType option)
        {
            if (_optionBuilder == null) throw new InvalidOperationException("No OptionBuilder was specified. Use the alternate AddOption call that allows specification of the option text.");
            var displayOption = _optionBuilder(option);
            if (_itemsSource == null) _itemsSource = new ObservableCollection<ListOption<TOptionType>>();
            _itemsSource.Add(displayOption);
        }

        /// <summary>
        /// Inserts the option at the specified position in the list of available options.
        /// </summary>
        public void Insert(int index, ListOption<TOptionType> option)
        {
            // The index must be within 0 to Count, as ObservableCollection.Insert requires.
            if (_itemsSource == null) _itemsSource = new ObservableCollection<ListOption<TOptionType>>();
            _itemsSource.Insert(index, option);
        }

        /// <summary>
        /// Gets or sets the option to use when a selection cannot be found based on a supplied value.
        /// </summary>
        public TOptionType DefaultOption
        {
            get => _defaultOption;
            set => SetField(ref _defaultOption, value);
        }

        /// <summary>
        /// Detects whether an option exists in the collection and selects it if possible.
        /// </summary>
        /// <param name="predicate">
        /// Used to detect whether a particular option should be used.
        /// </param>
        public void SelectItemMatching(Predicate<TOptionType> predicate)
        {
            // ItemsSource must be non-null. When nothing matches, the current selection is kept.
            ListOption<TOptionType> matchingOption = ItemsSource.FirstOrDefault(p => predicate(p.Value));
            if (matchingOption != null)
            {
                SelectedItem = matchingOption;
            }
        }
    }

    /// <summary>
    /// Non-generic companion that holds the factory so the type arguments can be given at the call.
    /// </summary>
    public static class OptionSet
    {
        /// <summary>
        /// Builds an OptionSet from a given set of enumerations, where a resource string can support
        /// proper localization of values.
        /// </summary>
        /// <param name="resourceManager">
        /// The resource manager responsible for holding the string names of enum members as the
        /// key and the localized names as the value. 
        /// </param>
        public static OptionSet<TEnumeration> BuildFromEnumeration<TEnumeration, TOptionType>(System.Resources.ResourceManager resourceManager,
            Predicate<TEnumeration> shouldInclude = null)
            where TEnumeration : Enum, TOptionType
        {
            var options = OptionBuilder.GetValuesFromEnumeration(resourceManager, shouldInclude);
            // The internal constructor enumerates the deferred query once, in enum order.
            return new OptionSet<TEnumeration>(options);
        }
    }

}
