using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Collections.Generic;
using Common.WinInterop.Helpers;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace DriverInstall
{
    /// <summary>
    /// Installs the drivers and support packages from the driver cache
    /// </summary>
    internal class DriverInstaller : InstallerBase
    {
        #region DLLImports

        /// <summary>
        /// Boolean flags for <see cref="MoveFileEx(string,string,MoveFileFlags)"/>command
        /// </summary>
        [Flags]
        private enum MoveFileFlags
        {
            ReplaceExisting = 1,
            CopyAllowed = 2,
            DelayUntilReboot = 4,
            WriteThrough = 8,
            CreateHardLink = 16,
            FailIfNotTrackable = 32,
        }

        /// <summary>
        /// Size of the buffer that receives a folder path
        /// </summary>
        private const int BUFFER_SIZE = 260;
        /// <summary>
        /// Shell folder identifier of the common desktop directory
        /// </summary>
        private const int COMMON_DESKTOP_FOLDER = 25;

        /// <summary>
        /// Method that try to move file from one path to another
        /// </summary>
        /// <param name="source">source full path</param>
        /// <param name="destination">destination full path</param>
        /// <param name="flags">flags for movement operation</param>
        /// <returns></returns>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool MoveFileEx(string source, string destination, MoveFileFlags flags);

        /// <summary>
        /// Method that try to get folder path pointed by csidl param
        /// </summary>
        /// <param name="hwndOwner"></param>
        /// <param name="nFolder"></param>
        /// <param name="hToken"></param>
        /// <param name="dwFlags"></param>
        /// <param name="lpszPath"></param>
        /// <returns></returns>
        [DllImport("shfolder.dll", CharSet = CharSet.Auto)]
        static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, [Out] StringBuilder lpszPath);
        #endregion

        /// <summary>
        /// Signals that the current installation step is done
        /// </summary>
        private readonly ManualResetEvent m_DriversInstallingEvent = new ManualResetEvent(false);

        internal DriverInstaller(InstallSettings settings) : base(settings)
        {
        }

        #region Utilities

        /// <summary>
        /// Install the loaded driver from the driver cache
        /// </summary>
        private void InstallDriversAsAdmin()
        {
            // Only an exception from starting or waiting on cmd.exe counts as failure; a nonzero
            // exit code from the script still counts as success.
            bool success = true;
            Process process = null;

            try
            {
                OnStarted(this, EventArgs.Empty);

                // The command changes into a folder named by LoadedDriverName and runs the script
                // from the cache directory; console output is discarded, so failures inside the
                // script are not reported here.
                process = new Process
                    {
                        StartInfo =
                            {
                                FileName = "cmd.exe",
                                CreateNoWindow = true,
                                UseShellExecute = false,
                                Arguments = string.Format("/C cd \"{0}\" && \"{1}\\InstallDSound53.vbs\" > nul",
                                Settings.LoadedDriverName, Settings.DriversInstallCacheDir)
                            }
                    };
                if (Settings.IsSilentMode)
                {
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                }

                process.Start();
                process.WaitForExit();
            }
            catch (Exception ex)
            {
                success = false;
                this.RaiseCompleted(new List<InstallError> { Settings.ErrorsHolder[1] }, ex, true, false);
            }
            finally
            {
                // The event is set after a failure too, so InstallDrivers goes on once the
                // failure has been reported; only a success raises ProcessFinished.
                this.m_DriversInstallingEvent.Set();
                if (success)
                {
                    this.OnProcessFinished(true);
                }

                if (process != null)
                {
                    process.Close();
                }
            }
        }

        /// <summary>
        /// Install the loaded driver in thread pool
        /// </summary>
        private void QueueInstallDriversAsAdmin()
        {
            // The install runs on a pool thread while InstallDrivers blocks on
            // m_DriversInstallingEvent, which serializes the steps.
            ThreadPool.QueueUserWorkItem(
                state => this.InstallDriversAsAdmin());
        }

        /// <summary>
        /// Install a driver in thread pool
        /// </summary>
        /// <param name="filePath">path to install from</param>
        /// <param name="silent">true or false</param>
        /// <param name="noPrompt">true or false</param>
        private void ProcessDriversInstallFile(string filePath, bool silent = true, bool noPrompt = false)
        {
            ThreadPool.QueueUserWorkItem(
                state => this.InstallDriver(filePath, silent, noPrompt));
        }


        /// <summary>
        /// Install driver from specified path
        /// </summary>
        /// <param name="filePath">path</param>
        /// <param name="silent">true or false</param>
        /// <param name="noPrompt">true or false</param>
        private bool InstallDriver(string filePath, bool silent = true, bool noPrompt = false)
        {
            bool success = true;
            // A null or empty path returns false without setting the event; callers pass only
            // paths found in the cache, which are never empty.
            if (!string.IsNullOrEmpty(filePath))
            {
                Process process = null;
                try
                {
                    this.OnInstallingFile(Path.GetFileName(filePath));

                    process = new Process
                        {
                            StartInfo =
                                {
                                    FileName = "msiexec.exe",
                                    Arguments = string.Format("/i \"{0}\" /q{1} {2}",
                                    filePath, silent ? "r" : "n", noPrompt ? string.Empty : "/qn /qb")
                                }
                        };

                    // The runas verb applies only when UseShellExecute is true, which is the .NET
                    // Framework default for Process.
                    if (!WindowsUsersHelper.IsCurrentUserInRole(WindowsBuiltInRole.Administrator))
                    {
                        process.StartInfo.Verb = "runas";
                    }

                    process.Start();
                    process.WaitForExit();

                    // The finally block still runs after this return, so the installed event fires
                    // and the wait handle is set before the method exits.
                    return true;
                }
                catch (Exception ex)
                {
                    // Clearing success here keeps the finally block from raising InstalledFile; the
                    // event is still set, so the waiting loop goes on to the next package.
                    success = false;
                    this.RaiseCompleted(new List<InstallError> { Settings.ErrorsHolder[1] }, ex, true, false);
                    return false;
                }
                finally
                {
                    if (success)
                    {
                        this.OnInstalledFile(Path.GetFileName(filePath));
                    }
                    this.m_DriversInstallingEvent.Set();

                    if (process != null)
                    {
                        process.Close();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Start installing all drivers
        /// </summary>
        internal void InstallDrivers()
        {
            this.QueueInstallDriversAsAdmin();

            // Each step waits for the pool thread to set the event and then resets it, so only one
            // installer runs at a time and the next wait does not pass at once.
            this.m_DriversInstallingEvent.WaitOne();
            this.m_DriversInstallingEvent.Reset();

            // Order is fixed: loaded driver, then application support, mobile device support and
            // Bonjour packages, each group in the order of its name list.
            foreach (string item in this.ExtractSupportMSIPaths(Settings.ApplicationSupportNames))
            {
                this.ProcessDriversInstallFile(Path.Combine(Settings.DriversInstallCacheDir, item), true, true);

                this.m_DriversInstallingEvent.WaitOne();
                this.m_DriversInstallingEvent.Reset();
            }

            foreach (string item in this.ExtractSupportMSIPaths(Settings.MobileDeviceSupportNames))
            {
                this.ProcessDriversInstallFile(Path.Combine(Settings.DriversInstallCacheDir, item), true, true);

                this.m_DriversInstallingEvent.WaitOne();
                this.m_DriversInstallingEvent.Reset();
            }

            #region Drivers

            foreach (string item in this.ExtractSupportMSIPaths(Settings.BonjourSupportNames))
            {
                this.ProcessDriversInstallFile(Path.Combine(Settings.DriversInstallCacheDir, item), true, true);

                this.m_DriversInstallingEvent.WaitOne();
                this.m_DriversInstallingEvent.Reset();
            }

            #endregion Drivers

            // Delete the extracted drivers
            this.ClearDriverCache();

            // The completion event is posted to the WPF dispatcher so UpdateFinished handlers run
            // on the UI thread; Application.Current must be set.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(this.OnInstallDriversCompleted));
        }

        /// <summary>
        /// Get full paths to the files based in specified regular expression
        /// </summary>
        /// <param name="names">files names pattern to find</param>
        /// <returns>files full pathes</returns>
        private IEnumerable<string> ExtractSupportMSIPaths(IEnumerable<string> names)
        {
            // A pattern that matches nothing yields an empty string and is dropped, so missing
            // packages are skipped silently; ToList runs the search before any installer starts.
            return (from string name in names select this.FindDrivers(name) into match where match != string.Empty select match).ToList();
        }

        /// <summary>
        /// Get full path to the file which name matches specified regular expression
        /// </summary>
        /// <param name="pattern">file name pattern to search a file for</param>
        /// <returns>driver full path</returns>
        private string FindDrivers(string pattern)
        {
            // The pattern is matched against the full path, not just the file name, so it can
            // match directory text; the first hit in enumeration order wins.
            foreach (string filePath in Directory.GetFiles(Settings.DriversInstallCacheDir))
            {
                if (Regex.Match(filePath, pattern, RegexOptions.IgnoreCase).Success)
                {
                    return filePath;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Get path to the common desktop folder
        /// </summary>
        public static string GetSpecialFolderPath()
        {
            var path = new StringBuilder(BUFFER_SIZE);

            // The return code is not checked; on failure the buffer may stay empty and an empty
            // string is returned.
            SHGetFolderPath(IntPtr.Zero, COMMON_DESKTOP_FOLDER, IntPtr.Zero, 0, path);

            return path.ToString();
        }

        private bool DeleteFile(string path)
        {
            try
            {
                // The path is quoted for cmd, and the IF exist guard makes a missing file a no-op
                // that still returns true.
                var process = Process.Start(new ProcessStartInfo("cmd.exe", string.Format("/C IF exist \"{0}\" del /F /Q \"{0}\"", path)) { WindowStyle = ProcessWindowStyle.Hidden });
                process.WaitForExit();
                process.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion Utilities

        #region Events

        /// <summary>
        /// Event that signals about driver which is installing
        /// </summary>
        public event Action<string> InstallingFile;

        private void OnInstallingFile(string fileName)
        {
            var handler = this.InstallingFile;
            if (handler != null)
            {
                handler(fileName);
            }
        }

        /// <summary>
        /// Event that signals about driver which installed
        /// </summary>
        public event Action<string> InstalledFile;

        private void OnInstalledFile(string fileName)
        {
            var handler = this.InstalledFile;
            if (handler != null)
            {
                handler(fileName);
            }
        }

        /// <summary>
        /// Event that signals that all drivers are installed
        /// </summary>
        public event Action<bool> UpdateFinished;

        private void OnUpdateFinished(bool isSuccess)
        {
            var handler = this.UpdateFinished;
            if (handler != null)
            {
                handler(isSuccess);
            }
        }

        /// <summary>
        /// Event that signals that the loaded driver is installed
        /// </summary>
        public event Action<bool> ProcessFinished;

        private void OnProcessFinished(bool isSuccess)
        {
            var handler = this.ProcessFinished;
            if (handler != null)
            {
                handler(isSuccess);
            }
        }

        /// <summary>
        /// Event that signals that the driver installation started
        /// </summary>
        public event EventHandler Started;

        private void OnStarted(object sender, EventArgs e)
        {
            var handler = this.Started;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void OnInstallDriversCompleted()
        {
            this.OnUpdateFinished(true);
        }

        #endregion Events
    }
}
