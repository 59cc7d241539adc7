using System;
using Microsoft.Win32;

namespace Common.WinInterop.Helpers
{
    /// <summary>
    /// Registry access that answers null or a default instead of throwing.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// Opens subKey under root; null when it is missing or cannot be opened.
        /// </summary>
        public static RegistryKey SafeOpenSubKey(RegistryKey root, string subKey, bool writable)
        {
            try
            {
                return root.OpenSubKey(subKey, writable);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the value name of key; defaultValue when it is missing or cannot be read.
        /// </summary>
        public static object SafeGetValue(RegistryKey key, string name, object defaultValue, RegistryValueOptions options)
        {
            try
            {
                return key.GetValue(name, defaultValue, options);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
