/*
 * Reads each row of one query into a PageRelation that joins a page id to a related page id with
 * an optional sort order. All of them are returned as a list. The list follows the reader's order,
 * and rows with equal ids are all kept because nothing is keyed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;

namespace App.Data
{
    internal class PageRelation
    {
        private long pageId;
        private long relatedPageId;
        private System.Nullable<long> sortOrder;

        internal long PageId
        {
            get { return this.pageId; }
        }

        internal long RelatedPageId
        {
            get { return this.relatedPageId; }
        }

        internal System.Nullable<long> SortOrder
        {
            get { return this.sortOrder; }
        }

        internal static List<PageRelation> LoadAll(Database DataManager , DbConnection Connection , DbTransaction Transaction = null)
        {
            List<PageRelation> rt = new List<PageRelation>();
            // The reader below is disposed when this block ends, before the command is. The caller
            // owns the connection and any transaction passed in.
            using (System.Data.Common.DbCommand cmd = DataManager.CreateCommand(StringTable.Get(35422) , Connection , Transaction))
            {
                using System.Data.Common.DbDataReader rdr = cmd.ExecuteReader();
                int pageIdOrdinal = rdr.GetOrdinal(StringTable.Get(35471));
                int relatedPageIdOrdinal = rdr.GetOrdinal(StringTable.Get(35492));
                int sortOrderOrdinal = rdr.GetOrdinal(StringTable.Get(35513));
                while (rdr.Read())
                {
                    PageRelation tableObject = new PageRelation();
                    if (pageIdOrdinal >= 0)
                        tableObject.pageId = (long)rdr.GetValue(pageIdOrdinal);
                    if (relatedPageIdOrdinal >= 0)
                        tableObject.relatedPageId = (long)rdr.GetValue(relatedPageIdOrdinal);
                    if (sortOrderOrdinal >= 0)
                        tableObject.sortOrder = rdr.IsDBNull(sortOrderOrdinal) ? (long?)null : rdr.GetValue(sortOrderOrdinal) as long?;
                    rt.Add(tableObject);
                }
                return rt;
            }
        }
    }
}
