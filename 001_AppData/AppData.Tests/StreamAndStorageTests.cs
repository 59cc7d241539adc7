using System;
using System.IO;
using App.Data;
using Xunit;

namespace AppData.Tests
{
    /// <summary>
    /// TagLib reads and writes a media file held in a stream; storage entries.
    /// </summary>
    public class StreamAndStorageTests
    {
        /// <summary>
        /// Twenty MPEG-1 Layer III frames (128 kbit/s, 44.1 kHz, stereo) of silence.
        /// </summary>
        private static byte[] SilentMp3()
        {
            const int frameLength = 417;
            var bytes = new byte[20 * frameLength];
            for (int offset = 0; offset < bytes.Length; offset += frameLength)
            {
                bytes[offset] = 0xFF;
                bytes[offset + 1] = 0xFB;
                bytes[offset + 2] = 0x90;
            }
            return bytes;
        }

        [Fact]
        public void TagWrittenThroughTheStreamIsReadBackAndTheStreamStaysOpen()
        {
            var stream = new MemoryStream();
            var audio = SilentMp3();
            stream.Write(audio, 0, audio.Length);

            using (var file = TagLib.File.Create(new StreamFileAbstraction("song.mp3", stream)))
            {
                file.Tag.Title = "Stream title";
                file.Tag.Performers = new[] { "Stream artist" };
                file.Save();
            }

            Assert.True(stream.CanRead);
            Assert.True(stream.Length > audio.Length);

            using (var file = TagLib.File.Create(new StreamFileAbstraction("song.mp3", stream)))
            {
                Assert.Equal("Stream title", file.Tag.Title);
                Assert.Equal(new[] { "Stream artist" }, file.Tag.Performers);
                Assert.Equal(44100, file.Properties.AudioSampleRate);
            }

            Assert.True(stream.CanSeek);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StorageItemAnswersItsFlagAndAFolderIsAlwaysAFolder(bool isFolder)
        {
            var owner = new EntryOwner();

            Assert.Equal(isFolder, new StorageItem("1", "a.mp3", isFolder, "/a.mp3", 10, null, owner).IsFolder);
            Assert.True(new StorageFolder("2", "music", "/music", 0, DateTime.Now, owner).IsFolder);
        }
    }
}
