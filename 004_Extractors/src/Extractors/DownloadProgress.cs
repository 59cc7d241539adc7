/*
 * Holds the byte counts and a percentage for one download as plain settable values.
 */
namespace Extractors {
    public class DownloadProgress {
        private double progressPercent;
        private ulong totalItemBytes, downloadedItemBytes;

        public DownloadProgress () { }

        /// <summary>
        /// Not derived from the byte counts, so setting DownloadedItemBytes alone leaves it
        /// unchanged.
        /// </summary>
        public double ProgressPercent {
            get { return progressPercent; }
            set { progressPercent = value; }
        }

        public ulong TotalItemBytes {
            get { return totalItemBytes; }
            set { totalItemBytes = value; }
        }

        public ulong DownloadedItemBytes {
            get { return downloadedItemBytes; }
            set { downloadedItemBytes = value; }
        }
    }
}
