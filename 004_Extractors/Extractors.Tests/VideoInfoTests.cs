using System.Linq;
using Extractors;
using Xunit;

namespace Extractors.Tests
{
    public class VideoInfoTests
    {
        private static VideoInfo WithItags(params int[] itags)
        {
            var info = new VideoInfo();
            info.FormatsData.AddRange(itags.Select(i => new VideoStreamInfo { Itag = (uint)i }));
            return info;
        }

        [Theory]
        // Each step falls to the next one down when nothing fits.
        [InlineData(new[] { 266, 140 }, VideoQuality.HD2160, false, VideoQuality.HD2160, 266, 140)]
        [InlineData(new[] { 137, 22, 140 }, VideoQuality.HD2160, false, VideoQuality.HD1080, 137, 140)]
        [InlineData(new[] { 22, 136 }, VideoQuality.HD1080, false, VideoQuality.HD720, 22, 0)]
        [InlineData(new[] { 135, 141, 18 }, VideoQuality.HD720, false, VideoQuality.High, 135, 141)]
        [InlineData(new[] { 134, 133, 140 }, VideoQuality.HD720, false, VideoQuality.Medium, 134, 140)]
        [InlineData(new[] { 17 }, VideoQuality.HD2160, true, VideoQuality.Low, 17, 0)]
        [InlineData(new[] { 35, 18 }, VideoQuality.High, false, VideoQuality.High, 35, 0)]
        // 60 fps streams win only when asked for.
        [InlineData(new[] { 299, 137, 140 }, VideoQuality.HD1080, true, VideoQuality.HD1080p60, 299, 140)]
        [InlineData(new[] { 299, 137, 140 }, VideoQuality.HD1080, false, VideoQuality.HD1080, 137, 140)]
        [InlineData(new[] { 308, 264, 140 }, VideoQuality.HD1440, true, VideoQuality.HD1440p60, 308, 140)]
        // A video-only stream borrows audio from a combined stream when no audio stream exists.
        [InlineData(new[] { 298, 22 }, VideoQuality.HD720, true, VideoQuality.HD720p60, 298, 22)]
        [InlineData(new[] { 160, 328 }, VideoQuality.Medium, false, VideoQuality.Low, 160, 328)]
        // No video at all downgrades to audio only.
        [InlineData(new[] { 140 }, VideoQuality.Medium, false, VideoQuality.AudioOnly, 0, 140)]
        public void SetDesiredQuality_VideoRequests_FollowTheFallbackChain(int[] itags, VideoQuality desired, bool highFrameRate, VideoQuality real, int video, int audio)
        {
            var info = WithItags(itags);

            info.SetDesiredQuality(desired, highFrameRate);

            Assert.Equal(desired, info.DesiredQuality);
            Assert.Equal(real, info.RealQuality);
            Assert.Equal(video, info.RealVideoQualityCode);
            Assert.Equal(audio, info.RealAudioQualityCode);
        }

        [Theory]
        // The downloader reads the quality VideoInfo sets under its own name.
        [InlineData(VideoQuality.ALQ, VideoQuality.Ringtone, "m4r")]
        [InlineData(VideoQuality.AAQ, VideoQuality.Original, "m4r")]
        [InlineData(VideoQuality.AudioOnly, VideoQuality.M4a, "m4a")]
        [InlineData(VideoQuality.MJA, VideoQuality.Mp3, "mp3")]
        public void SetDesiredQuality_AudioOnly_PicksAudioAndClearsVideo(VideoQuality desired, VideoQuality downloaderName, string extension)
        {
            var info = WithItags(22, 136, 140);
            info.SetDesiredQuality(VideoQuality.HD720, false);

            info.SetDesiredQuality(desired, false);

            Assert.Equal(downloaderName, info.RealQuality);
            Assert.Equal(0, info.RealVideoQualityCode);
            Assert.Equal(140, info.RealAudioQualityCode);
            Assert.Equal(extension, VideoInfo.GetFileExtension(info.RealQuality));
        }

        [Fact]
        public void GetFileExtension_VideoQuality_IsMp4()
        {
            Assert.Equal("mp4", VideoInfo.GetFileExtension(VideoQuality.HD1080p60));
        }

        [Fact]
        public void SanitizeFileName_ReplacesQuotesAndSeparators()
        {
            Assert.Equal("it_s _a_b_", VideoInfo.SanitizeFileName("it's \"a/b\""));
        }
    }
}
