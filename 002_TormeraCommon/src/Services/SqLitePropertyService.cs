/*
 * Stores named properties as rows through NHibernate, opening a short-lived session for each
 * database access and keeping no session between calls. SetValue reads the current row first, then
 * either saves a new typed property or updates the existing one only when the value differs.
 * SetDefaultValue uses SetValue only for keys not yet stored. GetValue<TType> converts stored
 * values, parsing enums from their text and falling back to defaults with a log message when a
 * value is missing or does not fit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using log4net;
using NHibernate;
using NHibernate.Exceptions;
using Tormera.Common.Properties;

namespace Tormera.Common.Services
{
    public class SqLitePropertyService : IPropertyService
    {
        /// <summary>
        /// Source of the sessions each method opens and disposes before returning.
        /// </summary>
        private readonly ISessionFactory _sessionFactory;
        private readonly ILog _logger = LogManager.GetLogger(typeof(SqLitePropertyService));

        public SqLitePropertyService(ISessionFactory sessionFactory)
        {
            _sessionFactory = sessionFactory;
        }

        /// <summary>
        ///     Set the value of the specified property if it does not already exist.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="theValue">The value.</param>
        public void SetDefaultValue(string key, object theValue)
        {
            // The key is looked up, and if it is missing SetValue looks it up again before saving;
            // a GenericADOException during that write is only logged as a warning.
            try
            {
                var property = LoadValueFromDataPersistence(key);
                if (property == null)
                {
                    try
                    {
                        SetValue(key, theValue);
                    }
                    catch (GenericADOException e)
                    {
                        _logger.WarnFormat(Resources.GenericExceptionSettingDefaultPropertyValue, key);
                        _logger.Debug("Exception associated with previous message.", e);
                    }
                }
            }
            catch (Exception e)
            {
                // Lookup failures and any other write failure are logged, then rethrown with their
                // original stack.
                _logger.Error("Unable to set default value for key " + key, e);
                throw;
            }
        }

        /// <summary>
        /// Sets the specified parameter value.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="theValue">The value.</param>
        public void SetValue(string parameterName, object theValue)
        {
            // Null is checked before any lookup; the resource message says null property values
            // are not allowed.
            ValidateParameter.IsNotNull(() => theValue, Resources.NullPropertyValueNotAllowed);

            var property = LoadValueFromDataPersistence(parameterName);
            if (property == null)
            {
                // A new key gets its property type from the value's runtime type and is saved and
                // committed in its own transaction.
                property = theValue.AsPropertyNamed(parameterName);
                if (_sessionFactory != null)
                {
                    using (var session = _sessionFactory.OpenSession())
                    {
                        using (var transaction = session.BeginTransaction())
                        {
                            session.Save(property);
                            transaction.Commit();
                        }
                    }
                }
            }
            else
            {
                // Equals compares boxed values. A string property passed int 5 compares "5" with
                // 5, finds them unequal, stores "5" again and issues an update.
                if (!Equals(property.ValueAsObject, theValue))
                {
                    property.ValueAsObject = theValue;
                    if (_sessionFactory != null)
                    {
                        using (var session = _sessionFactory.OpenSession())
                        {
                            using (var transaction = session.BeginTransaction())
                            {
                                // The property came from a session already closed in
                                // LoadValueFromDataPersistence, so it is attached here through
                                // Update.
                                session.Update(property);
                                transaction.Commit();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Load IProperty from the data persistence store.
        /// </summary>
        /// <param name="parameterName"> Name of the property. </param>
        private IProperty LoadValueFromDataPersistence(string parameterName)
        {
            // The returned property is detached once this session is disposed; Key is the mapped
            // id, so at most one row matches.
            using (var session = _sessionFactory.OpenSession())
            {
                return session.Query<IProperty>().SingleOrDefault(possibleProperty => possibleProperty.Key == parameterName);
            }
        }

        /// <summary>
        /// Retrieves the property value for the given parameter name.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        public object GetValue(string parameterName)
        {
            using (var session = _sessionFactory.OpenSession())
            {
                var property = session.Query<IProperty>().SingleOrDefault(possibleProperty => possibleProperty.Key == parameterName);
                // A missing key yields null rather than an exception.
                return property == null ? null : property.ValueAsObject;
            }
        }

        /// <summary>
        /// Get the value for the given parameter by invoking GetValue(string) and casting it to desired type.
        /// </summary>
        /// <typeparam name="TType">The type to return.</typeparam>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <returns>The value associated with the parameter.</returns>
        public TType GetValue<TType>(string parameterName)
        {
            TType result;

            var type = typeof(TType);
            // Enum values are parsed case-sensitively from the stored text. Stored "Red" parses to
            // member Red, while "red" throws ArgumentException and falls back below.
            if (type.IsEnum)
            {
                var selectedValue = GetValue(parameterName)?.ToString() ?? string.Empty;
                if (!string.IsNullOrEmpty(selectedValue))
                {
                    try
                    {
                        result = (TType)Enum.Parse(type, selectedValue, false);
                    }
                    catch (ArgumentException e)
                    {
                        result = default(TType);
                        // The DefaultValueAttribute is read from the enum type itself; without one
                        // the result stays default(TType), the member with value 0.
                        var attributes = (System.ComponentModel.DefaultValueAttribute[])type.GetCustomAttributes(typeof(System.ComponentModel.DefaultValueAttribute), false);
                        if (attributes.Length > 0)
                        {
                            result = (TType)attributes[0].Value;
                        }

                        _logger.DebugFormat("The value {0} cannot be converted to an enumeration of type {1}. The default value of {2} will be used instead.", selectedValue, type.Name, result);
                        _logger.Debug("Underlying exception associated with last message.", e);
                    }
                }
                else
                {
                    // A missing or empty enum value returns default(TType) and logs a warning.
                    result = default(TType);
                    _logger.WarnFormat(CultureInfo.CurrentCulture, "Unable to locate a {0} property named {1}. The default value of {2} will be returned.".FormatWith(type.Name, parameterName, result));
                }
            }
            else
            {
                try
                {
                    // A plain cast needs the exact stored type: an IntegerProperty holds an int,
                    // so GetValue<long> fails and returns 0. A missing key gives null, which
                    // becomes 0 for GetValue<int> after a warning, but null without a warning for
                    // GetValue<string>.
                    result = (TType)GetValue(parameterName);
                }
                catch (Exception e)
                {
                    _logger.WarnFormat(CultureInfo.CurrentCulture, "Unable to locate a {0} property named {1}. The default value for a {0} will be returned.".FormatWith(typeof(TType).Name, parameterName));
                    _logger.Debug("Underlying exception associated with last message.", e);
                    result = default(TType);
                }
            }

            return result;
        }

        public IEnumerator<IProperty> GetEnumerator()
        {
            using (var session = _sessionFactory.OpenSession())
            {
                // ToList loads all rows before the session closes, so the enumerator walks a
                // snapshot that stays usable after disposal.
                var properties = session.Query<IProperty>().Select(property => property).ToList();

                return properties.GetEnumerator();
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
