/*
 * Defines fixed names for the vendor folder, the product's display and assembly names, and three
 * executable file names.
 */
using System;

namespace AppIdentity
{
    /// <summary>
    /// Const values are copied into referencing assemblies at compile time, so changing one needs
    /// those rebuilt.
    /// </summary>
    public static class AppNames
    {
        public const string VendorFolder = "Dratedex";
        public const string ProductDisplayName = "Dratedex YouTube Converter 2";
        public const string ProductAssemblyName = "DratedexYoutubeConverter2";
        public const string MainExecutableName = "DratedexYoutubeConverter2.exe";
        public const string CompatibilityToolExecutable = "CompatibilityManager.exe";
        public const string ServiceExecutableName = "Syc2Service.exe";
    }
}
