using System;
using System.IO;
using System.ComponentModel;
using Exortech.NetReflector;

namespace Tormera.Common.NameHandling
{
    /// <summary>
    /// Base class for any handler that can have an inner handler
    /// </summary>
    public abstract class NestedNameHandlerBase : INestedNameHandler
    {
        /// <summary>
        /// The inner name is built first and ends up after this handler's local part.
        /// </summary>
        private INameHandler _innerNameHandler;
        
        /// <summary>
        /// This abstract method is implemented by derived classes to give
        /// us the name that they identify themselves as.  This
        /// is what will get prepended onto the name returned by
        /// the inner handler.
        /// </summary>
        protected abstract string LocalFileName(IParameterResolver parameters);

        /// <summary>Occurs when [inner handler changed].</summary>
        public event EventHandler InnerHandlerChanged;

        /// <summary>
        /// Directory separation is on by default; subclasses that produce suffixes, such as
        /// extensions, switch it off.
        /// </summary>
        protected NestedNameHandlerBase( INameHandler innerHandler = null )
        {
            // This flag is read by the outer handler; it decides whether this handler's result
            // becomes a subfolder of the outer one.
            PrependDirectorySeparator = true;
            _innerNameHandler = innerHandler;
        }

        /// <summary>Gets or sets the inner handler.</summary>
        /// <value>The inner handler.</value>
        [ReflectorProperty("InnerHandler", InstanceTypeKey="Type", Required=false)]
        [DefaultValue((string)null)]
        public INameHandler InnerHandler
        {
            get => _innerNameHandler;
            set {
                _innerNameHandler = value;
                
                // Raised on every assignment, even when the same handler is set again.
                if( InnerHandlerChanged != null ) {
                    InnerHandlerChanged.Invoke( this, EventArgs.Empty );
                }
            }
        }

		/// <summary>Gets or sets whether or not to prepend a directory separator when addding this folder to the path.</summary>
		/// <remarks>Default value: true</remarks>
		[ReflectorProperty( "PrependDirectorySeparator", Required = false )]
        [DefaultValue(true)]
	    public bool PrependDirectorySeparator { get; set; }

        #region INameHandler Members
        /// <summary>
        /// The result is the local part followed by the inner part, either joined directly or
        /// combined as a path.
        /// </summary>
        public virtual string FileName( IParameterResolver parameters )
        {
            string innerFileName = string.Empty;
            bool prependDirectory = false;

            if( _innerNameHandler != null ) {
                innerFileName = _innerNameHandler.FileName( parameters );
                if( _innerNameHandler is INestedNameHandler nestedHandler ) {
                    // The inner handler's flag is used, not this handler's. A non-nested inner
                    // handler is always concatenated directly.
                    prependDirectory = nestedHandler.PrependDirectorySeparator;
                }
            }

            var localName = LocalFileName( parameters );

            // Concatenating when either part is empty avoids Path.Combine producing a leading or
            // trailing separator.
            if (!prependDirectory || string.IsNullOrEmpty( innerFileName ) || string.IsNullOrEmpty( localName ))
            {   // Don't prepend the directory if not required nor have nothing to prepend on... and avoid concat issues
                return localName + innerFileName;
            }
            
        	// A rooted inner path would make Path.Combine drop the local part, so its root is
        	// removed first. Example: "C:\x" becomes "x".
        	if( Path.IsPathRooted( innerFileName ) ) {
        		innerFileName = innerFileName.Remove( 0, Path.GetPathRoot( innerFileName ).Length );
        	}
        	return Path.Combine( localName, innerFileName );
        }

        /// <summary>
        /// Determines if this handler is equivalent to the handler
        /// that is passed in.
        /// </summary>
        /// <param name="handler"></param>
        public virtual bool IsEquivalentTo( INameHandler handler )
        {
            bool result = true;
            
            // Types are compared by full name, so the inner handlers are never compared.
            if( GetType().FullName != handler.GetType().FullName ) {
                result = false;
            }

            if( handler is INestedNameHandler nestedHandler ) {
                if (PrependDirectorySeparator != nestedHandler.PrependDirectorySeparator ) {
                    result = false;
                }                
            }
            
            return result;
        }

        #endregion
    }
}
