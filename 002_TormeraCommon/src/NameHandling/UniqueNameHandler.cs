using Exortech.NetReflector;

namespace Tormera.Common.NameHandling
{
    /// <summary>
    /// Makes the inner handler's name unique by asking the file utility for a new path if the name
    /// already exists.
    /// </summary>
    [ReflectorType( "UniqueNameHandler" )]
    public class UniqueNameHandler : NestedNameHandlerBase
    {
        private readonly IFileUtility   _fileUtility;

        /// <summary>Initializes a new instance of the <see cref="UniqueNameHandler"/> class.</summary>
        public UniqueNameHandler() : this( null, null ) { }

        /// <summary>
        /// The base gets null and the inner handler is set through the property afterwards, so
        /// InnerHandlerChanged is raised, although no one can have subscribed yet.
        /// </summary>
        public UniqueNameHandler( INameHandler innerHandler, IFileUtility fileUtility = null ) : base( null )
        {
            InnerHandler = innerHandler;
            _fileUtility = fileUtility ?? new FileUtility( null );
        }
        
        /// <summary>Gets the file name, made unique if the proposed one already exists.</summary>
        /// <param name="parameters">The parameters.</param>
        public override string FileName( IParameterResolver parameters )
        {
            // Requires an inner handler; with none this throws.
            string proposed = InnerHandler.FileName( parameters );
            if( _fileUtility.Exists( proposed ) ) {
                // Only the leaf name's extension is split off; with none, the suffix is empty.
                proposed = _fileUtility.GetUniquePath( proposed );
            }
            return proposed;
        }

        protected override string LocalFileName( IParameterResolver parameters )
        {
            return string.Empty;
        }
    }
}
