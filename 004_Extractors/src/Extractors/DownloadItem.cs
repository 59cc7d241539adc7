/*
 * Describes one download entry: its progress, state, device fields, title, thumbnail, URLs and a
 * list of VideoInfo. Construction gives it a fresh DownloadProgress, an empty list and the
 * Initializing state, so Progress and Items are non-null until a caller sets them otherwise.
 */
using System;
using System.Collections.Generic;

namespace Extractors {
    public class DownloadItem {
        /// <summary>
        /// Public field with no accessor logic; nothing in this class reads or sets it.
        /// </summary>
        public Type ItemType;

        private DownloadProgress progress;
        private JalleNo.Enums.IndivisibleItemState status;
        private string deviceIdentifier;
        private DeviceType deviceType;
        private int totalCount;
        private List<VideoInfo> items;
        private string indivisibleItemInitialUrl;
        private string itemTitle;
        private System.Windows.Media.Imaging.BitmapImage itemThumbnail;
        private string anotherUrl;

        /// <summary>
        /// Each instance gets its own progress object and list, so items share them only if a
        /// setter assigns a shared one.
        /// </summary>
        public DownloadItem () {
            Progress = new DownloadProgress ();
            Items = new List<VideoInfo> ();
            Status = JalleNo.Enums.IndivisibleItemState.Initializing;
        }

        public DownloadProgress Progress {
            get { return progress; }
            set { progress = value; }
        }

        public JalleNo.Enums.IndivisibleItemState Status {
            get { return status; }
            set { status = value; }
        }

        public string DeviceIdentifier {
            get { return deviceIdentifier; }
            set { deviceIdentifier = value; }
        }

        public DeviceType DeviceType {
            get { return deviceType; }
            set { deviceType = value; }
        }

        /// <summary>
        /// Stored as given; no check ties it to Items.Count.
        /// </summary>
        public int TotalCount {
            get { return totalCount; }
            set { totalCount = value; }
        }

        /// <summary>
        /// The setter accepts null, which would undo the empty list set in the constructor.
        /// </summary>
        public List<VideoInfo> Items {
            get { return items; }
            set { items = value; }
        }

        public string IndivisibleItemInitialUrl {
            get { return indivisibleItemInitialUrl; }
            set { indivisibleItemInitialUrl = value; }
        }

        public string ItemTitle {
            get { return itemTitle; }
            set { itemTitle = value; }
        }

        public System.Windows.Media.Imaging.BitmapImage ItemThumbnail {
            get { return itemThumbnail; }
            set { itemThumbnail = value; }
        }

        public string AnotherUrl {
            get { return anotherUrl; }
            set { anotherUrl = value; }
        }
    }
}
