using System;
using System.Globalization;
using System.IO;
using System.ComponentModel;
using Exortech.NetReflector;
using Tormera.Common.Properties;

namespace Tormera.Common.NameHandling
{
	/// <summary>
	/// Handler naming file with "long" format i.e. 500_000_0808020536.TSF
	/// </summary>
	[ReflectorType( "LongNameHandler" )]
	public class LongNameHandler : NestedNameHandlerBase
	{
		/// <summary>
		/// When false the name has no extension, leaving it to an outer handler to add one.
		/// </summary>
		[DefaultValue(false)]
		[ReflectorProperty("OriginalExtension", Required = false)]
		public bool OriginalExtension { get; set; }

        /// <summary>Initializes a new instance of the <see cref="LongNameHandler"/> class.</summary>
		public LongNameHandler() : base( null )
		{
		}

        /// <summary>
        /// Gives "[site]_[station]_MMddHHmm". Site "500", station "000" and 2 Aug 05:36 give
        /// "500_000_08020536"; the year is not included.
        /// </summary>
        protected override string LocalFileName(IParameterResolver parameters)
		{
		    // Checked explicitly because the value reads below would otherwise fail with a less
		    // clear exception.
		    if( parameters == null ){
		        throw new ArgumentNullException( nameof(parameters), Resources.NullParameterResolverNotAllowed );
		    }

			// The file name will be something like [site]_[station]_[MMddHHmm] with the original extension optionally appended
			string deviceId = parameters.GetValue("DeviceId1").ToString();
			// Throws if "DeviceId2" is missing, because ToString is called on the value directly.
			string stationId = parameters.GetValue("DeviceId2").ToString();
			object date = parameters.GetValue("DateStarted");
			DateTime dateStarted = Convert.ToDateTime( date, CultureInfo.InvariantCulture );

			string fileName = string.Format( CultureInfo.InvariantCulture, "{0}_{1}_{2,2:MM}{2,2:dd}{2,2:HH}{2,2:mm}",
				deviceId, stationId, dateStarted );

			if( OriginalExtension ) {
				// Path.GetExtension keeps the period, so ".TSF" is appended as is.
				var extension = Path.GetExtension(parameters.GetValue<string>("File"));
				fileName += extension;
			}
			
			return fileName;
		}
	}
}
