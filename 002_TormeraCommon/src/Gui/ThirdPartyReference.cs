/*
 * Holds one credited component's name, details text and the action run to show its details; all
 * three are set once in the constructor and are read-only after that.
 */
using System;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// A third-party component credited in the about panel.
    /// </summary>
    public class ThirdPartyReference : IThirdPartyReference
    {
        public ThirdPartyReference(string name, string detailsText, Action detailOperation)
        {
            Name = name;
            DetailsText = detailsText;
            DetailOperation = detailOperation;
        }

        public string Name { get; }
        public string DetailsText { get; }
        public Action DetailOperation { get; }
    }
}
