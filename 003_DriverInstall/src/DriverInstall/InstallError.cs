namespace DriverInstall
{
    /// <summary>
    /// Error shown to the user when a step fails
    /// </summary>
    public class InstallError
    {
        public InstallError(string title, string discription)
        {
            Title = title;
            Discription = discription;
        }

        /// <summary>
        /// Window title of the error
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Text of the error
        /// </summary>
        public string Discription { get; private set; }
    }
}
