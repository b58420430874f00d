/*
 * Wraps an item with a selected flag, and the generic form redeclares Item with a covariant, typed
 * result.
 */
namespace Tormera.Common.Gui.ViewModel
{
    public interface ISelectableItem
    {
        bool Selected { get; set; }
        object Item { get; }
    }

    public interface ISelectableItem<out TItem> : ISelectableItem
    {
        new TItem Item { get; }
    }
}
