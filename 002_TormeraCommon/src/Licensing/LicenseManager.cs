/*
 * Holds one product's license conditions and properties, keyed by name, and answers queries about
 * them. The constructor finds a license file (user folder first, then system folder) or falls back
 * to the supplied default text. It fills both dictionaries through LicenseDocument only after the
 * signature matches the part number. A failed signature check leaves both dictionaries empty,
 * which PerformValidation reports as tampering. ShowLicenseView lets the user import a replacement
 * license into this same instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using Tormera.Common.Conditions;
using Tormera.Common.Services;
using StructureMap;
using Tormera.Common.Properties;

namespace Tormera.Common.Licensing
{
	public class LicenseManager : ILicenseManager, ICanValidate, ILicenseManagerInternal
	{
		private readonly Dictionary<string, ICondition> _conditions = new Dictionary<string, ICondition>();
		private readonly Dictionary<string, IProperty> _properties = new Dictionary<string, IProperty>();
		private readonly ILog _logger = LogManager.GetLogger(typeof (LicenseManager));

		public LicenseManager(string productPartNumber, IFileUtility fileUtility, string defaultLicense)
		{
			PartNumber = productPartNumber;
			string fileName = LocateLicenseFile(fileUtility);
			LicenseDocument license = null;
			// Only IOException, UnauthorizedAccessException and InvalidLicenseException are caught
			// and logged below. Any other exception escapes the constructor.
			try
			{
				if (!string.IsNullOrEmpty(fileName))
				{
					_logger.DebugFormat("Located license file in {0}", fileName);
					using (TextReader textReader = new StreamReader(fileName))
					{
						license = new LicenseDocument(textReader.ReadToEnd());
					}
				}
				// The license is null here only when no file was found, because the
				// LicenseDocument constructor either succeeds or throws. A file with a bad
				// signature does not fall back to the default text.
				if (license == null)
				{
					_logger.Debug("No valid license file. Using default");
					license = new LicenseDocument(defaultLicense);
				}

				if (license.HasValidSignatureForProduct(PartNumber) == false)
				{
					_logger.Debug("License signature is not valid.");
					return;
				}

				license.PopulateLicenseDetails(this);
			}
			catch (IOException io)
			{
				LogLicenseProblem(fileName, io);
			}
			catch (UnauthorizedAccessException ua)
			{
				LogLicenseProblem(fileName, ua);
			}
			catch (InvalidLicenseException il)
			{
				LogLicenseProblem(fileName, il);
			}
		}

		private void LogLicenseProblem(string filename, Exception e)
		{
			if (string.IsNullOrEmpty(filename))
			{
				// An empty filename means the default text passed to the constructor was in use.
				filename = "Embedded In Application";
			}
			_logger.Debug("License exception", e);
			_logger.FatalFormat("The license information ({0}) is corrupt or has been tampered.", filename);
		}

		#region ILicenseManager Members

		public string PartNumber { get; private set; }

		private string LocateLicenseFile(IFileUtility fileUtility)
		{
			// For part number ABC the file is ABC.xml, looked up first in the user license folder
			// and then in the system one. An empty result means neither exists.
			var fileName = string.Format(CultureInfo.InvariantCulture, "{0}.xml", PartNumber);
			string path = fileUtility.GetAbsolutePath(fileName, StandardFolder.UserLicensePath);
			if (!fileUtility.Exists(path))
			{
				path = fileUtility.GetAbsolutePath(fileName, StandardFolder.SystemLicensePath);
			}
			if (!fileUtility.Exists(path))
			{
				path = string.Empty;
			}
			return path;
		}

		public ICondition GetLicenseCondition(string named)
		{
			ICondition condition = null;
			if (ConditionExists(named))
			{
				_logger.DebugFormat("Getting license condition {0}", named);
				condition = _conditions[named];
			}
			if (condition == null)
			{
				_logger.DebugFormat("License condition {0} does not exist.", named);
			}
			// Never returns null: a missing or null entry becomes a NotFoundCondition carrying the
			// name.
			return condition ?? new NotFoundCondition(named);
		}

		public bool ConditionExists(string named)
		{
			return _conditions.ContainsKey(named);
		}

		public DateTime GetExpirationForCondition(string named)
		{
			var condition = GetLicenseCondition(named);
			// For a missing name, this asks the NotFoundCondition for its expiration.
			return condition.GetExpiration();
		}

		public TType GetLicenseProperty<TType>(string named) where TType : class, IProperty
		{
			var property = default(TType);
			IProperty iProperty;
			if (_properties.TryGetValue(named, out iProperty))
			{
				property = iProperty as TType;
			}

			if (property == null)
			{
				// A missing property, or a stored one of another type, throws instead of returning
				// null. LicenseManagementView relies on this to use a default value.
				throw new InvalidLicenseException(
					string.Format(CultureInfo.CurrentCulture, "No valid {0} called {1} is present in the current license.",
					              typeof (TType).Name, named));
			}
			return property;
		}

		#endregion

		#region ILicenseManagerInternal Members

		public void AddLicenseCondition(string name, ICondition condition)
		{
			// The indexer overwrites, so a later condition with the same name replaces the earlier
			// one.
			_conditions[name] = condition;
		}

		public void AddLicenseProperty(IProperty property)
		{
			_properties[property.Key] = property;
		}

		#endregion

		#region ILicenseManager Members

		public void ShowLicenseView(string moduleName)
		{
			// GetEntryAssembly is null when the process was started from unmanaged code, hence the
			// fallback.
			var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
			var productAttributes = assembly.GetCustomAttributes(typeof (AssemblyProductAttribute), false);
			var productAttribute = (AssemblyProductAttribute) productAttributes.GetValue(0);

			var version = assembly.GetName().Version;
			var view = new LicenseManagementView
			           	{
			           		Product = productAttribute.Product,
			           		Version = version,
			           		LicenseManager = this
			           	};
			view.UpdateLicenseDetails();
			// The controller stays reachable through its subscription to the view's
			// CopyLicenseRequested event while ShowDialog blocks.
			var controller = new LicenseManagementController(view, this, moduleName);
			view.ShowDialog();
		}

		#endregion

		#region ICanValidate Members

		public bool PerformValidation(ValidationFailureHandler failureHandler, IContext validationContext)
		{
			var allValid = true;
			// A license that loaded neither conditions nor properties is reported as tampered.
			if (_conditions.Count == 0 && _properties.Count == 0)
			{
				failureHandler(this, new ValidationFailure("LicenseTampered", "The license file is invalid or has been tampered with.", ValidationFailureSeverity.Error));
				allValid = false;
			}

			// Any stops at the first condition that fails validation, so later conditions are
			// neither validated nor reported.
			if (allValid && _conditions.Select(condition => condition.Value).OfType<ICanValidate>().Any(p => !p.PerformValidation(failureHandler, validationContext)))
			{
				allValid = false;
			}
			return allValid;
		}

		#endregion
	}
}
