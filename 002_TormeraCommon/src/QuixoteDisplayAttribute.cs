using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Tormera.Common.Properties;
using log4net;
using System.Globalization;
using System.IO;
using Tormera.Core.ExceptionHandling;

namespace Tormera.Common
{
    /// <summary>
    /// An attribute class to specify a primary GUI to use and a fallback to use in case the primary fails
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class QuixoteDisplayAttribute : AssemblyReferencingAttribute
    {
        /// <summary>
        /// The cache is static and shared by every attribute instance, and it is not synchronized.
        /// Each caller gets the same control instance back. Only ClearCachedControls disposes the
        /// controls.
        /// </summary>
        internal static readonly Dictionary<string, object> CachedControls = new ();

        /// <summary>
        /// Initializes a new instance of the <see cref="QuixoteDisplayAttribute"/> class.
        /// </summary>
        private QuixoteDisplayAttribute()
        {
            OnlyUseSimpleGui = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuixoteDisplayAttribute"/> class with the specified control name.
        /// </summary>
        /// <param name="controlName">Fully qualified type name of the control (and assembly containing it or to use for display).</param>
        public QuixoteDisplayAttribute(string controlName)
            : this(string.Empty, controlName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuixoteDisplayAttribute" /> class with the specified control name and preferred display assembly.
        /// </summary>
        /// <param name="assemblyName">Fully qualified path of the assembly to use for display purposes.</param>
        /// <param name="controlName">Fully qualified type name of the control to use for display.</param>
        public QuixoteDisplayAttribute(string assemblyName, string controlName)
        {
            OnlyUseSimpleGui = false;
            AssemblyName = assemblyName;
            // AssemblyName is empty when the one-argument constructor is used. GetDisplayAttribute
            // calls SetAssemblyFromType with the settings type before returning the attribute.
            ControlName = controlName;
        }

        /// <summary>
        /// Gets the name of the control to use for display purposes.
        /// </summary>
        /// <value>The name of the control.</value>
        public string ControlName { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether to only use the original GUI. Default is false.
        /// </summary>
        /// <value><c>true</c> if only use original gui; otherwise, <c>false</c>.</value>
        [DefaultValue(false)]
        public bool OnlyUseSimpleGui { get; set; }

        /// <summary>
        /// Returns the attribute's specified display control.
        /// </summary>
        /// <returns>System.Object.</returns>
        public object GetSimpleGui()
        {
            var log = this.Log();
            object itemToReturn = null;
            // The key holds the assembly file name without folder or extension, plus the control
            // type, e.g. "Gui, Ns.Control". The same file name in two folders therefore shares one
            // cache entry.
            var itemKey = string.Format(CultureInfo.InvariantCulture, "{0}, {1}", Path.GetFileNameWithoutExtension(AssemblyFullName), ControlName);
            if (CachedControls.ContainsKey(itemKey))
            {
                itemToReturn = CachedControls[itemKey];
            }
            else
            {
                Assembly customGuiAssembly = null;
                // A missing file is not an error. Control falls through to the warning, and null
                // is returned.
                if (File.Exists(AssemblyFullName))
                {
                    try
                    {
                        customGuiAssembly = Assembly.LoadFrom(AssemblyFullName);
                    }
                    catch (Exception e)
                    {
                        // Load failures are logged and reported but not thrown, so the method
                        // returns null.
                        log.Error("Caught exception while attempting to load specified assembly.", e);
                        SubmitToFogbugz.SilentlySubmitException(e);
                    }
                }
                if (customGuiAssembly != null)
                {
                    try
                    {
                        // CreateInstance returns null for an unknown type instead of throwing.
                        // Only successful instances are cached, so failures are retried on every
                        // call.
                        itemToReturn = customGuiAssembly.CreateInstance(ControlName);
                        if (itemToReturn != null)
                        {
                            log.DebugFormat("Display control {0} from assembly {1} created.", ControlName, AssemblyFullName);
                            CachedControls.Add(itemKey, itemToReturn);
                        }
                        else
                        {
                            log.WarnFormat("Unable to create instance of type {0} using assembly {1}.", ControlName, AssemblyFullName);
                        }
                    }
                    catch (Exception e)
                    {
                        log.Error("Caught exception while attempting to create display control.", e);
                        SubmitToFogbugz.SilentlySubmitException(e);
                    }
                }
                else
                {
                    log.WarnFormat("Unable to find requested assembly {0}", AssemblyName);
                }
            }
            return itemToReturn;
        }

        /// <summary>
        /// Updates the GUI with the current settings values.
        /// </summary>
        /// <param name="control">The display control to update.</param>
        /// <param name="settings">The settings.</param>
        public void UpdateGuiWithSettings(object control, object settings)
        {
            var log = LogManager.GetLogger(typeof(QuixoteDisplayAttribute));
            // A control without ISettingsControl is left untouched, and only a warning is logged.
            var controlInterface = control as ISettingsControl;
            if (controlInterface != null)
            {
                controlInterface.SettingsObject = settings;
            }
            else
            {
                log.WarnFormat("Display control {0} from assembly {1} does not implement IQuixoteSettingsControl interface.", ControlName, AssemblyFullName);
            }
        }

        /// <summary>
        /// Gets the display attribute associated with an object of the specified type.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>The <see cref="QuixoteDisplayAttribute" /> used for GUI display.</returns>
        public static QuixoteDisplayAttribute GetDisplayAttribute(object settings)
        {
            var log = LogManager.GetLogger(typeof(QuixoteDisplayAttribute));
            if (settings == null)
            {
                throw new ArgumentNullException("settings", Resources.NullSettingsNotAllowed);
            }
            log.DebugFormat("Getting custom attributes for {0} object.", settings.GetType().FullName);
            QuixoteDisplayAttribute retVal = null;
            // With inherit set to true, an attribute on a base class also counts. AllowMultiple is
            // false, so at most one is found.
            var attributeList = settings.GetType().GetCustomAttributes(typeof(QuixoteDisplayAttribute), true);
            if (attributeList.Length != 0)
            {
                retVal = attributeList[0] as QuixoteDisplayAttribute;
            }
            else
            {
                log.WarnFormat("No QuixoteDisplayAttribute items are associated with objects of type {0}.", settings.GetType().FullName);
            }
            // The result is null when the type carries no attribute, and callers must check for
            // that.
            retVal?.SetAssemblyFromType(settings.GetType());
            return retVal;
        }

        public static void ClearCachedControls()
        {
            // Every cached value that implements IDisposable is disposed. Later GetSimpleGui calls
            // load and create fresh controls.
            foreach (var control in CachedControls.Values)
            {
                var disposable = control as IDisposable;
                disposable?.Dispose();
            }

            CachedControls.Clear();
        }
    }
}
