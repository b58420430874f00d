namespace Tormera.Common.Converters
{
    /// <summary>
    /// One application-wide unit choice: a key, a display name and the converter parameters to use
    /// without and with the unit suffix.
    /// </summary>
    public class ApplicationUnitConverterParameter
    {
        public ApplicationUnitConverterParameter(string key, string displayName, ConverterParameterBase withoutUnits, ConverterParameterBase withUnits)
        {
            Key = key;
            DisplayName = displayName;
            WithoutUnits = withoutUnits;
            WithUnits = withUnits;
        }

        public string Key { get; private set; }
        public string DisplayName { get; private set; }
        public ConverterParameterBase WithoutUnits { get; private set; }
        public ConverterParameterBase WithUnits { get; private set; }
    }
}
