namespace Extractors
{
    /// <summary>
    /// The stream quality a user asks for and the one the selection finds. The audio-only
    /// qualities carry two names each, one set by VideoInfo and one read by MuxedFileDownloader:
    /// MJA is Mp3 (mp3), AudioOnly is M4a (m4a), ALQ is Ringtone (m4r, cut to 30 seconds) and
    /// AAQ is Original (m4r, the audio kept as received).
    /// </summary>
    public enum VideoQuality
    {
        Low,
        Medium,
        High,
        HD720,
        HD720p60,
        HD1080,
        HD1080p60,
        HD1440,
        HD1440p60,
        HD2160,
        AudioOnly,
        ALQ,
        AAQ,
        MJA,
        Mp3 = MJA,
        Ringtone = ALQ,
        M4a = AudioOnly,
        Original = AAQ
    }
}
