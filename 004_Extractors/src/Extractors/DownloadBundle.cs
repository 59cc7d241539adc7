/*
 * Groups DownloadItem objects with a quality value and a device identifier that are fixed at
 * construction. Extension is the one member callers may reassign afterwards.
 */
using System.Collections.Generic;

namespace Extractors {
    public class DownloadBundle {
        private readonly List<DownloadItem> items;
        private VideoQuality quality;
        private string extension;
        private string udid;

        /// <summary>
        /// Copies the references from bundleItems into a new list, so later changes to the array
        /// don't alter Items. A null array makes AddRange throw.
        /// </summary>
        public DownloadBundle (DownloadItem[] bundleItems, VideoQuality bundleQuality, string deviceUdid) {
            items = new List<DownloadItem> ();
            Items.AddRange (bundleItems);
            Quality = bundleQuality;
            Udid = deviceUdid;
        }

        public List<DownloadItem> Items {
            get { return items; }
        }

        public VideoQuality Quality {
            get { return quality; }
            private set { quality = value; }
        }

        public string Extension {
            get { return extension; }
            set { extension = value; }
        }

        public string Udid {
            get { return udid; }
            private set { udid = value; }
        }
    }
}
