using System;

namespace Common.WinInterop.Helpers
{
    /// <summary>
    /// Bitness of a platform
    /// </summary>
    public enum Platform
    {
        x86,
        x64
    }

    /// <summary>
    /// Facts about the operating system
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>
        /// Bitness of the operating system, not of the process: a 32-bit process on 64-bit Windows gets x64
        /// </summary>
        public static Platform OsPlatform
        {
            get { return Environment.Is64BitOperatingSystem ? Platform.x64 : Platform.x86; }
        }
    }
}
