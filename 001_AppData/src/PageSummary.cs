/*
 * Loads a lighter page record (id, title, parent and owner) for every row of one query, keyed by
 * id in a dictionary. Ordinals are resolved once, and each row fills a new object. When ids
 * repeat, the last row read is kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;

namespace App.Data
{
    internal class PageSummary
    {
        private long id;
        private System.String title;
        private System.Nullable<long> parentId;
        private System.Nullable<long> ownerId;

        internal long Id
        {
            get { return this.id; }
        }

        internal System.String Title
        {
            get { return this.title; }
        }

        internal System.Nullable<long> ParentId
        {
            get { return this.parentId; }
        }

        internal System.Nullable<long> OwnerId
        {
            get { return this.ownerId; }
        }

        internal static Dictionary<long , PageSummary> LoadAll(Database DataManager , DbConnection Connection , DbTransaction Transaction = null)
        {
            Dictionary<long , PageSummary> rt = new Dictionary<long , PageSummary>();
            using (System.Data.Common.DbCommand cmd = DataManager.CreateCommand(StringTable.Get(35127) , Connection , Transaction))
            {
                using System.Data.Common.DbDataReader rdr = cmd.ExecuteReader();
                // If any ordinal is negative, its field keeps the default for all rows. For the id
                // that default is 0, so every row would land on key 0 and only the final one would
                // remain.
                int idOrdinal = rdr.GetOrdinal(StringTable.Get(32864));
                int titleOrdinal = rdr.GetOrdinal(StringTable.Get(35180));
                int parentIdOrdinal = rdr.GetOrdinal(StringTable.Get(35193));
                int ownerIdOrdinal = rdr.GetOrdinal(StringTable.Get(35208));
                while (rdr.Read())
                {
                    PageSummary tableObject = new PageSummary();
                    if (idOrdinal >= 0)
                        tableObject.id = (long)rdr.GetValue(idOrdinal);
                    if (titleOrdinal >= 0)
                        tableObject.title = rdr.IsDBNull(titleOrdinal) ? null : rdr.GetValue(titleOrdinal) as System.String;
                    if (parentIdOrdinal >= 0)
                        tableObject.parentId = rdr.IsDBNull(parentIdOrdinal) ? (long?)null : rdr.GetValue(parentIdOrdinal) as long?;
                    if (ownerIdOrdinal >= 0)
                        tableObject.ownerId = rdr.IsDBNull(ownerIdOrdinal) ? (long?)null : rdr.GetValue(ownerIdOrdinal) as long?;
                    rt[tableObject.Id] = tableObject;
                }
                return rt;
            }
        }
    }
}
