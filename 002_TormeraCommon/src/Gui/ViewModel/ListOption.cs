/*
 * Pairs a value with its display text. ToString returns the text, so controls that show items
 * through ToString display that label, and both parts are fixed at construction.
 */
namespace Tormera.Common.Gui.ViewModel
{
    public class ListOption<TValueType>
    {
        public ListOption(TValueType value, string text)
        {
            Value = value;
            Text = text;
        }

        public TValueType Value { get; private set; }

        public string Text { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
