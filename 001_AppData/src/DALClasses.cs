/*
 * Reads three kinds of rows from the database into in-memory objects whose fields are assigned
 * only inside their own Load method and are read through get-only properties. Each Load asks the
 * Database object for a command built from a query text in Resources_DBScripts and runs it on the
 * caller's connection and optional transaction. It looks up each column's position once by name,
 * then fills one object per row. RecordEntry results are keyed by Id, while LinkRecord2 and
 * PairRecord results stay in reader order with duplicates kept. Nothing is cached: each call runs
 * the query again and returns a new collection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace App.Data
{
    /// <summary>
    /// RecordEntry.
    /// </summary>
    internal class RecordEntry
    {
        #region Fields

        private Int64 _Id;
        /// <summary>
        /// The nullable fields stay null when their column holds DBNull, so callers must test
        /// HasValue before using them.
        /// </summary>
        private Nullable<Int64> _ParentId;
        private Nullable<Int64> _GroupId;
        private Nullable<Int64> _OwnerId;
        private Nullable<Int64> _TargetId;
        private Nullable<Int64> _SourceId;
        private Nullable<Int64> _NextId;
        private Nullable<Int64> _PrevId;
        private Nullable<Int64> _LinkedId;
        private string _Title;
        private string _Code;
        private string _Label;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Only Load assigns the backing fields, so once a RecordEntry is returned its values
        /// cannot change through this class.
        /// </summary>
        internal Int64 Id
        {
            get { return _Id; }
        }

        internal Nullable<Int64> ParentId
        {
            get { return _ParentId; }
        }

        internal Nullable<Int64> GroupId
        {
            get { return _GroupId; }
        }

        internal Nullable<Int64> OwnerId
        {
            get { return _OwnerId; }
        }

        internal Nullable<Int64> TargetId
        {
            get { return _TargetId; }
        }

        internal Nullable<Int64> SourceId
        {
            get { return _SourceId; }
        }

        internal Nullable<Int64> NextId
        {
            get { return _NextId; }
        }

        internal Nullable<Int64> PrevId
        {
            get { return _PrevId; }
        }

        internal Nullable<Int64> LinkedId
        {
            get { return _LinkedId; }
        }

        internal string Title
        {
            get { return _Title; }
        }

        internal string Code
        {
            get { return _Code; }
        }

        internal string Label
        {
            get { return _Label; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns every row of the query as a RecordEntry keyed by Id. The reader and the command
        /// are both disposed before the dictionary is returned, so the entries keep no link to the
        /// database. The trans argument defaults to null and is passed unchanged to CreateCommand.
        /// </summary>
        internal static Dictionary<Int64, RecordEntry> Load(Database dataAccessLayer, DbConnection connection, DbTransaction trans = null)
        {
            Dictionary<Int64, RecordEntry> dictionary = new Dictionary<Int64, RecordEntry>();

            using (DbCommand command = dataAccessLayer.CreateCommand(Resources_DBScripts.DataAccessLayer_DALClasses_003, connection, trans))
            {
                using DbDataReader dr = command.ExecuteReader();

                // Column positions are resolved once before the loop, so each row reads by index
                // instead of matching names again.
                int ordinalId = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_004);
                int ordinalParentId = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_005);
                int ordinalGroupId = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_006);
                int ordinalOwnerId = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_007);
                int ordinalTargetId = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_008);
                int ordinalSourceId = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_009);
                int ordinalNextId = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_010);
                int ordinalPrevId = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_011);
                int ordinalLinkedId = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_022);
                int ordinalTitle = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_012);
                int ordinalCode = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_013);
                int ordinalLabel = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_014);

                // An empty result set returns an empty dictionary, not null.
                while (dr.Read())
                {
                    RecordEntry value = new RecordEntry();

                    // Id is unboxed directly, so the column must hold a non-null 64-bit integer. A
                    // DBNull or a value boxed as another type, such as Int32, throws
                    // InvalidCastException here.
                    if (ordinalId >= 0) value._Id = (Int64)dr.GetValue(ordinalId);
                    // DBNull becomes null. Otherwise the as conversion yields a value only when it
                    // is boxed as a 64-bit integer, so a column returned as Int32 also ends up
                    // null without an error.
                    if (ordinalParentId >= 0) value._ParentId = dr.IsDBNull(ordinalParentId) ? null : dr.GetValue(ordinalParentId) as Nullable<Int64>;
                    if (ordinalGroupId >= 0) value._GroupId = dr.IsDBNull(ordinalGroupId) ? null : dr.GetValue(ordinalGroupId) as Nullable<Int64>;
                    if (ordinalOwnerId >= 0) value._OwnerId = dr.IsDBNull(ordinalOwnerId) ? null : dr.GetValue(ordinalOwnerId) as Nullable<Int64>;
                    if (ordinalTargetId >= 0) value._TargetId = dr.IsDBNull(ordinalTargetId) ? null : dr.GetValue(ordinalTargetId) as Nullable<Int64>;
                    if (ordinalSourceId >= 0) value._SourceId = dr.IsDBNull(ordinalSourceId) ? null : dr.GetValue(ordinalSourceId) as Nullable<Int64>;
                    if (ordinalNextId >= 0) value._NextId = dr.IsDBNull(ordinalNextId) ? null : dr.GetValue(ordinalNextId) as Nullable<Int64>;
                    if (ordinalPrevId >= 0) value._PrevId = dr.IsDBNull(ordinalPrevId) ? null : dr.GetValue(ordinalPrevId) as Nullable<Int64>;
                    if (ordinalLinkedId >= 0) value._LinkedId = dr.IsDBNull(ordinalLinkedId) ? null : dr.GetValue(ordinalLinkedId) as Nullable<Int64>;
                    // Text columns follow the same pattern: DBNull maps to null, and a non-string
                    // value would also become null through the as conversion.
                    if (ordinalTitle >= 0) value._Title = dr.IsDBNull(ordinalTitle) ? null : dr.GetValue(ordinalTitle) as string;
                    if (ordinalCode >= 0) value._Code = dr.IsDBNull(ordinalCode) ? null : dr.GetValue(ordinalCode) as string;
                    if (ordinalLabel >= 0) value._Label = dr.IsDBNull(ordinalLabel) ? null : dr.GetValue(ordinalLabel) as string;

                    // The indexer overwrites existing keys, so the later of two rows with the same
                    // Id wins. For example, rows with Id 7 titled A and then B leave only B under
                    // key 7.
                    dictionary[value._Id] = value;
                }
            }

            return dictionary;
        }

        #endregion Methods
    }

    /// <summary>
    /// LinkRecord2.
    /// </summary>
    internal class LinkRecord2
    {
        #region Fields

        private Int64 _Id;
        private Int64 _ParentId;
        /// <summary>
        /// Unlike Id and ParentId, this is the only LinkRecord2 field that may be null.
        /// </summary>
        private Nullable<Int64> _ValidUntil;

        #endregion Fields

        #region Properties

        internal Int64 Id
        {
            get { return _Id; }
        }

        internal Int64 ParentId
        {
            get { return _ParentId; }
        }

        internal Nullable<Int64> ValidUntil
        {
            get { return _ValidUntil; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns all rows of its query as LinkRecord2 objects in the order the reader yields
        /// them. Unlike RecordEntry.Load, it keeps every row sharing an Id, so a caller needing one
        /// entry per Id must choose among them.
        /// </summary>
        internal static List<LinkRecord2> Load(Database dataAccessLayer, DbConnection connection, DbTransaction trans = null)
        {
            List<LinkRecord2> list = new List<LinkRecord2>();

            using (DbCommand command = dataAccessLayer.CreateCommand(Resources_DBScripts.DataAccessLayer_DALClasses_015, connection, trans))
            {
                using DbDataReader dr = command.ExecuteReader();

                int ordinalId = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_016);
                int ordinalParentId = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_017);
                int ordinalValidUntil = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_018);

                while (dr.Read())
                {
                    LinkRecord2 value = new LinkRecord2();

                    if (ordinalId >= 0) value._Id = (Int64)dr.GetValue(ordinalId);
                    // ParentId is not nullable here, so like Id it must arrive as a non-null
                    // 64-bit integer or the unboxing cast throws.
                    if (ordinalParentId >= 0) value._ParentId = (Int64)dr.GetValue(ordinalParentId);
                    // DBNull leaves ValidUntil null, and so does a value not boxed as a 64-bit
                    // integer.
                    if (ordinalValidUntil >= 0) value._ValidUntil = dr.IsDBNull(ordinalValidUntil) ? null : dr.GetValue(ordinalValidUntil) as Nullable<Int64>;

                    list.Add(value);
                }
            }

            return list;
        }

        #endregion Methods
    }

    /// <summary>
    /// PairRecord
    /// </summary>
    internal class PairRecord
    {
        #region Fields

        private Int64 _FirstId;
        private Int64 _SecondId;
        private Nullable<Int64> _ValidUntil;

        #endregion Fields

        #region Properties

        internal Int64 FirstId
        {
            get { return _FirstId; }
        }

        internal Int64 SecondId
        {
            get { return _SecondId; }
        }

        internal Nullable<Int64> ValidUntil
        {
            get { return _ValidUntil; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Follows the same steps as LinkRecord2.Load for a pair of two required ids plus an
        /// optional ValidUntil. It returns a list in reader order, so repeated pairs appear as many
        /// times as the query returns them.
        /// </summary>
        internal static List<PairRecord> Load(Database dataAccessLayer, DbConnection connection, DbTransaction trans = null)
        {
            List<PairRecord> list = new List<PairRecord>();

            using (DbCommand command = dataAccessLayer.CreateCommand(Resources_DBScripts.DataAccessLayer_DALClasses_019, connection, trans))
            {
                using DbDataReader dr = command.ExecuteReader();

                int ordinalFirstId = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_020);
                int ordinalSecondId = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_021);
                int ordinalValidUntil = dr.GetOrdinal(Resources_DBScripts.DataAccessLayer_DALClasses_023);

                while (dr.Read())
                {
                    PairRecord value = new PairRecord();

                    // Both ids are unboxed directly and must be non-null 64-bit integers, or
                    // reading the row throws InvalidCastException.
                    if (ordinalFirstId >= 0) value._FirstId = (Int64)dr.GetValue(ordinalFirstId);
                    if (ordinalSecondId >= 0) value._SecondId = (Int64)dr.GetValue(ordinalSecondId);
                    // ValidUntil is the only PairRecord field that may be null: DBNull, or a value
                    // of another type, leaves it null.
                    if (ordinalValidUntil >= 0) value._ValidUntil = dr.IsDBNull(ordinalValidUntil) ? null : dr.GetValue(ordinalValidUntil) as Nullable<Int64>;

                    list.Add(value);
                }
            }

            return list;
        }

        #endregion Methods
    }
}
