/*
 * Wraps any value in a property object chosen by its runtime type: bool gives BooleanProperty, int
 * gives IntegerProperty, and anything else, null included, gives StringProperty.
 */
using System;
using System.Linq.Expressions;
using Tormera.Common.Properties;

namespace Tormera.Common.Services
{
    public static class PropertyExtensions
    {
        public static IProperty AsPropertyNamed<TType>(this TType theValue, string parameterName)
        {
            IProperty result = null;

            if (theValue is Boolean)
            {
                result = new BooleanProperty(parameterName, false);
            }

            if (theValue is Int32)
            {
                result = new IntegerProperty(parameterName, 0);
            }

            if (result == null)
            {
                result = new StringProperty(parameterName, string.Empty);
            }

            // Assigning through ValueAsObject lets StringProperty store the value's ToString text,
            // so a long 7 becomes a string property holding "7".
            result.ValueAsObject = theValue;

            return result;
        }


    }
}
