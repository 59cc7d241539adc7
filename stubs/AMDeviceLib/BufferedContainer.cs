// STAND-IN: the buffered input container of the maker's device and media library, which cannot
// be had. A writer (the project's StreamDownloader) appends a stream's bytes as they arrive and
// ends or fails it; DownloadOptions reads them in order, waiting for bytes until the writer ends.
using System.Collections.Generic;
using System.Threading;

namespace AMDeviceLib
{
    /// <summary>One input stream, filled by its writer while DownloadOptions reads it.</summary>
    public class BufferedContainer
    {
        private readonly Queue<byte[]> _chunks = new Queue<byte[]>();
        private long _length = -1;
        private bool _ended;
        private string _failure;

        /// <summary>The stream's total length in bytes; -1 while unknown.</summary>
        public long Length
        {
            get { lock (_chunks) return _length; }
            set { lock (_chunks) { _length = value; Monitor.PulseAll(_chunks); } }
        }

        /// <summary>Appends count bytes of data from offset.</summary>
        public void Write(byte[] data, int offset, int count)
        {
            var chunk = new byte[count];
            System.Buffer.BlockCopy(data, offset, chunk, 0, count);
            lock (_chunks)
            {
                _chunks.Enqueue(chunk);
                Monitor.PulseAll(_chunks);
            }
        }

        /// <summary>The writer has written every byte.</summary>
        public void End()
        {
            lock (_chunks)
            {
                _ended = true;
                Monitor.PulseAll(_chunks);
            }
        }

        /// <summary>The writer stopped with an error; the reader reports message.</summary>
        public void Fail(string message)
        {
            lock (_chunks)
            {
                _failure = message;
                _ended = true;
                Monitor.PulseAll(_chunks);
            }
        }

        internal string Failure
        {
            get { lock (_chunks) return _failure; }
        }

        /// <summary>
        /// Waits up to timeout for the next chunk. Answers the chunk, or null with ended true when
        /// the writer ended and every chunk was taken, or null with ended false on timeout.
        /// </summary>
        internal byte[] Take(int timeout, out bool ended)
        {
            lock (_chunks)
            {
                if (_chunks.Count == 0 && !_ended)
                {
                    Monitor.Wait(_chunks, timeout);
                }
                ended = _chunks.Count == 0 && _ended;
                return _chunks.Count > 0 ? _chunks.Dequeue() : null;
            }
        }
    }
}
