/*
 * Builds a message's text by passing it through named providers resolved from the container, one
 * per dot-separated segment of its Source, falling back to a text naming the message id when
 * nothing produced text.
 */
using System;
using System.Collections.Generic;
using StructureMap;

namespace Tormera.Common.Messages
{
    internal class LocalizedMessageProvider : ILocalizedMessageProvider
    {
        private readonly IContainer _container;

        public LocalizedMessageProvider( IContainer container )
        {
            _container = container;
        }

        public string GetLocalizedMessageFor( ITranslatableMessage message, string innerContent )
        {
            string result = innerContent ?? string.Empty;
            
            if( _container != null && !string.IsNullOrEmpty( message.Source )) {
                var sources = new List<string>( message.Source.Split( new []{'.'}, StringSplitOptions.RemoveEmptyEntries ));
                // Reversed so the last segment is asked first: for Source "A.B" the provider named
                // B runs, then A receives B's result as its inner content and may replace it.
                sources.Reverse();
                
                foreach( var source in sources ) {
                    var provider = _container.TryGetInstance<ILocalizedMessageProvider>( source );
                    if( provider != null )
                    {
                        result = provider.GetLocalizedMessageFor( message, result );
                    }
                }
            }
            
            if( string.IsNullOrEmpty( result ) )
                result = $"Unknown message : {message.MessageId}";
            
            return result;
        }
    }
}
