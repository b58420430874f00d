/*
 * Exception for an unrecognized XML node. Its only constructor builds the message "unknown XmlNode
 * : " followed by the given node name.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Tormera.Common.Services
{
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "Not creating custom exception. Just overriding message.")]
    public class UnknownPropertyNodeException : Exception
    {
        public UnknownPropertyNodeException(string nodeName)
            : base("unknown XmlNode : " + nodeName)
        { }
    }
}
