/*
 * Wraps another PropertyDescriptor and forwards values, type and metadata to it, but looks up its
 * display name and description in .NET resource tables. The resource id and table come from a
 * LocalizedPropertyAttribute on the property if one is present. Otherwise they follow naming
 * conventions built from the component type and the base display name. Results are cached in
 * fields, and the last ResourceManager is kept so lookups in the same table reuse it. SetValue
 * turns an ArgumentException into a warning message box instead of letting it escape.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using log4net;
using Tormera.Common.Gui;

namespace Tormera.Common
{
    #region Class GlobalizedPropertyDescriptor

    public class GlobalizedPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor basePropertyDescriptor;

        /// <summary>
        /// _resManager and _tableName hold the last table opened, and GetResourceValue always
        /// changes them together.
        /// </summary>
        private ResourceManager _resManager;
        private ILog logger = LogManager.GetLogger(typeof(GlobalizedPropertyDescriptor));
        private string _tableName = "";

        #region Public Constructors

        public GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor)
            : base(basePropertyDescriptor)
        {
            this.basePropertyDescriptor = basePropertyDescriptor;
        }

        #endregion

        #region Overridden PropertyDescriptor methods

        public override bool CanResetValue(object component)
        {
            return basePropertyDescriptor.CanResetValue(component);
        }

        public override Type ComponentType
        {
            get
            {
                return basePropertyDescriptor.ComponentType;
            }
        }

        //// diplay name is the name of the property
        public override string DisplayName
        {
            get
            {
                // An empty string marks the name as not yet looked up. Falling back to the base
                // display name keeps the cached value non-empty, unless that name is also empty,
                // in which case the lookup runs again on every read.
                if (localizedName == string.Empty)
                {
                    var localized = GetResourceValue(string.Empty);
                    if (string.IsNullOrEmpty(localized))
                    {
                        localizedName = basePropertyDescriptor.DisplayName;
                    }
                    else
                    {
                        localizedName = localized;
                    }
                }

                return localizedName;
            }
        }

        public override string Description
        {
            get
            {
                // A missing description resource caches an empty string, so the lookup is repeated
                // on every read.
                if (localizedDescription == string.Empty)
                {
                    localizedDescription = GetResourceValue("Description");
                }

                return localizedDescription;
            }
        }

        private string localizedName = "";
        private string localizedDescription = "";

        public override object GetValue(object component)
        {
            return basePropertyDescriptor.GetValue(component);
        }

        public override bool IsReadOnly
        {
            get
            {
                return basePropertyDescriptor.IsReadOnly;
            }
        }

        public override string Name
        {
            get
            {
                return basePropertyDescriptor.Name;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return basePropertyDescriptor.PropertyType;
            }
        }

        public override void ResetValue(object component)
        {
            basePropertyDescriptor.ResetValue(component);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return basePropertyDescriptor.ShouldSerializeValue(component);
        }

        public override void SetValue(object component, object value)
        {
            try
            {
                // The caller gets no exception for an ArgumentException, but other exception types
                // still propagate.
                basePropertyDescriptor.SetValue(component, value);
            }
            catch (ArgumentException x)
            {
                //// We don't want an invalid value to cause an unhandled exception.
                MessageBox.Show(x.Message, CommonResources.InvalidSettingCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private string GetResourceValue(string suffix)
        {
            string table = string.Empty;
            string resourceId = string.Empty;
            string value = string.Empty;

            // The type is compared exactly, so attributes derived from LocalizedPropertyAttribute
            // are ignored. If several attributes match, the last one's values win.
            foreach (Attribute attribute in basePropertyDescriptor.Attributes)
            {
                if (attribute.GetType().Equals(typeof(LocalizedPropertyAttribute)))
                {
                    logger.Debug("Found LocalizedPropertyAttribute");

                    // An id taken from the attribute is used as given, without the suffix: Name for
                    // the display name, Description for the description.
                    resourceId = suffix.Length == 0 ? ((LocalizedPropertyAttribute)attribute).Name : ((LocalizedPropertyAttribute)attribute).Description;

                    //// ResourceManager expects an assembly qualified name, so make an assembly qualified typename.
                    //// Note that .ToString gives the fully qualified name.  
                    //// see: http://sharpdevelop.net/ForumArchive/forum_posts.aspx?postid=23045
                    if (((LocalizedPropertyAttribute)attribute).Table.Length != 0)
                        table = basePropertyDescriptor.ComponentType.Namespace + "." + ((LocalizedPropertyAttribute)attribute).Table;
                }
            }

            // E.g. a base display name Port with suffix Description gives resource id
            // PortDescription. With an empty suffix, the id is just Port.
            if (resourceId.Length == 0)
            {
                //// By convention, the display name has a resource entry named the same plus the suffix.
                resourceId = basePropertyDescriptor.DisplayName + suffix;
                logger.DebugFormat("No display name Id specified for {0}, using default value of {1}.", basePropertyDescriptor.DisplayName, resourceId);
            }

            // E.g. component type Options in namespace App.Settings gives the table
            // App.Settings.OptionsText.
            if (table.Length == 0)
            {
                //// By default the resource table name is the class containing the the description with Text added.
                table = basePropertyDescriptor.ComponentType.Namespace + "." + basePropertyDescriptor.ComponentType.Name + "Text";
            }

            // A new ResourceManager is made only when the table differs from the cached one, so
            // consecutive lookups in one table share it.
            if (table != this._tableName)
            {
                //// Keep the last one we used as we expect it to be reused.
                logger.DebugFormat("Getting resource {0} from {1}", table, basePropertyDescriptor.ComponentType.Assembly.Location);

                _resManager = new ResourceManager(table, basePropertyDescriptor.ComponentType.Assembly);
                _tableName = table;
            }

            try
            {
                // GetString returns null for a missing key, which becomes an empty string. A
                // missing table surfaces here as a MissingManifestResourceException.
                value = _resManager.GetString(resourceId, CultureInfo.CurrentCulture);

                if (value == null)
                {
                    logger.DebugFormat("Unable to retrieve item with display name {0}", resourceId);
                    value = string.Empty;
                }
            }
            catch (MissingManifestResourceException x)
            {
                logger.Error(string.Format(CultureInfo.InvariantCulture, "Unable to get resource entry  {0} from a resource named {1}. Trying fallback resource table name.", resourceId, _resManager.BaseName), x);

                //// Fallback is to look in a resource with a name without Text on the end.
                table = basePropertyDescriptor.ComponentType.Namespace + "." + basePropertyDescriptor.ComponentType.Name;
                // The fallback drops the Text suffix and ignores any table named by the attribute,
                // e.g. App.Settings.Options. It also becomes the cached table, so the next lookup
                // in the original table builds a new manager.
                _resManager = new ResourceManager(table, basePropertyDescriptor.ComponentType.Assembly);
                _tableName = table;

                try
                {
                    value = _resManager.GetString(resourceId, CultureInfo.CurrentCulture);
                    if (value == null)
                    {
                        value = string.Empty;
                    }
                }
                catch (MissingManifestResourceException x2)
                {
                    // If the fallback table is also missing, value keeps its initial empty string.
                    logger.Error(string.Format(CultureInfo.InvariantCulture, "Unable to get resource entry - Missing item {0} from a resource named {1}.", resourceId, _resManager.BaseName), x2);
                }
            }

            // The returned value is never null: each path leaves it as a resource string or an
            // empty string.
            return value;
        }

        #endregion
    }

    #endregion
}
