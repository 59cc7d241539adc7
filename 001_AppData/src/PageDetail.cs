/*
 * Loads all rows of one query into PageDetail objects, one per row, keyed by id. Column ordinals
 * are looked up once before the read loop. Each row is then copied field by field into a new
 * object whose values can afterwards only be read. Nullable columns become null when the database
 * value is DBNull, so callers must check HasValue on each id property and null on the three
 * strings before use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;

namespace App.Data
{
    internal class PageDetail
    {
        /// <summary>
        /// This is the dictionary key. It stays 0 when the id column's ordinal is negative, which
        /// makes every row collide on key 0.
        /// </summary>
        private long id;
        private System.Nullable<long> parentId;
        private System.Nullable<long> reviewerId;
        private System.Nullable<long> ownerId;
        private System.Nullable<long> templateId;
        private System.Nullable<long> categoryId;
        private System.Nullable<long> sectionId;
        private System.Nullable<long> groupId;
        private System.Nullable<long> localeId;
        private System.String title;
        private System.String summary;
        private System.String body;

        internal long Id
        {
            get { return this.id; }
        }

        internal System.Nullable<long> ParentId
        {
            get { return this.parentId; }
        }

        internal System.Nullable<long> ReviewerId
        {
            get { return this.reviewerId; }
        }

        internal System.Nullable<long> OwnerId
        {
            get { return this.ownerId; }
        }

        internal System.Nullable<long> TemplateId
        {
            get { return this.templateId; }
        }

        internal System.Nullable<long> CategoryId
        {
            get { return this.categoryId; }
        }

        internal System.Nullable<long> SectionId
        {
            get { return this.sectionId; }
        }

        internal System.Nullable<long> GroupId
        {
            get { return this.groupId; }
        }

        internal System.Nullable<long> LocaleId
        {
            get { return this.localeId; }
        }

        internal System.String Title
        {
            get { return this.title; }
        }

        internal System.String Summary
        {
            get { return this.summary; }
        }

        internal System.String Body
        {
            get { return this.body; }
        }

        internal static Dictionary<long , PageDetail> LoadAll(Database DataManager , DbConnection Connection , DbTransaction Transaction = null)
        {
            Dictionary<long , PageDetail> rt = new Dictionary<long , PageDetail>();
            // The reader declared below lives until this block ends, so it is disposed before the
            // command that produced it. The connection's state is left to the caller.
            using (System.Data.Common.DbCommand cmd = DataManager.CreateCommand(StringTable.Get(35005) , Connection , Transaction))
            {
                using System.Data.Common.DbDataReader rdr = cmd.ExecuteReader();
                // Ordinals are resolved once per call rather than per row. A negative ordinal
                // leaves the matching field at its default, 0 or null, for every row.
                int idOrdinal = rdr.GetOrdinal(StringTable.Get(32855));
                int parentIdOrdinal = rdr.GetOrdinal(StringTable.Get(32864));
                int reviewerIdOrdinal = rdr.GetOrdinal(StringTable.Get(32875));
                int ownerIdOrdinal = rdr.GetOrdinal(StringTable.Get(35058));
                int templateIdOrdinal = rdr.GetOrdinal(StringTable.Get(35089));
                int categoryIdOrdinal = rdr.GetOrdinal(StringTable.Get(33259));
                int sectionIdOrdinal = rdr.GetOrdinal(StringTable.Get(33272));
                int groupIdOrdinal = rdr.GetOrdinal(StringTable.Get(35102));
                int localeIdOrdinal = rdr.GetOrdinal(StringTable.Get(34699));
                int titleOrdinal = rdr.GetOrdinal(StringTable.Get(34776));
                int summaryOrdinal = rdr.GetOrdinal(StringTable.Get(33343));
                int bodyOrdinal = rdr.GetOrdinal(StringTable.Get(34795));
                while (rdr.Read())
                {
                    PageDetail tableObject = new PageDetail();
                    if (idOrdinal >= 0)
                        tableObject.id = (long)rdr.GetValue(idOrdinal);
                    if (parentIdOrdinal >= 0)
                        tableObject.parentId = rdr.IsDBNull(parentIdOrdinal) ? (long?)null : rdr.GetValue(parentIdOrdinal) as long?;
                    if (reviewerIdOrdinal >= 0)
                        tableObject.reviewerId = rdr.IsDBNull(reviewerIdOrdinal) ? (long?)null : rdr.GetValue(reviewerIdOrdinal) as long?;
                    if (ownerIdOrdinal >= 0)
                        tableObject.ownerId = rdr.IsDBNull(ownerIdOrdinal) ? (long?)null : rdr.GetValue(ownerIdOrdinal) as long?;
                    if (templateIdOrdinal >= 0)
                        tableObject.templateId = rdr.IsDBNull(templateIdOrdinal) ? (long?)null : rdr.GetValue(templateIdOrdinal) as long?;
                    if (categoryIdOrdinal >= 0)
                        tableObject.categoryId = rdr.IsDBNull(categoryIdOrdinal) ? (long?)null : rdr.GetValue(categoryIdOrdinal) as long?;
                    if (sectionIdOrdinal >= 0)
                        tableObject.sectionId = rdr.IsDBNull(sectionIdOrdinal) ? (long?)null : rdr.GetValue(sectionIdOrdinal) as long?;
                    if (groupIdOrdinal >= 0)
                        tableObject.groupId = rdr.IsDBNull(groupIdOrdinal) ? (long?)null : rdr.GetValue(groupIdOrdinal) as long?;
                    if (localeIdOrdinal >= 0)
                        tableObject.localeId = rdr.IsDBNull(localeIdOrdinal) ? (long?)null : rdr.GetValue(localeIdOrdinal) as long?;
                    if (titleOrdinal >= 0)
                        tableObject.title = rdr.IsDBNull(titleOrdinal) ? null : rdr.GetValue(titleOrdinal) as System.String;
                    if (summaryOrdinal >= 0)
                        tableObject.summary = rdr.IsDBNull(summaryOrdinal) ? null : rdr.GetValue(summaryOrdinal) as System.String;
                    if (bodyOrdinal >= 0)
                        tableObject.body = rdr.IsDBNull(bodyOrdinal) ? null : rdr.GetValue(bodyOrdinal) as System.String;
                    // The Id property returns the field set above. A repeated id overwrites the
                    // earlier entry, so the last row read wins.
                    rt[tableObject.Id] = tableObject;
                }
                return rt;
            }
        }
    }
}
