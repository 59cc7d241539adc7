using System;
using System.Collections.Generic;
using System.Text;

namespace Extractors {
    /// <summary>
    /// A variant read from a master manifest, which can load its own chunk list.
    /// </summary>
    public class HlsVariant : HlsContainerInfo {
        public HlsVariant () { }

        /// <summary>
        /// Loads the chunk list at ChunksUrl into Chunks, reading the response into buffer (grown
        /// when too small, so callers can share it between variants). Relative segment addresses
        /// are resolved against ChunksUrl. Gives false when the list cannot be fetched or names
        /// no segment; Chunks is then left as it was.
        /// </summary>
        public bool LoadChunks (ref byte[] buffer) {
            if (string.IsNullOrEmpty (ChunksUrl)) {
                return false;
            }
            int length = ExtractorBase.ReadResponse (ChunksUrl, null, ref buffer);
            if (length < 0) {
                return false;
            }
            var baseUri = new Uri (ChunksUrl);
            var segments = new List<string> ();
            foreach (string line in Encoding.UTF8.GetString (buffer, 0, length).Replace ("\r", "").Split ('\n')) {
                // Tags and comments start with '#'; every other non-empty line is a segment.
                if (line.Length > 0 && !line.StartsWith ("#")) {
                    segments.Add (new Uri (baseUri, line.Trim ()).AbsoluteUri);
                }
            }
            if (segments.Count < 1) {
                return false;
            }
            Chunks = segments;
            return true;
        }
    }
}
