namespace JalleNo.Enums
{
    /// <summary>
    /// The lifecycle of one item row: analysed, then uploaded to the device, then done.
    /// </summary>
    public enum IndivisibleItemState
    {
        Initializing,
        Uploading,
        Finished
    }
}
