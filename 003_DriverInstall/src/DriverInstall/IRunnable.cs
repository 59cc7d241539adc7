namespace DriverInstall
{
    /// <summary>
    /// Interface to the classes that can be run
    /// </summary>
    public interface IRunnable
    {
    }
}
