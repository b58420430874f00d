using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tormera.Globalization;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// A combo box that shows descriptions of values in a specified enumeration.
    /// </summary>
    public class GlobalizedEnumerationCombo : ComboBox
    {
        /// <summary>
        /// The specified enumeration to copy values for this combo box from.
        /// </summary>
        private Type _enumeration;

        /// <summary>
        /// The specified enumeration to copy values for this combo box from.
        /// </summary>
        public Type Enumeration
        {
            get { return _enumeration; }
            set
            {
                // Setting a new enumeration always unbinds and empties the list first, so a null
                // value leaves the combo empty.
                DataSource = null;
                Items.Clear();

                _enumeration = value;

                if (_enumeration == null) return;

                var converter = new EnumDescriptionConverter(_enumeration);

                // hosted in a list because the DataSource requires an IList
                var source = Enum.GetValues(_enumeration)
                    .Cast<Enum>()
                    .Select(entry => new { entry, description = converter.GetEnumDescriptionFromResource(entry) })
                    .Select(pair => new DictionaryEntry(pair.description, pair.entry))
                    .ToList();
                
                // Each item is a DictionaryEntry whose Key is the localized description and whose
                // Value is the enum value, so the two member names below bind to those properties.
                DataSource = source;
                DisplayMember = "Key";
                ValueMember = "Value";
            }
        }

        public Enum CurrentEnumerationValue
        {
            get
            {
                // Throws if nothing is selected, because a null SelectedItem cannot be unboxed to
                // DictionaryEntry.
                var item = (DictionaryEntry)SelectedItem;

                return (Enum)Enum.Parse(_enumeration, item.Value.ToString());
            }
            set
            {
                // Compares with Equals on the boxed enum, so a value of a different enum type with
                // the same number never matches and the selection stays unchanged.
                foreach (DictionaryEntry item in Items)
                {
                    if (item.Value.Equals(value))
                    {
                        SelectedItem = item;
                        Refresh();
                        break;
                    }
                }
            }
        }
    }
}
