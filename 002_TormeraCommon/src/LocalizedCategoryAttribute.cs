/*
 * Gives a property category a localized name that is read once, at construction, from resources in
 * the assembly of a given type. The constructor resolves the name and stores it, and
 * GetLocalizedString later returns that stored text whatever value it is passed. The lookup first
 * uses a resource table named after the type plus Text. If that table is missing, it uses one
 * named by the type's full name, and any missing or empty result becomes Default.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using log4net;

namespace Tormera.Common
{
    // Provides a localized attribute
    [AttributeUsage(AttributeTargets.Property)]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public sealed class LocalizedCategoryAttribute : CategoryAttribute
    {
        private string _localizedVal;
        private string _tableName;
        private ResourceManager _resManager;
        ILog logger = LogManager.GetLogger(typeof(LocalizedCategoryAttribute));

        /// <summary>
        /// The base is built without a category value, so the text shown comes from
        /// GetLocalizedString.
        /// </summary>
        public LocalizedCategoryAttribute(Type dataType, string value) : base()
        {
            ReadLocalValue(dataType, value);
        }

        // Performs the localized lookup
        protected override string GetLocalizedString(string value)
        {
            return _localizedVal;
        }

        //used to read the localized value from resx files
        private void ReadLocalValue(Type dataType, string displayName)
        {
            var convertedValue = string.Empty;
            // The resource base name is the type's full name plus Text, so Tormera.Common.Foo
            // reads Tormera.Common.FooText.
            var newTableName = dataType.FullName + "Text";
            // On the constructor's call _tableName is still null, so the ResourceManager for the
            // Text table is built here.
            if (newTableName != _tableName)
            {
                logger.DebugFormat("Getting resource {0} from {1}", newTableName, dataType.Assembly.Location);
                _resManager = new ResourceManager(newTableName, dataType.Assembly);
                _tableName = newTableName;
            }

            try
            {
                // GetString gives null for a missing key, and that becomes an empty string. A
                // missing resource table throws MissingManifestResourceException instead, which is
                // handled below.
                convertedValue = _resManager.GetString(displayName,
                    CultureInfo.CurrentCulture);
                if (convertedValue == null)
                {
                    logger.DebugFormat("Unable to retrieve item with display name {0}", displayName);
                    convertedValue = string.Empty;
                }
            }
            catch (MissingManifestResourceException mrex)
            {
                logger.Error(
                    string.Format(CultureInfo.InvariantCulture,
                        "Unable to get resource entry  {0} from a resource named {1}. Trying fallback resource table name.",
                        displayName, _resManager.BaseName), mrex);
                try
                {
                    // The fallback table is named by the type's full name alone, so
                    // Tormera.Common.Foo is read instead of Tormera.Common.FooText. A second
                    // failure is only logged.
                    newTableName = dataType.FullName;
                    _resManager = new ResourceManager(newTableName,
                        dataType.Assembly);
                    _tableName = newTableName;
                    convertedValue = _resManager.GetString(displayName,
                        CultureInfo.CurrentCulture);
                    if (convertedValue == null)
                    {
                        convertedValue = string.Empty;
                    }
                }
                catch (MissingManifestResourceException mrex2)
                {
                    logger.Error(
                        string.Format(CultureInfo.InvariantCulture,
                            "Unable to get resource entry - Missing item {0} from a resource named {1}.",
                            displayName, _resManager.BaseName), mrex2);
                }
            }

            // A null, missing or empty entry ends here, so the category shows as Default rather
            // than blank.
            if (string.IsNullOrEmpty(convertedValue))
            {
                convertedValue = "Default";
            }

            _localizedVal = convertedValue;
        }
    }
}
