/*
 * Exception raised when license text cannot be read or a requested license property is missing.
 */
using System;

namespace Tormera.Common.Licensing
{
	public class InvalidLicenseException : Exception
	{
		public InvalidLicenseException(string message) : base(message)
		{
		}

		public InvalidLicenseException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
