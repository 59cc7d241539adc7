// STAND-IN: the download engine of the maker's device and media library (the muxer/transcoder
// MuxedFileDownloader drives), which cannot be had. It does no real muxing or transcoding: on
// Start it passes the bytes of its buffered containers through in order as they arrive, raising
// LengthReceived, BytesReceived, ProgressChanged and Finished (Error when a writer failed), and
// Cancel stops it. State, Stage, Container, MaxDuration, subtitles and metadata are kept as given.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Common.Syc.TypeGuesser;

namespace AMDeviceLib
{
    /// <summary>One download job: its inputs, its output settings and its events.</summary>
    public class DownloadOptions
    {
        private readonly List<BufferedContainer> _containers = new List<BufferedContainer>();
        private readonly Dictionary<string, string> _subtitles = new Dictionary<string, string>();
        private readonly Dictionary<TagName, string> _metadata = new Dictionary<TagName, string>();
        private volatile bool _cancelled;

        public bool SkipExisting { get; set; }
        public bool KeepTemporaryFiles { get; set; }
        public bool UseBuffering { get; set; }
        public bool IsVerbose { get; set; }
        public DownloadState State { get; set; }
        public DownloadStage Stage { get; set; }
        public ContainerType Container { get; set; }

        /// <summary>The output duration cap in seconds; 0 for none.</summary>
        public double MaxDuration { get; set; }

        /// <summary>The subtitles handed on, content by language.</summary>
        public IDictionary<string, string> Subtitles => _subtitles;

        /// <summary>The metadata tags handed on.</summary>
        public IDictionary<TagName, string> Metadata => _metadata;

        public event Action<string> Warning;
        public event Action<string> Error;
        /// <summary>The total length of input number index.</summary>
        public event Action<long, int> LengthReceived;
        /// <summary>A chunk of count bytes and the progress in percent.</summary>
        public event Action<byte[], int, double> BytesReceived;
        /// <summary>The progress in percent, the bytes passed and the bytes known in all.</summary>
        public event Action<double, ulong, ulong> ProgressChanged;
        public event Action Finished;

        /// <summary>Adds an input; its bytes follow those of the inputs added before it.</summary>
        public bool AddContainerBuffered(BufferedContainer container)
        {
            if (container == null)
            {
                return false;
            }
            _containers.Add(container);
            return true;
        }

        public bool AddSubtitle(string content, string language)
        {
            _subtitles[language] = content;
            return true;
        }

        public bool AddMetadata(TagName tag, string value)
        {
            _metadata[tag] = value;
            return true;
        }

        /// <summary>Starts passing the inputs through on a thread of its own and returns.</summary>
        public void Start()
        {
            var containers = _containers.ToArray();
            new Thread(() => Run(containers)) { IsBackground = true, Name = "AMDeviceLib" }.Start();
        }

        /// <summary>Stops the job; no further event is raised.</summary>
        public void Cancel()
        {
            _cancelled = true;
        }

        private void Run(BufferedContainer[] containers)
        {
            var read = new long[containers.Length];
            var reported = new bool[containers.Length];
            ulong received = 0;
            try
            {
                for (var index = 0; index < containers.Length; index++)
                {
                    bool ended;
                    do
                    {
                        if (_cancelled)
                        {
                            return;
                        }
                        ReportLengths(containers, reported);
                        var chunk = containers[index].Take(100, out ended);
                        if (chunk != null)
                        {
                            read[index] += chunk.Length;
                            received += (ulong)chunk.Length;
                            var total = (ulong)containers.Select((c, i) => c.Length >= 0 ? c.Length : read[i]).Sum();
                            var progress = total == 0 ? 0d : received * 100d / total;
                            BytesReceived?.Invoke(chunk, chunk.Length, progress);
                            ProgressChanged?.Invoke(progress, received, total);
                        }
                    }
                    while (!ended);

                    if (_cancelled)
                    {
                        return;
                    }
                    if (containers[index].Failure != null)
                    {
                        Error?.Invoke(containers[index].Failure);
                        return;
                    }
                    // A writer that never knew its length has now told it by ending.
                    ReportLengths(containers, reported);
                    if (!reported[index])
                    {
                        reported[index] = true;
                        LengthReceived?.Invoke(read[index], index);
                    }
                }
                Finished?.Invoke();
            }
            catch (Exception e)
            {
                Error?.Invoke(e.Message);
            }
        }

        private void ReportLengths(BufferedContainer[] containers, bool[] reported)
        {
            for (var index = 0; index < containers.Length; index++)
            {
                var length = containers[index].Length;
                if (!reported[index] && length >= 0)
                {
                    reported[index] = true;
                    LengthReceived?.Invoke(length, index);
                }
            }
        }
    }
}
