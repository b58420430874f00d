using Exortech.NetReflector;
using Tormera.Common.Gui;
using Tormera.Common.Localization;

namespace Tormera.Common.NameHandling
{
	/// <summary>
	/// Handler naming file by its type
	/// </summary>
	[ReflectorType( "FileTypeNameHandler" )]
    internal class FileTypeNameHandler : NestedNameHandlerBase
    {
        /// <summary>
        /// Enum names are looked up without a type prefix; a missing translation falls back to the
        /// enum value's name.
        /// </summary>
        private readonly EnumLocalizer<DataFileType> _localizer = 
            new EnumLocalizer<DataFileType>( CommonResources.ResourceManager );

		/// <summary>Initializes a new instance of the <see cref="FileTypeNameHandler"/> class.</summary>
		public FileTypeNameHandler() : base( null ){ }

		/// <summary>Gets the local name.</summary>
		/// <param name="parameters">The parameters.</param>
        protected override string LocalFileName(IParameterResolver parameters)
        {
            // The name depends on the current UI culture, so the same file type can give different
            // names on machines with different languages.
            var fileType = parameters.GetValue<DataFileType>("FileType");
            
            return _localizer.GetLocalName(fileType);
        }
    }
}
