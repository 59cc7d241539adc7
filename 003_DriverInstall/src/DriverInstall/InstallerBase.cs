using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Common.WinInterop.Helpers;
using Common.WinInterop.Synchronization;

namespace DriverInstall
{
    /// <summary>
    /// Base of the installers that work with the driver cache
    /// </summary>
    internal abstract class InstallerBase : ICompletionNotifier
    {
        protected readonly InstallSettings Settings;

        protected readonly ReaderWriterLockSlim StateLock = new ReaderWriterLockSlim();

        internal InstallerBase(InstallSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Event that signals that the work is completed
        /// </summary>
        public event Action<List<InstallError>, Exception, bool, bool> Completed;

        protected void RaiseCompleted(List<InstallError> errors, Exception exception, bool isFailed, bool isCompleted)
        {
            var handler = this.Completed;
            if (handler != null)
            {
                handler(errors, exception, isFailed, isCompleted);
            }
        }

        /// <summary>
        /// Clear cached drivers
        /// </summary>
        internal bool ClearDriverCache()
        {
            // A missing cache directory returns false, the same as a failed delete.
            if (Directory.Exists(Settings.DriversInstallCacheDir))
            {
                try
                {
                    // GetFiles already returns full paths, so Path.Combine returns item unchanged;
                    // subdirectories are left in place.
                    var files = Directory.GetFiles(Settings.DriversInstallCacheDir);

                    foreach (var item in files)
                    {
                        File.Delete(Path.Combine(Settings.DriversInstallCacheDir, item));
                    }

                    return true;
                }
                catch (Exception)
                {
                    // The first file that cannot be deleted stops the loop, leaving the remaining
                    // files in place.
                    return false;
                }
            }

            return false;
        }

        #region ProcessChecker

        /// <summary>
        /// Check if process exists and get the reference
        /// </summary>
        /// <param name="processName">process name</param>
        /// <param name="processRef">process returned by out</param>
        /// <returns>true or false</returns>
        protected bool FindProcess(out Process processRef, string processName)
        {
            // Existence and the reference come from two separate lookups, so the process can exit
            // in between and processRef can be null even when true is returned.
            bool success = ProcessHelper.ProcessExists(processName, -1);
            processRef = ProcessHelper.GetProcessByName(processName, -1);

            return success;
        }

        /// <summary>
        /// Force process close
        /// </summary>
        /// <param name="processRef">process reference</param>
        /// <returns></returns>
        protected bool KillProcess(Process processRef)
        {
            if (processRef != null)
            {
                try
                {
                    // Kill throws if the process has already exited or access is denied; both
                    // cases return false.
                    processRef.Kill();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion ProcessChecker

        /// <summary>
        /// Terminate process by name if it's running
        /// </summary>
        /// <param name="processName">process name</param>
        protected void KillProcessByName(string processName)
        {
            Process process;
            // The kill result is ignored; the method does nothing when no process of that name is
            // found.
            if (this.FindProcess(out process, processName))
            {
                this.KillProcess(process);
            }
        }
    }
}
