using System;
using System.Globalization;
using log4net;
using Exortech.NetReflector;

namespace Tormera.Common.NameHandling
{
    /// <summary>
    /// Generate file name from the date of acquisition, formatted with a configurable format.
    /// </summary>
    [ReflectorType( "DateNameHandler" )]
    public class DateNameHandler : NestedNameHandlerBase
    {
        /// <summary>
        /// Uses 24-hour "HH", so 01:30 and 13:30 give different names.
        /// </summary>
        public const string MonthDayHourMinute = "{0,2:MM}{0,2:dd}{0,2:HH}{0,2:mm}";
        public const string YearOnly = "{0,4:yyyy}";
        public const string MonthNumericAndText = "{0,2:MM} {0:MMMM}";

        /// <summary>
        /// Any composite format string taking the date as argument 0 is accepted; a bad one fails
        /// only when a name is built.
        /// </summary>
        private string dateFormat = MonthDayHourMinute;

        private readonly ILog logger = LogManager.GetLogger( typeof( DateNameHandler ));

        /// <summary>Initializes a new instance of the <see cref="DateNameHandler"/> class.</summary>
        public DateNameHandler() : base( null ) {}

        /// <summary>Initializes a new instance of the <see cref="DateNameHandler"/> class.</summary>
        public DateNameHandler(INameHandler innerHandler) : base( innerHandler ) {}

        /// <summary>Initializes a new instance of the <see cref="DateNameHandler"/> class.</summary>
        public DateNameHandler(string format) : this(null, format) {}

        /// <summary>Initializes a new instance of the <see cref="DateNameHandler"/> class.</summary>
        public DateNameHandler(INameHandler innerHandler, string format) : base( innerHandler )
        {
            dateFormat = format;
        }

        protected override string LocalFileName(IParameterResolver parameters)
        {
            // Throws if "DateStarted" cannot be converted to a date; that failure happens before
            // the try block and is not logged.
            DateTime dateStarted = Convert.ToDateTime( parameters.GetValue( "DateStarted" ), CultureInfo.InvariantCulture );
            string localName;

            try {
                // Format errors are logged and then rethrown, so the caller still sees the
                // failure.
                localName = string.Format( CultureInfo.InvariantCulture, dateFormat, dateStarted );
            } catch( Exception e ){
                logger.Error( "Caught exception generating local file name.", e );
                throw;
            }
            return localName;
        }

        /// <summary>Determines whether [is equivalent to] [the specified handler].</summary>
        /// <param name="handler">The handler.</param>
        /// <returns>
        ///     <c>true</c> if [is equivalent to] [the specified handler]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsEquivalentTo( INameHandler handler )
        {
            // Adds the format comparison to the base check of type and separator setting.
            bool result = base.IsEquivalentTo( handler );

            if( handler is DateNameHandler dateHandler ) {
                if( Format != dateHandler.Format ) {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>Gets or sets the date format.</summary>
        [ReflectorProperty( "Format", Required=false )]
        public string Format
        {
            get => dateFormat;
            set => dateFormat = value;
        }
    }
}
