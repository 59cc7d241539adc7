/*
 * Loads every row of one query into OrderRecord objects, collected in a dictionary keyed by id.
 * The command comes from CommandFactory2 and runs on the caller's connection, with the transaction
 * when one is passed. Ordinals for the eight columns are resolved once before the loop. Each row
 * then sets only the fields whose ordinal is non-negative, and database nulls become null.
 */
#nullable disable
using System.Collections.Generic;
using System.Data.Common;

namespace App.Data
{
    internal class OrderRecord
    {
        private long _id;
        private long? _amount;
        private string _reference;
        private long? _quantity;
        private long? _total;
        private string _comment;
        private byte[] _receipt;
        private byte[] _signature;

        internal long Id => _id;
        internal long? Amount => _amount;
        internal string Reference => _reference;
        internal long? Quantity => _quantity;
        internal long? Total => _total;
        internal string Comment => _comment;
        internal byte[] Receipt => _receipt;
        internal byte[] Signature => _signature;

        /// <summary>
        /// Returns an empty dictionary when the query yields no rows. Of the objects involved, the
        /// method itself disposes only the command and reader it creates.
        /// </summary>
        internal static Dictionary<long, OrderRecord> LoadAll(CommandFactory2 factory, DbConnection connection, DbTransaction transaction = null)
        {
            var result = new Dictionary<long, OrderRecord>();
            using (DbCommand command = factory.CreateCommand(StringTable.Get(40672), connection, transaction))
            {
                using DbDataReader reader = command.ExecuteReader();
                int idOrdinal = reader.GetOrdinal(StringTable.Get(40715));
                int amountOrdinal = reader.GetOrdinal(StringTable.Get(36937));
                int referenceOrdinal = reader.GetOrdinal(StringTable.Get(40728));
                int quantityOrdinal = reader.GetOrdinal(StringTable.Get(36908));
                int totalOrdinal = reader.GetOrdinal(StringTable.Get(36980));
                int commentOrdinal = reader.GetOrdinal(StringTable.Get(40761));
                int receiptOrdinal = reader.GetOrdinal(StringTable.Get(40784));
                int signatureOrdinal = reader.GetOrdinal(StringTable.Get(40791));
                while (reader.Read())
                {
                    var record = new OrderRecord();
                    if (idOrdinal >= 0)
                        record._id = (long)reader.GetValue(idOrdinal);
                    if (amountOrdinal >= 0)
                        record._amount = reader.IsDBNull(amountOrdinal) ? null : reader.GetValue(amountOrdinal) as long?;
                    if (referenceOrdinal >= 0)
                        record._reference = reader.IsDBNull(referenceOrdinal) ? null : reader.GetValue(referenceOrdinal) as string;
                    if (quantityOrdinal >= 0)
                        record._quantity = reader.IsDBNull(quantityOrdinal) ? null : reader.GetValue(quantityOrdinal) as long?;
                    if (totalOrdinal >= 0)
                        record._total = reader.IsDBNull(totalOrdinal) ? null : reader.GetValue(totalOrdinal) as long?;
                    if (commentOrdinal >= 0)
                        record._comment = reader.IsDBNull(commentOrdinal) ? null : reader.GetValue(commentOrdinal) as string;
                    // Receipt and signature keep the reader's value only when it is a byte[]. Any
                    // other type becomes null.
                    if (receiptOrdinal >= 0)
                        record._receipt = reader.IsDBNull(receiptOrdinal) ? null : reader.GetValue(receiptOrdinal) as byte[];
                    if (signatureOrdinal >= 0)
                        record._signature = reader.IsDBNull(signatureOrdinal) ? null : reader.GetValue(signatureOrdinal) as byte[];
                    // When the id column is absent, every record keeps _id 0 and each row replaces
                    // the previous one under that key, leaving one entry.
                    result[record._id] = record;
                }
            }
            return result;
        }
    }
}
