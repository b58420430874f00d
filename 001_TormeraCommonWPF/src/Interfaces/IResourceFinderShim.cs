namespace Tormera.Common.WPF.Interfaces;

/// <summary>
/// Looks up a resource by key, so GridViewColumns can find cell templates without an Application
/// in tests.
/// </summary>
public interface IResourceFinderShim
{
    /// <summary>Returns the resource, or null when none has that key.</summary>
    object TryFindResource(object key);
}
