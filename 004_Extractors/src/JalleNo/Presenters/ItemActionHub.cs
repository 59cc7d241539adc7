using System.Collections.Generic;
using Extractors;
using JalleNo.Enums;

namespace JalleNo.Presenters
{
    /// <summary>
    /// Holds the running transfers of each item, shared through Current, so that a control can
    /// cancel an item's transfer knowing only the item.
    /// </summary>
    public class ItemActionHub
    {
        static readonly ItemActionHub _value = new ItemActionHub();

        readonly Dictionary<DownloadItem, MuxedFileDownloader[]> _transfers = new Dictionary<DownloadItem, MuxedFileDownloader[]>();

        ItemActionHub()
        {
        }

        /// <summary>
        /// Always returns the same instance, so the code that starts a download and the control that
        /// cancels it meet here.
        /// </summary>
        public static ItemActionHub Current => _value;

        /// <summary>
        /// Called by whatever starts an item's download, with the downloaders it started for the item;
        /// they replace any handed over before for the same item.
        /// </summary>
        public void RegisterUpload(DownloadItem item, params MuxedFileDownloader[] downloaders)
        {
            lock (_transfers)
            {
                _transfers[item] = downloaders;
            }
        }

        /// <summary>
        /// Cancels every downloader held for the item and puts the item back to Initializing. An item
        /// with nothing held is left as it is.
        /// </summary>
        public void CancelUpload(DownloadItem item)
        {
            MuxedFileDownloader[] downloaders;
            lock (_transfers)
            {
                if (!_transfers.TryGetValue(item, out downloaders))
                {
                    return;
                }
                _transfers.Remove(item);
            }

            foreach (var downloader in downloaders)
            {
                downloader.Cancel();
            }
            item.Status = IndivisibleItemState.Initializing;
        }
    }
}
