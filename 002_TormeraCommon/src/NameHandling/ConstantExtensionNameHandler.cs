/*
 * Produces the inner handler's name with its extension replaced by, or extended with, a fixed
 * extension; with no inner handler the result is just the dot and extension, such as ".dat".
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using Exortech.NetReflector;

namespace Tormera.Common.NameHandling
{
	/// <summary>
	/// Handler replacing the file extension of the filename with a constant one
	/// </summary>
	[ReflectorType( "ConstantExtensionNameHandler" )]
	public class ConstantExtensionNameHandler : INestedNameHandler
	{
		private const string DefaultExtension = "dat";
		private string _extension;
		private bool _replaceExisting;

		public ConstantExtensionNameHandler() : this( null, DefaultExtension )
		{
		}

		public ConstantExtensionNameHandler( string extension ) : this( null, extension )
		{
		}

		/// <summary>
		/// Defaults give extension "dat" with replacement on; the two shorter constructors leave
		/// the inner handler null.
		/// </summary>
		public ConstantExtensionNameHandler( INameHandler innerHandler, string extension = DefaultExtension, bool replaceExistingExtension = true )
		{
			InnerHandler = innerHandler;
			_extension = extension;
			_replaceExisting = replaceExistingExtension;
		}

		#region INameHandler Members

		public string FileName( IParameterResolver parameters )
		{
			string fileName = string.Empty;

			if( InnerHandler != null ) {
				fileName = InnerHandler.FileName( parameters );
			}

			if( _replaceExisting ) {
				int period = fileName.LastIndexOf( '.' );
				int lastDirectorySeparator = fileName.LastIndexOf( Path.DirectorySeparatorChar );

				// Only a period after the last directory separator and not at index 0 counts:
				// "a.txt" becomes "a.dat", a name whose only period is in a directory part just
				// gains ".dat", and ".hidden" becomes ".hidden.dat".
				bool foundExtension = ((period > 0) && (period > lastDirectorySeparator));
				if( foundExtension ) {
					fileName = fileName.Substring( 0, period );
				}
			}

			fileName = string.Format( CultureInfo.InvariantCulture, "{0}.{1}", fileName, _extension );

			return fileName;
		}

		public bool IsEquivalentTo( INameHandler handler )
		{
			// Compares only the extension and the replacement flag; the inner handlers are not
			// compared.
			return handler is ConstantExtensionNameHandler other
				&& _extension == other.Extension
				&& _replaceExisting == other.ReplaceExistingExtension;
		}

		#endregion

		[ReflectorProperty( "Extension" )]
		public string Extension
		{
			get => _extension;
			set => _extension = value;
		}

		[ReflectorProperty( "ReplaceExistingExtension" )]
		public bool ReplaceExistingExtension
		{
			get => _replaceExisting;
			set => _replaceExisting = value;
		}

		[ReflectorProperty( "InnerHandler", InstanceTypeKey = "Type", Required=false )]
		[DefaultValue( (string)null )]
		public INameHandler InnerHandler { get; set; }

		public bool PrependDirectorySeparator {
			get {
				// Reports the inner nested handler's setting, false otherwise; assignments are
				// ignored.
				INestedNameHandler nestedHandler = InnerHandler as INestedNameHandler;
				return nestedHandler != null ? nestedHandler.PrependDirectorySeparator : false;
			}
			set { }
		}
	}
}
