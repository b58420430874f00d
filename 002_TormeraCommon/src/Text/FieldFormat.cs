namespace Tormera.Common.Text
{
    /// <summary>
    /// The FieldFormat enumeration provides a mechanism for reporting objects to convert values
    /// in their reports into special codes to embed in the reports.  It provides
    /// specifc common means of characters by which to separate reporting fields in numeric-
    /// only report layouts.
    /// </summary>
    ///
    /// <para>Anywhere the text will be written into a report format, the FieldFormat is used
    /// to determine the actual numeric values to substitute into the text.</para>
    public enum FieldFormat
    {
        /// <summary>
        /// A field to be right-padded with zero's, such as would be used in Heavenly
        /// or Earlybird, was printed.
        /// </summary>
        ZeroPadded,
        /// <summary>
        /// All numbers in this mode are formatted as having been setup to
        /// expect a printing buffering which is sufficiently long.  The total field width is
        /// field length plus one for every digit in the field.
        /// </summary>
        SpacePaddedRightJustified,
        /// <summary>
        /// Indicates that the fields should be separated by a comma only (CSV).
        /// </summary>
        CommaDelimited,
        /// <summary>
        /// Indicates that the fields should be separated with a comma and a space.
        /// </summary>
        CommaSpaceDelimited
    }
}
