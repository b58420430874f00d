using System;
using Exortech.NetReflector;
using Tormera.Common.Properties;

namespace Tormera.Common.NameHandling
{
    [ReflectorType( "RenameAsCopyNameHandler" )]
    public class RenameAsCopyNameHandler : NestedNameHandlerBase
    {
        /// <summary>
        /// This handler adds no name of its own; it only de-duplicates the inner handler's result.
        /// </summary>
        private readonly IFileUtility   _fileUtil;

        /// <summary>Initializes a new instance of the <see cref="RenameAsCopyNameHandler"/> class.</summary>
        public RenameAsCopyNameHandler() : this( new FileUtility( null ), null )
        {

        }

        public RenameAsCopyNameHandler( INameHandler innerHandler ) : 
            this( new FileUtility( null ), innerHandler ) 
        { 
        }

        /// <summary>
        /// This constructor accepts a supplied file utility, so existence checks can be replaced.
        /// </summary>
        internal RenameAsCopyNameHandler( IFileUtility fileUtility, INameHandler innerHandler ) : base( innerHandler )
        {
            _fileUtil = fileUtility;
        }

        /// <summary>Gets the file name, made unique if the proposed one already exists.</summary>
        /// <param name="parameters">The parameters.</param>
        public override string FileName( IParameterResolver parameters )
        {
            // Requires an inner handler; without one this throws.
            string proposed = InnerHandler.FileName( parameters );
            if( _fileUtil.Exists( proposed ) ) { 
                // Only the leaf name's extension is split off, so "a.b\c" stays whole.
                proposed = _fileUtil.GetUniquePath( proposed );
            }
            return proposed;
        }

        /// <summary>
        /// Unused, because FileName is overridden and never calls this.
        /// </summary>
        protected override string LocalFileName( IParameterResolver parameters )
        {
            return string.Empty;
        }
    }
}
