/*
 * Keeps two observable lists for binding. Add-ins are appended through AddDetails. Third-party
 * references are seeded from the constructor and extended through AddThirdPartyReference. A null
 * constructor argument leaves the reference list empty instead of failing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Tormera.Common.Gui.ViewModel
{
    /// <summary>
    /// The right-hand panel of the About screen: the loaded add-ins and the third-party references.
    /// </summary>
    public class AboutPanelViewModel : IAboutControl
    {
        public AboutPanelViewModel(IEnumerable<IThirdPartyReference> thirdPartyReferences = null)
        {
            // The given items are copied into a new collection, so later changes to the caller's
            // sequence do not show here.
            ThirdPartyReferences = new ObservableCollection<IThirdPartyReference>(
                thirdPartyReferences ?? new IThirdPartyReference[0]);
        }

        public ObservableCollection<IGuiAddInObserver> AddIns { get; } = new ObservableCollection<IGuiAddInObserver>();

        public ObservableCollection<IThirdPartyReference> ThirdPartyReferences { get; }

        public void AddDetails(IGuiAddInObserver addIn)
        {
            AddIns.Add(addIn);
        }

        public void AddThirdPartyReference(IThirdPartyReference reference)
        {
            ThirdPartyReferences.Add(reference);
        }
    }
}
