using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;

namespace Tormera.Common
{
    /// <summary>
    /// Provides the ability to copy over similarly typed properties from one object to another.
    /// </summary>
    /// <typeparam name="TFirst">Type to copy from.</typeparam>
    /// <typeparam name="TSecond">Type to copy to.</typeparam>
    public class PropertyCopier<TFirst, TSecond>
        where TFirst : class
        where TSecond : class
    {
        private readonly TFirst _first;
        private readonly TSecond _second;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyCopier{TFirst,TSecond}"/> class.
        /// </summary>
        /// <param name="first">Object to copy properties from.</param>
        /// <param name="second">Object to copy properties to.</param>
        public PropertyCopier(TFirst first, TSecond second)
        {
            if (first == null) throw new ArgumentNullException(nameof(first));
            if (second == null) throw new ArgumentNullException(nameof(second));
            _first = first;
            _second = second;
        }

        /// <summary>
        /// Copies the similarly typed parameters from one object to the other.
        /// </summary>
        public void Copy()
        {
            // An always-true predicate copies every matching writable property.
            Copy(p => true);
        }

        /// <summary>
        /// Copies the similarly typed parameters (those which match the predicate) from one object to the other.
        /// </summary>
        /// <param name="predicate">Only copy object parameters that match this predicate.</param>
        public void Copy(Predicate<PropertyInfo> predicate)
        {
            // Matching works as in PropertyComparer: the same public name and exactly the same
            // type. Read-only target properties are skipped.
            foreach (PropertyInfo firstProperty in typeof(TFirst).GetProperties())
            {
                PropertyInfo secondProperty = null;
                try
                {
                    secondProperty = typeof(TSecond).GetProperty(
                        firstProperty.Name,
                        firstProperty.PropertyType);
                }
                catch (AmbiguousMatchException)
                {
                }

                try
                {
                    // The predicate receives the target property, not the source one.
                    if (secondProperty != null && secondProperty.CanWrite && predicate(secondProperty))
                    {
                        // A reference-typed value is assigned as is, so both objects then share
                        // the same instance, such as a list.
                        secondProperty.SetValue(_second, firstProperty.GetValue(_first, null), null);
                    }
                }
                catch (Exception e)
                {
                    // Any failure, whether in a getter, setter or the predicate, is wrapped with
                    // the property name. Properties copied before it stay copied, and later ones
                    // are not attempted.
                    throw new ArgumentException(
                        string.Format(CultureInfo.InvariantCulture, "Unable to copy property called {0}", firstProperty.Name), e);
                }
            }
        }
    }
}
