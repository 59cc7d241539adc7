using Extractors;

namespace JalleNo.Presenters
{
    /// <summary>
    /// What one IndivisibleItemControl shows; the control expects it as its DataContext.
    /// </summary>
    public class IndivisibleItemViewModel
    {
        public IndivisibleItemViewModel(DownloadItem item)
        {
            Item = item;
        }

        /// <summary>
        /// The item this row shows; cancelling the row's upload hands it to ItemActionHub.
        /// </summary>
        public DownloadItem Item { get; private set; }

        /// <summary>
        /// Taken from the item itself, so NoTarget means the item goes to no device.
        /// </summary>
        public DeviceType TargetDeviceType => Item.DeviceType;
    }
}
