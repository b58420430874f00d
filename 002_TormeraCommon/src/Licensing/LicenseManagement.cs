/*
 * Chooses the license manager that answers for a module: the first registered one whose conditions
 * include the module name, otherwise the container default.
 */
using System.Linq;
using StructureMap;

namespace Tormera.Common.Licensing
{
	public static class LicenseManagement
	{
		public static ILicenseManager GetFirstLicenseManagerWithConditionNamed(string moduleName)
		{
			var licenseManagers = ObjectFactory.GetAllInstances<ILicenseManager>();
			return licenseManagers.FirstOrDefault(p => p.ConditionExists(moduleName))
			       ?? GetDefaultLicenseManager();
		}

		private static ILicenseManager GetDefaultLicenseManager()
		{
			ILicenseManager result;
			try
			{
				result = ObjectFactory.GetInstance<ILicenseManager>();
			}
			catch (StructureMapException)
			{
				// Without a registered default, a Dummy manager is built. Unless a Dummy.xml
				// license file exists, its empty default text leaves it with no conditions or
				// properties.
				result = new LicenseManager("Dummy", new FileUtility(null), string.Empty);
			}
			return result;
		}
	}
}
