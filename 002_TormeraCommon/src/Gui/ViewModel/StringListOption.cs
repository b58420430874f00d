/*
 * A ListOption whose value is a string, paired with display text.
 */
namespace Tormera.Common.Gui.ViewModel
{
    public class StringListOption : ListOption<string>
    {
        public StringListOption(string value, string text)
            : base(value, text)
        {
        }
    }
}
