/*
 * An attribute that names a resource string to use as the file dialog filter for a property. By
 * default it reads the "Filter" resource belonging to this attribute's own type.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Globalization;

namespace Tormera.Common.Gui
{
	[AttributeUsage( AttributeTargets.Property, AllowMultiple=false, Inherited=true) ]
	public sealed class FileEditorOptionsAttribute : Attribute
	{
		private Type resourceNamespaceType;
		private string resourceName;
        
		public FileEditorOptionsAttribute() : this( typeof(FileEditorOptionsAttribute), "Filter")
		{
		}

		public FileEditorOptionsAttribute( Type ResourceNamespaceType, string ResourceName)
		{
			resourceNamespaceType = ResourceNamespaceType;
			resourceName = ResourceName;
		}

		public string GetFilter()
		{
			// A new ResourceManager is built on each call from the type's full name. The string is
			// read in the current UI culture, and a missing name returns null.
			ResourceManager resourceManager = new ResourceManager( resourceNamespaceType);
			return resourceManager.GetString( resourceName, CultureInfo.CurrentCulture);
		}
	}
}
