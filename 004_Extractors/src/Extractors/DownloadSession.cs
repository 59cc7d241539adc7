/*
 * Top-level holder that starts with an empty list of DownloadBundle groups, a new RequestOptions
 * and an empty ItemBatch.
 */
using System.Collections.Generic;

namespace Extractors {
    public class DownloadSession {
        public RequestOptions Options;
        public double progressRatio;
        public ulong ByteCount;
        public List<DownloadBundle> Groups;
        public ItemBatch Batch;

        public DownloadSession () {
            Groups = new List<DownloadBundle> ();
            Options = new RequestOptions ();
            Batch = new ItemBatch ();
        }
    }
}
