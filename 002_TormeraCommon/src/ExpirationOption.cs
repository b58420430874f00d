/*
 * Whether something never expires or expires at a set time. Each member carries a Description
 * string.
 */
using System.ComponentModel;

namespace Tormera.Common
{
    public enum ExpirationOption
    {
        [Description("ExpirationOption.Never")]
        Never,
        [Description("ExpirationOption.AtDateTime")]
        AtDateTime
    }
}
