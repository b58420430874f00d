using System.Globalization;
using Tormera.Common.Properties;

namespace Tormera.Common
{
    /// <summary>
    ///     Gets a text name for a direction.
    /// </summary>
    public class DirectionText
    {
        /// <summary>
        ///     Initializes a new instance of the DirectionText class.
        /// </summary>
        /// <param name="degrees">The number of degrees from North (-1 for not set).</param>
        public DirectionText(int degrees)
            : this(degrees, GetTextFor(degrees))
        {
        }

        /// <summary>
        ///     Initializes a new instance of the DirectionText class.
        /// </summary>
        /// <param name="degrees">The number of degrees from North.</param>
        /// <param name="text">The text description of the direction.</param>
        public DirectionText(int degrees, string text)
        {
            Degrees = degrees;
            Text = text;
        }

        /// <summary>
        ///     Gets the number of degrees from North.
        /// </summary>
        public int Degrees { get; private set; }

        /// <summary>
        ///     Gets the text name of the direction.
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        ///     Gets the text name for a given number of degrees from North.
        /// </summary>
        /// <param name="degrees">The number of degrees from north.</param>
        /// <returns>A text name for the direction (if supported).</returns>
        private static string GetTextFor(int degrees)
        {
            // Adding 22 before dividing rounds to the nearest 45-degree point: 22 gives 0, 23
            // gives 45, 337 gives 315 and 338 wraps to 0.
            var standardDegrees = (((degrees + 22) % 360) / 45) * 45;
            // -1 selects DirectionTextNotSet, and values from 0 to 359 select DirectionText0
            // through DirectionText315.
            string directionText = degrees != -1 ? string.Format(CultureInfo.InvariantCulture, "DirectionText{0}", standardDegrees) : "DirectionTextNotSet";

            // The lookup returns null when no entry exists for the key.
            return Resources.ResourceManager.GetString(directionText, CultureInfo.CurrentCulture);
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
