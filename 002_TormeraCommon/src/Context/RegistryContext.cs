/*
 * Stores named settings as text values under one registry key, which the constructor opens for
 * writing or creates. If the key cannot be reached, the two access exceptions are logged and
 * construction then fails with InvalidOperationException, so an instance never holds a null key.
 * GetValue returns the raw value, or an empty string when the value is absent. The generic
 * overload turns that text into an enum or, through Convert.ChangeType, into another type.
 * SetValue writes every value as its ToString text, and a static property builds one shared
 * instance for the current user.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using log4net;
using Microsoft.Win32;
using Tormera.Core;

namespace Tormera.Common.Context
{
    public class RegistryContext : IContext, IParameterResolver
    {
        private readonly ILog _logger = LogManager.GetLogger(typeof(RegistryContext));

        private readonly RegistryKey _key;

        private static RegistryContext _userRegistryContext;

        public RegistryContext(RegistryKey root, string path)
        {
            try
            {
                // The key is opened writable first, and CreateSubKey runs only when OpenSubKey
                // returns null because the path does not exist. Exceptions other than the two
                // caught below propagate out of the constructor.
                _key = root.OpenSubKey(path, true) ?? root.CreateSubKey(path);
            }
            catch(UnauthorizedAccessException e)
            {
                _logger.Error("Encountered unauthorized access exception when attempting to access (or create) registry.", e);
            }
            catch(System.Security.SecurityException e)
            {
                _logger.Error("Encountered security exception when attempting to access (or create) registry.", e);
            }
            
            // Reaching this point with a null key means one of the catches above ran, so the
            // caller gets an exception naming the root and path instead of an object whose every
            // call would fail.
            if(_key == null)
            {
                var message = string.Format( CultureInfo.CurrentCulture , "Access to the registry area {0}\\{1} was not permitted. Please check user permissions.", root, path);
                throw new InvalidOperationException( message );
            }
        }

        #region IContext Members

        public object GetValue(string parameterName)
        {
            // A missing value comes back as an empty string, not null, so callers can call
            // ToString on the result without a check.
            return _key.GetValue(parameterName, string.Empty);
        }

        public TType GetValue<TType>(string parameterName)
        {
            TType result;
            Type type = typeof (TType);

            if (type.IsEnum)
            {
                // An absent value gives "", and Enum.Parse rejects it with ArgumentException,
                // which sends it to the default handling below. The parse is case-sensitive
                // because ignoreCase is false.
                string value = GetValue(parameterName).ToString();
                try
                {
                    result = (TType)Enum.Parse(type, value, false);
                }
                catch (ArgumentException e)
                {
                    result = default(TType);
                    // The fallback reads a DefaultValueAttribute placed on the enum type itself
                    // and uses the first one found. Without it the result is default(TType), the
                    // member whose value is zero.
                    var defaults =
                        (System.ComponentModel.DefaultValueAttribute[])
                        type.GetCustomAttributes(typeof (System.ComponentModel.DefaultValueAttribute), false);
                    if (defaults.Length > 0)
                    {
                        result = (TType)defaults[0].Value;
                    }
                    // The warning is skipped for an empty value, so an unset enum setting quietly
                    // takes the default.
                    if (!string.IsNullOrEmpty(value))
                    {
                        _logger.WarnFormat(
                            "The value {0} cannot be converted to an enumeration of type {1}. The default value of {2} will be used instead.",
                            value, type.Name, result);
                        _logger.Debug("Underlying exception associated with last message.", e);
                    }
                }
            }
            else
            {
                try
                {
                    // Values are written as strings, so other types are converted from the text,
                    // and a missing value (an empty string) gives default(TType).
                    object value = GetValue(parameterName);
                    // For example, stored "42" read as int gives 42 through ChangeType with the
                    // current culture, and stored "" gives 0. Only KeyNotFoundException is caught
                    // here, so text that cannot be converted raises from ChangeType.
                    if (value is string text && type != typeof(string))
                    {
                        return text.Length == 0 ? default(TType) : (TType)Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
                    }
                    // Values that are not strings are cast directly, and a string request returns
                    // the text unchanged.
                    result = (TType) value;
                }
                catch (KeyNotFoundException)
                {
                    return default (TType);
                }
            }
            return result;
        }

        public void SetValue(string parameterName, object theValue)
        {
            // A null value is stored as an empty string, so reading it back looks the same as a
            // value that was never set. For example, SetValue("Count", 5) stores "5".
            _key.SetValue(parameterName, (theValue != null ? theValue.ToString() : null) ?? string.Empty);
        }

        #endregion

        public static RegistryContext UserApplicationRegistryContext
        {
            get
            {
                // The first successful call builds and caches the instance, and later calls return
                // that same object.
                if( _userRegistryContext != null )
                    return _userRegistryContext;

                // GetEntryAssembly can return null, for example under an unmanaged host, so this
                // assembly's attributes are used in that case.
                var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
                var companyString = assembly.GetCompanyString();
                var productString = assembly.GetProductString();

                // The path is Software\{company}\{product} under HKEY_CURRENT_USER. If the
                // constructor throws, nothing is cached, so the next access tries again.
                _userRegistryContext = new RegistryContext(Registry.CurrentUser,
                    string.Format(
                        "Software\\{0}\\{1}"
                        , companyString
                        , productString));
                return _userRegistryContext;
            }
        }
    }
}
