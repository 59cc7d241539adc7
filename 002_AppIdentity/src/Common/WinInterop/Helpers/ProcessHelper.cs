using System;
using System.Diagnostics;
using System.Linq;
using Common.Core.Logging;

namespace Common.WinInterop.Helpers
{
    /// <summary>
    /// Starting and finding processes without throwing
    /// </summary>
    public static class ProcessHelper
    {
        /// <summary>
        /// Start the prepared process; a failure is logged and gives false
        /// </summary>
        public static bool SafeStartProcess(Process process)
        {
            try
            {
                return process.Start();
            }
            catch (Exception ex)
            {
                Logger.Log("ProcessHelper: SafeStartProcess: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Check if a process of that name runs in the session (-1 for any session)
        /// </summary>
        public static bool ProcessExists(string processName, int sessionId)
        {
            return GetProcessByName(processName, sessionId) != null;
        }

        /// <summary>
        /// Get a process of that name in the session (-1 for any session), or null
        /// </summary>
        public static Process GetProcessByName(string processName, int sessionId)
        {
            return Process.GetProcessesByName(processName).FirstOrDefault(p => sessionId == -1 || p.SessionId == sessionId);
        }
    }
}
