/*
 * Reads every row returned by one command into PageContent objects keyed by their id, so callers
 * can look up content by id after a single load. LoadAll builds the command through the supplied
 * Database and resolves each column's ordinal once. It then copies each row into a new object
 * whose fields can afterwards only be read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;

namespace App.Data
{
    internal class PageContent
    {
        private long id;
        private System.String name;
        private byte[] content;

        internal long Id
        {
            get { return this.id; }
        }

        internal System.String Name
        {
            get { return this.name; }
        }

        internal byte[] Content
        {
            get { return this.content; }
        }

        internal static Dictionary<long , PageContent> LoadAll(Database DataManager , DbConnection Connection , DbTransaction Transaction = null)
        {
            Dictionary<long , PageContent> rt = new Dictionary<long , PageContent>();
            // The connection is neither opened nor closed here, and the optional transaction is
            // passed along exactly as given.
            using (System.Data.Common.DbCommand cmd = DataManager.CreateCommand(StringTable.Get(35219) , Connection , Transaction))
            {
                using System.Data.Common.DbDataReader rdr = cmd.ExecuteReader();
                int idOrdinal = rdr.GetOrdinal(StringTable.Get(35268));
                int nameOrdinal = rdr.GetOrdinal(StringTable.Get(35287));
                int contentOrdinal = rdr.GetOrdinal(StringTable.Get(35300));
                while (rdr.Read())
                {
                    PageContent tableObject = new PageContent();
                    if (idOrdinal >= 0)
                        tableObject.id = (long)rdr.GetValue(idOrdinal);
                    if (nameOrdinal >= 0)
                        tableObject.name = rdr.IsDBNull(nameOrdinal) ? null : rdr.GetValue(nameOrdinal) as System.String;
                    if (contentOrdinal >= 0)
                        tableObject.content = rdr.IsDBNull(contentOrdinal) ? null : rdr.GetValue(contentOrdinal) as byte[];
                    // Indexer assignment rather than Add means that when two rows share an id, the
                    // later row replaces the earlier one instead of throwing.
                    rt[tableObject.id] = tableObject;
                }
                return rt;
            }
        }
    }
}
