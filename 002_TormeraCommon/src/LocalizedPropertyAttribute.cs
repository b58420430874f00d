/*
 * Attribute for a single property, inherited by overrides, carrying a resource name given at
 * construction plus optional description and table strings that stay empty unless set.
 */
namespace Tormera.Common {
    using System;

    [AttributeUsage(AttributeTargets.Property, AllowMultiple=false, Inherited=true)]
    public sealed class LocalizedPropertyAttribute : Attribute {

        public LocalizedPropertyAttribute(string name) {
            resourceName = name;
        }

        string resourceName = "";

        public string Name {
            get { return resourceName; } 
            set { resourceName = value;}
        }

        string resourceDescription = "";

        public string Description {
            get { return resourceDescription; }
            set { resourceDescription = value; }
        }

        string resourceTable = "";
        public string Table {
            get { return resourceTable; }
            set { resourceTable = value; }
        }
    }

}
