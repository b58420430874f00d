/*
 * Contributes nothing itself: returns the inner handler's name unchanged, without adding any
 * separator, or an empty string when there is no inner handler.
 */
using Exortech.NetReflector;

namespace Tormera.Common.NameHandling
{
    public class NullNestedNameHandler : NestedNameHandlerBase
    {
        public NullNestedNameHandler() : base( null )
        {
        }

        public override string FileName(IParameterResolver parameters)
        {
            if( InnerHandler == null ) {
                return LocalFileName(parameters);
            } else {
                return InnerHandler.FileName( parameters );
            }
        }

        protected override string LocalFileName(IParameterResolver parameters)
        {
           return string.Empty;
        }
    }
}
