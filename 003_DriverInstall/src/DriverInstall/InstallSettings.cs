using System.Collections.Generic;

namespace DriverInstall
{
    /// <summary>
    /// Settings of the installers that work with the driver cache
    /// </summary>
    internal class InstallSettings
    {
        /// <summary>
        /// Folder the loaded driver's script is run in
        /// </summary>
        internal string LoadedDriverName { get; set; }

        /// <summary>
        /// Folder the package is extracted into and the drivers are installed from
        /// </summary>
        internal string DriversInstallCacheDir { get; set; }

        /// <summary>
        /// Hide the window of the loaded driver's script
        /// </summary>
        internal bool IsSilentMode { get; set; }

        /// <summary>
        /// Errors shown for a failed step: [0] download, [1] installation
        /// </summary>
        internal List<InstallError> ErrorsHolder { get; set; }

        /// <summary>
        /// File name patterns of the application support packages
        /// </summary>
        internal IEnumerable<string> ApplicationSupportNames { get; set; }

        /// <summary>
        /// File name patterns of the mobile device support packages
        /// </summary>
        internal IEnumerable<string> MobileDeviceSupportNames { get; set; }

        /// <summary>
        /// File name patterns of the Bonjour packages
        /// </summary>
        internal IEnumerable<string> BonjourSupportNames { get; set; }
    }
}
