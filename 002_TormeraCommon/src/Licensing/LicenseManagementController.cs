/*
 * Handles the view's copy-license request. It reads license text from the clipboard on a helper
 * thread and checks the signature for the manager's part number. A valid license is saved to the
 * system license folder and loaded into the same manager the view displays. Every failure ends as
 * an error message on the view, not an exception.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using log4net;
using log4net.Core;
using Tormera.Common.Gui;
using Tormera.Common.Properties;

namespace Tormera.Common.Licensing
{
	internal class LicenseManagementController
	{
		private readonly ILicenseManagementView _view;
		private readonly LicenseManager _licenseManager;
		private LicenseDocument _licenseDocument;
		private readonly ILog _logger = LogManager.GetLogger(typeof (LicenseManagementController));

		public LicenseManagementController(ILicenseManagementView licenseManagementView, LicenseManager licenseManager, string moduleName)
		{
			_view = licenseManagementView;
			_licenseManager = licenseManager;
			if (_view != null)
			{
				_view.ProceedConditionName = moduleName;
				_view.CopyLicenseRequested += GetLicenseFromClipboard;
			}
		}

		private void GetLicenseFromClipboard(object sender, EventArgs e)
		{
			try
			{
				// Cleared first so that a document from an earlier attempt is not reused if this
				// read fails.
				_licenseDocument = null;
				var thread = new Thread(GetClipboardContents);
				// Clipboard access needs a single-threaded apartment, which the helper thread gets
				// on Windows. The loop then waits in 10 ms slices until the thread finishes.
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
					thread.SetApartmentState(ApartmentState.STA);
				
				thread.Start();
				while (thread.IsAlive)
				{
					thread.Join(10);
				}

				if (_licenseDocument != null && _licenseDocument.HasValidSignatureForProduct(_licenseManager.PartNumber))
				{
					var utility = new FileUtility(null);
					// Saved as <PartNumber>.xml in the system license folder, overwriting any
					// earlier file. LicenseManager's constructor looks there after the user
					// folder.
					var licenseFilename =
						utility.GetAbsolutePath(string.Format(CultureInfo.InvariantCulture, "{0}.xml", _licenseManager.PartNumber), StandardFolder.SystemLicensePath);
					new PathUtility().IfNecessaryCreateDirectoryFromFilename(licenseFilename);
					using (var writer = new StreamWriter(licenseFilename, false, Encoding.ASCII))
					{
						writer.Write(_licenseDocument.ToString());
					}
					// The new conditions and properties are added to the existing manager,
					// replacing entries with the same names.
					_licenseDocument.PopulateLicenseDetails(_licenseManager);
					_view.UpdateLicenseDetails();
				}
				else
				{
					_view.ShowLicenseError(string.Format(CultureInfo.CurrentCulture, CommonResources.ClipboardLicenseInvalid, _licenseManager.PartNumber));
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Unexpected error processing license from clipboard,", ex);
				_view.ShowLicenseError(Resources.UnableToStoreLicense); //generic error message, log file contains details.
			}
		}

		private void GetClipboardContents()
		{
			try
			{
				if (Clipboard.ContainsText(TextDataFormat.Text))
				{
					var clipContents = Clipboard.GetText(TextDataFormat.Text);
					_licenseDocument = new LicenseDocument(clipContents);
				}

				// Checked after the text, so when both text and a file list are present, the first
				// dropped file wins.
				if (Clipboard.ContainsFileDropList())
				{
					var file = Clipboard.GetFileDropList().OfType<string>().First();
					if (File.Exists(file))
					{
						_licenseDocument = new LicenseDocument(File.ReadAllText(file));
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are only logged, which leaves whatever document was set before the
				// failure.
				_logger.Error("Error while retrieving clipboard contents.", ex);
			}
		}
	}
}
