namespace Tormera.Common.Gui
{
    /// <summary>
    /// Holds semi-customizable gui constants and their default values.
    /// </summary>
    public static class GuiConstants
    {
        /// <summary>
        /// Default spacings, in pixels, for laying out controls.
        /// </summary>
        public static int SmallVerticalSpacing => 5;
        public static int GroupBoxFirstItemTop => 10;
        public static int GroupBoxFirstItemLeft => 5;
    }
}
