/*
 * Task settings with an expiration option, expiry and next run times plus read-only local views of
 * them; they can be parsed from a string, written to one, and cloned.
 */
using System;

namespace Tormera.Common
{
    public interface ITaskSettings : ISettingsObject, IRaisesChanged
    {
        ExpirationOption ExpirationCondition { get; set; }
        DateTime Expires { get; set; }
        DateTime ExpiresLocal { get; }

        DateTime NextTimeToRun { get; set; }
        DateTime NextTimeToRunLocal { get; }
        ITaskSettings Parse(string settings);
        string ToString();
        ITaskSettings Clone();
    }
}
