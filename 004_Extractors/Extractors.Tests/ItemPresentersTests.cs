using System;
using System.Threading;
using JalleNo;
using JalleNo.Enums;
using JalleNo.Presenters;
using LocalWeb;
using Xunit;

namespace Extractors.Tests
{
    public class AppImageResolverTests
    {
        /// <summary>
        /// J15. The tests run with no display (no DISPLAY, no Xvfb), where libgdiplus reports
        /// 96 DPI, the 100% scale, so every address points at the standard /x/ folder.
        /// </summary>
        [Fact]
        public void Current_WithNoDisplay_PointsEveryImageAtTheStandardFolder()
        {
            Assert.True(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")), "this test expects no display");

            var images = AppImageResolver.Current;

            Assert.Same(images, AppImageResolver.Current);
            Assert.Equal("pack://application:,,,/DraveDor;component/Images/x/ic_bulb.png", images.Bulb);
            Assert.Equal("pack://application:,,,/DraveDor;component/Images/x/S2-thumbnail-win.png", images.EmptyPreview);
        }
    }

    public class ItemPresentersTests
    {
        static IndivisibleItemViewModel Row(IndivisibleItemState status)
        {
            return new IndivisibleItemViewModel(new DownloadItem { Status = status });
        }

        [Fact]
        public void RemoveAllFinishedCommand_RemovesEveryFinishedItem_AndKeepsTheOthersInOrder()
        {
            var items = MainViewModel.Current.Items;
            items.Clear();
            var first = Row(IndivisibleItemState.Uploading);
            var second = Row(IndivisibleItemState.Initializing);
            var third = Row(IndivisibleItemState.Uploading);
            foreach (var row in new[] { Row(IndivisibleItemState.Finished), first, Row(IndivisibleItemState.Finished), second, third, Row(IndivisibleItemState.Finished) })
            {
                items.Add(row);
            }

            MainViewModel.Current.RemoveAllFinishedCommand.Execute(null);

            Assert.Equal(new[] { first, second, third }, items);
        }

        [Fact]
        public void CancelUpload_StopsTheItemsRunningDownload_AndPutsItBackToInitializing()
        {
            const string url = "https://media.hub-cancel.test/track.m4a";
            var body = new byte[40 * 1024];
            using (var web = new LocalWebServer())
            {
                // 4 KB a second: the whole stream would take ten seconds.
                web.Register(url, body, "audio/mp4", bytesPerSecond: 4096);
                var video = new VideoInfo { RealQuality = VideoQuality.M4a, RealAudioQualityCode = 140 };
                video.FormatsData.Add(new VideoStreamInfo { Itag = 140, Url = url });
                var item = new DownloadItem { Status = IndivisibleItemState.Uploading };
                var downloader = new MuxedFileDownloader(1, 1);
                long received = 0;
                var finished = false;
                var bytesArrived = new ManualResetEventSlim();
                downloader.DataReceived += (kind, data, length) =>
                {
                    if (kind == 0)
                    {
                        Interlocked.Add(ref received, length);
                        bytesArrived.Set();
                    }
                    finished |= kind == 2;
                };
                ItemActionHub.Current.RegisterUpload(item, downloader);
                downloader.DownloadMuxedFile(video);
                Assert.True(bytesArrived.Wait(TimeSpan.FromSeconds(10)));

                ItemActionHub.Current.CancelUpload(item);
                Thread.Sleep(300);
                var afterCancel = Interlocked.Read(ref received);
                Thread.Sleep(1200);

                Assert.Equal(IndivisibleItemState.Initializing, item.Status);
                Assert.Equal(afterCancel, Interlocked.Read(ref received));
                Assert.True(afterCancel < body.Length);
                Assert.False(finished);
            }
        }

        [Fact]
        public void CancelUpload_OfAnItemWithNoTransfer_ChangesNothing()
        {
            var item = new DownloadItem { Status = IndivisibleItemState.Uploading };

            ItemActionHub.Current.CancelUpload(item);

            Assert.Equal(IndivisibleItemState.Uploading, item.Status);
        }
    }
}
