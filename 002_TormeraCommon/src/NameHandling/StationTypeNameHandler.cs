using Exortech.NetReflector;
using Tormera.Common.Gui;
using Tormera.Common.Localization;

namespace Tormera.Common.NameHandling
{
	/// <summary>
	/// Handler naming filename by adding station type to the name
	/// </summary>
	[ReflectorType( "StationTypeNameHandler" )]
    public class StationTypeNameHandler : NestedNameHandlerBase
    {
        /// <summary>
        /// Looks names up without a type prefix; if a resource is missing, the enum value's name is
        /// used instead.
        /// </summary>
        private readonly EnumLocalizer<StationType> _localizer = 
            new EnumLocalizer<StationType> ( CommonResources.ResourceManager );

		/// <summary>Initializes a new instance of the <see cref="StationTypeNameHandler"/> class.</summary>
		public StationTypeNameHandler() : base( null ){ }

		/// <summary>Gets the local file name.</summary>
		/// <param name="parameters">The parameters.</param>
        protected override string LocalFileName(IParameterResolver parameters)
        {
            // The name follows the current UI culture, so the same station type can be named
            // differently on different machines.
            var stationType = parameters.GetValue<StationType>("StationType");
            return _localizer.GetLocalName(stationType);
        }
   }
}
