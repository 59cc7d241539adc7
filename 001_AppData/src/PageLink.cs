/*
 * Loads every row of one query as a PageLink that pairs two page ids with an optional sort order.
 * The objects are returned as a list in the order the reader yields them. Unlike the keyed
 * loaders, every row is kept, including repeats of the same page id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;

namespace App.Data
{
    internal class PageLink
    {
        private long pageId;
        private long linkedPageId;
        /// <summary>
        /// This is null when the column holds DBNull or a value that is not a boxed long.
        /// </summary>
        private System.Nullable<long> sortOrder;

        internal long PageId
        {
            get { return this.pageId; }
        }

        internal long LinkedPageId
        {
            get { return this.linkedPageId; }
        }

        internal System.Nullable<long> SortOrder
        {
            get { return this.sortOrder; }
        }

        internal static List<PageLink> LoadAll(Database DataManager , DbConnection Connection , DbTransaction Transaction = null)
        {
            List<PageLink> rt = new List<PageLink>();
            using (System.Data.Common.DbCommand cmd = DataManager.CreateCommand(StringTable.Get(35315) , Connection , Transaction))
            {
                using System.Data.Common.DbDataReader rdr = cmd.ExecuteReader();
                int pageIdOrdinal = rdr.GetOrdinal(StringTable.Get(35372));
                int linkedPageIdOrdinal = rdr.GetOrdinal(StringTable.Get(34255));
                int sortOrderOrdinal = rdr.GetOrdinal(StringTable.Get(35393));
                while (rdr.Read())
                {
                    PageLink tableObject = new PageLink();
                    if (pageIdOrdinal >= 0)
                        tableObject.pageId = (long)rdr.GetValue(pageIdOrdinal);
                    if (linkedPageIdOrdinal >= 0)
                        tableObject.linkedPageId = (long)rdr.GetValue(linkedPageIdOrdinal);
                    if (sortOrderOrdinal >= 0)
                        tableObject.sortOrder = rdr.IsDBNull(sortOrderOrdinal) ? (long?)null : rdr.GetValue(sortOrderOrdinal) as long?;
                    rt.Add(tableObject);
                }
                return rt;
            }
        }
    }
}
