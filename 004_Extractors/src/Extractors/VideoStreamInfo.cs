/*
 * Carries the properties of one stream: format, URL, size, frame rate, itag, bitrate and flags,
 * plus HLS container and cookie data. Every property is a plain field wrapper with no validation
 * or defaults beyond the type's own, so the strings and object references start null.
 */
namespace Extractors {
    public class VideoStreamInfo {
        private string format;
        private string url;
        private ulong? fileSize;
        private int? fps;
        private uint itag;
        private bool adaptive;
        private string pixelSize;
        private int bitrate;
        private bool acceptRanges;
        private bool isHls;
        private HlsContainerInfo hlsContainer;
        private bool authParametersRequired;
        private AuthCookieSet authParameters;

        public VideoStreamInfo () { }

        public string Format {
            get { return format; }
            set { format = value; }
        }

        public string Url {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// Nullable so that an unknown size stays null rather than zero; callers must check
        /// HasValue before using it.
        /// </summary>
        public ulong? FileSize {
            get { return fileSize; }
            set { fileSize = value; }
        }

        /// <summary>
        /// Null when no frame rate is set, which is distinct from an explicit 0.
        /// </summary>
        public int? Fps {
            get { return fps; }
            set { fps = value; }
        }

        public uint Itag {
            get { return itag; }
            set { itag = value; }
        }

        public bool Adaptive {
            get { return adaptive; }
            set { adaptive = value; }
        }

        public string PixelSize {
            get { return pixelSize; }
            set { pixelSize = value; }
        }

        public int Bitrate {
            get { return bitrate; }
            set { bitrate = value; }
        }

        public bool AcceptRanges {
            get { return acceptRanges; }
            set { acceptRanges = value; }
        }

        /// <summary>
        /// Independent of HlsContainer; the flag and the container object are set separately.
        /// </summary>
        public bool IsHls {
            get { return isHls; }
            set { isHls = value; }
        }

        public HlsContainerInfo HlsContainer {
            get { return hlsContainer; }
            set { hlsContainer = value; }
        }

        /// <summary>
        /// Not linked to AuthParameters: setting this to true leaves AuthParameters null until it
        /// is assigned separately.
        /// </summary>
        public bool AuthParametersRequired {
            get { return authParametersRequired; }
            set { authParametersRequired = value; }
        }

        public AuthCookieSet AuthParameters {
            get { return authParameters; }
            set { authParameters = value; }
        }
    }
}
