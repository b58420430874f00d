namespace Tormera.Common
{
    /// <summary>
    /// The enumeration is used by the exclusive communications to show which state the task is in.
    /// </summary>
    public enum TaskStatus
    {
        /// <summary>
        /// Succeeded and Failed are the final states. The others come before completion.
        /// </summary>
        Initializing,
        Waiting,
        InProgress,
        Succeeded,
        Failed,
    }
}
