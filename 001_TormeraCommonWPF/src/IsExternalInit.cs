namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Lets the compiler emit <c>init</c> accessors (ColumnDescriptor) on net48, which lacks this type.
    /// </summary>
    internal static class IsExternalInit
    {
    }
}
