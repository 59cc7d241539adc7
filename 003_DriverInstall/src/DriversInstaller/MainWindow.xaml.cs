/*
 * Drives an installation from a worker thread and shows its progress in this window, which is its
 * own binding source. The constructor saves the progress bar's default brush, hooks window
 * closing, and queues StartUp on the thread pool. StartUp puts a new manager into the shared
 * static field, subscribes the handlers and then loads a URL chosen by OS bitness. The manager's
 * handlers hop to the UI thread through the Dispatcher to update text, title, progress bar and
 * taskbar. On an error the handler stores the exception and shows the Send Report and Try Again
 * buttons; Try Again resets the error styling and runs StartUp again, which replaces the manager.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Common.UI.Controls;
using Common.WinInterop.Helpers;
using Common.JalleNo.Localization;
using DriverInstall;
namespace DriversInstaller
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : AdvancedWindow
    {
        /// <summary>
        /// The progress bar's foreground as it was at construction, kept so TryAgainBtn_OnClick can
        /// undo the red brush that OnInstallationException sets.
        /// </summary>
        private readonly Brush _defbrush;
        /// <summary>
        /// Static, so every window shares one manager. It stays null until StartUp first runs on a
        /// worker thread, and each StartUp replaces it, including a retry through Try Again.
        /// </summary>
        private static InstallationManager _itunesManager;
        //Exception StartUpException
        private Exception _startUpException;

        #region Dependancy Properties

        // WndwTitle
        public static readonly DependencyProperty WndwTitleProperty =
            DependencyProperty.Register(
                nameof(WndwTitle), 
                typeof(string),
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(SycLocalizedResoures.Current.DiTitleName)
                );
        // SendReport
        public static readonly DependencyProperty SendReportVisibilityProperty =
            DependencyProperty.Register(
                nameof(SendReportVisibility),
                typeof(Visibility),
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(Visibility.Collapsed)
                );
        // TryAgain
        public static readonly DependencyProperty TryAgainVisibilityProperty =
            DependencyProperty.Register(
                nameof(TryAgainVisibility),
                typeof(Visibility),
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(Visibility.Collapsed)
                );
        #endregion
        #region Properties
        // TryAgainVisibility
        public Visibility TryAgainVisibility
        {
            get
            {
                return (Visibility)GetValue(TryAgainVisibilityProperty);
            }
            // OnInstallationException sets this from its showTryAgain flag, and
            // TryAgainBtn_OnClick sets it back to Collapsed. Bindings read it through DataContext
            // = this.
            set
            {
                SetValue(TryAgainVisibilityProperty, value);
            }
        }
        // SendReportVisibility
        public Visibility SendReportVisibility
        {
            get
            {
                return (Visibility)GetValue(SendReportVisibilityProperty);
            }
            set
            {
                SetValue(SendReportVisibilityProperty, value);
            }
        }

        // WndwTitle
        public string WndwTitle
        {
            // The default, the localized title name, is read once, when the static dependency
            // property is registered, so it does not follow later culture changes.
            get { return (string)GetValue(WndwTitleProperty); }
            set { SetValue(WndwTitleProperty, value); }
        }

        //ManagerMember
        public static InstallationManager ItunesInstallationManager
        {
            // This returns null until StartUp has created the manager, so callers that may run
            // early, such as the Closing handler, check for null first.
            get
            {
                return _itunesManager;
            }
        }

        //Button Names
        public string DiBtnTryAgainText
        {
            get
            {
                // This is read from SycLocalizedResoures.Current on each access, not cached.
                return SycLocalizedResoures.Current.DiBtnTryAgain;
            }
        }
        public string DiBtnSendReport
        {
            get
            {
                return SycLocalizedResoures.Current.DiBtnSendReport;
            }
        }

        //Content Default
        public string DiContentDefault
        {
            get
            {
                return SycLocalizedResoures.Current.DiContentDefault;
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// MainWindow Constructor
        /// </summary>
        public MainWindow()
        {
            //binding ot the datacontext of the window
            DataContext = this;
            //initialize UI Components
            InitializeComponent();
            //Activate the Window
            Activate();
            //Accessing Default control properties
            _defbrush = progressBar.Foreground;
            //Cancellation of the Process
            Closing += (s, e) =>
            {
                // Only an installation that is still running asks for confirmation. If the user
                // answers Yes, the installation is cancelled and the window goes on closing. If
                // the user answers No, the close is called off. StartUp creates the manager later
                // on a worker thread; a close before that has nothing to cancel and goes on.
                if (ItunesInstallationManager != null && ItunesInstallationManager.IsInProcess())
                {
                    if (MessageBox.Show(SycLocalizedResoures.Current.DiCancelConfirmation, string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        ItunesInstallationManager.CancelInstallation();
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            };
            //StartUp
            ThreadPool.QueueUserWorkItem(StartUpThreadStart);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Start Up
        /// </summary>
        private void StartUp()
        {
            //Create a new syc manager
            CreateInstallationManager(ResourceLookup.GetString(966));
            // The handlers are subscribed before Load, so events the manager raises while loading
            // already reach this window.
            RegisterManagerEvents();
            // Any platform other than x64 gets "32-Bit". The chosen text fills the placeholder in
            // format resource 1019.
            String url = String.Format(ResourceLookup.GetString(1019), (Common.WinInterop.Helpers.SystemInfo.OsPlatform == Platform.x64) ? "64-Bit" : "32-Bit");
            // Load runs on this worker thread, so however long it takes, the UI thread stays free.
            LoadUrl(url);
            // The taskbar call touches the main window, so it is marshalled to the UI thread. It
            // is skipped when the manager reports it is not connected.
            if (ItunesInstallationManager.IsConnected)
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, (Action) delegate
                {
                   TaskbarProgress.SetTaskbarProgressState(Application.Current.MainWindow, TaskbarStates.TaskbarState.Indeterminate);
                });
            }
        }

        /// <summary>
        /// Installation Completed Event handler
        /// </summary>
        /// <param name="installed"></param>
        private void OnInstallationCompleted(bool installed)
        {
            // Invoke blocks the thread that raised the event until the dialog below is answered.
            // Yes restarts the machine and returns early, so nothing is launched. No starts the
            // program at the resolved path from resource 1253 and then ends the application with
            // exit code 0.
            Dispatcher.Invoke(DispatcherPriority.Normal,(Action)delegate
            {
                statusText.Text = String.Format(SycLocalizedResoures.Current.DiContentInstalled);
                WndwTitle = SycLocalizedResoures.Current.DiTitleSuccessfull;
                if (ItunesInstallationManager.IsConnected)
                {
                    TaskbarProgress.SetTaskbarProgressState(Application.Current.MainWindow, TaskbarStates.TaskbarState.NoProgress);
                }
                if (MessageBox.Show(SycLocalizedResoures.Current.DiRestartConfirmationPc, string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    Common.WinInterop.Helpers.Shutdown.Restart();
                    return;
                }
                var startInfo = new ProcessStartInfo { FileName = PathResolver.Resolve(ResourceLookup.GetString(1253)) };
                ProcessHelper.SafeStartProcess(new Process { StartInfo = startInfo });
                Application.Current.Shutdown(0);
            });
        }

        /// <summary>
        /// This must run after CreateInstallationManager, because it subscribes to whatever manager
        /// the static field holds at that moment.
        /// </summary>
        private void RegisterManagerEvents()
        {
            _itunesManager.InstallationCanceled += delegate
            {
                // Unlike the other handlers, BeginInvoke does not wait, so the thread raising the
                // cancel event continues before ShowCanceled runs.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)delegate
                {
                    ShowCanceled();
                });
            };
            _itunesManager.InstallationProgress += OnInstallationProgress;
            _itunesManager.InstallationFinished += OnInstallationFinished;
            _itunesManager.ExtractionStarted += delegate
            {
                // Invoke blocks the raising thread until the extraction UI update has finished.
                Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                {
                    ShowExtractStarted();
                });
            };
            _itunesManager.InstallationCompleted += OnInstallationCompleted;
            _itunesManager.InstallationException += OnInstallationException;
            _itunesManager.MessageChanged += OnMessageChanged;
            _itunesManager.MessageMsiChanged += OnMsiMessageChanged;
        }

        public void CreateInstallationManager(string message)
        {
            // Each call drops the previous manager from the field, but any handlers subscribed to
            // that older instance stay attached to it.
            _itunesManager = new InstallationManager(message, ResourceLookup.GetString(1128));
        }

        public void LoadUrl(string url)
        {
            // The Uri constructor throws UriFormatException when the string is not a valid URI.
            _itunesManager.Load(new Uri(url));
        }
        #region EventHandler

        /// <summary>
        /// Send Report Button Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SendReportBtn_OnClick(object sender, RoutedEventArgs e)
        {
            // The log directory under the work directory is created only when an error has been
            // recorded. In both cases the application then exits with code 1.
            if (_startUpException != null)
            {
                var logDirPath = Path.Combine(AppPaths.WorkDirectoryPath, ResourceLookup.GetString(1147));
                if(!Directory.Exists(logDirPath))
                Directory.CreateDirectory(logDirPath);
            }
            Application.Current.Shutdown(1);
        }

        /// <summary>
        /// TryAgain Button Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TryAgainBtn_OnClick(object sender, RoutedEventArgs e)
        {
            // This already runs on the UI thread, so Invoke executes the delegate straight away.
            // It undoes the Try Again visibility, the red status text and the red progress bar
            // brush set by OnInstallationException.
            Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
             {
                 //UI Toggles
                 TryAgainVisibility = Visibility.Collapsed;
                 statusText.Foreground = new SolidColorBrush(Colors.Black);
                 progressBar.Foreground = _defbrush;
             });

            // StartUp runs again on a pool thread, creating a fresh manager, subscribing to it and
            // loading the URL again.
            ThreadPool.QueueUserWorkItem(TryAgainThreadStart);
        }

        #endregion

        #region ManagerMethods/Eventhandler

        /// <summary>
        /// Installation Progress Evemt handler
        /// </summary>
        /// <param name="bytesDone"></param>
        /// <param name="bytesTotal"></param>
        private void OnInstallationProgress(ulong bytesDone, ulong bytesTotal)
        {
            // The ratio is computed as a double, then truncated to short. For example, 30 of 120
            // bytes gives 0.25 * 100 = 25, and 1 of 3 gives 33.33, which becomes 33.
            var percentage = (short)(((double)bytesDone / bytesTotal) * 100);
            Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
            {
                // The bar leaves indeterminate mode on the first progress report so that Value is
                // drawn.
                if (progressBar.IsIndeterminate)
                {
                    progressBar.IsIndeterminate = false;
                }
                // Integer division by 1048576 turns bytes into whole MiB. For example, 5,242,880
                // bytes shows as 5, and anything under 1 MiB shows as 0.
                statusText.Text = String.Format(String.Format(@"&amp;#37;0i{0}&amp;#47;0i{1} ", bytesDone / 1048576, bytesTotal / 1048576, SycLocalizedResoures.Current.DiContentProgress));
                // The window title uses format resource 2630 filled with the truncated percentage.
                WndwTitle = String.Format(String.Format(ResourceLookup.GetString(2630), percentage, SycLocalizedResoures.Current.DiTitleProgress));
                //set progess percentage
                progressBar.Value = percentage;
                if (ItunesInstallationManager.IsConnected)
                {
                    // The taskbar mirrors the same percentage only while the manager reports it is
                    // connected.
                    TaskbarProgress.SetTaskbarProgress(Application.Current.MainWindow, percentage);
                }
            });
        }
        /// <summary>
        /// Installation Finished Event handler
        /// </summary>
        /// <param name="finished"></param>
        private void OnInstallationFinished(bool finished)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
            {
                // The bar goes back to indeterminate until a later event reports concrete progress
                // or an outcome.
                statusText.Text = String.Format(Common.JalleNo.Localization.SycLocalizedResoures.Current.DiContentExtractFinished);
                progressBar.IsIndeterminate = true;
            });
        }

        /// <summary>
        /// Installation Canceled Event handler
        /// </summary>
        private void ShowCanceled()
        {
            // This is reached only through BeginInvoke on the UI thread. The title is copied from
            // the status text just set, so both show the same canceled message.
            statusText.Text = String.Format(SycLocalizedResoures.Current.DiContentCanceled);
            WndwTitle = statusText.Text;
            progressBar.IsIndeterminate = true;
            if (ItunesInstallationManager.IsConnected)
            {
                TaskbarProgress.SetTaskbarProgressState(Application.Current.MainWindow, TaskbarStates.TaskbarState.NoProgress);
            }
        }

        /// <summary>
        /// Extraction Started Event handler
        /// </summary>
        private void ShowExtractStarted()
        {
            //UI Update
            statusText.Text = String.Format(Common.JalleNo.Localization.SycLocalizedResoures.Current.DiContentExtractStarted);
            // Extraction gives no byte counts, so the taskbar is set to Normal and the bar to
            // indeterminate instead of a percentage.
            WndwTitle = SycLocalizedResoures.Current.DiTitleExtract;
            if (ItunesInstallationManager.IsConnected)
            {
                TaskbarProgress.SetTaskbarProgressState(Application.Current.MainWindow, TaskbarStates.TaskbarState.Normal);
            }
            progressBar.IsIndeterminate = true;
        }

        /// <summary>
        /// Installation Exception Event Handler
        /// </summary>
        /// <param name="errors"></param>
        /// <param name="exception"></param>
        /// <param name="showSendReport"></param>
        /// <param name="showTryAgain"></param>
        private void OnInstallationException(List<InstallError> errors, Exception exception, bool showSendReport, bool showTryAgain)
        {
            // This is stored on the raising thread before the UI update. SendReportBtn_OnClick
            // reads it to decide whether to create the log directory, and Try Again does not clear
            // it.
            _startUpException = exception;
            Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
            {
                //UI Update
                statusText.Foreground = new SolidColorBrush(Colors.Red);
                // Only the first error's description and title are shown. A null or empty list
                // falls back to the localized unknown-error texts.
                if (errors != null && errors.Count > 0)
                {
                    statusText.Text = String.Format(errors[0].Description);
                    WndwTitle = String.Format(errors[0].Title);
                }
                else
                {
                    statusText.Text = SycLocalizedResoures.Current.DiContentUnknownError;
                    WndwTitle = SycLocalizedResoures.Current.DiTitleUnknownError;
                }
                progressBar.IsIndeterminate = false;
                // A non-zero value keeps part of the bar filled so the red foreground is visible.
                // Try Again restores the brush from _defbrush.
                progressBar.Value = 5;
                progressBar.Foreground = new SolidColorBrush(Colors.Red);
                if (ItunesInstallationManager.IsConnected)
                {
                    TaskbarProgress.SetTaskbarProgressState(Application.Current.MainWindow, TaskbarStates.TaskbarState.Error);
                }
                // Both buttons are set on every error, so a later error can hide a button that an
                // earlier one showed.
                SendReportVisibility = (showSendReport) ? Visibility.Visible : Visibility.Collapsed;
                TryAgainVisibility = (showTryAgain) ? Visibility.Visible : Visibility.Collapsed;
            });
        }

        /// <summary>
        /// Message Changed Event handler
        /// </summary>
        /// <param name="message"></param>
        private void OnMessageChanged(string message)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
            {
                // A message containing the marker string is replaced by the literal "Extracting".
                // Any other message is shown as is, followed by the localized MSI-install-started
                // text.
                String msg = (message.Contains(@"&amp;#91;")) ? "Extracting" : message;
                //update message
                statusText.Text = String.Format("{0}{1}", msg, Common.JalleNo.Localization.SycLocalizedResoures.Current.DiContentMsiInstallStarted);
            });
        }

        /// <summary>
        /// Msi Message Changed Event Handler
        /// </summary>
        /// <param name="message"></param>
        private void OnMsiMessageChanged(string message)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
            {
                // This uses the same marker test as OnMessageChanged, but appends the localized
                // MSI-install-finished text instead.
                String msg = (message.Contains(@"&amp;#91;")) ? "Extracting" : message;
                //update message
                statusText.Text = String.Format("{0}{1}", msg, Common.JalleNo.Localization.SycLocalizedResoures.Current.DiContentMsiInstallFinished);
            });
        }

        #endregion

        //Thread Delagates
        #region CompleteThreadingActions

        /// <summary>
        /// StartUp ThreadStart
        /// </summary>
        /// <param name="state"></param>
        private void StartUpThreadStart(object state)
        {
            //startup
            StartUp();
        }

        /// <summary>
        /// TryAgain Thread Start
        /// </summary>
        /// <param name="state"></param>
        private void TryAgainThreadStart(object state)
        {
            //startup
            StartUp();
        }
        #endregion
    }
        #endregion
}
