/*
 * Names a file as DeviceId1, an underscore, the DateStarted time as yyyyMMddHHmm, an underscore,
 * the ESN trimmed to its last ten characters, then the original file's extension.
 */
using System;
using System.Globalization;
using System.IO;
using Exortech.NetReflector;

namespace Tormera.Common.NameHandling
{
    [ReflectorType("EsnSiteDateNaming")]
    public class EsnSiteDateNaming : NestedNameHandlerBase
    {
        private const int MaximumEsnCharacters = 10;

        protected override string LocalFileName(IParameterResolver parameters)
        {
            // Path.GetExtension keeps the leading dot, so "x.tsf" contributes ".tsf" directly
            // after the ESN.
            string extension = Path.GetExtension( parameters.GetValue( "File" ).ToString());
            string deviceId = Convert.ToString( parameters.GetValue( "DeviceId1" ), CultureInfo.InvariantCulture);
            // Convert.ToString gives an empty string for a null ESN, which leaves an empty segment
            // after the second underscore.
            string esn = Convert.ToString( parameters.GetValue( "ESN" ), CultureInfo.InvariantCulture);
            DateTime date = Convert.ToDateTime( parameters.GetValue( "DateStarted" ), CultureInfo.InvariantCulture);

            if (!String.IsNullOrEmpty(esn))
            {
                int length = esn.Length;
                // Keeps the tail: a 12-character ESN drops its first two characters.
                if ( length > MaximumEsnCharacters)
                {
                    esn = esn.Substring(length - MaximumEsnCharacters);
                }
            }

            return string.Format( CultureInfo.InvariantCulture, "{0}_{1,4:yyyy}{1,2:MM}{1,2:dd}{1,2:HH}{1,2:mm}_{2}{3}",
                                                              deviceId,
                                                              date,
                                                              esn,
                                                              extension );
        }

        public EsnSiteDateNaming() : base( null ) { }

    }
}
