/*
 * Reads and writes a folder path stored as a named value under a key in the machine-wide registry
 * hive. The key is built from an assembly's company, product and three-part version, or taken
 * straight from a given path. Failures in both directions are logged as fatal and rethrown.
 */
using System;
using System.Globalization;
using System.Reflection;
using log4net;
using Microsoft.Win32;
using Tormera.Core;

namespace Tormera.Common {
    public class MachineRegistryFolderLookup : FolderLookupBase, IConfigurableFolderLookup {
        readonly string _registryKeyName;
        readonly string _name;
        readonly ILog _logger = LogManager.GetLogger(typeof(MachineRegistryFolderLookup));

        public MachineRegistryFolderLookup(StandardFolder folder, Assembly assembly, string name) {
            Folder = folder;
            var version = assembly.GetName().Version;
            var companyName = assembly.GetCompanyString();
            var productName = assembly.GetProductString();
            _registryKeyName = string.Format("Software\\{0}\\{1}\\V{2}", companyName, productName, version.ToString(3));
            _name = name;
        }


        public MachineRegistryFolderLookup(StandardFolder folder, string path, string name) {
            Folder = folder;
            _registryKeyName = path;
            _name = name;
        }

        public override string Lookup() {
            try {
                using (var key = Registry.LocalMachine.OpenSubKey(_registryKeyName)) {
                    var pathInfo = key == null ? null : key.GetValue(_name);
                    // A missing key and a missing value both end here, so callers see one
                    // InvalidOperationException for either case; the log line names only the
                    // exception type.
                    if (pathInfo == null) throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "There is no registry value named {0}\\{1}", _registryKeyName, _name));

                    return pathInfo.ToString();
                }
            } catch (Exception e) {
                _logger.FatalFormat("Attempt to access folder information stored in registry at {0}\\{1} failed ({2}).", _registryKeyName, _name, e.GetType().Name);
                throw;
            }
        }


        public void SetPath(string value) {
            try {
                // Opened writable but not created: the key must already exist, else the write
                // fails and is logged and rethrown.
                using (var key = Registry.LocalMachine.OpenSubKey(_registryKeyName, true)) {
                    key.SetValue(_name, value);
                }
            } catch (Exception) {
                _logger.FatalFormat("Attempt to update folder information stored in registry at {0}\\{1} failed.", _registryKeyName, _name);
                throw;
            }
        }
    }
}
