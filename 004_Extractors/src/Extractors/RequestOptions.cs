namespace Extractors {
    /// <summary>
    /// The request settings a download session owns; it holds none yet.
    /// </summary>
    public class RequestOptions {
        public RequestOptions () { }
    }
}
