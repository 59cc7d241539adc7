/*
 * Downloads one media item by picking streams from its format list, starting each stream's
 * download on a thread-pool thread, and giving their buffered containers to one shared
 * DownloadOptions object, which is then started. The Mp3, Ringtone, M4a and Original qualities go
 * through ProcessAudioDownload with one audio stream. Any other quality can start a video stream,
 * an audio stream or both, and it also registers subtitles. Events from the DownloadOptions object
 * are passed on through three public events whose add accessors skip handlers that are already
 * subscribed. Cancel stops the shared object and whichever stream downloaders exist.
 */
using Extractors;
using AMDeviceLib;
using Common.WinInterop.ManagedProgram;
using Common.Syc.TypeGuesser;
using System;
using System.Linq;
using System.Threading;

namespace Extractors
{
    public class MuxedFileDownloader
    {
        /// <summary>
        /// DownloadId and ConnectionCount are passed unchanged to every StreamDownloader.Download
        /// call that the worker methods make.
        /// </summary>
        protected int DownloadId;
        protected int ConnectionCount;
        /// <summary>
        /// The single DownloadOptions object built in the constructor receives every container,
        /// subtitle, metadata tag, state and stage, and its events are what this class raises.
        /// </summary>
        protected DownloadOptions downloader;
        /// <summary>
        /// Both stream downloader fields stay null until their Initialize method finds a matching
        /// format, which is why Cancel uses null-conditional calls on them.
        /// </summary>
        protected StreamDownloader videoStreamDownloader;
        protected StreamDownloader audioStreamDownloader;
        /// <summary>
        /// This field is set to Audio in ProcessAudioDownload or to Video in the video branch, so
        /// every path that reaches Start has assigned it before it is copied to downloader.Stage.
        /// </summary>
        protected DownloadStage currentStage;

        protected event Action<double, ulong, ulong> ProgressChangedHandlers;
        public event Action<double, ulong, ulong> ProgressChanged
        {
            add
            {
                // Because of the Contains check, subscribing the same delegate twice still gives
                // one call per raise instead of two.
                if (ProgressChangedHandlers == null || !ProgressChangedHandlers.GetInvocationList().Contains(value))
                {
                    ProgressChangedHandlers += value;
                }
            }
            // Removal is unconditional, and removing a handler that was never added leaves the
            // list unchanged.
            remove { ProgressChangedHandlers -= value; }
        }

        /// <summary>
        /// The int is a kind code set by the handlers below: 0 carries a data chunk with its byte
        /// count, 1 carries the total length with null data, and 2 signals that the download
        /// finished, with null data and 0.
        /// </summary>
        protected event Action<int, byte[], long> DataReceivedHandlers;
        public event Action<int, byte[], long> DataReceived
        {
            add
            {
                if (DataReceivedHandlers == null || !DataReceivedHandlers.GetInvocationList().Contains(value))
                {
                    DataReceivedHandlers += value;
                }
            }
            remove { DataReceivedHandlers -= value; }
        }

        /// <summary>
        /// This event carries both the error text from DownloadOptions and this class's own "Empty
        /// audio stream" and "Empty video stream" messages.
        /// </summary>
        protected event Action<string> ErrorHandlers;
        public event Action<string> ErrorOccurred
        {
            add
            {
                if (ErrorHandlers == null || !ErrorHandlers.GetInvocationList().Contains(value))
                {
                    ErrorHandlers += value;
                }
            }
            remove { ErrorHandlers -= value; }
        }

        public MuxedFileDownloader(int downloadId, int connectionCount)
        {
            ProgramBase.Current.Log("MuxedFileDownloader.ctor() called;");

            DownloadId = downloadId;
            ConnectionCount = connectionCount;

            downloader = new DownloadOptions()
            {
                SkipExisting = false,
                KeepTemporaryFiles = false,
                UseBuffering = true,
                IsVerbose = false
            };

            // The handlers are attached once here and never detached, so DownloadOptions events
            // reach this instance for as long as it exists.
            downloader.Warning += OnWarning;
            downloader.Error += OnError;
            downloader.LengthReceived += OnLengthReceived;
            downloader.BytesReceived += OnBytesReceived;
            downloader.ProgressChanged += OnProgressChanged;
            downloader.Finished += OnFinished;
        }



        public void Cancel()
        {
            // The lock on this only makes concurrent Cancel calls wait for each other, because no
            // other method here takes it.
            lock (this)
            {
                ProgramBase.Current.Log("MuxedFilesDownloader.Cancel() called;");
                downloader.Cancel();
                audioStreamDownloader?.Cancel();
                videoStreamDownloader?.Cancel();
                ProgramBase.Current.Log("MuxedFilesDownloader.Cancel() finished;");
            }
        }

        public void DownloadMuxedFile(VideoInfo videoInfo, bool writeMetadata = false, bool addSubtitles = true, bool includeAutoSubtitles = true)
        {
            // A null item returns quietly, with no error event and no call to Start.
            if (videoInfo == null)
            {
                return;
            }

            ProgramBase.Current.Log(string.Format("MuxedFilesDownloader.DownloadMuxedFile() called;\nQuality={0};\nwriteMetadata={1};\naddSubtitles={2};\n", videoInfo.RealQuality, writeMetadata, addSubtitles));

            // Mp3 and M4a use Transcode and Original uses Copy. Ringtone uses Transcode and also
            // sets MaxDuration to 30 after its audio worker is queued but before Start.
            if (videoInfo.RealQuality.Equals(VideoQuality.Mp3))
            {
                downloader.State = DownloadState.Transcode;
                if (!ProcessAudioDownload(videoInfo, writeMetadata))
                {
                    return;
                }
            }
            else if (videoInfo.RealQuality.Equals(VideoQuality.Ringtone))
            {
                downloader.State = DownloadState.Transcode;
                if (!ProcessAudioDownload(videoInfo, writeMetadata))
                {
                    return;
                }

                downloader.MaxDuration = 30d;
            }
            else if (videoInfo.RealQuality.Equals(VideoQuality.M4a))
            {
                downloader.State = DownloadState.Transcode;
                if (!ProcessAudioDownload(videoInfo, writeMetadata))
                {
                    return;
                }
            }
            else if (videoInfo.RealQuality.Equals(VideoQuality.Original))
            {
                downloader.State = DownloadState.Copy;
                if (!ProcessAudioDownload(videoInfo, writeMetadata))
                {
                    return;
                }
            }
            else
            {
                ProgramBase.Current.Log("MuxedFilesDownloader.DownloadMuxedFile() called; item type = video;\n");

                currentStage = DownloadStage.Video;

                // A quality code of 0 means no stream of that kind. For example, video code 0 with
                // audio code 140 adds only the audio container while the stage stays Video. If
                // both codes are 0, Start runs with subtitles only.
                if (videoInfo.RealVideoQualityCode != 0)
                {
                    ProgramBase.Current.Log("MuxedFilesDownloader.DownloadMuxedFile() called; RealVideoQuality != 0, so container will be added;");

                    // The Mp4 container is set only when a video stream is requested.
                    downloader.Container = ContainerType.Mp4;

                    if (!InitializeVideoDownloader(videoInfo))
                    {
                        return;
                    }
                    // Each container is registered with DownloadOptions before its worker is
                    // queued, so the worker's download starts only after its buffer has been
                    // handed over.
                    downloader.AddContainerBuffered(videoStreamDownloader.ContainerBuffered);

                    ThreadPool.QueueUserWorkItem(DownloadVideoWorker);
                }

                if (videoInfo.RealAudioQualityCode != 0)
                {
                    ProgramBase.Current.Log("MuxedFilesDownloader.DownloadMuxedFile() called; RealAudioQuality != 0, so container will be added;");

                    if (!InitializeAudioDownloader(videoInfo))
                    {
                        // The video worker may already be queued; it is stopped with the call.
                        videoStreamDownloader?.Cancel();
                        // Returning here also skips the subtitles, Stage, Start and the Downloaded
                        // flag.
                        return;
                    }
                    downloader.AddContainerBuffered(audioStreamDownloader.ContainerBuffered);

                    ThreadPool.QueueUserWorkItem(DownloadAudioWorker);
                }

                if (addSubtitles)
                {
                    // When includeAutoSubtitles is false, keys containing "AUTO" (case-sensitive)
                    // are dropped. For example, keys "en" and "en AUTO" leave only "en". The
                    // subtitle value goes first in AddSubtitle and the key second.
                    foreach (var subtitle in includeAutoSubtitles ? videoInfo.Tts : videoInfo.Tts.Where(entry => !entry.Key.Contains("AUTO")).ToDictionary(entry => entry.Key, entry => entry.Value))
                    {
                        downloader.AddSubtitle(subtitle.Value, subtitle.Key);
                    }
                }
            }

            // The stage is copied only at this point, right before Start, because it was decided
            // by whichever branch ran above.
            downloader.Stage = currentStage;

            downloader.Start();

            // Downloaded is set as soon as Start returns, whatever OnFinished later reports.
            videoInfo.Downloaded = true;

            ProgramBase.Current.Log("MuxedFilesDownloader.DownloadMuxedFile() finished;");
        }



        #region Audio-related

        /// <summary>
        /// Returns false only when no audio format matches. The result of AddContainerBuffered is
        /// only logged, and metadata is added after the worker has been queued.
        /// </summary>
        private bool ProcessAudioDownload(VideoInfo videoInfo, bool writeMetadata = false)
        {
            ProgramBase.Current.Log("MuxedFilesDownloader.ProcessAudioDownload() called;");

            currentStage = DownloadStage.Audio;

            if (!InitializeAudioDownloader(videoInfo))
            {
                return false;
            }
            var containerAdded = downloader.AddContainerBuffered(audioStreamDownloader.ContainerBuffered);

            ThreadPool.QueueUserWorkItem(DownloadAudioOnlyWorker);

            if (writeMetadata)
            {
                AddMetadata(videoInfo);
            }

            ProgramBase.Current.Log($"MuxedFilesDownloader.ProcessAudioDownload() finished; AddContainerBufferedResult = {containerAdded}");
            return true;
        }

        /// <summary>
        /// Audio-only qualities also select their stream by RealAudioQualityCode. Each call creates
        /// a new StreamDownloader and replaces the field's earlier reference.
        /// </summary>
        private bool InitializeAudioDownloader(VideoInfo videoInfo)
        {
            ProgramBase.Current.Log("MuxedFilesDownloader.InitializeAudioDownloader() called;");

            // The stream is matched by Itag, and the first match wins. If nothing matches,
            // ErrorOccurred is raised and false is returned, so the caller starts nothing.
            var streamInfo = videoInfo.FormatsData.FirstOrDefault(format => format.Itag == videoInfo.RealAudioQualityCode);

            if (streamInfo == null)
            {
                ProgramBase.Current.Log("MuxedFilesDownloader.InitializeAudioDownloader(); No audio related item in VideoItems format list.");
                RaiseError("Empty audio stream");
                return false;
            }

            audioStreamDownloader = new StreamDownloader();
            audioStreamDownloader.Initialize(streamInfo);

            ProgramBase.Current.Log("MuxedFilesDownloader.InitializeAudioDownloader() finished;");
            return true;
        }

        #endregion // Audio-related

        #region Video-related

        private bool InitializeVideoDownloader(VideoInfo videoInfo)
        {
            ProgramBase.Current.Log("MuxedFilesDownloader.InitializeVideoDownloader() called;");

            // The stream is matched by Itag, and the first match wins. If nothing matches,
            // ErrorOccurred is raised and false is returned, so the caller starts nothing.
            var streamInfo = videoInfo.FormatsData.FirstOrDefault(format => format.Itag == videoInfo.RealVideoQualityCode);

            if (streamInfo == null)
            {
                ProgramBase.Current.Log("MuxedFilesDownloader.InitializeVideoDownloader(); No video related item in VideoItems format list.");
                RaiseError("Empty video stream");
                return false;
            }

            videoStreamDownloader = new StreamDownloader();
            videoStreamDownloader.Initialize(streamInfo);

            ProgramBase.Current.Log("MuxedFilesDownloader.InitializeVideoDownloader() called;");
            return true;
        }

        /// <summary>
        /// Only non-empty fields are written, in the order Album, AlbumArtist, Title. This method
        /// is called only from ProcessAudioDownload, so video downloads never get these tags.
        /// </summary>
        private void AddMetadata(VideoInfo videoInfo)
        {
            ProgramBase.Current.Log("MuxedFilesDownloader.AddMetadata() called;");

            if (!string.IsNullOrEmpty(videoInfo.Album))
            {
                downloader.AddMetadata(TagName.Album, videoInfo.Album);
            }
            if (!string.IsNullOrEmpty(videoInfo.AlbumArtist))
            {
                downloader.AddMetadata(TagName.AlbumArtist, videoInfo.AlbumArtist);
            }
            if (!string.IsNullOrEmpty(videoInfo.Title))
            {
                downloader.AddMetadata(TagName.Title, videoInfo.Title);
            }
        }

        #endregion // Video-related

        #region Event Handlers

        /// <summary>
        /// Completion is reported through DataReceived with kind 2, not through a separate event.
        /// </summary>
        private void OnFinished()
        {
            ProgramBase.Current.Log("MuxedFilesDownloader.OnFinished() called;");
            RaiseDataReceived(2, null, 0L);
        }

        private void OnWarning(string warning)
        {
            ProgramBase.Current.Log($"MuxedFilesDownloader.OnWarning() called; Warning = " + warning);
        }

        /// <summary>
        /// The error text is passed on unchanged to ErrorOccurred subscribers.
        /// </summary>
        private void OnError(string error)
        {
            ProgramBase.Current.Log($"MuxedFilesDownloader.OnError() called; Warning = " + error);
            RaiseError(error);
        }

        /// <summary>
        /// The index argument is discarded, so subscribers cannot tell which stream the length
        /// belongs to.
        /// </summary>
        private void OnLengthReceived(long length, int index)
        {
            RaiseDataReceived(1, null, length);
        }

        private void OnProgressChanged(double progress, ulong received, ulong total)
        {
            RaiseProgressChanged(progress, received, total);
        }

        /// <summary>
        /// The progress argument is dropped, and count is widened to long and sent as the length of
        /// a kind 0 event.
        /// </summary>
        private void OnBytesReceived(byte[] data, int count, double progress)
        {
            RaiseDataReceived(0, data, count);
        }

        #endregion // Event Handlers

        #region Events Invokation

        /// <summary>
        /// With no subscribers the null-conditional call does nothing. Handlers run on whichever
        /// thread DownloadOptions raised its event on.
        /// </summary>
        protected void RaiseProgressChanged(double progress, ulong received, ulong total)
        {
            ProgressChangedHandlers?.Invoke(progress, received, total);
        }

        protected void RaiseDataReceived(int kind, byte[] data, long length)
        {
            DataReceivedHandlers?.Invoke(kind, data, length);
        }

        protected void RaiseError(string message)
        {
            ErrorHandlers?.Invoke(message);
        }

        #endregion // Events Invokation

        #region Thread Workers

        /// <summary>
        /// The state argument is unused, since QueueUserWorkItem is given no state here. Each
        /// worker blocks its pool thread for as long as Download runs.
        /// </summary>
        private void DownloadVideoWorker(object state)
        {
            videoStreamDownloader.Download(DownloadId, ConnectionCount);
        }

        private void DownloadAudioWorker(object state)
        {
            audioStreamDownloader.Download(DownloadId, ConnectionCount);
        }

        /// <summary>
        /// This does the same call as DownloadAudioWorker and serves the audio-only path.
        /// </summary>
        private void DownloadAudioOnlyWorker(object state)
        {
            audioStreamDownloader.Download(DownloadId, ConnectionCount);
        }

        #endregion // Thread Workers

    }
}
