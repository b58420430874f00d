/*
 * Gets log4net loggers named by a type's full name, using the receiver itself when it is a Type,
 * or by a given string.
 */
using System;
using log4net;

namespace Tormera.Common {
    public static class LogExtensions {
        public static ILog Log<T>(this T type) {
            var typeToUse = type as Type ?? typeof(T);
            return Log(typeToUse.FullName);
        }

        public static ILog Log(this string objectName) {
            return LogManager.GetLogger(objectName);
        }
    }
}
