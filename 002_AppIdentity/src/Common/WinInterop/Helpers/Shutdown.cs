using System.Diagnostics;

namespace Common.WinInterop.Helpers
{
    /// <summary>
    /// Restarting the computer
    /// </summary>
    public static class Shutdown
    {
        /// <summary>
        /// Restart the computer at once through shutdown.exe
        /// </summary>
        public static bool Restart()
        {
            return ProcessHelper.SafeStartProcess(new Process
                {
                    StartInfo = { FileName = "shutdown.exe", Arguments = "/r /t 0", CreateNoWindow = true, UseShellExecute = false }
                });
        }
    }
}
