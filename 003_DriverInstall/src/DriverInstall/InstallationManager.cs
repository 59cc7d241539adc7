using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using Common.Core.Logging;
using Common.JalleNo.Localization;

namespace DriverInstall
{
    /// <summary>
    /// Downloads the driver package, extracts it into the driver cache and installs the drivers from there
    /// </summary>
    public class InstallationManager
    {
        /// <summary>
        /// Name of the loaded driver, shown while its script runs
        /// </summary>
        private readonly string _message;

        private readonly object _processLock = new object();

        private volatile bool _inProcess;

        private volatile bool _isConnected;

        /// <summary>
        /// Request of the running download, aborted on cancel
        /// </summary>
        private volatile WebRequest _request;

        /// <param name="message">name of the loaded driver, shown while its script runs</param>
        /// <param name="loadedDriverName">folder the loaded driver's script is run in</param>
        public InstallationManager(string message, string loadedDriverName)
        {
            _message = message;
            Settings = new InstallSettings
                {
                    LoadedDriverName = loadedDriverName,
                    DriversInstallCacheDir = Path.Combine(Path.GetTempPath(), "DriversInstallCache"),
                    IsSilentMode = true,
                    ErrorsHolder = new List<InstallError>
                        {
                            new InstallError(SycLocalizedResoures.Current.DiTitleDownloadingError, SycLocalizedResoures.Current.DiContentDownloadingError),
                            new InstallError(SycLocalizedResoures.Current.DiTitleInstallationError, SycLocalizedResoures.Current.DiContentInstallingError)
                        },
                    ApplicationSupportNames = new[] { @"[\\/]AppleApplicationSupport(64)?\.msi$" },
                    MobileDeviceSupportNames = new[] { @"[\\/]AppleMobileDeviceSupport(64)?\.msi$" },
                    BonjourSupportNames = new[] { @"[\\/]Bonjour(64)?\.msi$" }
                };
        }

        #region Properties

        /// <summary>
        /// Settings handed to the installers
        /// </summary>
        internal InstallSettings Settings { get; private set; }

        /// <summary>
        /// The package server answered the download request
        /// </summary>
        public bool IsConnected
        {
            get { return _isConnected; }
        }

        /// <summary>
        /// A download, extraction or installation is running; false before the completed, exception or canceled event
        /// </summary>
        public bool IsInProcess()
        {
            return _inProcess;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Start downloading and installing the package on a worker thread; returns at once
        /// </summary>
        /// <param name="url">address of the package (a zip archive)</param>
        public void Load(Uri url)
        {
            _inProcess = true;
            ThreadPool.QueueUserWorkItem(state => this.Install(url));
        }

        /// <summary>
        /// Stop the running work and signal the cancellation once
        /// </summary>
        public void CancelInstallation()
        {
            if (this.EndProcess())
            {
                WebRequest request = _request;
                if (request != null)
                {
                    request.Abort();
                }
                InstallationCanceled?.Invoke();
            }
        }

        /// <summary>
        /// Leave the running state; only the first caller gets true and raises its final event
        /// </summary>
        private bool EndProcess()
        {
            lock (_processLock)
            {
                bool wasInProcess = _inProcess;
                _inProcess = false;
                return wasInProcess;
            }
        }

        private void Install(Uri url)
        {
            string packagePath = Path.GetTempFileName();
            // Index into ErrorsHolder of the step that is running
            int step = 0;
            try
            {
                this.Download(url, packagePath);
                if (!_inProcess)
                {
                    File.Delete(packagePath);
                    return;
                }

                step = 1;
                ExtractionStarted?.Invoke();
                // A cache left by an earlier try is replaced as a whole
                if (Directory.Exists(Settings.DriversInstallCacheDir))
                {
                    Directory.Delete(Settings.DriversInstallCacheDir, true);
                }
                ZipFile.ExtractToDirectory(packagePath, Settings.DriversInstallCacheDir);
                File.Delete(packagePath);
                if (!_inProcess)
                {
                    return;
                }
                InstallationFinished?.Invoke(true);

                this.InstallDrivers();
            }
            catch (Exception ex)
            {
                Logger.Log("InstallationManager: Install: " + ex.Message);
                File.Delete(packagePath);
                // After a cancel the aborted request's error is not reported
                if (this.EndProcess())
                {
                    InstallationException?.Invoke(new List<InstallError> { Settings.ErrorsHolder[step] }, ex, true, true);
                }
            }
        }

        /// <summary>
        /// Download the package into the file, reporting bytes done and total
        /// </summary>
        private void Download(Uri url, string packagePath)
        {
            _request = WebRequest.Create(url);
            using (WebResponse response = _request.GetResponse())
            {
                _isConnected = true;
                long total = response.ContentLength;
                ulong done = 0;
                using (Stream source = response.GetResponseStream())
                using (FileStream target = File.Create(packagePath))
                {
                    var buffer = new byte[81920];
                    int read;
                    while (_inProcess && (read = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        target.Write(buffer, 0, read);
                        done += (ulong)read;
                        // An unknown length gives no progress, since the window divides by the total
                        if (total > 0)
                        {
                            InstallationProgress?.Invoke(done, (ulong)total);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Install the drivers from the cache, handing the installer's events on; blocks until the installer is done
        /// </summary>
        private void InstallDrivers()
        {
            var installer = new DriverInstaller(Settings);
            installer.Started += (sender, e) => MessageChanged?.Invoke(_message);
            installer.ProcessFinished += isSuccess => MessageMsiChanged?.Invoke(_message);
            installer.InstallingFile += fileName => MessageChanged?.Invoke(fileName);
            installer.InstalledFile += fileName => MessageMsiChanged?.Invoke(fileName);
            installer.UpdateFinished += isSuccess =>
                {
                    if (this.EndProcess())
                    {
                        InstallationCompleted?.Invoke(isSuccess);
                    }
                };
            installer.Completed += (errors, exception, isFailed, isCompleted) =>
                {
                    if (this.EndProcess())
                    {
                        InstallationException?.Invoke(errors, exception, isFailed, isCompleted);
                    }
                };
            installer.InstallDrivers();
        }

        #endregion

        #region Events

        /// <summary>
        /// Event that signals the bytes of the package downloaded and its total size
        /// </summary>
        public event Action<ulong, ulong> InstallationProgress;

        /// <summary>
        /// Event that signals that the package is downloaded and its extraction started
        /// </summary>
        public event Action ExtractionStarted;

        /// <summary>
        /// Event that signals that the package is extracted into the driver cache
        /// </summary>
        public event Action<bool> InstallationFinished;

        /// <summary>
        /// Event that signals that all drivers are installed
        /// </summary>
        public event Action<bool> InstallationCompleted;

        /// <summary>
        /// Event that signals a failed step: errors, exception, show Send Report, show Try Again
        /// </summary>
        public event Action<List<InstallError>, Exception, bool, bool> InstallationException;

        /// <summary>
        /// Event that signals that the installation was canceled
        /// </summary>
        public event Action InstallationCanceled;

        /// <summary>
        /// Event that signals the item which is installing
        /// </summary>
        public event Action<string> MessageChanged;

        /// <summary>
        /// Event that signals the item which is installed
        /// </summary>
        public event Action<string> MessageMsiChanged;

        #endregion
    }
}
