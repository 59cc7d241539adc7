/*
 * Runs one stored query and turns each result row into a read-only ParentLink with two required
 * long IDs and an optional rank, returned as a list in the order the reader yields them. The
 * static LoadList is the only shown code that assigns the private fields, because the properties
 * expose getters only.
 */
namespace App.Data {
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal class ParentLink {
        private long childId;

        private long parentLinkId;

        private System.Nullable<long> rank;

        public ParentLink() {
        }

        internal long ChildId {
            get {
                return childId;
            }
        }

        internal long ParentLinkId {
            get {
                return parentLinkId;
            }
        }

        internal System.Nullable<long> Rank {
            get {
                return rank;
            }
        }

        internal static System.Collections.Generic.List<ParentLink> LoadList(Database database, System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction transaction = null) {
            System.Collections.Generic.List<ParentLink> result = new System.Collections.Generic.List<ParentLink>();
            using (System.Data.Common.DbCommand command = database.CreateCommand(StringTable.GetString(35693), connection, transaction)) {
                using System.Data.Common.DbDataReader reader = command.ExecuteReader();
                // Column positions are resolved once before the loop, so each row is read by index
                // instead of repeating a name lookup.
                int childIdOrdinal = reader.GetOrdinal(StringTable.GetString(35742));
                int parentLinkIdOrdinal = reader.GetOrdinal(StringTable.GetString(35763));
                int rankOrdinal = reader.GetOrdinal(StringTable.GetString(35784));
                while (reader.Read()) {
                    ParentLink link = new ParentLink();
                    if ((childIdOrdinal >= 0)) {
                        // Unboxing to long throws InvalidCastException if the cell is DBNull or
                        // holds another numeric type, such as a boxed int.
                        link.childId = ((long)(reader.GetValue(childIdOrdinal)));
                    }
                    if ((parentLinkIdOrdinal >= 0)) {
                        link.parentLinkId = ((long)(reader.GetValue(parentLinkIdOrdinal)));
                    }
                    if ((rankOrdinal >= 0)) {
                        // SQL NULL becomes a null Rank, and a boxed long keeps its value. Any
                        // other type makes the as-conversion give null instead of throwing.
                        link.rank = (reader.IsDBNull(rankOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(rankOrdinal) as System.Nullable<long>));
                    }
                    result.Add(link);
                }
            }
            return result;
        }
    }
}
