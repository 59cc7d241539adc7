using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AMDeviceLib;
using Common.Syc.TypeGuesser;
using Extractors;
using LocalWeb;
using Xunit;

namespace Extractors.Tests
{
    /// <summary>
    /// J13: MuxedFileDownloader downloads the streams VideoInfo chose through StreamDownloader and
    /// the device library's stand-in, from streams LocalWeb serves.
    /// </summary>
    public class MuxedFileDownloaderTests
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        [Fact]
        public void DownloadsTheChosenVideoAndAudioStreams()
        {
            var video = MakeBytes(300000, 1);
            var audio = MakeBytes(40000, 2);
            using (var web = new LocalWebServer())
            {
                web.Register("https://media.muxvideo.test/v137.mp4", video, "video/mp4");
                web.Register("https://media.muxvideo.test/a140.m4a", audio, "audio/mp4");
                var info = new VideoInfo { Tts = new Dictionary<string, string>() };
                info.FormatsData.Add(new VideoStreamInfo { Url = "https://media.muxvideo.test/v137.mp4", Itag = 137 });
                info.FormatsData.Add(new VideoStreamInfo { Url = "https://media.muxvideo.test/a140.m4a", Itag = 140 });
                info.SetDesiredQuality(VideoQuality.HD1080, false);
                var downloader = new ObservedDownloader(3);
                var events = new Recorder();
                // Subscribed twice: each event still reaches the handler once.
                events.Attach(downloader);
                events.Attach(downloader);

                downloader.DownloadMuxedFile(info);

                Assert.True(info.Downloaded);
                Assert.True(events.Finished.Wait(Timeout));
                Assert.Equal(video.Concat(audio), events.Bytes.ToArray());
                Assert.Equal(new long[] { audio.Length, video.Length }, events.Lengths.OrderBy(length => length));
                Assert.Equal(1, events.Kinds.Count(kind => kind == 2));
                Assert.Equal(2, events.Kinds.Last());
                Assert.Equal(events.Kinds.Count(kind => kind == 0), events.Progress.Count);
                Assert.Equal(Tuple.Create(100d, 340000UL, 340000UL), events.Progress.Last());
                Assert.Equal(DownloadStage.Video, downloader.Options.Stage);
                Assert.Equal(ContainerType.Mp4, downloader.Options.Container);
                // The video went over three connections, each asking for its own range.
                Assert.Equal(new[] { "bytes=0-", "bytes=100000-199999", "bytes=200000-299999" },
                    web.Requests.Where(request => request.Url.EndsWith("v137.mp4")).Select(request => request.Headers["Range"]).OrderBy(range => range.Length).ThenBy(range => range));
            }
        }

        [Theory]
        [InlineData(VideoQuality.Mp3, DownloadState.Transcode, 0d, true)]
        [InlineData(VideoQuality.M4a, DownloadState.Transcode, 0d, false)]
        [InlineData(VideoQuality.Ringtone, DownloadState.Transcode, 30d, true)]
        [InlineData(VideoQuality.Original, DownloadState.Copy, 0d, true)]
        public void DownloadsAnAudioOnlyItemThroughItsBranch(VideoQuality quality, DownloadState state, double maxDuration, bool writeMetadata)
        {
            var audio = MakeBytes(50000, 3);
            using (var web = new LocalWebServer())
            {
                web.Register("https://media.muxaudio.test/a140.m4a", audio, "audio/mp4");
                var info = new VideoInfo { Title = "Song", Album = "Album", AlbumArtist = "" };
                info.FormatsData.Add(new VideoStreamInfo { Url = "https://media.muxaudio.test/v137.mp4", Itag = 137 });
                info.FormatsData.Add(new VideoStreamInfo { Url = "https://media.muxaudio.test/a140.m4a", Itag = 140 });
                info.SetDesiredQuality(quality, false);
                var downloader = new ObservedDownloader(2);
                var events = new Recorder();
                events.Attach(downloader);

                downloader.DownloadMuxedFile(info, writeMetadata);

                Assert.True(events.Finished.Wait(Timeout));
                Assert.Equal(audio, events.Bytes.ToArray());
                Assert.Equal(state, downloader.Options.State);
                Assert.Equal(maxDuration, downloader.Options.MaxDuration);
                Assert.Equal(DownloadStage.Audio, downloader.Options.Stage);
                Assert.Empty(downloader.Options.Subtitles);
                // The empty album artist is left out.
                Assert.Equal(writeMetadata ? new[] { "Album=Album", "Title=Song" } : new string[0],
                    downloader.Options.Metadata.Select(tag => tag.Key + "=" + tag.Value).OrderBy(tag => tag));
                Assert.DoesNotContain(web.Requests, request => request.Url.EndsWith("v137.mp4"));
            }
        }

        [Theory]
        [InlineData(true, true, "de,en,en AUTO")]
        [InlineData(true, false, "de,en")]
        [InlineData(false, true, "")]
        public void HandsOnTheSubtitlesAskedFor(bool addSubtitles, bool includeAutoSubtitles, string expected)
        {
            var info = new VideoInfo
            {
                Tts = new Dictionary<string, string> { { "en", "1\nHello" }, { "en AUTO", "1\nhello" }, { "de", "1\nHallo" } }
            };
            // No stream at all: the selection falls back to Low and chooses none.
            info.SetDesiredQuality(VideoQuality.HD720, false);
            var downloader = new ObservedDownloader(1);
            var events = new Recorder();
            events.Attach(downloader);

            downloader.DownloadMuxedFile(info, false, addSubtitles, includeAutoSubtitles);

            Assert.True(events.Finished.Wait(Timeout));
            Assert.Equal(expected, string.Join(",", downloader.Options.Subtitles.Keys.OrderBy(key => key, StringComparer.Ordinal)));
            Assert.All(downloader.Options.Subtitles, subtitle => Assert.Equal(info.Tts[subtitle.Key], subtitle.Value));
        }

        [Fact]
        public void IgnoresANullItem()
        {
            var downloader = new ObservedDownloader(1);
            var events = new Recorder();
            events.Attach(downloader);

            downloader.DownloadMuxedFile(null);

            Assert.False(events.Finished.Wait(500));
            Assert.Empty(events.Kinds);
            Assert.Empty(events.Errors);
        }

        [Theory]
        [InlineData(VideoQuality.HD1080, 140u, "Empty video stream")]
        [InlineData(VideoQuality.HD1080, 137u, "Empty audio stream")]
        [InlineData(VideoQuality.M4a, 137u, "Empty audio stream")]
        public void ReportsAChosenStreamThatIsMissing(VideoQuality quality, uint presentItag, string error)
        {
            using (var web = new LocalWebServer())
            {
                web.Intercept("https://media.muxmissing.test/");
                var info = new VideoInfo { Tts = new Dictionary<string, string>(), RealQuality = quality, RealVideoQualityCode = 137, RealAudioQualityCode = 140 };
                info.FormatsData.Add(new VideoStreamInfo { Url = "https://media.muxmissing.test/" + presentItag, Itag = presentItag });
                var downloader = new ObservedDownloader(1);
                var errors = new List<string>();
                Action<string> onError = errors.Add;
                downloader.ErrorOccurred += onError;
                downloader.ErrorOccurred += onError;

                downloader.DownloadMuxedFile(info);

                // The error is reported once and the download is not started.
                Assert.Equal(new[] { error }, errors);
                Assert.False(info.Downloaded);
            }
        }

        [Fact]
        public void ReportsAStreamThatFails()
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://media.muxfail.test/a140.m4a", "not found", "text/plain", 404);
                var info = new VideoInfo();
                info.FormatsData.Add(new VideoStreamInfo { Url = "https://media.muxfail.test/a140.m4a", Itag = 140 });
                info.SetDesiredQuality(VideoQuality.M4a, false);
                var downloader = new ObservedDownloader(1);
                var events = new Recorder();
                events.Attach(downloader);

                downloader.DownloadMuxedFile(info);

                Assert.True(events.Failed.Wait(Timeout));
                Assert.Contains("404", Assert.Single(events.Errors));
                Assert.DoesNotContain(2, events.Kinds);
            }
        }

        [Fact]
        public void CancelStopsARunningDownload()
        {
            var audio = MakeBytes(200000, 4);
            using (var web = new LocalWebServer())
            {
                web.Register("https://media.muxcancel.test/a140.m4a", audio, "audio/mp4", bytesPerSecond: 20000);
                var info = new VideoInfo();
                info.FormatsData.Add(new VideoStreamInfo { Url = "https://media.muxcancel.test/a140.m4a", Itag = 140 });
                info.SetDesiredQuality(VideoQuality.M4a, false);
                var downloader = new ObservedDownloader(1);
                var events = new Recorder();
                events.Attach(downloader);

                downloader.DownloadMuxedFile(info);
                Assert.True(events.FirstBytes.Wait(Timeout));
                downloader.Cancel();
                Thread.Sleep(300);
                var received = events.Bytes.Length;
                Thread.Sleep(1000);

                Assert.Equal(received, events.Bytes.Length);
                Assert.True(received < audio.Length);
                Assert.DoesNotContain(2, events.Kinds);
            }
        }

        [Fact]
        public void DownloadsAnHlsStreamSegmentBySegment()
        {
            var segments = Enumerable.Range(0, 3).Select(index => MakeBytes(7000, 10 + index)).ToList();
            using (var web = new LocalWebServer())
            {
                const string page = "https://www.discovery.com/tv-shows/muxshow/videos/episode-1";
                web.Register(page, "<html>\n<script>document.addEventListener('DOMContentLoaded', go); window.__reactTransmitPacket = {\"layout\":{\"contentBlocks\":[{\"type\":\"video\",\"content\":{\"items\":[{\"id\":\"ep1\",\"name\":\"Episode\",\"duration\":\"18\"}]}}]},\"application\":{\"apiClientId\":\"cid\"}};</script>\n</html>\n");
                web.Register("https://www.discovery.com/anonymous?authRel=authorization&client_id=cid&redirectUri=https://fusion.ddmcdn.com/app/mercury-sdk/180/redirectHandler.html?https://www.discovery.com", "{\"access_token\":\"token\"}", "application/json");
                web.Register("https://api.discovery.com/v1/streaming/video/ep1", "{\"streamUrl\":\"https://hls.muxdisco.test/ep1/master.m3u8\"}", "application/json");
                web.Register("https://hls.muxdisco.test/ep1/master.m3u8", "#EXTM3U\n#EXT-X-STREAM-INF:BANDWIDTH=400000,RESOLUTION=640x360\nhttps://hls.muxdisco.test/ep1/360/index.m3u8\n#EXT-X-STREAM-INF:BANDWIDTH=1600000,RESOLUTION=1280x720\nhttps://hls.muxdisco.test/ep1/720/index.m3u8\n", "application/vnd.apple.mpegurl");
                web.Register("https://hls.muxdisco.test/ep1/720/index.m3u8", "#EXTM3U\n#EXT-X-TARGETDURATION:6\n#EXTINF:6.0,\ns0.ts\n#EXTINF:6.0,\ns1.ts\n#EXTINF:6.0,\ns2.ts\n#EXT-X-ENDLIST\n", "application/vnd.apple.mpegurl");
                for (var index = 0; index < segments.Count; index++)
                {
                    web.Register("https://hls.muxdisco.test/ep1/720/s" + index + ".ts", segments[index], "video/mp2t");
                }
                var info = new DiscoveryExtractor().Extract(page).Items.Single();
                info.SetDesiredQuality(VideoQuality.HD720, false);
                var downloader = new ObservedDownloader(4);
                var events = new Recorder();
                events.Attach(downloader);

                downloader.DownloadMuxedFile(info);

                Assert.True(events.Finished.Wait(Timeout));
                Assert.Equal(segments.SelectMany(segment => segment), events.Bytes.ToArray());
                Assert.Equal(new long[] { 21000 }, events.Lengths);
                Assert.Equal(new[] { "s0.ts", "s1.ts", "s2.ts" },
                    web.Requests.Where(request => request.Url.EndsWith(".ts")).Select(request => request.Url.Substring(request.Url.LastIndexOf('/') + 1)));
            }
        }

        private static byte[] MakeBytes(int length, int seed)
        {
            var bytes = new byte[length];
            new Random(seed).NextBytes(bytes);
            return bytes;
        }

        /// <summary>
        /// Reaches the device library's job, which MuxedFileDownloader keeps protected.
        /// </summary>
        private sealed class ObservedDownloader : MuxedFileDownloader
        {
            public ObservedDownloader(int connectionCount) : base(1, connectionCount)
            {
            }

            public DownloadOptions Options => downloader;
        }

        /// <summary>
        /// What the downloader's events delivered.
        /// </summary>
        private sealed class Recorder
        {
            public readonly List<int> Kinds = new List<int>();
            public readonly List<long> Lengths = new List<long>();
            public readonly MemoryStream Bytes = new MemoryStream();
            public readonly List<Tuple<double, ulong, ulong>> Progress = new List<Tuple<double, ulong, ulong>>();
            public readonly List<string> Errors = new List<string>();
            public readonly ManualResetEventSlim FirstBytes = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Finished = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Failed = new ManualResetEventSlim();

            public void Attach(MuxedFileDownloader downloader)
            {
                downloader.DataReceived += OnDataReceived;
                downloader.ProgressChanged += OnProgressChanged;
                downloader.ErrorOccurred += OnError;
            }

            private void OnDataReceived(int kind, byte[] data, long length)
            {
                lock (this)
                {
                    Kinds.Add(kind);
                    if (kind == 0)
                    {
                        Bytes.Write(data, 0, (int)length);
                        FirstBytes.Set();
                    }
                    if (kind == 1)
                    {
                        Lengths.Add(length);
                    }
                    if (kind == 2)
                    {
                        Finished.Set();
                    }
                }
            }

            private void OnProgressChanged(double progress, ulong received, ulong total)
            {
                lock (this)
                {
                    Progress.Add(Tuple.Create(progress, received, total));
                }
            }

            private void OnError(string error)
            {
                lock (this)
                {
                    Errors.Add(error);
                    Failed.Set();
                }
            }
        }
    }
}
