namespace Tormera.Common.Text
{
    /// <summary>
    /// The ITokenReplacer interface provides the bare minimum interface necessary
    /// to have "smart reporting" capabilities within the Connector.
    /// </summary>
    ///
    /// <para>This interface provides a means through which reporting strings
    /// may be formatted using custom codes that represent items of interest,
    /// such as the last date they were dumped, the current time and date, the firmware
    /// version running on a channel, etc.  All the items that may be included in a
    /// report string.</para>
    public interface ITokenReplacer<in TType>
    {
        /// <summary>
        /// Returns formatString with the tokens it knows filled in from tokenSource.
        /// </summary>
        string ReplaceKnownTokens(string formatString, TType tokenSource);
    }
}
