/*
 * Reads one query's rows into RecordDetail4 objects keyed by their RecordId, so callers can look a
 * record up by ID instead of scanning. Each row carries a required record ID, eight nullable long
 * values and three nullable strings. These are assigned only inside LoadDictionary and read
 * through getters. Columns are located by name once, then every row is read by ordinal, with SQL
 * NULL turned into null field by field. Rows sharing a RecordId collapse into one entry, the last
 * one read.
 */
namespace App.Data {
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal class RecordDetail4 {
        /// <summary>
        /// recordId is the only non-nullable field, and it doubles as the dictionary key.
        /// </summary>
        private long recordId;

        private System.Nullable<long> parentId;

        private System.Nullable<long> ownerId;

        private System.Nullable<long> groupId;

        private System.Nullable<long> typeId;

        private System.Nullable<long> statusId;

        private System.Nullable<long> modifiedById;

        private System.Nullable<long> createdById;

        private System.Nullable<long> sequence;

        /// <summary>
        /// The three string fields stay null both for SQL NULL and for a cell holding a non-string
        /// value, because they are read with as string.
        /// </summary>
        private string name;

        private string title;

        private string description;

        public RecordDetail4() {
        }

        internal long RecordId {
            get {
                return recordId;
            }
        }

        internal System.Nullable<long> ParentId {
            get {
                return parentId;
            }
        }

        internal System.Nullable<long> OwnerId {
            get {
                return ownerId;
            }
        }

        internal System.Nullable<long> GroupId {
            get {
                return groupId;
            }
        }

        internal System.Nullable<long> TypeId {
            get {
                return typeId;
            }
        }

        internal System.Nullable<long> StatusId {
            get {
                return statusId;
            }
        }

        internal System.Nullable<long> ModifiedById {
            get {
                return modifiedById;
            }
        }

        internal System.Nullable<long> CreatedById {
            get {
                return createdById;
            }
        }

        internal System.Nullable<long> Sequence {
            get {
                return sequence;
            }
        }

        internal string Name {
            get {
                return name;
            }
        }

        internal string Title {
            get {
                return title;
            }
        }

        internal string Description {
            get {
                return description;
            }
        }

        internal static System.Collections.Generic.Dictionary<long, RecordDetail4> LoadDictionary(Database database, System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction transaction = null) {
            System.Collections.Generic.Dictionary<long, RecordDetail4> result = new System.Collections.Generic.Dictionary<long, RecordDetail4>();
            // The command and reader are disposed when this block exits, including when a cast
            // throws partway through. In that case the exception propagates and no partial
            // dictionary is returned.
            using (System.Data.Common.DbCommand command = database.CreateCommand(StringTable.GetString(35005), connection, transaction)) {
                using System.Data.Common.DbDataReader reader = command.ExecuteReader();
                // The names given to GetOrdinal must match the query's column labels. A field
                // whose ordinal is negative stays at its default for every row.
                int recordIdOrdinal = reader.GetOrdinal(StringTable.GetString(32855));
                int parentIdOrdinal = reader.GetOrdinal(StringTable.GetString(32864));
                int ownerIdOrdinal = reader.GetOrdinal(StringTable.GetString(32875));
                int groupIdOrdinal = reader.GetOrdinal(StringTable.GetString(35058));
                int typeIdOrdinal = reader.GetOrdinal(StringTable.GetString(35089));
                int statusIdOrdinal = reader.GetOrdinal(StringTable.GetString(33259));
                int modifiedByIdOrdinal = reader.GetOrdinal(StringTable.GetString(35542));
                int createdByIdOrdinal = reader.GetOrdinal(StringTable.GetString(35102));
                int sequenceOrdinal = reader.GetOrdinal(StringTable.GetString(34699));
                int nameOrdinal = reader.GetOrdinal(StringTable.GetString(34776));
                int titleOrdinal = reader.GetOrdinal(StringTable.GetString(33343));
                int descriptionOrdinal = reader.GetOrdinal(StringTable.GetString(34795));
                while (reader.Read()) {
                    // A new object per row keeps later reads from changing entries already stored
                    // in the dictionary.
                    RecordDetail4 row = new RecordDetail4();
                    if ((recordIdOrdinal >= 0)) {
                        // A NULL or non-long RecordId throws here and aborts the whole load, since
                        // the key has no null form.
                        row.recordId = ((long)(reader.GetValue(recordIdOrdinal)));
                    }
                    if ((parentIdOrdinal >= 0)) {
                        // Example: a boxed long 42 gives ParentId 42, SQL NULL gives null, and a
                        // boxed int 42 also gives null. The same rule holds for each nullable long
                        // below.
                        row.parentId = (reader.IsDBNull(parentIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(parentIdOrdinal) as System.Nullable<long>));
                    }
                    if ((ownerIdOrdinal >= 0)) {
                        row.ownerId = (reader.IsDBNull(ownerIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(ownerIdOrdinal) as System.Nullable<long>));
                    }
                    if ((groupIdOrdinal >= 0)) {
                        row.groupId = (reader.IsDBNull(groupIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(groupIdOrdinal) as System.Nullable<long>));
                    }
                    if ((typeIdOrdinal >= 0)) {
                        row.typeId = (reader.IsDBNull(typeIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(typeIdOrdinal) as System.Nullable<long>));
                    }
                    if ((statusIdOrdinal >= 0)) {
                        row.statusId = (reader.IsDBNull(statusIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(statusIdOrdinal) as System.Nullable<long>));
                    }
                    if ((modifiedByIdOrdinal >= 0)) {
                        row.modifiedById = (reader.IsDBNull(modifiedByIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(modifiedByIdOrdinal) as System.Nullable<long>));
                    }
                    if ((createdByIdOrdinal >= 0)) {
                        row.createdById = (reader.IsDBNull(createdByIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(createdByIdOrdinal) as System.Nullable<long>));
                    }
                    if ((sequenceOrdinal >= 0)) {
                        row.sequence = (reader.IsDBNull(sequenceOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(sequenceOrdinal) as System.Nullable<long>));
                    }
                    if ((nameOrdinal >= 0)) {
                        row.name = (reader.IsDBNull(nameOrdinal) ? ((string)(null)) : (reader.GetValue(nameOrdinal) as string));
                    }
                    if ((titleOrdinal >= 0)) {
                        row.title = (reader.IsDBNull(titleOrdinal) ? ((string)(null)) : (reader.GetValue(titleOrdinal) as string));
                    }
                    if ((descriptionOrdinal >= 0)) {
                        row.description = (reader.IsDBNull(descriptionOrdinal) ? ((string)(null)) : (reader.GetValue(descriptionOrdinal) as string));
                    }
                    // Indexer assignment is used rather than Add, so a repeated key replaces the
                    // earlier row instead of throwing. For example, two rows both with RecordId 7
                    // leave only the second. If the RecordId ordinal were negative, every row
                    // would key on 0 and only one entry would remain.
                    result[row.recordId] = row;
                }
            }
            // An empty result set returns an empty dictionary, not null.
            return result;
        }
    }
}
