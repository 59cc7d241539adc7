using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace Extractors
{

    public class VideoInfo
    {
        /// <summary>
        /// FormatsData and Progress start non-null so stream selection and progress reporting can
        /// run before any data is loaded. Tags and Tts are left null.
        /// </summary>
        public VideoInfo()
        {
            FormatsData = new List<VideoStreamInfo>();
            Progress = new DownloadProgress();
        }

        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>The container.</value>
        public DownloadItem Container { get; set; }

        /// <summary>
        /// Gets or sets the progress.
        /// </summary>
        /// <value>The progress.</value>
        public DownloadProgress Progress { get; set; }

        /// <summary>
        /// Gets or sets the initial URL.
        /// </summary>
        /// <value>The initial URL.</value>
        public string InitialUrl { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the host language.
        /// </summary>
        /// <value>The host language.</value>
        public string HostLanguage { get; set; }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>The country.</value>
        public string Country { get; set; }

        /// <summary>
        /// Gets or sets the host locale.
        /// </summary>
        /// <value>The host locale.</value>
        public string HostLocale { get; set; }

        /// <summary>
        /// Gets or sets the rvs.
        /// </summary>
        /// <value>The rvs.</value>
        public string Rvs { get; set; }

        /// <summary>
        /// Gets or sets the view count.
        /// </summary>
        /// <value>The view count.</value>
        public uint ViewCount { get; set; }

        /// <summary>
        /// Gets or sets the average rating.
        /// </summary>
        /// <value>The average rating.</value>
        public double AvgRating { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the preview URL.
        /// </summary>
        /// <value>The preview URL.</value>
        public string PreviewUrl { get; set; }

        /// <summary>
        /// Gets or sets the audio preview URL.
        /// </summary>
        /// <value>The audio preview URL.</value>
        public string AudioPreviewUrl { get; set; }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        public uint Duration { get; set; }

        /// <summary>
        /// Gets or sets the formats data.
        /// </summary>
        /// <value>The formats data.</value>
        public List<VideoStreamInfo> FormatsData { get; set; }

        /// <summary>
        /// Gets or sets the video id.
        /// </summary>
        /// <value>The video id.</value>
        public string VideoId { get; set; }

        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        /// <value>The author.</value>
        public string Author { get; set; }

        /// <summary>
        /// Gets or sets the album.
        /// </summary>
        /// <value>The album.</value>
        public string Album { get; set; }

        /// <summary>
        /// Gets or sets the album artist.
        /// </summary>
        /// <value>The album artist.</value>
        public string AlbumArtist { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="VideoInfo"/> is limited.
        /// </summary>
        /// <value><c>true</c> if limited; otherwise, <c>false</c>.</value>
        public bool Limited { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the tags.
        /// </summary>
        /// <value>The tags.</value>
        public List<string> Tags { get; set; }

        /// <summary>
        /// Gets or sets the outgoing filename.
        /// </summary>
        /// <value>The outgoing filename.</value>
        public string OutgoingFilename { get; set; }

        /// <summary>
        /// Gets or sets the preview.
        /// </summary>
        /// <value>The preview.</value>
        public BitmapImage Preview { get; set; }

        /// <summary>
        /// Gets or sets the audio preview.
        /// </summary>
        /// <value>The audio preview.</value>
        public BitmapImage AudioPreview { get; set; }

        /// <summary>
        /// Gets or sets the desired quality.
        /// </summary>
        /// <value>The desired quality.</value>
        public VideoQuality DesiredQuality { get; set; }

        /// <summary>
        /// Gets or sets the real quality.
        /// </summary>
        /// <value>The real quality.</value>
        public VideoQuality RealQuality { get; set; }

        /// <summary>
        /// Gets or sets the real video quality code.
        /// </summary>
        /// <value>The real video quality code.</value>
        public int RealVideoQualityCode { get; set; }

        /// <summary>
        /// Gets or sets the real audio quality code.
        /// </summary>
        /// <value>The real audio quality code.</value>
        public int RealAudioQualityCode { get; set; }

        /// <summary>
        /// Gets or sets the TTS.
        /// </summary>
        /// <value>The TTS.</value>
        public Dictionary <string,string> Tts { get; set; }


        /// <summary>
        /// Gets or sets the track year.
        /// </summary>
        /// <value>The track year.</value>
        public int TrackYear { get; set; }

        /// <summary>
        /// Gets or sets the track number.
        /// </summary>
        /// <value>The track number.</value>
        public int TrackNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="VideoInfo"/> is downloaded.
        /// </summary>
        /// <value><c>true</c> if downloaded; otherwise, <c>false</c>.</value>
        public bool Downloaded { get; set; }


        /// <summary>
        /// Picks the audio stream to pair with a video-only stream. It tries the dedicated audio
        /// Itags first. If none is found, it borrows the audio from a combined stream, Itag 18 and
        /// then 22.
        /// </summary>
        private void WhatAppleDeviceAudio()
        {
            TryM4AAudio();
            // A nonzero code means TryM4AAudio found a dedicated audio stream, so the combined
            // fallbacks are skipped.
            if (RealAudioQualityCode != 0) return;
            if (FormatsData.FirstOrDefault(f => f.Itag == 18) != null)
            {
                RealAudioQualityCode = 18;
                return;
            }
            if (FormatsData.FirstOrDefault(f => f.Itag == 22) != null)
            {
                RealAudioQualityCode = 22;
                return;
            }
        }


        /// <summary>
        /// Walks the dedicated audio Itags in a fixed order and stops at the first match that has a
        /// return. Reordering these checks changes which audio stream is chosen when several are
        /// present.
        /// </summary>
        private void TryM4AAudio()
        {
            if (FormatsData.FirstOrDefault(f => f.Itag == 141) != null)
            {
                RealAudioQualityCode = 141;
                return;
            }
            if (FormatsData.FirstOrDefault(f => f.Itag == 140) != null)
            {
                RealAudioQualityCode = 140;
                return;
            }
            if (FormatsData.FirstOrDefault(f => f.Itag == 139) != null)
            {
                RealAudioQualityCode = 139;
            }
            if (FormatsData.FirstOrDefault(f => f.Itag == 256) != null)
            {
                RealAudioQualityCode = 256;
                return;
            }
            if (FormatsData.FirstOrDefault(f => f.Itag == 258) != null)
            {
                RealAudioQualityCode = 258;
            }

            if (FormatsData.FirstOrDefault(f => f.Itag == 325) != null)
            {
                RealAudioQualityCode = 325;
                return;
            }
            if (FormatsData.FirstOrDefault(f => f.Itag == 328) != null)
            {
                RealAudioQualityCode = 328;
            }

            if (FormatsData.FirstOrDefault(f => f.Itag == 171) != null)
            {
                RealAudioQualityCode = 171;
                return;
            }
            if (FormatsData.FirstOrDefault(f => f.Itag == 172) != null)
            {
                RealAudioQualityCode = 172;
            }
            if (FormatsData.FirstOrDefault(f => f.Itag == 249) != null)
            {
                RealAudioQualityCode = 249;
                return;
            }
            if (FormatsData.FirstOrDefault(f => f.Itag == 250) != null)
            {
                RealAudioQualityCode = 250;
            }
            if (FormatsData.FirstOrDefault(f => f.Itag == 251) != null)
            {
                RealAudioQualityCode = 251;
                return;
            }
        }

        /// <summary>
        /// Selects the low quality streams.
        /// </summary>
        private void AppleDeviceLow()
        {
            // Itags 5, 6 and 17 carry both video and audio, so a match returns without selecting a
            // separate audio stream.
            var lowv =
                FormatsData.FirstOrDefault(
                    f => f.Itag == 5 || f.Itag == 6 || f.Itag == 17);
            RealQuality = VideoQuality.Low;
            if (lowv != null)
            {
                RealVideoQualityCode = (int)lowv.Itag;
                return;
            }
            // These Itags carry video only, so an audio stream must be chosen alongside them.
            var noaudio = FormatsData.FirstOrDefault(f => f.Itag == 133 || f.Itag == 160 || f.Itag == 278 || f.Itag == 242);
            if (noaudio != null)
            {
                RealVideoQualityCode = (int)noaudio.Itag;
                WhatAppleDeviceAudio();
            }
            else
            {
                WhatAppleDeviceAudio();
                // When no low video stream exists but audio does, the item is downgraded to an
                // audio-only download rather than failing.
                if (RealVideoQualityCode == 0 && RealAudioQualityCode != 0)
                {
                    RealQuality = VideoQuality.AudioOnly;
                }
            }
        }

        /// <summary>
        /// Selects the medium quality streams.
        /// </summary>
        private void AppleDeviceMedium()
        {
            // Combined audio and video streams; a match needs no separate audio selection.
            var mediumv =
                FormatsData.FirstOrDefault(
                    f => f.Itag == 18 || f.Itag == 34 || f.Itag == 43);
            RealQuality = VideoQuality.Medium;
            if (mediumv != null)
            {
                RealVideoQualityCode = (int)mediumv.Itag;
                return;
            }
            var mediumNoAudio = FormatsData.FirstOrDefault(f => f.Itag == 134 || f.Itag == 167 || f.Itag == 243);
            if (mediumNoAudio != null)
            {
                RealVideoQualityCode = (int)mediumNoAudio.Itag;
                WhatAppleDeviceAudio();
            }
            else
            {
                // No medium stream of either kind, so the request falls through to Low.
                AppleDeviceLow();
            }
        }

        /// <summary>
        /// Selects the high quality streams.
        /// </summary>
        private void AppleDeviceHigh()
        {
            var highv = FormatsData.FirstOrDefault(f => f.Itag == 59 || f.Itag == 78);

            // Itags 35 and 44 are tried only after 59 and 78, and 35 is preferred over 44.
            if (highv == null)
            {
                highv = FormatsData.FirstOrDefault(f => f.Itag == 35) ??
                        FormatsData.FirstOrDefault(f => f.Itag == 44);
            }
            RealQuality = VideoQuality.High;
            if (highv != null)
            {
                RealVideoQualityCode = (int)highv.Itag;
                return;
            }
            // Video-only high streams. Any one of them triggers a separate audio selection.
            var highnoaudio =
                FormatsData.FirstOrDefault(
                    f =>
                        f.Itag == 135 || f.Itag == 212 || f.Itag == 168 || f.Itag == 218 || f.Itag == 219 ||
                        f.Itag == 244 || f.Itag == 245 || f.Itag == 246);
            if (highnoaudio != null)
            {
                RealVideoQualityCode = (int)highnoaudio.Itag;
                WhatAppleDeviceAudio();
            }
            else
            {
                AppleDeviceMedium();
            }
        }

        /// <summary>
        /// Selects the 720p streams.
        /// </summary>
        /// <param name="highFrameRate">if set to <c>true</c> high frame rate streams are preferred.</param>
        private void AppleDeviceHD720(bool highFrameRate)
        {
            VideoStreamInfo hd720v = null;
            // RealQuality is set to the 60 fps value before the lookup. If nothing at 60 fps is
            // found, the next block overwrites it with HD720.
            if (highFrameRate)
            {
                hd720v = FormatsData.FirstOrDefault(f => f.Itag == 298) ??
                         FormatsData.FirstOrDefault(f => f.Itag == 302);
                RealQuality = VideoQuality.HD720p60;
            }

            // Itags 22 and 45 are combined streams, so this path returns early without calling the
            // audio selection.
            if (hd720v == null)
            {
                hd720v = FormatsData.FirstOrDefault(f => f.Itag == 22) ??
                         FormatsData.FirstOrDefault(f => f.Itag == 45);
                if (hd720v != null)
                {
                    RealQuality = VideoQuality.HD720;
                    RealVideoQualityCode = (int)hd720v.Itag;
                    return;
                }
            }

            // The video-only 720 Itags are reached only when neither a 60 fps stream nor a
            // combined stream was found.
            if (hd720v == null)
            {
                hd720v = FormatsData.FirstOrDefault(f => f.Itag == 136) ??
                         FormatsData.FirstOrDefault(f => f.Itag == 169 || f.Itag == 247);
                RealQuality = VideoQuality.HD720;
            }

            if (hd720v != null)
            {
                RealVideoQualityCode = (int)hd720v.Itag;
                WhatAppleDeviceAudio();
            }
            else
            {
                // Nothing usable at 720, so selection continues down to High, which may in turn
                // fall back further.
                AppleDeviceHigh();
            }
        }

        /// <summary>
        /// Selects the 1080p streams.
        /// </summary>
        /// <param name="highFrameRate">if set to <c>true</c> high frame rate streams are preferred.</param>
        private void AppleDeviceHD1080(bool highFrameRate)
        {
            VideoStreamInfo hd1080v = null;
            // If a 60 fps stream is found here, the later blocks are skipped and RealQuality stays
            // HD1080p60.
            if (highFrameRate)
            {
                hd1080v = FormatsData.FirstOrDefault(f => f.Itag == 299) ??
                          FormatsData.FirstOrDefault(f => f.Itag == 303);
                RealQuality = VideoQuality.HD1080p60;
            }

            // At 1080 the video-only Itags 137, 170 and 248 are preferred over the combined 37 and
            // 46. This is the reverse of the 720 order.
            if (hd1080v == null)
            {
                hd1080v = FormatsData.FirstOrDefault(f => f.Itag == 137) ??
                          FormatsData.FirstOrDefault(f => f.Itag == 170 || f.Itag == 248);
                RealQuality = VideoQuality.HD1080;
            }

            // The combined 1080 streams carry their own audio, so this path returns without an
            // audio lookup.
            if (hd1080v == null)
            {
                hd1080v = FormatsData.FirstOrDefault(f => f.Itag == 37) ??
                          FormatsData.FirstOrDefault(f => f.Itag == 46);
                if (hd1080v != null)
                {
                    RealQuality = VideoQuality.HD1080;
                    RealVideoQualityCode = (int)hd1080v.Itag;
                    return;
                }
            }

            if (hd1080v != null)
            {
                RealVideoQualityCode = (int)hd1080v.Itag;
                WhatAppleDeviceAudio();
            }
            else
            {
                // The frame-rate preference is passed down so the 720 step can still look for 60
                // fps streams.
                AppleDeviceHD720(highFrameRate);
            }
        }

        /// <summary>
        /// Selects the 1440p streams.
        /// </summary>
        /// <param name="highFrameRate">if set to <c>true</c> high frame rate streams are preferred.</param>
        private void AppleDeviceHD1440(bool highFrameRate)
        {
            VideoStreamInfo hd1440v = null;
            // Only Itag 308 counts as 1440 at 60 fps. RealQuality is set before the lookup and is
            // overwritten if the lookup fails.
            if (highFrameRate)
            {
                hd1440v = FormatsData.FirstOrDefault(f => f.Itag == 308);
                RealQuality = VideoQuality.HD1440p60;
            }

            if (hd1440v == null)
            {
                hd1440v = FormatsData.FirstOrDefault(f => f.Itag == 264) ??
                          FormatsData.FirstOrDefault(f => f.Itag == 271);
                RealQuality = VideoQuality.HD1440;
            }

            // Every 1440 candidate is video-only, so a separate audio stream is always chosen with
            // it.
            if (hd1440v != null)
            {
                RealVideoQualityCode = (int)hd1440v.Itag;
                WhatAppleDeviceAudio();
            }
            else
            {
                AppleDeviceHD1080(highFrameRate);
            }
        }

        /// <summary>
        /// Selects the 2160p streams.
        /// </summary>
        /// <param name="highFrameRate">if set to <c>true</c> high frame rate streams are preferred.</param>
        private void AppleDeviceHD2160(bool highFrameRate)
        {
            VideoStreamInfo hd2160v = null;
            // At 2160, RealQuality is set only once a stream is found, and there is no separate 60
            // fps quality value. The lower steps set their own value on fallback.
            if (highFrameRate)
            {
                hd2160v = FormatsData.FirstOrDefault(f => f.Itag == 401 || f.Itag == 337 || f.Itag == 315);
            }

            if (hd2160v == null)
            {
                hd2160v = FormatsData.FirstOrDefault(f => f.Itag == 266) ??
                          FormatsData.FirstOrDefault(f => f.Itag == 272 || f.Itag == 313);
            }

            // All 2160 candidates are video-only and need a separate audio stream.
            if (hd2160v != null)
            {
                RealQuality = VideoQuality.HD2160;
                RealVideoQualityCode = (int)hd2160v.Itag;
                WhatAppleDeviceAudio();
            }
            else
            {
                AppleDeviceHD1440(highFrameRate);
            }
        }

        /// <summary>
        /// Sets the desired quality and selects the matching streams.
        /// </summary>
        /// <param name="value">The desired quality.</param>
        /// <param name="highFrameRate">if set to <c>true</c> high frame rate streams are preferred.</param>
        public void SetDesiredQuality(VideoQuality value, bool highFrameRate)
        {
            // DesiredQuality keeps the caller's request as given, while RealQuality and the Itag
            // codes record what the fallback chain actually found. The two can differ after a
            // fallback.
            DesiredQuality = value;
            switch (value)
            {
                // Each audio-only request picks an audio stream first and then clears the video
                // code, so no stale video Itag from an earlier selection survives.
                case VideoQuality.ALQ:
                    RealQuality = VideoQuality.ALQ;
                    WhatAppleDeviceAudio();
                    RealVideoQualityCode = 0;
                    break;
                case VideoQuality.AAQ:
                    RealQuality = VideoQuality.AAQ;
                    WhatAppleDeviceAudio();
                    RealVideoQualityCode = 0;
                    break;
                case VideoQuality.AudioOnly:
                    RealQuality = VideoQuality.AudioOnly;
                    WhatAppleDeviceAudio();
                    RealVideoQualityCode = 0;
                    break;
                case VideoQuality.MJA:
                    RealQuality = VideoQuality.MJA;
                    WhatAppleDeviceAudio();
                    RealVideoQualityCode = 0;
                    break;
                // Video requests enter the fallback chain at the matching step. Each step drops
                // one level when nothing fits: 2160, 1440, 1080, 720, High, Medium, Low. Quality
                // values with no case here change no selection.
                case VideoQuality.Low:
                    AppleDeviceLow();
                    break;
                case VideoQuality.Medium:
                    AppleDeviceMedium();
                    break;
                case VideoQuality.High:
                    AppleDeviceHigh();
                    break;
                case VideoQuality.HD720:
                    AppleDeviceHD720(highFrameRate);
                    break;
                case VideoQuality.HD1080:
                    AppleDeviceHD1080(highFrameRate);
                    break;
                case VideoQuality.HD1440:
                    AppleDeviceHD1440(highFrameRate);
                    break;
                case VideoQuality.HD2160:
                    AppleDeviceHD2160(highFrameRate);
                    break;
            }
        }

        /// <summary>
        /// Gets the file extension for the quality.
        /// </summary>
        /// <returns></returns>
        public static string GetFileExtension(VideoQuality videoQuality)
        {
            // The ALQ and AAQ qualities share the "m4r" extension. Every value without a case,
            // including all video qualities, maps to "mp4".
            switch (videoQuality)
            {
                case VideoQuality.ALQ:
                    return "m4r";
                case VideoQuality.AAQ:
                    return "m4r";
                case VideoQuality.AudioOnly:
                    return "m4a";
                case VideoQuality.MJA:
                    return "mp3";
                default:
                    return "mp4";
            }
        }

        /// <summary>
        /// Replaces every character that Windows rejects in a file name or path, plus double and
        /// single quotes, with an underscore. For example, "a:b?\"c" becomes "a_b__c". The input
        /// must not be null, because the first Replace call is made on it. A character that appears
        /// in both invalid lists is harmless: the second pass finds nothing left to replace.
        /// </summary>
        public static string SanitizeFileName(string original)
        {
            var invalidChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars()) + "\"'";
            // Each character gets its own Replace pass over the running result, so the cost grows
            // with the title length times the number of invalid characters.
            return invalidChars.Aggregate(original, (cur, c) => cur.Replace(c.ToString(CultureInfo.InvariantCulture), "_"));
        }
    }
}
