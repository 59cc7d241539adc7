using System;
using System.Diagnostics;

namespace Common.Core.Logging
{
    /// <summary>
    /// The product's log. It is written from catch blocks, static initialisers included, so it
    /// never throws.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Writes one line to the trace listeners.
        /// </summary>
        public static void Log(string message)
        {
            try
            {
                Trace.WriteLine(DateTime.Now.ToString("s") + " " + message);
            }
            catch
            {
            }
        }
    }
}
