using Common.Core.Logging;

namespace Common.WinInterop.ManagedProgram
{
    /// <summary>
    /// The running program. Its log hands on to the product's log, so it never throws and may be
    /// written from any thread.
    /// </summary>
    public class ProgramBase
    {
        /// <summary>
        /// The running program.
        /// </summary>
        public static ProgramBase Current { get; } = new ProgramBase();

        /// <summary>
        /// Writes one line to the program's log.
        /// </summary>
        public void Log(string message)
        {
            Logger.Log(message);
        }
    }
}
