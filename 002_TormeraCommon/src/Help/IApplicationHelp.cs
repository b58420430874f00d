/*
 * Shows application help and maps navigation locations to topics through expressions, either for
 * one location or for locations starting with a given text.
 */
using Tormera.Common.Gui;

namespace Tormera.Common.Help
{
    public interface IApplicationHelp
    {
        void Show();

        ApplicationHelpExpression ForLocation(string location);

        ApplicationHelpExpression ForLocationStarting(string location);

        INavigable Navigator { get; set; }
    }

    /// <summary>
    /// Because this interface is internal, only this assembly can register lookups through it.
    /// </summary>
    internal interface IApplicationHelpInternal
    {
        void AddSimpleLookup(string location, string topic);

        void AddCustomLookup(IHelpLookup lookup);
    }
}
