using System;
using System.Linq.Expressions;

namespace Tormera.Common
{
    /// <summary>
    /// Argument checks that name the parameter from the expression, e.g. IsNotNull(() => path).
    /// </summary>
    public static class ValidateParameter
    {
        /// <exception cref="ArgumentNullException">The parameter is null.</exception>
        public static void IsNotNull<T>(Expression<Func<T>> parameter, string message = null)
        {
            if (parameter.Compile()() == null)
            {
                throw message == null
                    ? new ArgumentNullException(GetName(parameter))
                    : new ArgumentNullException(GetName(parameter), message);
            }
        }

        /// <exception cref="ArgumentNullException">The parameter is null.</exception>
        /// <exception cref="ArgumentException">The parameter is not a T.</exception>
        public static void IsInstanceOfType<T>(Expression<Func<T>> parameter)
        {
            var value = parameter.Compile()();
            if (value == null)
            {
                throw new ArgumentNullException(GetName(parameter));
            }
            if (!(value is T))
            {
                throw new ArgumentException($"Expected an instance of {typeof(T).Name}.", GetName(parameter));
            }
        }

        private static string GetName<T>(Expression<Func<T>> parameter)
        {
            return (parameter.Body as MemberExpression)?.Member.Name ?? parameter.Body.ToString();
        }
    }
}
