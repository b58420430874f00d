using System;

namespace Tormera.Common
{
    /// <summary>
    /// Event arguments for progress events.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the empty progress event arguments.
        /// </summary>
        /// <value>The empty.</value>
        public static readonly ProgressEventArgs Empty = new (string.Empty, 0, 0, 1);

        /// <summary>
        /// Gets the empty progress event arguments - this version is meant for level two.
        /// </summary>
        /// <value>The empty level two.</value>
        public static readonly ProgressEventArgs EmptyLevelTwo = new (string.Empty, 0, 0, 2);

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressEventArgs"/> class.
        /// </summary>
        /// <param name="processName">Name of the process this event is updating in.</param>
        /// <param name="stepsInProcess">The steps in process.</param>
        /// <param name="stepsCompleted">The steps completed.</param>
        /// <param name="level">The level.</param>
        public ProgressEventArgs(string processName, int stepsInProcess, int stepsCompleted, int level = 1)
        {
            // Values are stored as given. Nothing checks that StepsCompleted ≤ StepsInProcess or
            // that StepsInProcess is positive. Consumers computing a fraction must handle 0 of 0,
            // which both Empty and EmptyLevelTwo carry.
            ProcessName = processName;
            StepsInProcess = stepsInProcess;
            StepsCompleted = stepsCompleted;
            Level = level;
        }

        /// <summary>
        /// Gets the number of steps in the current progress.
        /// </summary>
        /// <value>The steps in process.</value>
        public int StepsInProcess { get; }

        /// <summary>
        /// Gets the number of steps completed in the current progress.
        /// </summary>
        /// <value>The steps completed.</value>
        public int StepsCompleted { get; }

        /// <summary>
        /// Gets the name of the process whose progress is being reported.
        /// </summary>
        /// <value>The name of the process.</value>
        public string ProcessName { get; }

        /// <summary>
        /// Gets the nesting level of this progress event.
        /// </summary>
        /// <value>The level.</value>
        public int Level { get; }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            // Doubled braces are literal braces, e.g. "{ProgressEventArgs Step 3 of 10 in level 1
            // process Scan}".
            return $"{{ProgressEventArgs Step {StepsCompleted} of {StepsInProcess} in level {Level} process {ProcessName}}}";
        }
    }
}
