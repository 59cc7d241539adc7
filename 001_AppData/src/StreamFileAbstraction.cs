/*
 * Lets TagLib read and write tags on an already open stream, reporting the given name in place of
 * a file path.
 */
using System;
using TagLib;
using System.IO;

namespace App.Data
{
    public class StreamFileAbstraction: TagLib.File.IFileAbstraction
    {
        public StreamFileAbstraction(String name, Stream stream)
        {
            this.name = name;
            this.stream = stream;
        }

        private String name;

        public String Name { get { return name; } }

        private Stream stream;

        /// <summary>
        /// Reads and writes share the same stream passed to the constructor.
        /// </summary>
        public Stream ReadStream { get { return stream; } }
        public Stream WriteStream { get { return stream; } }
        /// <summary>
        /// The empty body leaves the stream open, so its owner must close it.
        /// </summary>
        public void CloseStream(Stream stream)
        {
        }
    }
}
