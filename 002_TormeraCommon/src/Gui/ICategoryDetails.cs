using System.Drawing;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// The ICategoryDetails interface provides details about the category to display on the
    /// tree control provided by the main form of the application.
    /// </summary>
    public interface ICategoryDetails
    {
        /// <summary>
        /// The name to display in the tree view.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// The image that appears to the left of the category name when the tree view
        /// is not located inside of a list view (Not currently used for the primary
        /// application main form).
        /// </summary>
        Image SmallImage { get; }
        /// <summary>
        /// The image that appears to the left of the category name when the tree view
        /// is located inside of a list view (used for the primary
        /// application main form).
        /// </summary>
        Image LargeImage { get; }
    }
}
