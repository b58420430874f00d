using System.Windows;
using Tormera.Common.WPF.Interfaces;

namespace Tormera.Common.WPF.Behaviors
{
    /// <summary>
    /// Finds resources in the running WPF application's resources; null without an application.
    /// </summary>
    public class ResourceFinderShim : IResourceFinderShim
    {
        public object TryFindResource(object key)
        {
            return Application.Current?.TryFindResource(key);
        }
    }
}
