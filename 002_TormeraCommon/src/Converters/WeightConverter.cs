/*
 * Defines fixed weight-conversion parameter sets and a converter whose default is the KIPS set.
 * Each set is a numerator/denominator ratio with a unit name and either a count of decimal places
 * or a function returning a composite format string, passed straight to ConverterParameterBase.
 * Sets come as plain and gross variants. Two option lists each pair a set with its labelled twin
 * so callers can choose between KIPS and tonnes, and the first entry of each list becomes the
 * application default.
 */
using System.Collections.Generic;

namespace Tormera.Common.Converters
{
    public class WeightConverter : ParameterizedConverterBase<WeightConverterParameter>
    {
        #region Private Members

        /// <summary>
        /// Names KIPS (ratio 50/45359, two decimal places) as this converter's default parameter
        /// set.
        /// </summary>
        protected override WeightConverterParameter GetDefaultConverterParameters()
        {
            return WeightConverterParameter.KIPS;
        }

        #endregion
    }

    public class WeightConverterParameter : ConverterParameterBase
    {
        #region Constructor

        /// <summary>
        /// Internal, so only this assembly can create parameter sets; outside code picks one of the
        /// public static instances below.
        /// </summary>
        internal WeightConverterParameter(int numerator, int denominator, string name, int decimalPlacesInConvertedString)
            :
            base(numerator, denominator, name, decimalPlacesInConvertedString)
        {
        }
        internal WeightConverterParameter(int numerator, int denominator, string name, System.Func<string> func)
            :
            base(numerator, denominator, name, func)
        {
        }
        #endregion

        public static readonly WeightConverterParameter Pounds = new WeightConverterParameter(50000, 45359, "LBS", 0);
        public static readonly WeightConverterParameter KIPS = new WeightConverterParameter(50, 45359, "KIPS", 2);
        /// <summary>
        /// Same ratio as KIPS, but its format comes from the returned composite format string,
        /// which shows one decimal and appends the unit.
        /// </summary>
        public static readonly WeightConverterParameter KIPSWithUnits = new WeightConverterParameter(50, 45359, "KIPS", () => "{0:F1} KIPS");
        /// <summary>
        /// The numerator is ten times that of KIPS and there are no decimals, giving a ratio of
        /// 500/45359.
        /// </summary>
        public static readonly WeightConverterParameter TenthsOfKIPS = new WeightConverterParameter(500, 45359, "KIPS", 0);
        public static readonly WeightConverterParameter HalfKilogram = new WeightConverterParameter(1, 1, "Half Kg", 0);
        public static readonly WeightConverterParameter HundredthsOfHalfKilogram = new WeightConverterParameter(1, 100, "Half Kg", 2);
        public static readonly WeightConverterParameter MetricTon = new WeightConverterParameter(1, 2000, "Tonnes", 0);
        public static readonly WeightConverterParameter MetricTonWithUnits =
            new WeightConverterParameter(1, 2000, "Tonnes", () => "{0:F1} T");
        public static readonly WeightConverterParameter TenthsOfMetricTon = new WeightConverterParameter(1, 200, "Tonnes", 1);

        /// <summary>
        /// Static fields initialize in textual order, so KIPS, MetricTon and their labelled twins
        /// must stay declared above this list or it would capture nulls; nameof(KIPS) yields the
        /// text "KIPS".
        /// </summary>
        public static readonly List<ApplicationUnitConverterParameter> WeightOptions = new List<ApplicationUnitConverterParameter>()
        {
            new ApplicationUnitConverterParameter(nameof(KIPS),"KIPS",KIPS, KIPSWithUnits),
            new ApplicationUnitConverterParameter("TONNES", "TONNES", MetricTon, MetricTonWithUnits),
        };

        /// <summary>
        /// Reads WeightOptions[0], so it relies on the list being declared first and on the KIPS
        /// entry staying at index 0.
        /// </summary>
        public static ApplicationUnitConverterParameter ApplicationDefaults = WeightOptions[0];

        /// <summary>
        /// Each gross set scales its plain counterpart's ratio by eight: 400000 against 50000 for
        /// pounds, 400 against 50 for KIPS, and 1/250 against 1/2000 for tonnes.
        /// </summary>
        public static readonly WeightConverterParameter GrossInPounds = new WeightConverterParameter(400000, 45359, "LBS", 0);
        public static readonly WeightConverterParameter GrossInKIPS = new WeightConverterParameter(400, 45359, "KIPS", 2);
        public static readonly WeightConverterParameter GrossInKIPSWithUnits = new WeightConverterParameter(400, 45359, "KIPS", () => "{0:F1} KIPS");
        public static readonly WeightConverterParameter GrossInTenthsOfKIPS = new WeightConverterParameter(4000, 45359, "KIPS", 0);
        public static readonly WeightConverterParameter GrossInMetricTon = new WeightConverterParameter(1, 250, "Tonnes", 0);
        public static readonly WeightConverterParameter GrossInMetricTonWithUnits =
            new WeightConverterParameter(1, 250, "Tonnes", () => "{0:F1} T");
        public static readonly WeightConverterParameter GrossInTenthsOfMetricTon = new WeightConverterParameter(1, 25, "Tonnes", 1);

        public static readonly List<ApplicationUnitConverterParameter> GrossWeightOptions = new List<ApplicationUnitConverterParameter>()
        {
            new ApplicationUnitConverterParameter("KIPS","KIPS",GrossInKIPS, GrossInKIPSWithUnits),
            new ApplicationUnitConverterParameter("TONNES", "TONNES", GrossInMetricTon,GrossInMetricTonWithUnits),
        };

        public static ApplicationUnitConverterParameter ApplicationGrossDefaults = GrossWeightOptions[0];
    }
}
