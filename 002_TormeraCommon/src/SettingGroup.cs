using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace Tormera.Common
{
    /// <summary>
    /// Class that encapsulates the idea of a generalized group of settings stored in a dictionary.
    /// </summary>
    public class SettingGroup : Dictionary<string, string>
    {
        /// <summary>
        /// With the defaults, settings read and write as "a:1;b:2".
        /// </summary>
        private const char DefaultValueDelimeter = ':';
        private const char DefaultSettingDelimeter = ';';
        private readonly char _settingDelimeter;
        private readonly char _valueDelimeter;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingGroup" /> class, using values obtained from
        /// the specified setting string using the specified delimeters.
        /// </summary>
        /// <param name="settings">The settings string.</param>
        /// <param name="valueDelimeter">The value delimeter.</param>
        /// <param name="settingDelimeter">The setting delimeter.</param>
        /// <exception cref="ArgumentException">
        /// Thrown if the settings are not in the appropriate format.
        /// </exception>
        public SettingGroup(string settings, char valueDelimeter = DefaultValueDelimeter, char settingDelimeter = DefaultSettingDelimeter)
            : this(valueDelimeter, settingDelimeter)
        {
            if (!string.IsNullOrEmpty(settings))
            {
                // Every segment must split into exactly two parts. A trailing delimiter, as in
                // "a:1;", leaves an empty segment and throws, and so does "a:1:2".
                var segments = settings.Split(_settingDelimeter);
                foreach (var pair in from item in segments
                        select item.Split(_valueDelimeter))
                {
                    if (pair.Length != 2)
                    {
                        throw new ArgumentException(Properties.Resources.MalformedSettingsString, "settings");
                    }
                    // A repeated key overwrites the earlier one, so the last occurrence wins.
                    this[pair[0]] = pair[1];
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingGroup" /> class.
        /// </summary>
        public SettingGroup()
            : this(DefaultValueDelimeter, DefaultSettingDelimeter)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingGroup"/> class.
        /// </summary>
        /// <param name="valueDelimeter">The delimeter used between values.</param>
        /// <param name="settingDelimeter">The delimeter used between settings.</param>
        public SettingGroup(char valueDelimeter, char settingDelimeter)
        {
            _valueDelimeter = valueDelimeter;
            _settingDelimeter = settingDelimeter;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            // Entries come out in dictionary enumeration order. A key or value that contains a
            // delimiter will not parse back.
            var builder = new StringBuilder();
            foreach (var thisKeyValuePair in this)
            {
                if (builder.Length > 0)
                {
                    builder.Append(_settingDelimeter);
                }
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}{2}", thisKeyValuePair.Key, _valueDelimeter, thisKeyValuePair.Value);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Gets or sets the value with the specified index .
        /// </summary>
        /// <value>The value with the specified index.</value>
        public string this[string index]
        {
            // A missing key reads as an empty string instead of throwing. This indexer hides the
            // base one, so code holding a Dictionary reference still gets KeyNotFoundException.
            get { return ContainsKey(index) ? base[index] : string.Empty; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Converts from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns>SettingGroup.</returns>
        public static SettingGroup ConvertFromXml(string xml)
        {
            var retVal = new SettingGroup();
            var doc = new XmlDocument();
            // The root wrapper lets a fragment of sibling elements parse, so "<a>1</a><b>2</b>"
            // gives a=1 and b=2. InnerXml keeps nested markup as text. A text or comment node
            // under the root fails the XmlElement cast and throws.
            doc.LoadXml("<root>" + xml + "</root>");
            if (doc.DocumentElement != null)
            {
                foreach (XmlElement node in doc.DocumentElement.ChildNodes)
                {
                    retVal[node.Name] = node.InnerXml;
                }
            }
            return retVal;
        }
    }
}
