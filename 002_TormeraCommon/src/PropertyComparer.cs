using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Tormera.Common
{
    /// <summary>
    /// Provides the ability to compare two objects with the same number of fields.
    /// </summary>
    /// <typeparam name="TFirst">Type of the first object.</typeparam>
    /// <typeparam name="TSecond">Type of the second object.</typeparam>
    public class PropertyComparer<TFirst, TSecond>
        where TFirst : class
        where TSecond : class
    {
        private readonly TFirst _first;
        private readonly TSecond _second;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyComparer{TFirst,TSecond}"/> class.
        /// </summary>
        /// <param name="first">First object to compare.</param>
        /// <param name="second">Second object to compare.</param>
        public PropertyComparer(TFirst first, TSecond second)
        {
            if (first == null) throw new ArgumentNullException(nameof(first));
            if (second == null) throw new ArgumentNullException(nameof(second));
            _first = first;
            _second = second;
        }

        /// <summary>
        /// Determines whether the parameters in each object are the same.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the parameters are the same on both objects, otherwise <c>false</c>
        /// </returns>
        public bool IsMatch()
        {
            var retVal = true;
            // Only TFirst's public properties are checked. A property counts only if TSecond has
            // one with the same name and exactly the same type. Others are skipped, so two objects
            // sharing no properties compare as a match.
            foreach (PropertyInfo firstProperty in typeof(TFirst).GetProperties())
            {
                PropertyInfo secondProperty = null;
                try
                {
                    // Ambiguous lookups, such as a property hidden with new, are treated as absent
                    // and skipped.
                    secondProperty = typeof(TSecond).GetProperty(
                        firstProperty.Name,
                        firstProperty.PropertyType);
                }
                catch (AmbiguousMatchException)
                {
                }

                if (secondProperty != null)
                {
                    var firstValue = firstProperty.GetValue(_first, null);
                    var secondValue = secondProperty.GetValue(_second, null);
                    // Static Equals treats two nulls as equal and compares boxed values by value.
                    // Other types use their own Equals.
                    if (!Equals(firstValue, secondValue))
                    {
                        retVal = false;
                        // The first difference decides the result.
                        break;
                    }
                }
            }

            return retVal;
        }
    }
}
