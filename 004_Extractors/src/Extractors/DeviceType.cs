namespace Extractors
{
    /// <summary>
    /// The kind of device a finished item goes to.
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// No device is chosen; a new item starts here.
        /// </summary>
        NoTarget
    }
}
