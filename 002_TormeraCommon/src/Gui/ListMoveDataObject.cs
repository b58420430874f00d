using System.Windows.Forms;
using log4net;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// This class is used to package up movable lists with it's entry for data transfer.
    /// </summary>
    public class ListMoveDataObject : IDataObject
    {
        /// <summary>
        /// This holds an immutable pair: the list the entry came from and the entry itself.
        /// </summary>
        private readonly IMonitoredList _sourceList;
        private readonly IMonitoredListEntry _entry;
        private readonly ILog _logger = LogManager.GetLogger(typeof (ListMoveDataObject));

        /// <summary>
        /// Create an instance of the ListMoveDataObject that encapsulates the name of a list and a 
        /// supplied entry.
        /// </summary>
        /// <param name="sourceList">The underlying list</param>
        /// <param name="entry">The entry</param>
        public ListMoveDataObject(IMonitoredList sourceList, IMonitoredListEntry entry)
        {
            _sourceList = sourceList;
            _entry = entry;
        }

        /// <summary>
        /// Obtain the data with a certain format.
        /// </summary>
        /// <param name="format">Class implementing the ListMoveDataObject interface</param>
        /// <param name="autoConvert">Ignored by this implementation.</param>
        /// <returns>The data stored in the ListMoveDataObject.</returns>
        public object GetData(string format, bool autoConvert)
        {
            // Only the full type name, compared case-insensitively, is recognised; any other
            // format throws rather than returning null.
            if (string.Equals(format, (typeof (ListMoveDataObject).FullName), System.StringComparison.OrdinalIgnoreCase))
            {
                return this;
            }
            throw new System.ArgumentException(CommonResources.UnsupportedFormat, "format");
        }

        public object GetData(string format)
        {
            _logger.DebugFormat("GetData(string {0})", format);
            throw new System.NotImplementedException();
        }

        public object GetData(System.Type format)
        {
            _logger.DebugFormat("GetData(type {0})", format.FullName);
            // A request for this type returns this wrapper, as the string overload does; one for
            // IMonitoredListEntry or a type implementing it returns the entry; every other type throws.
            if (GetType() == format)
            {
                return this;
            }
            if (typeof (IMonitoredListEntry).IsAssignableFrom(format))
            {
                return _entry;
            }
            throw new System.ArgumentException(CommonResources.FormatRequestedIsNotSupported, "format");
        }

        public void SetData(string format, bool autoConvert, object data)
        {
            _logger.DebugFormat("SetData({0},{1},...)", format, autoConvert);
            throw new System.NotImplementedException();
        }

        public void SetData(string format, object data)
        {
            _logger.DebugFormat("SetData({0},...)", format);
            throw new System.NotImplementedException();
        }

        public void SetData(System.Type format, object data)
        {
            _logger.DebugFormat("SetData({0})", format.FullName);
            throw new System.NotImplementedException();
        }

        public void SetData(object data)
        {
            _logger.Debug("SetData(...)");
            throw new System.NotImplementedException();
        }

        public bool GetDataPresent(string format, bool autoConvert)
        {
            _logger.DebugFormat("GetDataPresent({0},{1})", format, autoConvert);
            return string.Equals(format, (typeof (ListMoveDataObject).FullName), System.StringComparison.OrdinalIgnoreCase);
        }

        public bool GetDataPresent(string format)
        {
            _logger.DebugFormat("GetDataPresent({0})", format);
            throw new System.NotImplementedException();
        }

        public bool GetDataPresent(System.Type format)
        {
            _logger.DebugFormat("GetDataPresent({0})", format.FullName);
            // The same types as GetData(Type): this exact type, or IMonitoredListEntry or a type
            // implementing it; asking for any other base class or interface returns false.
            if (GetType() == format || typeof (IMonitoredListEntry).IsAssignableFrom(format))
            {
                _logger.Debug("Data is present.");
                return true;
            }
            return false;
        }

        public string[] GetFormats(bool autoConvert)
        {
            _logger.DebugFormat("GetFormats({0})", autoConvert);
            return new[] {typeof (ListMoveDataObject).FullName};
        }

        public string[] GetFormats()
        {
            _logger.Debug("GetFormats");
            return new[] {typeof (ListMoveDataObject).FullName};
        }

        /// <summary>
        /// An indication to the original source list.
        /// </summary>
        public IMonitoredList SourceList
        {
            get { return _sourceList; }
        }

        /// <summary>
        /// Get the original entry of this list.
        /// </summary>
        public IMonitoredListEntry Entry
        {
            get { return _entry; }
        }
    }
}
