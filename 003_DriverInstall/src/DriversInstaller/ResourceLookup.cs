using System;

namespace DriversInstaller
{
    /// <summary>
    /// The product's own strings, fetched by number
    /// </summary>
    public static class ResourceLookup
    {
        /// <summary>
        /// Get the string with this number; the table is hidden, so every call throws
        /// </summary>
        public static string GetString(int id)
        {
            throw new NotSupportedException("String " + id + ": the hidden string table is not part of this source.");
        }
    }
}
