/*
 * Bit flags for message operations, where None is zero and members combine with bitwise OR.
 */
using System;

namespace Tormera.Common
{
    [Flags]
    public enum SupportedMessageOperationFlags
    {
        None = 0,
        FirstParameterIsFilePath = 0x00000001,
    }
}
