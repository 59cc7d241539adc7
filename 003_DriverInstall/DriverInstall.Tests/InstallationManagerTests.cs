using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using DriverInstall;
using LocalWeb;
using Xunit;

namespace DriverInstall.Tests
{
    /// <summary>
    /// The manager's download, extraction and hand-over to the driver installer, with packages served by LocalWeb
    /// </summary>
    public class InstallationManagerTests : IDisposable
    {
        private readonly string _cacheDir = Path.Combine(Path.GetTempPath(), "di-tests-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> _events = new List<string>();

        public void Dispose()
        {
            if (Directory.Exists(_cacheDir))
            {
                Directory.Delete(_cacheDir, true);
            }
        }

        /// <summary>
        /// A manager whose events are written to _events in the order they are raised
        /// </summary>
        private InstallationManager CreateManager(ManualResetEventSlim ended)
        {
            var manager = new InstallationManager("LoadedDriver", _cacheDir);
            manager.Settings.DriversInstallCacheDir = _cacheDir;
            manager.InstallationProgress += (done, total) => Record("progress " + done + "/" + total);
            manager.ExtractionStarted += () => Record("extraction");
            manager.InstallationFinished += ok => Record("extracted " + ok);
            manager.MessageChanged += message => Record("message " + message);
            manager.InstallationCompleted += ok => { Record("completed"); ended.Set(); };
            manager.InstallationException += (errors, ex, sendReport, tryAgain) =>
                {
                    Record("exception " + (errors[0] == manager.Settings.ErrorsHolder[0] ? 0 : 1) + " " + ex.GetType().Name
                        + " " + sendReport + " " + tryAgain + " inProcess " + manager.IsInProcess());
                    ended.Set();
                };
            manager.InstallationCanceled += () => { Record("canceled inProcess " + manager.IsInProcess()); ended.Set(); };
            return manager;
        }

        private void Record(string text)
        {
            lock (_events)
            {
                _events.Add(text);
            }
        }

        private List<string> Events
        {
            get { lock (_events) return _events.ToList(); }
        }

        private static byte[] MakePackage(int payloadSize)
        {
            var payload = new byte[payloadSize];
            new Random(3).NextBytes(payload);
            using (var buffer = new MemoryStream())
            {
                using (var archive = new ZipArchive(buffer, ZipArchiveMode.Create))
                {
                    using (var writer = new StreamWriter(archive.CreateEntry("InstallDSound53.vbs").Open()))
                    {
                        writer.Write("WScript.Quit 0");
                    }
                    using (var stream = archive.CreateEntry("Bonjour64.msi").Open())
                    {
                        stream.Write(payload, 0, payload.Length);
                    }
                }
                return buffer.ToArray();
            }
        }

        [Fact]
        public void DownloadsExtractsAndReachesTheDriverStep()
        {
            byte[] package = MakePackage(300000);
            using (var web = new LocalWebServer())
            using (var ended = new ManualResetEventSlim())
            {
                web.Register("https://drivers.example.com/flow/Drivers-64-Bit.zip", package, "application/zip");
                var manager = CreateManager(ended);

                manager.Load(new Uri("https://drivers.example.com/flow/Drivers-64-Bit.zip"));

                Assert.True(ended.Wait(TimeSpan.FromSeconds(30)));
                Assert.True(manager.IsConnected);
                List<string> events = Events;
                List<string> progress = events.TakeWhile(e => e.StartsWith("progress")).ToList();
                Assert.True(progress.Count > 1);
                Assert.Equal("progress " + package.Length + "/" + package.Length, progress.Last());
                Assert.Equal(new[] { "extraction", "extracted True" }, events.Skip(progress.Count).Take(2));
                // The driver step cannot run here (no WPF, no cmd.exe), so it ends with the install error
                Assert.StartsWith("exception 1 ", events.Last());
                Assert.EndsWith(" inProcess False", events.Last());
                Assert.Equal(300000, new FileInfo(Path.Combine(_cacheDir, "Bonjour64.msi")).Length);
                Assert.True(File.Exists(Path.Combine(_cacheDir, "InstallDSound53.vbs")));
            }
        }

        [Fact]
        public void FailedDownloadReachesTheExceptionWithTryAgain()
        {
            using (var web = new LocalWebServer())
            using (var ended = new ManualResetEventSlim())
            {
                web.Intercept("https://drivers.example.com/");
                var manager = CreateManager(ended);

                manager.Load(new Uri("https://drivers.example.com/missing/Drivers-32-Bit.zip"));

                Assert.True(ended.Wait(TimeSpan.FromSeconds(30)));
                Assert.Equal(new[] { "exception 0 WebException True True inProcess False" }, Events);
                Assert.False(manager.IsConnected);
                Assert.False(Directory.Exists(_cacheDir));
            }
        }

        [Fact]
        public void CancelDuringDownloadRaisesCanceledOnly()
        {
            using (var web = new LocalWebServer())
            using (var ended = new ManualResetEventSlim())
            {
                web.Register("https://drivers.example.com/slow/Drivers-64-Bit.zip", MakePackage(400000), "application/zip", bytesPerSecond: 100000);
                var manager = CreateManager(ended);
                manager.Load(new Uri("https://drivers.example.com/slow/Drivers-64-Bit.zip"));
                SpinWait.SpinUntil(() => Events.Count > 0, TimeSpan.FromSeconds(30));

                manager.CancelInstallation();

                Assert.True(ended.Wait(TimeSpan.FromSeconds(5)));
                Thread.Sleep(1000);
                Assert.False(manager.IsInProcess());
                Assert.Single(Events, e => e.StartsWith("canceled"));
                Assert.Contains("canceled inProcess False", Events);
                Assert.DoesNotContain(Events, e => e.StartsWith("exception") || e == "extraction");
            }
        }
    }
}
