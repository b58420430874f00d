using System;

namespace Tormera.Common.NameHandling {
    /// <summary>
    /// Helpers for building and editing handler chains, where each handler wraps its inner handler.
    /// </summary>
    public static class NameHandlerExtensions  {

        /// <summary>
        /// Changes the given handler in place and returns it, so the result is the new outermost
        /// link.
        /// </summary>
        public static INestedNameHandler Prepend(this INameHandler original, INestedNameHandler handler) {
		    handler.InnerHandler = original;
		    return handler;
        }

		/// <summary>Removes the first instance of a specific type of NestedNameHandler. </summary>
		/// <typeparam name="T">type to be removed</typeparam>
		/// <param name="original">Original name handler the instance will be extracted from.</param>
		/// <returns>NameHandler with the specific type removed. </returns>
		public static INameHandler RemoveFirst<T>(this INestedNameHandler original) where T : INestedNameHandler
		{
			//track the current node in the chain
			INameHandler currentHandler = original;
			//don't start to remove until after we find the specific handler.
			bool targetHandlerFound = false;
			//hold an intermediate nonnull nested handler so we can replace links in the chain later.
			INestedNameHandler nonNullLinkInChain = currentHandler as INestedNameHandler;

			//first check to see if the first element is actually the one we're looking for.
			if(nonNullLinkInChain is T)
			{
				//now that it's found, get rid of it.
				currentHandler = nonNullLinkInChain.InnerHandler;
			    // The removed head is simply skipped, and no link is changed; the returned chain
			    // starts at its inner handler.
			    nonNullLinkInChain = currentHandler as INestedNameHandler;
				targetHandlerFound = true;
			}

			// After removing the head, targetHandlerFound is already true, so the loop below
			// removes nothing more.
			INestedNameHandler previousHandler = currentHandler as INestedNameHandler;

			//starting from the original name handler, look at each node in the chain
			//until you hit the end.
			for(; nonNullLinkInChain != null; nonNullLinkInChain = nonNullLinkInChain.InnerHandler as INestedNameHandler)
			{
				//if this is the handler you're looking for...
				if(nonNullLinkInChain is T && (targetHandlerFound == false) )
				{
					//tell the original(last handler found) to point to whatever the remove_me one was pointing to.
				    if( previousHandler != null ) {
				        // When there is no previous link, nothing is relinked, but the target
				        // still counts as found.
				        previousHandler.InnerHandler = nonNullLinkInChain.InnerHandler;
				    }
					// Only the first match is removed; later handlers of the same type stay in the
					// chain.
					targetHandlerFound = true;
				}
				else
				{
					//otherwise set the previous one for future operations.
					previousHandler = nonNullLinkInChain;
				}
			}
			//return the handler chain that has the thing you're looking for removed.
			return currentHandler;
		}

		/// <summary>Checks a NestedNameHandler's inner handler chain for an instance of a specific type of NestedNameHandler.</summary>
		/// <returns>Boolean value for whether the handler chain contains the specific type given. </returns>
		public static bool Contains<T>(this INameHandler handler) where T : INameHandler
		{
			// Stops at the first handler that is not nested, because only nested handlers expose
			// an inner handler.
			while(handler != null)
			{
				if (handler is T)
				{
					return true;
				}
				var nestedHandler = handler as INestedNameHandler;
				handler = nestedHandler == null ? null : nestedHandler.InnerHandler;
			}
			return false;
		}
	}
}
