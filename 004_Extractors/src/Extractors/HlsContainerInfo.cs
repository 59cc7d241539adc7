using System.Collections.Generic;

namespace Extractors {
    /// <summary>
    /// One variant of an HLS stream as its master manifest describes it, with the segment
    /// addresses once its chunk list is loaded. Plain mutable holder with no checks.
    /// </summary>
    public class HlsContainerInfo {
        private ulong bandwidth;
        private string codecs;
        private double frameRate;
        private int width;
        private int height;
        private string chunksUrl;
        private uint itag;
        private List<string> chunks;

        public HlsContainerInfo () {
            Chunks = new List<string> ();
        }

        /// <summary>
        /// Bits per second, as the manifest gives it.
        /// </summary>
        public ulong Bandwidth {
            get { return bandwidth; }
            set { bandwidth = value; }
        }

        public string Codecs {
            get { return codecs; }
            set { codecs = value; }
        }

        public double FrameRate {
            get { return frameRate; }
            set { frameRate = value; }
        }

        public int Width {
            get { return width; }
            set { width = value; }
        }

        public int Height {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// The address of the variant's chunk list (its media playlist).
        /// </summary>
        public string ChunksUrl {
            get { return chunksUrl; }
            set { chunksUrl = value; }
        }

        public uint Itag {
            get { return itag; }
            set { itag = value; }
        }

        /// <summary>
        /// The absolute segment addresses, in playlist order; empty until the chunk list is
        /// loaded.
        /// </summary>
        public List<string> Chunks {
            get { return chunks; }
            set { chunks = value; }
        }
    }
}
