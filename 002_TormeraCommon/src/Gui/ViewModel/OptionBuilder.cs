using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

namespace Tormera.Common.Gui.ViewModel
{
    /// <summary>
    /// A static class to support the building of typed option lists meant for user selection based 
    /// on a given <see cref="System.Enum"/>.
    /// </summary>
    public static class OptionBuilder
    {
        /// <summary>
        /// Constructs an ordered collection of options from a given <see cref="System.Enum"/>
        /// that can be easily bound to a UI list selection control.
        /// </summary>
        /// <typeparam name="TEnumeration">
        /// The type of the enumeration to build options from.
        /// </typeparam>
        /// <param name="resourceManager">
        /// Used to find localized name overrides for the options being created.  Resources should
        /// match the name of the member in the enumeration.
        /// </param>
        /// <param name="shouldInclude">
        /// Allows specification of whether a value should be included in the list.
        /// </param>
        public static IEnumerable<ListOption<TEnumeration>> GetValuesFromEnumeration<TEnumeration>(
            ResourceManager resourceManager, Predicate<TEnumeration> shouldInclude)
            where TEnumeration : Enum
        {
            // A null predicate includes every member.
            shouldInclude = shouldInclude ?? (p => true);
            Localization.EnumLocalizer<TEnumeration> localizer = new Localization.EnumLocalizer<TEnumeration>(resourceManager, true);
            // Order follows Enum.GetValues, which is ascending by underlying value.
            var options =
                from enumeration in
                (from TEnumeration value in Enum.GetValues(typeof(TEnumeration))
                where shouldInclude(value)
                select value)
                select new ListOption<TEnumeration>(enumeration, localizer.GetLocalName(enumeration));

            // The query is deferred, so the predicate and the localizer run each time the result
            // is enumerated.
            return options;
        }
    }
}
