using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Tormera.Common.Gui.Properties;

namespace Tormera.Common.Localization
{
    /// <summary>
    /// EnumLocalizer class
    /// </summary>
    public class EnumLocalizer<TEnum> where TEnum : Enum
    {
        private readonly ResourceManager _resources;
        private readonly string _prefix;
        
        private readonly bool _isFlag;

        /// <summary>Initializes a new instance of the <see cref="EnumLocalizer{TEnum}"/> class.</summary>
        /// <param name="resourceManager">The resource manager.</param>
        /// <param name="useTypeNameAsPrefix">if set to <c>true</c> uses type name of enum as prefix for localization resource (if exists).</param>
        /// <exception cref="InvalidEnumArgumentException">If type is not an enumeration type.</exception>
        public EnumLocalizer( ResourceManager resourceManager, bool useTypeNameAsPrefix = false )
        {
            // The generic constraint already requires an Enum, so this check matters only for the
            // base System.Enum type.
            if( !typeof( TEnum ).IsEnum ) {
                string message = string.Format( System.Globalization.CultureInfo.CurrentCulture,
                                                Resources.TypeIsNotAnEnumeration,
                                                typeof( TEnum ).FullName );
                throw new InvalidEnumArgumentException( message );
            }

            ValidateParameter.IsNotNull( () => resourceManager, Resources.ResourceManagerNull );
            _resources = resourceManager;
            
            // With the prefix, the key for Color.Red is "Color_Red"; without it, the key is "Red".
            _prefix = useTypeNameAsPrefix ? typeof( TEnum ).Name + "_" : string.Empty;
            _isFlag = typeof( TEnum ).IsDefined( typeof( FlagsAttribute ), false );
            
            List = new List<LocalizedEnumItem<TEnum>>();
            // Names are resolved once, in the culture current at construction, so List does not
            // follow later culture changes.
            LoadList();
        }

        /// <summary>
        /// Gets the display member name.
        /// </summary>
        /// <value>The display member.</value>
        public string DisplayMember { get { return "LocalName"; } }

        /// <summary>
        /// Gets the value member name.
        /// </summary>
        /// <value>The value member.</value>
        public string ValueMember { get { return "Value"; } }

        /// <summary>
        /// Sets the list of enumerator to localize.
        /// </summary>
        /// <value>The list.</value>
        public IList<LocalizedEnumItem<TEnum>> List { get; private set; }

        /// <summary>
        /// Loads the list.
        /// </summary>
        private void LoadList()
        {
            IEnumerable values = Enum.GetValues( typeof( TEnum ));
            foreach( TEnum value in values ) {
                List.Add( new LocalizedEnumItem<TEnum>( value, GetLocalName( value ) ));
            }
        }

        /// <summary>
        /// Gets the localized name for value.
        /// </summary>
        /// <param name="value">The value.</param>
        public string GetLocalName( TEnum value )
        {
            // The key uses the enum value's name, or its number for an undefined value.
            string resourceKey = $"{_prefix}{value}";
            string localName = _resources.GetString( resourceKey, System.Globalization.CultureInfo.CurrentCulture );

            // Combined flags with no resource of their own are built from the names of their set
            // single-bit flags.
            if( _isFlag && !IsSingleFlag( value ) && (value.Equals( default( TEnum ) ) == false
                && string.IsNullOrEmpty( localName )) ) {
                var selected = new List<string>();
                var values = Enum.GetValues( typeof( TEnum ));
                
                foreach( TEnum flag in values ) {
                    // Multi-bit members and zero are skipped, so only single bits give names;
                    // "Read | Write" becomes "Read, Write".
                    if( !IsSingleFlag( flag ) ) {
                        continue;
                    }

                    if( value.HasFlag( flag ) ) {
                        // Each single flag is translated on its own, and one without a resource
                        // falls back to its key.
                        selected.Add(GetLocalName(flag));
                    }
                }

                // A value with no matching single-bit members yields an empty string, not its key.
                localName = string.Join(", ", selected);
            } 
            else if( string.IsNullOrEmpty( localName ) ) {
                // Untranslated values show their key, prefix included, which makes them easy to
                // spot.
                localName = resourceKey; // this will put the type & value name for untranslated.
            }
            
            return localName;
        }

        /// <summary>
        /// True only when exactly one bit is set; 4 is true, and 6 and 0 are false.
        /// </summary>
        private bool IsSingleFlag(TEnum value)
        {
            bool result = false;
            // A negative value shifts arithmetically and never reaches zero, so this loop relies
            // on non-negative flag values.
            long intValue = Convert.ToInt64( value, System.Globalization.CultureInfo.InvariantCulture );
            while( intValue != 0 ) {
                if( (intValue & 0x01) == 0x01 ) {
                    if( result ) return false;
                    result = true;
                }
                intValue >>= 1;
            }
            return result;
        }

        /// <summary>
        /// Populates the combo box with localized names.
        /// </summary>
        /// <param name="theCombo">The combo.</param>
        public void PopulateComboBox( ComboBox theCombo, TEnum selectedValue, Predicate<TEnum> filter = null )
        {
            // BeginUpdate and EndUpdate wrap the data binding and selection so the list redraws
            // only once.
            theCombo.BeginUpdate();
            InternalPopulateComboBox( theCombo, filter );
            SelectEnumValue( theCombo, selectedValue );
            theCombo.EndUpdate();
        }
        
        public void PopulateComboBox(ComboBox theCombo, Predicate<TEnum> filter = null)
        {
            theCombo.BeginUpdate();
            InternalPopulateComboBox(theCombo, filter);
            theCombo.EndUpdate();
        }

        private void InternalPopulateComboBox(ComboBox theCombo, Predicate<TEnum> filter = null)
        {
            if( filter == null ) {
                filter = p => true;
            }

            // A copy is bound, so the filter does not change List.
            List<LocalizedEnumItem<TEnum>> filteredItems = List.Where( p => filter( p.Value )).ToList();
            // DataSource is set before the members; setting them the other way round rebinds
            // twice.
            theCombo.DataSource = filteredItems;
            theCombo.DisplayMember = DisplayMember;
            theCombo.ValueMember = ValueMember;
        }

        /// <summary>
        /// Selects an item corresponding to the enumeration value
        /// </summary>
        /// <param name="theCombo">The combo.</param>
        /// <param name="selectedValue">The selected value.</param>
        public void SelectEnumValue( ComboBox theCombo, TEnum selectedValue )
        {
            IEnumerable<LocalizedEnumItem<TEnum>> items = theCombo.Items.OfType<LocalizedEnumItem<TEnum>>();
            IEnumerable<LocalizedEnumItem<TEnum>> filtered = items.Where( f => f.Value.Equals( selectedValue ));
            // A value not in the filtered list clears the selection.
            theCombo.SelectedItem = filtered.FirstOrDefault();
        }
    }
}
