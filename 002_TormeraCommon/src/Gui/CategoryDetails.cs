/*
 * Holds a category's name and its small and large images, all set only in the constructor.
 */
using System.Drawing;

namespace Tormera.Common.Gui
{
    public class CategoryDetails : ICategoryDetails
    {
        public CategoryDetails(string name, Image smallImage, Image largeImage)
        {
            Name = name;
            SmallImage = smallImage;
            LargeImage = largeImage;
        }

        public string Name { get; private set; }

        public Image SmallImage { get; private set; }

        public Image LargeImage { get; private set; }
    }
}
