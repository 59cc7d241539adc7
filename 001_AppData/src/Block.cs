using System;
using System.Collections.Generic;
using System.IO;

namespace App.Data
{
    /// <summary>
    /// A block of the artwork database: four signature characters, the header length and the
    /// total length, the fields of its class, then its children.
    /// </summary>
    internal abstract class Block
    {
        protected int headerLength;
        protected int totalLength;

        // The header as read, so the bytes no class reads are written back unchanged.
        private byte[] header;

        public abstract string Signature { get; }

        /// <summary>
        /// Reads the block at the reader's position, choosing its class by the signature it reads.
        /// A signature no class claims is read as an Item that keeps it.
        /// </summary>
        internal static Block ReadBlock(
            BinaryReader reader
        )
        {
            char[] signature = reader.ReadChars(4);
            Block result = null;

            foreach (Block block in new Block[] { new DatabaseHeader(), new ArtworkHeaderBlock(), new ItemListBlock(), new ItemGroup(), new RawDataListBlock(), new RawDataBlock() })
            {
                if (BinaryHelper.SignatureMatches(signature, block.Signature))
                {
                    result = block;
                    break;
                }
            }

            if (result == null)
            {
                result = new Item(new string(signature));
            }

            result.ReadChildren(reader);

            return result;
        }

        /// <summary>
        /// Gives the bytes of the block, its children included.
        /// </summary>
        internal static byte[] WriteChildren(
            Block block
        )
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                block.WriteChildren(writer);
                writer.Flush();

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads the header, whose signature has been read already, and leaves the reader at its
        /// end. Subclasses read their children after this.
        /// </summary>
        protected virtual void ReadChildren(
            BinaryReader reader
        )
        {
            long start = reader.BaseStream.Position - 4;

            ReadHeader(reader);

            reader.BaseStream.Seek(start, SeekOrigin.Begin);
            header = reader.ReadBytes(headerLength);
        }

        protected virtual void ReadHeader(
            BinaryReader reader
        )
        {
            headerLength = reader.ReadInt32();
            totalLength = reader.ReadInt32();
        }

        /// <summary>
        /// Writes the header: the signature, the fields of WriteHeader, then the rest of the header
        /// as read, or zeros up to headerLength. Subclasses write their children after this.
        /// </summary>
        protected virtual void WriteChildren(
            BinaryWriter writer
        )
        {
            using (BinaryWriter memw = new BinaryWriter(new MemoryStream()))
            {
                memw.Write(Signature.ToCharArray());
                WriteHeader(memw);

                int written = (int)memw.BaseStream.Length;

                if (header != null && header.Length > written)
                {
                    memw.Write(header, written, header.Length - written);
                }

                while (memw.BaseStream.Length < headerLength)
                {
                    memw.Write((byte)0);
                }

                writer.Write(((MemoryStream)memw.BaseStream).ToArray());
            }
        }

        protected virtual void WriteHeader(
            BinaryWriter writer
        )
        {
            writer.Write((Int32)headerLength);
            writer.Write((Int32)totalLength);
        }
    }

    /// <summary>
    /// A block whose length field holds the number of its children, not a byte size.
    /// </summary>
    internal abstract class Container : Block
    {
    }

    /// <summary>
    /// A block that keeps the signature it was read with and holds the child blocks that fill it
    /// up to its total length.
    /// </summary>
    internal class Item : Block
    {
        private string signature;

        private List<Block> children = new List<Block>();

        public Item(string signature)
        {
            this.signature = signature;
        }

        public override string Signature { get { return signature; } }
        public List<Block> Children { get { return children; } }

        protected override void ReadChildren(
            BinaryReader reader
        )
        {
            long start = reader.BaseStream.Position - 4;

            base.ReadChildren(reader);

            while (reader.BaseStream.Position < start + totalLength)
            {
                children.Add(Block.ReadBlock(reader));
            }
        }

        protected override void WriteChildren(
            BinaryWriter writer
        )
        {
            using (BinaryWriter memw = new BinaryWriter(new MemoryStream()))
            {
                for (int i = 0; i < children.Count; i++)
                {
                    memw.Write(Block.WriteChildren(children[i]));
                }

                // Total Length
                totalLength = (int)memw.BaseStream.Length + headerLength;
                base.WriteChildren(writer);

                // Write
                writer.Write(((MemoryStream)memw.BaseStream).ToArray());
            }
        }
    }

    internal static class BinaryHelper
    {
        /// <summary>
        /// True when the characters read spell the signature.
        /// </summary>
        internal static bool SignatureMatches(char[] chars, string signature)
        {
            return new string(chars) == signature;
        }
    }
}
