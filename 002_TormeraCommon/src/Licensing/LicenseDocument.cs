/*
 * Extracts a license XML block from arbitrary text, checks its signature against a product part
 * number, and loads its Properties and Conditions children into a license manager. Both callers
 * check HasValidSignatureForProduct before calling PopulateLicenseDetails, which loads properties
 * first and then conditions. ToString re-serializes the element as tab-indented XML, the form the
 * clipboard import writes to disk.
 */
using System;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Text;

namespace Tormera.Common.Licensing
{
	internal class LicenseDocument
	{
		/// <summary>
		/// Placeholder kept when the text has no license markers. It has no Signature attribute, so
		/// the signature check fails for it.
		/// </summary>
		private readonly XmlElement _document = new XmlDocument().CreateElement("Dummy");

		public LicenseDocument(string licenseText)
		{
			try
			{
				// Try to strip off clipboard preamble that appears in some viewers (and in license emails)
				var start = licenseText.IndexOf("<Tormera.License", StringComparison.Ordinal);
				// LastIndexOf finds the tail of the closing tag. For "Copied: <Tormera.License
				// ...>...</Tormera.License> thanks", the substring runs from the first '<' through
				// the final '>', dropping the text on both sides.
				var end = licenseText.LastIndexOf("Tormera.License>", StringComparison.Ordinal);

				if (start >= 0 && end > start)
				{
					var licenseDoc = new XmlDocument();
					licenseDoc.LoadXml(licenseText.Substring(start, end - start + "Tormera.License>".Length));
					_document = (licenseDoc.SelectSingleNode("Tormera.License") as XmlElement);
				}
			}
			catch (Exception ex)
			{
				// XML parse errors are rewrapped, so callers only need to catch
				// InvalidLicenseException.
				throw new InvalidLicenseException("Unable to locate license text, or license text is invalid.", ex);
			}
		}

		public bool HasValidSignatureForProduct(string productPartNumber)
		{
			var signature = _document.GetAttribute("Signature");
			var rawBytes = new MemoryStream();
			using (var streamWriter = new StreamWriter(rawBytes))
			{
				// The hashed bytes are "Tormera_" plus the part number, followed by the element's
				// child content written as ASCII XML. Attributes, including Signature itself, are
				// excluded. The Base64 SHA-256 of these bytes must equal Signature exactly.
				streamWriter.Write("Tormera_{0}", productPartNumber);
				streamWriter.Flush();
				using (var textWriter = new XmlTextWriter(rawBytes, Encoding.ASCII))
				{
					_document.WriteContentTo(textWriter);
					textWriter.Flush();
					var hashValue = Convert.ToBase64String(SHA256.Create().ComputeHash(rawBytes.ToArray()));
					return string.Equals(signature, hashValue, StringComparison.Ordinal);
				}
			}
		}

		public void PopulateLicenseDetails(ILicenseManagerInternal licenseManager)
		{
			PopulateLicenseProperties(licenseManager);
			PopulateLicenseConditions(licenseManager);
		}

		private void PopulateLicenseConditions(ILicenseManagerInternal licenseManager)
		{
			var node = _document.SelectSingleNode("/Tormera.License/Conditions");
			if (node != null)
			{
				var factory = new ModuleConditionFactory(ObjectFactory.Container);
				foreach (XmlElement child in node.ChildNodes)
				{
					// Conditions are keyed by element name, so a repeated name replaces the
					// earlier condition.
					var condition = factory.CreateConditionFrom(child, licenseManager as ILicenseManager);
					if (condition != null)
					{
						licenseManager.AddLicenseCondition(child.LocalName, condition);
					}
				}
			}
		}

		private void PopulateLicenseProperties(ILicenseManagerInternal licenseManager)
		{
			var node = _document.SelectSingleNode("/Tormera.License/Properties");
			if (node != null)
			{
				var factory = new PropertyFactory();
				foreach (XmlElement child in node.ChildNodes)
				{
					var property = factory.CreatePropertyFrom(child);
					if (property != null)
					{
						licenseManager.AddLicenseProperty(property);
					}
				}
			}
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			var writer = new XmlTextWriter(new StringWriter(sb))
			{
				Formatting = Formatting.Indented,
				IndentChar = '\t',
				Indentation = 1
			};
			var d = new XmlDocument
			{
				InnerXml = _document.OuterXml
			};
			d.Save(writer);
			return sb.ToString();
		}
	}
}
