using System;
using System.IO;
using AppIdentity;

namespace Common.WinInterop.Helpers
{
    /// <summary>
    /// Folders of the product
    /// </summary>
    public static class AppPaths
    {
        /// <summary>
        /// Folder of the product's working data (logs among them) in the user's local application data
        /// </summary>
        public static string WorkDirectoryPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppNames.VendorFolder, AppNames.ProductAssemblyName); }
        }
    }
}
