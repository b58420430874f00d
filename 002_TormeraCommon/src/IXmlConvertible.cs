using System.Xml;

namespace Tormera.Common
{
    /// <summary>
    /// Converts an object to and from an XmlElement; writing needs the XmlDocument that will own
    /// the element.
    /// </summary>
    public interface IXmlConvertible
    {
        object FromXmlElement(XmlElement element);
        XmlElement ToXmlElement(XmlDocument document);
    }
}
