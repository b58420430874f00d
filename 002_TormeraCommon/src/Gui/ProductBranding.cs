using System.Drawing;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// This interface provides access to the elements used to brand the product.
    /// </summary>
    public class ProductBranding : IProductBranding
    {
        /// <summary>
        /// This interface provides access to the elements used to brand the product.
        /// </summary>
        /// <param name="mainFormCaption">The caption for the main form.</param>
        /// <param name="icon">The icon for the application</param>
        public ProductBranding(string mainFormCaption, Icon icon )
        {
            // Both values are fixed at construction. The icon is kept as given and is not disposed
            // by this class.
            MainFormCaption = mainFormCaption;
            Icon = icon;
        }
        /// <summary>
        /// The caption that should be used for the main form.
        /// </summary>
        public string MainFormCaption { get; private set; }

        /// <summary>
        /// The icon to be used for the application.
        /// </summary>
        public Icon Icon { get; private set; }
    }
}
