using AMDeviceLib;
using Common.WinInterop.ManagedProgram;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Extractors
{
    /// <summary>
    /// Fetches one stream into the buffered container that the device library reads. A stream
    /// whose server accepts ranges is fetched over several connections at once; an HLS stream is
    /// fetched segment by segment from the chunk list its HlsContainer loaded.
    /// </summary>
    public class StreamDownloader
    {
        private VideoStreamInfo streamInfo;
        private BufferedContainer containerBuffered;
        private readonly List<HttpWebRequest> requests = new List<HttpWebRequest>();
        private volatile bool cancelled;

        /// <summary>
        /// The container the download fills. It exists from Initialize on, so it can be handed to
        /// the device library before Download runs.
        /// </summary>
        public BufferedContainer ContainerBuffered
        {
            get { return containerBuffered; }
        }

        public void Initialize(VideoStreamInfo streamInfo)
        {
            this.streamInfo = streamInfo;
            containerBuffered = new BufferedContainer();
        }

        /// <summary>
        /// Blocks until the stream is fetched, failed or cancelled, and then ends the container
        /// (failed, with the reason, unless every byte arrived).
        /// </summary>
        public void Download(int downloadId, int connectionCount)
        {
            ProgramBase.Current.Log($"StreamDownloader.Download() called; downloadId = {downloadId}; connectionCount = {connectionCount}; IsHls = {streamInfo.IsHls};");
            try
            {
                if (streamInfo.IsHls)
                {
                    DownloadSegments();
                }
                else
                {
                    DownloadRanges(Math.Max(1, connectionCount));
                }
                containerBuffered.End();
                ProgramBase.Current.Log("StreamDownloader.Download() finished;");
            }
            catch (Exception e)
            {
                var reason = cancelled ? "The download was cancelled." : e.Message;
                ProgramBase.Current.Log("StreamDownloader.Download() failed; " + reason);
                containerBuffered.Fail(reason);
            }
        }

        /// <summary>
        /// Aborts every open request, so Download stops at once.
        /// </summary>
        public void Cancel()
        {
            cancelled = true;
            lock (requests)
            {
                requests.ForEach(request => request.Abort());
            }
        }

        #region Fetching

        /// <summary>
        /// The first request asks for the whole stream from byte 0. When the server answers with a
        /// range, the stream is cut into connectionCount parts: the first is read from that
        /// answer as it arrives, the others are fetched at the same time and passed on in order.
        /// </summary>
        private void DownloadRanges(int connectionCount)
        {
            var first = CreateRequest(streamInfo.Url);
            first.AddRange(0L);
            if (first.ServicePoint.ConnectionLimit < connectionCount)
            {
                first.ServicePoint.ConnectionLimit = connectionCount;
            }
            using (var response = (HttpWebResponse)first.GetResponse())
            {
                var ranged = response.StatusCode == HttpStatusCode.PartialContent;
                var contentRange = response.Headers[HttpResponseHeader.ContentRange];
                var total = ranged && contentRange != null ? long.Parse(contentRange.Substring(contentRange.LastIndexOf('/') + 1)) : response.ContentLength;
                containerBuffered.Length = total;

                if (!ranged || total <= 0 || connectionCount == 1)
                {
                    CopyTo(response, total);
                    return;
                }

                var partLength = (total + connectionCount - 1) / connectionCount;
                var parts = Enumerable.Range(1, connectionCount - 1)
                    .Select(index => index * partLength)
                    .Where(from => from < total)
                    .Select(from => Task.Run(() => FetchPart(from, Math.Min(total, from + partLength) - 1)))
                    .ToList();

                CopyTo(response, Math.Min(total, partLength));
                first.Abort();

                foreach (var part in parts)
                {
                    var bytes = part.GetAwaiter().GetResult();
                    containerBuffered.Write(bytes, 0, bytes.Length);
                }
            }
        }

        private byte[] FetchPart(long from, long to)
        {
            var request = CreateRequest(streamInfo.Url);
            request.AddRange(from, to);
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var stream = response.GetResponseStream())
            using (var part = new MemoryStream())
            {
                stream.CopyTo(part);
                if (response.StatusCode != HttpStatusCode.PartialContent || part.Length != to - from + 1)
                {
                    throw new IOException($"Bytes {from}-{to} of {streamInfo.Url} did not arrive.");
                }
                return part.ToArray();
            }
        }

        /// <summary>
        /// Each segment is fetched whole and passed on before the next is asked for.
        /// </summary>
        private void DownloadSegments()
        {
            var segments = streamInfo.HlsContainer.Chunks;
            if (segments == null || segments.Count == 0)
            {
                throw new InvalidOperationException("The chunk list of the HLS stream is not loaded.");
            }
            foreach (var segment in segments)
            {
                using (var response = (HttpWebResponse)CreateRequest(segment).GetResponse())
                {
                    CopyTo(response, response.ContentLength);
                }
            }
        }

        /// <summary>
        /// Passes the answer's body on to the container as it arrives, up to length bytes (all of
        /// it when length is -1), and fails when fewer arrive. Disposing the answer closes its
        /// body.
        /// </summary>
        private void CopyTo(HttpWebResponse response, long length)
        {
            var buffer = new byte[64 * 1024];
            var copied = 0L;
            var stream = response.GetResponseStream();
            int read;
            while ((length < 0 || copied < length) && (read = stream.Read(buffer, 0, (int)(length < 0 ? buffer.Length : Math.Min(buffer.Length, length - copied)))) > 0)
            {
                containerBuffered.Write(buffer, 0, read);
                copied += read;
            }
            if (length >= 0 && copied < length)
            {
                throw new IOException($"{response.ResponseUri} ended after {copied} of {length} bytes.");
            }
        }

        private HttpWebRequest CreateRequest(string url)
        {
            lock (requests)
            {
                if (cancelled)
                {
                    throw new OperationCanceledException();
                }
                var request = (HttpWebRequest)WebRequest.Create(url);
                requests.Add(request);
                return request;
            }
        }

        #endregion // Fetching
    }
}
