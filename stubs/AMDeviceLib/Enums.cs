// STAND-IN: the enums of the maker's device and media library, which cannot be had. Only the
// values MuxedFileDownloader uses.
namespace AMDeviceLib
{
    /// <summary>How the audio of an audio-only job is processed.</summary>
    public enum DownloadState
    {
        Transcode,
        Copy
    }

    /// <summary>Whether the job is a video item or an audio item.</summary>
    public enum DownloadStage
    {
        Video,
        Audio
    }

    /// <summary>A metadata tag written into the output.</summary>
    public enum TagName
    {
        Album,
        AlbumArtist,
        Title
    }
}

namespace Common.Syc.TypeGuesser
{
    /// <summary>The output container.</summary>
    public enum ContainerType
    {
        Mp4
    }
}
