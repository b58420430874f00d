/*
 * Holds property pages, which are added one at a time and removed all together, and exposes the
 * current page.
 */
namespace Tormera.Common.Gui
{
    public interface IPropertyPageContainer
    {
        void Add(IPropertyPage page);
        void RemoveAllPages();

        IPropertyPage CurrentPage { get; }
    }
}
