namespace Tormera.Common.IO
{
    /// <summary>
    /// <see cref="IWriter"/> is intended as a generic text output mechanism.
    /// </summary>
    public interface IWriter
    {
        /// <summary>
        /// Writes the specified line to the <see cref="IWriter"/> instance.
        /// </summary>
        /// <param name="line">The line of text to write.</param>
        void WriteLine(string line);

        /// <summary>
        /// Flushes any outstanding buffered data in the <see cref="IWriter"/>.
        /// </summary>
        void Flush();

        /// <summary>
        /// Closes any resources associated with this writer.
        /// </summary>
        void Close();
    }
}
