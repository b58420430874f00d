using Exortech.NetReflector;
using Tormera.Common.Properties;

namespace Tormera.Common.NameHandling
{
	/// <summary>
	/// Handler naming file by its station device id
	/// </summary>
	[ReflectorType( "StationNameHandler" )]
	public class StationNameHandler : NestedNameHandlerBase
	{
		/// <summary>Initializes a new instance of the <see cref="StationNameHandler"/> class.</summary>
		public StationNameHandler() : base( null )
		{
		}

		/// <summary>Gets the local name.</summary>
		/// <param name="parameters">The parameters.</param>
		protected override string LocalFileName(IParameterResolver parameters)
		{
            // Throws if "DeviceId2" is missing, because ToString is called on the value directly.
            return parameters.GetValue("DeviceId2").ToString();
		}
	}
}
