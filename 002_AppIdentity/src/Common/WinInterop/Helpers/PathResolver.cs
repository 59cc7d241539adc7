using System;
using System.IO;

namespace Common.WinInterop.Helpers
{
    /// <summary>
    /// Turns configured paths into full paths
    /// </summary>
    public static class PathResolver
    {
        /// <summary>
        /// Expand environment variables; a relative path is taken from the application's folder
        /// </summary>
        public static string Resolve(string path)
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Environment.ExpandEnvironmentVariables(path)));
        }
    }
}
