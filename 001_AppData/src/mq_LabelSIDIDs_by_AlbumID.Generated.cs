/*
 * Loads LinkEntry rows the same way ParentLink rows are loaded, but from a different query: each
 * row gives a source ID, a target ID and a nullable score, collected in reader order. An empty
 * result set yields an empty list, not null.
 */
namespace App.Data {
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal class LinkEntry {
        private long sourceId;

        private long targetId;

        private System.Nullable<long> score;

        public LinkEntry() {
        }

        internal long SourceId {
            get {
                return sourceId;
            }
        }

        internal long TargetId {
            get {
                return targetId;
            }
        }

        internal System.Nullable<long> Score {
            get {
                return score;
            }
        }

        internal static System.Collections.Generic.List<LinkEntry> LoadList(Database database, System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction transaction = null) {
            System.Collections.Generic.List<LinkEntry> result = new System.Collections.Generic.List<LinkEntry>();
            using (System.Data.Common.DbCommand command = database.CreateCommand(StringTable.GetString(35586), connection, transaction)) {
                using System.Data.Common.DbDataReader reader = command.ExecuteReader();
                int sourceIdOrdinal = reader.GetOrdinal(StringTable.GetString(35643));
                int targetIdOrdinal = reader.GetOrdinal(StringTable.GetString(34255));
                int scoreOrdinal = reader.GetOrdinal(StringTable.GetString(35664));
                while (reader.Read()) {
                    LinkEntry entry = new LinkEntry();
                    // When an ordinal is negative the assignment is skipped and the field keeps
                    // its default, so SourceId would read 0 for every entry.
                    if ((sourceIdOrdinal >= 0)) {
                        entry.sourceId = ((long)(reader.GetValue(sourceIdOrdinal)));
                    }
                    if ((targetIdOrdinal >= 0)) {
                        entry.targetId = ((long)(reader.GetValue(targetIdOrdinal)));
                    }
                    if ((scoreOrdinal >= 0)) {
                        // Example: a boxed long 5 gives Score 5, while SQL NULL or a boxed int 5
                        // both give null, since as long? does not convert between numeric types.
                        entry.score = (reader.IsDBNull(scoreOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(scoreOrdinal) as System.Nullable<long>));
                    }
                    result.Add(entry);
                }
            }
            return result;
        }
    }
}
