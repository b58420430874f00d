using System;

namespace Tormera.Common.WPF.Behaviors
{
    /// <summary>
    /// Describes one grid column. DisplayMember and CellTemplateKey are mutually exclusive:
    /// whichever is set first blocks the other.
    /// </summary>
    public class ColumnDescriptor
    {
        private string _displayMember;
        private string _cellTemplateKey;
        private string _sortPropertyName;
        private object _columnHeader;
        private string _gridViewName;

        /// <summary>
        /// When specifying a collection of columns it is highly preferable to set a customised 
        /// Id for the column if the values can be loaded from a configuration file.
        /// </summary>
        public int Id { get; init; }

        /// <summary>
        /// Gets or sets an object containing the column header information.
        /// Defaults to the localised column name.
        /// </summary>
        public object Header
        {
            // Falls back to LocalizedColumnName until a header object is assigned; GridSortManager
            // replaces it for sortable columns.
            get => _columnHeader ?? LocalizedColumnName;
            set => _columnHeader = value;
        }

        /// <summary>
        /// Localized: Gets or sets the localized name of column to be displayed in User Interface.
        /// </summary>
        public string LocalizedColumnName { get; init; }

        [Obsolete("Using the Numeric ID is preferable as it is language invariant")]
        public string PropertyName { get; set; }

        public string DisplayMember
        {
            get => _displayMember;
            set
            {
                // Throws only if the other member holds a non-empty value; setting either back to
                // null or empty leaves the other settable again.
                if (!string.IsNullOrEmpty(_cellTemplateKey))
                    throw new ArgumentException("You cannot set DisplayMember if the CellTemplateKey has been set.");

                _displayMember = value;
            }
        }

        public string CellTemplateKey
        {
            get => _cellTemplateKey;
            set {
                if (!string.IsNullOrEmpty(_displayMember))
                    throw new ArgumentException("You cannot set CellTemplateKey if the DisplayMember has been set.");

                _cellTemplateKey = value;
            }
        }

        /// <summary>
        /// Resolution order: explicit value, then null for template columns, then DisplayMember,
        /// otherwise an exception. Reading it on a column with none of these set throws.
        /// </summary>
        public string SortPropertyName
        {
            get
            {
                // If explicitly set return that.
                if (!string.IsNullOrEmpty(_sortPropertyName))
                {
                    return _sortPropertyName;
                }

                // If a CellTemplateKey has been used return null if not explicitly set
                // (the associated view model should handle this column).
                if (!string.IsNullOrEmpty(_cellTemplateKey))
                {
                    // Null marks the column as not sortable by the grid itself.
                    return null;
                }

                // Default to the DisplayMember property e.g. ColumnA.PropertyB
                if (string.IsNullOrEmpty(_displayMember))
                {
                    throw new InvalidOperationException($"Neither SortPropertyName or DisplayMember have been set. Unable to determine what property is used to sort the column with Id {Id} (Localized column name: {LocalizedColumnName}).");
                }

                return _displayMember;
            }
            set => _sortPropertyName = value;
        }

        public string GridViewName
        {
            get => _gridViewName;
            set => _gridViewName = value;
        }
    }
}
