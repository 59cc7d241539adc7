using System;
using System.IO;
using System.Threading;
using Extractors;
using LocalWeb;

namespace Examples
{
    /// <summary>
    /// Extracts a page address and prints its title, duration and streams. The sites cannot be
    /// reached here, so the responses come from a folder whose index.txt holds "url&lt;TAB&gt;file"
    /// lines; LocalWeb answers each url with its file.
    /// </summary>
    public static class ExtractCommand
    {
        public static int Run(string url, string savedDir)
        {
            using (var web = Serve(savedDir))
            {
                var item = Extract(url);
                if (item == null)
                {
                    Console.Error.WriteLine("nothing was extracted from " + url);
                    return 1;
                }
                Console.WriteLine("Item: " + item.ItemTitle + " (" + item.Items.Count + ")");
                foreach (var video in item.Items)
                {
                    Console.WriteLine("Title: " + video.Title);
                    Console.WriteLine("Duration: " + TimeSpan.FromSeconds(video.Duration));
                    foreach (var stream in video.FormatsData)
                        Console.WriteLine("Stream: itag " + stream.Itag + " " + stream.Url);
                }
            }
            return 0;
        }

        /// <summary>
        /// Extracts the address as Run does, chooses the streams of its first video for 1080p (or
        /// the best below) and downloads them through MuxedFileDownloader into outFile.
        /// </summary>
        public static int Download(string url, string savedDir, string outFile)
        {
            using (var web = Serve(savedDir))
            {
                var item = Extract(url);
                if (item == null || item.Items.Count == 0)
                {
                    Console.Error.WriteLine("nothing was extracted from " + url);
                    return 1;
                }
                var video = item.Items[0];
                video.SetDesiredQuality(VideoQuality.HD1080, false);
                Console.WriteLine("Quality: " + video.RealQuality + " (video itag " + video.RealVideoQualityCode + ", audio itag " + video.RealAudioQualityCode + ")");

                var finished = new ManualResetEventSlim();
                long written = 0;
                using (var file = File.Create(outFile))
                {
                    var downloader = new MuxedFileDownloader(1, 2);
                    downloader.DataReceived += (kind, data, length) =>
                    {
                        if (kind == 0)
                        {
                            file.Write(data, 0, (int)length);
                            written += length;
                        }
                        if (kind == 2)
                            finished.Set();
                    };
                    string error = null;
                    downloader.ErrorOccurred += message =>
                    {
                        error = message;
                        finished.Set();
                    };
                    downloader.DownloadMuxedFile(video);
                    finished.Wait();
                    if (error != null)
                    {
                        Console.Error.WriteLine(error);
                        return 1;
                    }
                }
                Console.WriteLine("Saved " + written + " bytes to " + outFile);
            }
            return 0;
        }

        /// <summary>
        /// Starts LocalWeb answering each url of the folder's index.txt with its file.
        /// </summary>
        private static LocalWebServer Serve(string savedDir)
        {
            var web = new LocalWebServer();
            foreach (var line in File.ReadAllLines(Path.Combine(savedDir, "index.txt")))
            {
                var parts = line.Split('\t');
                if (parts.Length == 2)
                    web.Register(parts[0], File.ReadAllBytes(Path.Combine(savedDir, parts[1])), "text/html; charset=utf-8");
            }
            return web;
        }

        /// <summary>
        /// Asks each extractor under its own names whether it handles the address.
        /// </summary>
        private static DownloadItem Extract(string url)
        {
            var bandcamp = new BandcampExtractor();
            if (bandcamp.IsTrackUrl(url) || bandcamp.IsAlbumUrl(url)) return bandcamp.Extract(url);
            var dailymotion = new DailymotionExtractor();
            if (dailymotion.IsSupportedUrl(url)) return dailymotion.ExtractInfo(url);
            var discovery = new DiscoveryExtractor();
            if (discovery.IsSuitableUrl(url)) return discovery.Extract(url);
            var facebook = new FacebookVideoExtractor();
            if (facebook.CanHandleUrl(url)) return facebook.ExtractContainer(url);
            var instagram = new InstagramPostExtractor();
            if (instagram.IsSupportedUrl(url)) return instagram.ExtractMedia(url);
            var izlesene = new IzleseneExtractor();
            if (izlesene.IsSuitable(url)) return izlesene.ExtractInfo(url);
            var ustream = new UstreamExtractor();
            if (ustream.IsMatchingUrl(url)) return ustream.ExtractMedia(url);
            var xhamster = new XHamsterExtractor();
            if (xhamster.MatchesUrl(url)) return xhamster.ExtractVideo(url);
            return null;
        }
    }
}
