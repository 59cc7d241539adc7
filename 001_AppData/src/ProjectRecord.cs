/*
 * Reads one query's rows into ProjectRecord objects keyed by id, through a command created by
 * CommandFactory2 for the given connection and optional transaction. Until a row supplies them,
 * title and description default to empty strings, the other text and the icon to null, and the two
 * tick counts to 0. Each column is read only when its ordinal is non-negative.
 */
#nullable disable
using System.Collections.Generic;
using System.Data.Common;

namespace App.Data
{
    internal class ProjectRecord
    {
        private long _id;
        private string _code;
        private string _notes;
        private byte[] _icon;
        private long _createdTicks;
        private long _updatedTicks;
        /// <summary>
        /// The empty-string defaults hold only when the column is absent. A database null in either
        /// column overwrites them with null, so consumers still need a null check.
        /// </summary>
        private string _title = "";
        private string _description = "";

        internal long Id => _id;
        internal string Title => _title;
        internal string Code => _code;
        internal string Description => _description;
        internal string Notes => _notes;
        internal byte[] Icon => _icon;
        internal long CreatedTicks => _createdTicks;
        internal long UpdatedTicks => _updatedTicks;

        internal static Dictionary<long, ProjectRecord> LoadAll(CommandFactory2 factory, DbConnection connection, DbTransaction transaction = null)
        {
            var result = new Dictionary<long, ProjectRecord>();
            using (DbCommand command = factory.CreateCommand(StringTable.Get(40191), connection, transaction))
            {
                using DbDataReader reader = command.ExecuteReader();
                int idOrdinal = reader.GetOrdinal(StringTable.Get(40242));
                int titleOrdinal = reader.GetOrdinal(StringTable.Get(40273));
                int codeOrdinal = reader.GetOrdinal(StringTable.Get(40296));
                int descriptionOrdinal = reader.GetOrdinal(StringTable.Get(38390));
                int notesOrdinal = reader.GetOrdinal(StringTable.Get(38413));
                // Icon, created and updated use the same StringTable keys as the thumbnail, start
                // and end columns of NoteRecord2.
                int iconOrdinal = reader.GetOrdinal(StringTable.Get(40329));
                int createdOrdinal = reader.GetOrdinal(StringTable.Get(40354));
                int updatedOrdinal = reader.GetOrdinal(StringTable.Get(40379));
                while (reader.Read())
                {
                    var record = new ProjectRecord();
                    if (idOrdinal >= 0)
                        record._id = (long)reader.GetValue(idOrdinal);
                    if (titleOrdinal >= 0)
                        record._title = reader.IsDBNull(titleOrdinal) ? null : reader.GetValue(titleOrdinal) as string;
                    if (codeOrdinal >= 0)
                        record._code = reader.IsDBNull(codeOrdinal) ? null : reader.GetValue(codeOrdinal) as string;
                    if (descriptionOrdinal >= 0)
                        record._description = reader.IsDBNull(descriptionOrdinal) ? null : reader.GetValue(descriptionOrdinal) as string;
                    if (notesOrdinal >= 0)
                        record._notes = reader.IsDBNull(notesOrdinal) ? null : reader.GetValue(notesOrdinal) as string;
                    if (iconOrdinal >= 0)
                        record._icon = reader.IsDBNull(iconOrdinal) ? null : reader.GetValue(iconOrdinal) as byte[];
                    // Created and updated are unboxed straight to long. A database null or a value
                    // stored as a narrower integer type throws InvalidCastException, and the load
                    // stops.
                    if (createdOrdinal >= 0)
                        record._createdTicks = (long)reader.GetValue(createdOrdinal);
                    if (updatedOrdinal >= 0)
                        record._updatedTicks = (long)reader.GetValue(updatedOrdinal);
                    // Duplicate ids keep the last row read.
                    result[record._id] = record;
                }
            }
            return result;
        }
    }
}
