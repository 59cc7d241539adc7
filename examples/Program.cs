using System;
using Common.JalleNo.Localization;

namespace Examples
{
    /// <summary>
    /// One short command per library; see README.md.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : string.Empty)
            {
                case "texts":
                    return Texts();
                case "tags":
                    return TagsCommand.Run(args[1]);
                case "extract":
                    return ExtractCommand.Run(args[1], args[2]);
                case "download":
                    return ExtractCommand.Download(args[1], args[2], args[3]);
                case "spotify":
                    return SpotifyCommand.Run(args[1], args[2], args[3]);
                default:
                    Console.Error.WriteLine("usage: mono Examples.exe texts | tags <file> | extract <url> <savedDir> | download <url> <savedDir> <outFile> | spotify <token> <artist> <title>");
                    return 2;
            }
        }

        /// <summary>
        /// Prints a few interface texts in the language stored in the registry.
        /// </summary>
        private static int Texts()
        {
            var texts = SycLocalizedResoures.Current;
            Console.WriteLine("DiTitleName: " + texts.DiTitleName);
            Console.WriteLine("DiBtnTryAgain: " + texts.DiBtnTryAgain);
            Console.WriteLine("CommonPreferences: " + texts.CommonPreferences);
            Console.WriteLine("CommonMusic: " + texts.CommonMusic);
            return 0;
        }
    }
}
