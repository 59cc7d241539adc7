/*
 * Collects DownloadItem entries with a quality, a ready flag and a byte total; the Entries list
 * cannot be replaced.
 */
using System.Collections.Generic;

namespace Extractors {
    public class ItemBatch {
        public VideoQuality Quality;
        public bool IsReady;

        public readonly List<DownloadItem> Entries;

        public ulong TotalBytes;

        public ItemBatch () {
            Entries = new List<DownloadItem> ();
        }
    }
}
