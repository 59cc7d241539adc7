namespace Common.WinInterop.Synchronization
{
    /// <summary>
    /// Reader/writer lock of the installers' state
    /// </summary>
    public class ReaderWriterLockSlim : System.Threading.ReaderWriterLockSlim
    {
    }
}
