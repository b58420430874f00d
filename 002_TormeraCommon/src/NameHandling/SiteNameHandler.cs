using Exortech.NetReflector;
using Tormera.Common.Properties;

namespace Tormera.Common.NameHandling
{
	/// <summary>
	/// Handler naming file by its site device id
	/// </summary>
	[ReflectorType( "SiteNameHandler" )]
	public class SiteNameHandler : NestedNameHandlerBase
	{
		/// <summary>Initializes a new instance of the <see cref="SiteNameHandler"/> class.</summary>
		public SiteNameHandler() : base( null )
		{
		}

		/// <summary>Gets the local name.</summary>
		/// <param name="parameters">The parameters.</param>
		protected override string LocalFileName(IParameterResolver parameters)
		{
            // Throws if "DeviceId1" is missing, because ToString is called on the value directly.
            return parameters.GetValue("DeviceId1").ToString();
		}
	}
}
