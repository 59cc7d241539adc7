/*
 * Reads and writes a tree of binary blocks, one class per block kind, each with its four-character
 * signature, header fields and child list. Children are read through Block.ReadBlock, and a block
 * that is not of the expected type is dropped. Writers that override WriteChildren buffer their
 * children in a memory stream. This lets totalLength be set before base.WriteChildren runs, and
 * the buffered bytes are appended after that call. Container subclasses use totalLength as a child
 * count, not a byte size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;


namespace App.Data
{


    /// <summary>
    /// Header block holding an item count and MaxArtworkId. The id is read and patched at absolute
    /// stream offset 28, so the block is expected to start at the beginning of the stream.
    /// </summary>
    internal class ArtworkHeaderBlock : Block
    {
        private uint maxArtworkId;
        protected int itemCount;

        private List<Item> items = new List<Item>();

        public ArtworkHeaderBlock()
        {

        }

        public uint MaxArtworkId { get { return maxArtworkId; } internal set { maxArtworkId = value; } }
        public override string Signature { get { return StringTable.GetString(46474); } }
        public List<Item> Items { get { return items; } }

        public static ArtworkHeaderBlock ReadBlock(
            BinaryReader reader,
            bool skip
        )
        {
            ArtworkHeaderBlock result;

            // The four signature characters are consumed whether or not they match, so on a
            // mismatch the reader stays four characters past its start.
            if (!BinaryHelper.SignatureMatches(
                    reader.ReadChars(4),
                    StringTable.GetString(46474)
                ))
            {
                result = null;
            }
            else
            {
                // With skip set, the signature is still checked and consumed, but no block is
                // built and null is returned. A caller cannot tell this case from a mismatch by
                // the result alone.
                result = skip ? null : new ArtworkHeaderBlock();

                if (result != null)
                {
                    result.ReadChildren(reader);
                }
            }

            return result;
        }

        protected override void ReadChildren(
            BinaryReader reader
        )
        {
            base.ReadChildren(reader);

            // A block that is not an Item is still read from the stream but discarded, so Items
            // can end up shorter than itemCount.
            for (int index = 0; index < itemCount; index++)
            {
                var item = Block.ReadBlock(reader) as Item;

                if (item != null)
                {
                    items.Add(item);
                }
            }
        }

        protected override void ReadHeader(
            BinaryReader reader
        )
        {
            base.ReadHeader(reader);

            itemCount = reader.ReadInt32();
            // The seek counts from the start of the stream, not from the block, and skips any
            // bytes between the item count and offset 28.
            reader.BaseStream.Seek(28, SeekOrigin.Begin);
            MaxArtworkId = reader.ReadUInt32();

        }

        /// <summary>
        /// Patches MaxArtworkId in place at the same absolute offset used when reading. The
        /// WriteHeader override below does not write this field. A null writer makes the call do
        /// nothing.
        /// </summary>
        internal void WriteMaxArtworkId(BinaryWriter writer)
        {
            if (writer == null)
            {
                return;
            }

            writer.Seek(28, System.IO.SeekOrigin.Begin);
            writer.Write((UInt32)MaxArtworkId);
        }

        protected override void WriteHeader(
            BinaryWriter writer
        )
        {
            base.WriteHeader(writer);

            // The count is taken from the list, so items added or removed since reading are
            // reflected in the header.
            itemCount = items.Count;
            writer.Write((Int32)itemCount);
        }
    }

    /// <summary>
    /// Top-level header with a creation time, stored as unsigned seconds since 1 January 1904, and
    /// a stored file size.
    /// </summary>
    internal class DatabaseHeader : Block
    {
        private int itemCount;
        private int unknown1;
        private int unknown2;
        private int revision;
        private DateTime createdAt;
        private int unknown3;
        private long unknown4;
        private long fileSize;

        private List<Item> items = new List<Item>();

        public DatabaseHeader()
        {

        }

        public override string Signature { get { return StringTable.GetString(46483); } }
        public Int32 Revision { get { return revision; } set { revision = value; } }
        public DateTime CreatedAt { get { return createdAt; } set { createdAt = value; } }
        public Int64 FileSize { get { return fileSize; } set { fileSize = value; } }
        internal List<Item> Items { get { return items; } }

        protected override void ReadChildren(
            BinaryReader reader
        )
        {
            base.ReadChildren(reader);

            for (int index = 0; index < itemCount; index++)
            {
                var item = Block.ReadBlock(reader) as Item;

                if (item != null)
                {
                    items.Add(item);
                }
            }
        }

        protected override void ReadHeader(
            BinaryReader reader
        )
        {
            base.ReadHeader(reader);

            // Fields are read in this fixed order and widths, and WriteHeader writes them back the
            // same way. Values never interpreted here therefore survive a read-then-write round
            // trip unchanged.
            itemCount = reader.ReadInt32();
            unknown1 = reader.ReadInt32();
            unknown2 = reader.ReadInt32();
            revision = reader.ReadInt32();
            UInt32 seconds = reader.ReadUInt32();
            // Example: a stored value of 86400 gives 2 January 1904 at midnight, with no time zone
            // attached to the DateTime.
            createdAt = new DateTime(1904, 1, 1).AddSeconds(seconds);
            unknown3 = reader.ReadInt32();

            unknown4 = reader.ReadInt64();
            fileSize = reader.ReadInt64();
        }

        protected override void WriteChildren(
            BinaryWriter writer
        )
        {
            // Each item is serialized into memory first, so the body size is known when
            // totalLength is set.
            using (BinaryWriter memw = new BinaryWriter(new MemoryStream()))
            {
                for (int i = 0; i < items.Count; i++)
                {
                    memw.Write(Block.WriteChildren(items[i]));
                }

                // Header Length
                if (headerLength <= 0)
                {
                    // A header length kept from reading is reused; 76 applies only when the field
                    // is still zero or less.
                    headerLength = 76;
                }

                // Total Length
                totalLength = (int)memw.BaseStream.Length + headerLength;
                // Example: two items serializing to 100 and 150 bytes, with the default header,
                // give a totalLength of 326.
                base.WriteChildren(writer);

                // Write
                writer.Write(((MemoryStream)memw.BaseStream).ToArray());
            }
        }

        protected override void WriteHeader(
            BinaryWriter writer
        )
        {
            // base
            base.WriteHeader(writer);

            itemCount = items.Count;

            // seconds since 1904 1/1/1
            uint seconds = (uint)(createdAt - new DateTime(1904, 1, 1)).TotalSeconds;

            // The uint cast above drops any fractional seconds of createdAt.
            writer.Write((Int32)itemCount);
            writer.Write((Int32)unknown1);
            writer.Write((Int32)unknown2);
            writer.Write((Int32)revision);
            writer.Write((UInt32)seconds);
            writer.Write((Int32)unknown3);
            writer.Write((Int64)unknown4);
            writer.Write((Int64)fileSize);
        }
    }

    /// <summary>
    /// Group of items plus a flags word. It reads and writes its children the same way as
    /// DatabaseHeader, but its default header length is 88.
    /// </summary>
    internal class ItemGroup : Block
    {
        protected int itemCount;
        private int groupFlags;

        private List<Item> items = new List<Item>();

        public ItemGroup()
        {

        }

        public override string Signature { get { return StringTable.GetString(46492); } }
        public Int32 GroupFlags { get { return groupFlags; } set { groupFlags = value; } }
        public List<Item> Items { get { return items; } }

        protected override void ReadChildren(
            BinaryReader reader
        )
        {
            base.ReadChildren(reader);

            for (int index = 0; index < itemCount; index++)
            {
                var item = Block.ReadBlock(reader) as Item;

                if (item != null)
                {
                    items.Add(item);
                }
            }
        }

        protected override void ReadHeader(
            BinaryReader reader
        )
        {
            base.ReadHeader(reader);


            itemCount = reader.ReadInt32();
            groupFlags = reader.ReadInt32();

        }

        protected override void WriteChildren(
            BinaryWriter writer
        )
        {
            using (BinaryWriter memw = new BinaryWriter(new MemoryStream()))
            {
                for (int i = 0; i < items.Count; i++)
                {
                    memw.Write(Block.WriteChildren(items[i]));
                }

                // Header Length
                if (headerLength <= 0)
                {
                    headerLength = 88;
                }

                // Total Length
                totalLength = (int)memw.BaseStream.Length + headerLength;
                base.WriteChildren(writer);

                // Write
                writer.Write(((MemoryStream)memw.BaseStream).ToArray());
            }
        }

        protected override void WriteHeader(
            BinaryWriter writer
        )
        {
            // base
            base.WriteHeader(writer);

            // As in the other writers, the stored count follows the list, not the value read
            // earlier.
            itemCount = items.Count;

            writer.Write((Int32)itemCount);
            writer.Write((Int32)groupFlags);
        }
    }

    /// <summary>
    /// Container whose totalLength field counts child groups rather than bytes; WriteChildren sets
    /// it from groupList.Count.
    /// </summary>
    internal class ItemListBlock : Container
    {
        protected List<ItemGroup> groupList = new List<ItemGroup>();

        public ItemListBlock()
        {

        }

        public override string Signature { get { return StringTable.GetString(46501); } }
        public List<ItemGroup> Groups { get { return groupList; } }

        protected override void ReadChildren(
            BinaryReader reader
        )
        {
            base.ReadChildren(reader);

            // One block is read per iteration, up to totalLength. Blocks that are not an ItemGroup
            // are consumed and discarded.
            for (int index = 0; index < totalLength; index++)
            {
                var group = Block.ReadBlock(reader) as ItemGroup;

                if (group != null)
                {
                    groupList.Add(group);
                }
            }
        }

        protected override void WriteChildren(
            BinaryWriter writer
        )
        {
            using (BinaryWriter memw = new BinaryWriter(new MemoryStream()))
            {
                for (int i = 0; i < groupList.Count; i++)
                {
                    memw.Write(Block.WriteChildren(groupList[i]));
                }

                // Header Length
                if (headerLength <= 0)
                {
                    headerLength = 92;
                }

                // Here totalLength is the number of groups, not the body size plus the header.
                totalLength = groupList.Count;
                base.WriteChildren(writer);

                // Write
                writer.Write(((MemoryStream)memw.BaseStream).ToArray());
            }
        }
    }

    /// <summary>
    /// Leaf block whose payload is kept as raw bytes. This class overrides only reading, not
    /// writing.
    /// </summary>
    internal class RawDataBlock : Block
    {
        protected int entryCount;
        private int dataFlags;
        private byte[] data;

        public RawDataBlock()
        {

        }

        public override string Signature { get { return StringTable.GetString(46510); } }
        public Int32 DataFlags { get { return dataFlags; } }

        /// <summary>
        /// The payload is whatever follows the header, totalLength minus headerLength bytes. For
        /// example, a 100-byte block with a 24-byte header yields 76 payload bytes.
        /// </summary>
        protected override void ReadChildren(
            BinaryReader reader
        )
        {
            base.ReadChildren(reader);

            // Data
            data = reader.ReadBytes(totalLength - headerLength);
        }

        protected override void ReadHeader(
            BinaryReader reader
        )
        {
            base.ReadHeader(reader);


            // entryCount is read to move past it, but this class does not expose it or use it
            // further.
            entryCount = reader.ReadInt32();
            dataFlags = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Container of RawDataBlock entries. Like ItemListBlock, it reads totalLength blocks, and it
    /// overrides only reading, not writing.
    /// </summary>
    internal class RawDataListBlock : Container
    {
        protected List<RawDataBlock> entries = new List<RawDataBlock>();

        public RawDataListBlock()
        {

        }

        public override string Signature { get { return StringTable.GetString(46519); } }
        public List<RawDataBlock> Entries { get { return entries; } }

        protected override void ReadChildren(
            BinaryReader reader
        )
        {
            base.ReadChildren(reader);

            // Each pass reads one block. Blocks that are not a RawDataBlock are consumed but not
            // kept.
            for (int index = 0; index < totalLength; index++)
            {
                var entry = Block.ReadBlock(reader) as RawDataBlock;

                if (entry != null)
                {
                    entries.Add(entry);
                }
            }
        }
    }

}
