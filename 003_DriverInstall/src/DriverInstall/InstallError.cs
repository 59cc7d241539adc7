namespace DriverInstall
{
    /// <summary>
    /// Error shown to the user when a step fails
    /// </summary>
    public class InstallError
    {
        public InstallError(string title, string description)
        {
            Title = title;
            Description = description;
        }

        /// <summary>
        /// Window title of the error
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Text of the error
        /// </summary>
        public string Description { get; private set; }
    }
}
