using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using DriverInstall;
using Xunit;

namespace DriverInstall.Tests
{
    /// <summary>
    /// The driver installer's rules for the files in the driver cache
    /// </summary>
    public class DriverInstallerTests : IDisposable
    {
        private readonly string _cacheDir = Path.Combine(Path.GetTempPath(), "di-tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_cacheDir))
            {
                Directory.Delete(_cacheDir, true);
            }
        }

        private DriverInstaller CreateInstaller()
        {
            return new DriverInstaller(new InstallSettings { DriversInstallCacheDir = _cacheDir });
        }

        [Fact]
        public void NamePatternsPickTheFirstMatchAndSkipMissingPackages()
        {
            Directory.CreateDirectory(_cacheDir);
            foreach (string name in new[] { "AppleMobileDeviceSupport64.msi", "bonjour64.MSI", "Bonjour.msi", "readme.txt" })
            {
                File.WriteAllText(Path.Combine(_cacheDir, name), name);
            }
            MethodInfo extract = typeof(DriverInstaller).GetMethod("ExtractSupportMSIPaths", BindingFlags.NonPublic | BindingFlags.Instance);

            var paths = ((IEnumerable<string>)extract.Invoke(CreateInstaller(), new object[] { new[] { @"BONJOUR[^\\/]*\.msi$", "AppleApplicationSupport", "mobiledevice" } })).ToList();

            Assert.Equal(2, paths.Count);
            Assert.Contains(Path.GetFileName(paths[0]), new[] { "bonjour64.MSI", "Bonjour.msi" });
            Assert.Equal(Path.Combine(_cacheDir, "AppleMobileDeviceSupport64.msi"), paths[1]);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ClearDriverCacheDeletesTheFilesOrAnswersFalseWhenMissing(bool exists)
        {
            if (exists)
            {
                Directory.CreateDirectory(Path.Combine(_cacheDir, "sub"));
                File.WriteAllText(Path.Combine(_cacheDir, "Bonjour64.msi"), "msi");
            }

            Assert.Equal(exists, CreateInstaller().ClearDriverCache());

            Assert.Equal(exists, Directory.Exists(Path.Combine(_cacheDir, "sub")));
            Assert.False(File.Exists(Path.Combine(_cacheDir, "Bonjour64.msi")));
        }

        [Theory]
        [InlineData("InstallDriversAsAdmin")]
        [InlineData("InstallDriver")]
        public void AFailedLaunchReportsTheInstallErrorAndStillEndsTheStep(string step)
        {
            // Neither cmd.exe nor msiexec.exe can be launched here, so the step fails at Process.Start
            var errors = new List<InstallError> { new InstallError("download", "d"), new InstallError("install", "i") };
            var installer = new DriverInstaller(new InstallSettings { DriversInstallCacheDir = _cacheDir, LoadedDriverName = "LoadedDriver", ErrorsHolder = errors });
            var reported = new List<string>();
            installer.Completed += (list, ex, isFailed, isCompleted) => reported.Add(list[0].Title + " " + isFailed + " " + isCompleted);
            installer.ProcessFinished += ok => reported.Add("finished");
            installer.InstalledFile += name => reported.Add("installed");
            MethodInfo method = typeof(DriverInstaller).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance);
            var stepDone = (ManualResetEvent)typeof(DriverInstaller).GetField("m_DriversInstallingEvent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(installer);

            method.Invoke(installer, step == "InstallDriver" ? new object[] { Path.Combine(_cacheDir, "Bonjour64.msi"), true, true } : new object[0]);

            Assert.Equal(new[] { "install True False" }, reported);
            // InstallDrivers waits on this event before it goes on to the next package
            Assert.True(stepDone.WaitOne(0));
        }
    }
}
