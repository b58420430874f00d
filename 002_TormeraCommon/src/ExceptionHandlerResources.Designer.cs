namespace Tormera.Common
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ExceptionHandlerResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ExceptionHandlerResources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Tormera.Common.ExceptionHandlerResources", typeof(ExceptionHandlerResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string AutomaticSubmissionDisabledForDevelopmentBuilds
        {
            get
            {
                return ResourceManager.GetString("AutomaticSubmissionDisabledForDevelopmentBuilds", resourceCulture);
            }
        }

        internal static string BugSubmissionDisabled
        {
            get
            {
                return ResourceManager.GetString("BugSubmissionDisabled", resourceCulture);
            }
        }

        internal static string DefaultFogBugzResponse
        {
            get
            {
                return ResourceManager.GetString("DefaultFogBugzResponse", resourceCulture);
            }
        }

        internal static string ExceptionDuringDeveloperBuildQuery
        {
            get
            {
                return ResourceManager.GetString("ExceptionDuringDeveloperBuildQuery", resourceCulture);
            }
        }

        internal static string LastChanceException
        {
            get
            {
                return ResourceManager.GetString("LastChanceException", resourceCulture);
            }
        }

        internal static string SubmitDevelopmentBuild
        {
            get
            {
                return ResourceManager.GetString("SubmitDevelopmentBuild", resourceCulture);
            }
        }

        internal static string SubmitDevelopmentBuildCaption
        {
            get
            {
                return ResourceManager.GetString("SubmitDevelopmentBuildCaption", resourceCulture);
            }
        }

        internal static string UserExceptionMessage
        {
            get
            {
                return ResourceManager.GetString("UserExceptionMessage", resourceCulture);
            }
        }
    }
}
