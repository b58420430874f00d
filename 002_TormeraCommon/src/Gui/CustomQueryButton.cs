using System.Resources;
using System.Windows.Forms;
using Tormera.Common;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// A more configurable version of the standard Windows button that allows full control of the
    /// button text.
    /// </summary>
    public sealed class CustomQueryButton : Button
    {
        /// <summary>
        /// Creates a new instance of <see cref="CustomQueryButton"/> using the specified text and
        /// dialog result. Default values for AutoSize and Text properties are applied, setting
        /// up the button as if dropped from the standard toolbox and then AutoSize was enabled
        /// and a default Text value supplied.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="text"></param>
        public CustomQueryButton(DialogResult result, string text = null)
        {
            DialogResult = result;
            AutoSize = true;
            // A null or empty text falls back to a localized string looked up by the result's enum
            // name, such as "OK" or "Cancel".
            Text = string.IsNullOrEmpty(text) ? DefaultTextForResult(result) : text;
        }

        private string DefaultTextForResult(DialogResult result)
        {
            ResourceManager resourceManager = CommonResources.ResourceManager;
            // The lookup uses CurrentCulture. A missing key gives null text.
            return resourceManager.GetString(result.ToString(), System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
