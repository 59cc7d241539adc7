using System.Diagnostics;
using System.IO;
using System.Text;
using Common.JalleNo.Localization;
using Microsoft.Win32;
using Xunit;

namespace AppIdentity.Tests
{
    /// <summary>
    /// The interface texts follow HKLM\...\Syc\GUILanguage. The table is built once per
    /// process, so the stored-language cases run the examples program in a process of its own.
    /// </summary>
    public class InterfaceTextsTests
    {
        private const string SettingsKey = @"SOFTWARE\WOW6432Node\Efficient Software\Syc";

        [Fact]
        public void EnglishWhenNoLanguageIsStored()
        {
            var texts = SycLocalizedResoures.Current;

            Assert.Equal("Driver Installation", texts.DiTitleName);
            Assert.Equal("Try Again", texts.DiBtnTryAgain);
            Assert.Equal("The driver installation is still in progress. Are you sure you want to cancel it?", texts.DiCancelConfirmation);
            Assert.Equal("Music", texts.CommonMusic);
            Assert.Equal("Preferences", texts.CommonPreferences);
        }

        [Theory]
        [InlineData("ru")]
        [InlineData("RU")]
        public void RussianWhenRuIsStoredInAnyCase(string code)
        {
            var output = RunTextsWithLanguage(code);

            Assert.Contains("DiTitleName: Установка драйверов", output);
            Assert.Contains("DiBtnTryAgain: Повторить", output);
            Assert.Contains("CommonMusic: Музыка", output);
        }

        [Fact]
        public void EnglishForAnUnknownCode()
        {
            var output = RunTextsWithLanguage("de");

            Assert.Contains("DiTitleName: Driver Installation", output);
            Assert.Contains("CommonMusic: Music", output);
        }

        private static string RunTextsWithLanguage(string code)
        {
            lock (typeof(InterfaceTextsTests))
            {
                // The in-process table is built before the registry is touched.
                Assert.NotNull(SycLocalizedResoures.Current);
                using (var key = Registry.LocalMachine.CreateSubKey(SettingsKey))
                    key.SetValue("GUILanguage", code);
                try
                {
                    var exe = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Examples.exe");
                    var start = new ProcessStartInfo("mono", "\"" + exe + "\" texts")
                    {
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        StandardOutputEncoding = Encoding.UTF8
                    };
                    using (var process = Process.Start(start))
                    {
                        var output = process.StandardOutput.ReadToEnd();
                        process.WaitForExit();
                        Assert.True(process.ExitCode == 0, process.StandardError.ReadToEnd());
                        return output;
                    }
                }
                finally
                {
                    using (var key = Registry.LocalMachine.OpenSubKey(SettingsKey, true))
                        key.DeleteValue("GUILanguage", false);
                }
            }
        }
    }
}
