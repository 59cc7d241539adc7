using System;
using System.IO;
using App.Data;

namespace Examples
{
    /// <summary>
    /// Prints a media file's tags, read by TagLib through App.Data's StreamFileAbstraction.
    /// </summary>
    public static class TagsCommand
    {
        public static int Run(string path)
        {
            using (var stream = File.OpenRead(path))
            using (var file = TagLib.File.Create(new StreamFileAbstraction(Path.GetFileName(path), stream)))
            {
                Console.WriteLine("Title: " + file.Tag.Title);
                Console.WriteLine("Performers: " + string.Join(", ", file.Tag.Performers));
                Console.WriteLine("Album: " + file.Tag.Album);
                Console.WriteLine("Year: " + file.Tag.Year);
                Console.WriteLine("Track: " + file.Tag.Track);
                Console.WriteLine("Genres: " + string.Join(", ", file.Tag.Genres));
                Console.WriteLine("Duration: " + file.Properties.Duration);
            }
            return 0;
        }
    }
}
