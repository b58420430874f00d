/*
 * License management view that holds the product, version, license manager and proceed condition
 * name, refreshes the license details, shows errors and raises a copy request.
 */
using System;

namespace Tormera.Common.Licensing
{
    public interface ILicenseManagementView
    {
        event EventHandler CopyLicenseRequested;
        string Product { get; set; }
        Version Version { get; set; }
        ILicenseManager LicenseManager { get; set; }
        string ProceedConditionName { get; set; }
        void UpdateLicenseDetails();

        void ShowLicenseError( string message );
    }

}
