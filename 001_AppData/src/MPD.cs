/*
 * Loads rows from a database query into dictionaries of record objects keyed by their id column.
 * Each of the two record classes has its own static LoadByKey, which runs one query through the
 * supplied Database, connection and optional transaction. It reads every row into a fresh instance
 * by column ordinal. The records are read-only to callers: their fields are set only inside
 * LoadByKey, and the properties expose nothing but getters. Query text and column names come from
 * StringTable.
 */
using System.Collections.Generic;

namespace App.Data {
/// <summary>
/// Holds one row with an id, five nullable integers and two nullable byte arrays; an instance built
/// with the public constructor keeps id 0 and every other field null.
/// </summary>
class ItemRecord {
private long id;
private long? firstValue;
private long? secondValue;
private long? thirdValue;
private long? fourthValue;
private long? fifthValue;
private byte[] primaryBlob;
private byte[] secondaryBlob;
public ItemRecord() {}
/// <summary>
/// Getter-only properties; the backing fields are written only by LoadByKey, which can reach them
/// as members of the same class.
/// </summary>
internal long Id {
get { return id; }
}
internal long? FirstValue {
get { return firstValue; }
}
internal long? SecondValue {
get { return secondValue; }
}
internal long? ThirdValue {
get { return thirdValue; }
}
internal long? FourthValue {
get { return fourthValue; }
}
internal long? FifthValue {
get { return fifthValue; }
}
internal byte[] PrimaryBlob {
get { return primaryBlob; }
}
internal byte[] SecondaryBlob {
get { return secondaryBlob; }
}
/// <summary>
/// Runs the query once and returns every row keyed by id. An empty result set gives an empty
/// dictionary. The transaction defaults to null, so a call without one passes null on to
/// CreateCommand.
/// </summary>
internal static Dictionary<long, ItemRecord> LoadByKey(Database database, System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction transaction = null) {
var result = new Dictionary<long, ItemRecord>();
// The reader's using declaration ends at this block's close, so the reader is disposed before the
// command that produced it.
using (var command = database.CreateCommand(StringTable.Get(33714), connection, transaction)) {
using var reader = command.ExecuteReader();
// Ordinals are looked up once, before the loop, so each row is read by index rather than by name.
var idOrdinal = reader.GetOrdinal(StringTable.Get(32855));
var firstOrdinal = reader.GetOrdinal(StringTable.Get(32864));
var secondOrdinal = reader.GetOrdinal(StringTable.Get(32875));
var thirdOrdinal = reader.GetOrdinal(StringTable.Get(33528));
var fourthOrdinal = reader.GetOrdinal(StringTable.Get(33259));
var fifthOrdinal = reader.GetOrdinal(StringTable.Get(33272));
var primaryBlobOrdinal = reader.GetOrdinal(StringTable.Get(33753));
var secondaryBlobOrdinal = reader.GetOrdinal(StringTable.Get(33774));
while (reader.Read()) {
var record = new ItemRecord();
// The id is unboxed with a direct cast, so a DBNull or a value boxed as another type, such as int,
// throws InvalidCastException instead of giving a default. If this column is skipped, id stays 0
// for every row.
if (idOrdinal >= 0) {
record.id = (long)reader.GetValue(idOrdinal); }
if (firstOrdinal >= 0) {
// A database null becomes null. A non-null value boxed as anything other than long, such as an
// int, also becomes null through the as conversion, without an exception.
record.firstValue = reader.IsDBNull(firstOrdinal) ? (long?)null : reader.GetValue(firstOrdinal) as long?; }
if (secondOrdinal >= 0) {
record.secondValue = reader.IsDBNull(secondOrdinal) ? (long?)null : reader.GetValue(secondOrdinal) as long?; }
if (thirdOrdinal >= 0) {
record.thirdValue = reader.IsDBNull(thirdOrdinal) ? (long?)null : reader.GetValue(thirdOrdinal) as long?; }
if (fourthOrdinal >= 0) {
record.fourthValue = reader.IsDBNull(fourthOrdinal) ? (long?)null : reader.GetValue(fourthOrdinal) as long?; }
if (fifthOrdinal >= 0) {
record.fifthValue = reader.IsDBNull(fifthOrdinal) ? (long?)null : reader.GetValue(fifthOrdinal) as long?; }
if (primaryBlobOrdinal >= 0) {
// Blob columns follow the same rule: a database null or a non-byte[] value leaves the field null.
record.primaryBlob = reader.IsDBNull(primaryBlobOrdinal) ? null : reader.GetValue(primaryBlobOrdinal) as byte[]; }
if (secondaryBlobOrdinal >= 0) {
record.secondaryBlob = reader.IsDBNull(secondaryBlobOrdinal) ? null : reader.GetValue(secondaryBlobOrdinal) as byte[]; }
// The indexer overwrites rather than adding, so when two rows share an id the later row replaces
// the earlier one, and the count equals the number of distinct ids. For example, rows with ids 5,
// 7 and 5 give two entries, with key 5 holding the third row.
result[record.id] = record; }
}
return result;
}
}
/// <summary>
/// Holds a wider row: an id, twelve nullable integers, a nullable string label and two nullable
/// byte arrays, filled only by its own LoadByKey.
/// </summary>
class DetailedItemRecord2 {
private long id;
private long? firstValue;
private long? secondValue;
private long? thirdValue;
private long? fourthValue;
private long? fifthValue;
private long? sixthValue;
private long? seventhValue;
private long? eighthValue;
private long? ninthValue;
private long? tenthValue;
private long? eleventhValue;
private long? twelfthValue;
private string label;
private byte[] primaryBlob;
private byte[] secondaryBlob;
public DetailedItemRecord2() {}
internal long Id {
get { return id; }
}
internal long? FirstValue {
get { return firstValue; }
}
internal long? SecondValue {
get { return secondValue; }
}
internal long? ThirdValue {
get { return thirdValue; }
}
internal long? FourthValue {
get { return fourthValue; }
}
internal long? FifthValue {
get { return fifthValue; }
}
internal long? SixthValue {
get { return sixthValue; }
}
internal long? SeventhValue {
get { return seventhValue; }
}
internal long? EighthValue {
get { return eighthValue; }
}
internal long? NinthValue {
get { return ninthValue; }
}
internal long? TenthValue {
get { return tenthValue; }
}
internal long? EleventhValue {
get { return eleventhValue; }
}
internal long? TwelfthValue {
get { return twelfthValue; }
}
internal string Label {
get { return label; }
}
internal byte[] PrimaryBlob {
get { return primaryBlob; }
}
internal byte[] SecondaryBlob {
get { return secondaryBlob; }
}
/// <summary>
/// Works the same way as ItemRecord.LoadByKey, with a different query and column set: a single read
/// pass, ordinals resolved first, and results keyed by id with later duplicates winning.
/// </summary>
internal static Dictionary<long, DetailedItemRecord2> LoadByKey(Database database, System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction transaction = null) {
var result = new Dictionary<long, DetailedItemRecord2>();
using (var command = database.CreateCommand(StringTable.Get(33811), connection, transaction)) {
using var reader = command.ExecuteReader();
// The id, first and second columns use the same StringTable entries as ItemRecord. The remaining
// columns use their own entries.
var idOrdinal = reader.GetOrdinal(StringTable.Get(32855));
var firstOrdinal = reader.GetOrdinal(StringTable.Get(32864));
var secondOrdinal = reader.GetOrdinal(StringTable.Get(32875));
var thirdOrdinal = reader.GetOrdinal(StringTable.Get(33866));
var fourthOrdinal = reader.GetOrdinal(StringTable.Get(33891));
var fifthOrdinal = reader.GetOrdinal(StringTable.Get(33928));
var sixthOrdinal = reader.GetOrdinal(StringTable.Get(33965));
var seventhOrdinal = reader.GetOrdinal(StringTable.Get(33677));
var eighthOrdinal = reader.GetOrdinal(StringTable.Get(33976));
var ninthOrdinal = reader.GetOrdinal(StringTable.Get(34011));
var tenthOrdinal = reader.GetOrdinal(StringTable.Get(34030));
var eleventhOrdinal = reader.GetOrdinal(StringTable.Get(34055));
var twelfthOrdinal = reader.GetOrdinal(StringTable.Get(34102));
var labelOrdinal = reader.GetOrdinal(StringTable.Get(34157));
var primaryBlobOrdinal = reader.GetOrdinal(StringTable.Get(33405));
var secondaryBlobOrdinal = reader.GetOrdinal(StringTable.Get(34170));
while (reader.Read()) {
var record = new DetailedItemRecord2();
if (idOrdinal >= 0) {
record.id = (long)reader.GetValue(idOrdinal); }
if (firstOrdinal >= 0) {
record.firstValue = reader.IsDBNull(firstOrdinal) ? (long?)null : reader.GetValue(firstOrdinal) as long?; }
if (secondOrdinal >= 0) {
record.secondValue = reader.IsDBNull(secondOrdinal) ? (long?)null : reader.GetValue(secondOrdinal) as long?; }
if (thirdOrdinal >= 0) {
record.thirdValue = reader.IsDBNull(thirdOrdinal) ? (long?)null : reader.GetValue(thirdOrdinal) as long?; }
if (fourthOrdinal >= 0) {
record.fourthValue = reader.IsDBNull(fourthOrdinal) ? (long?)null : reader.GetValue(fourthOrdinal) as long?; }
if (fifthOrdinal >= 0) {
record.fifthValue = reader.IsDBNull(fifthOrdinal) ? (long?)null : reader.GetValue(fifthOrdinal) as long?; }
if (sixthOrdinal >= 0) {
record.sixthValue = reader.IsDBNull(sixthOrdinal) ? (long?)null : reader.GetValue(sixthOrdinal) as long?; }
if (seventhOrdinal >= 0) {
record.seventhValue = reader.IsDBNull(seventhOrdinal) ? (long?)null : reader.GetValue(seventhOrdinal) as long?; }
if (eighthOrdinal >= 0) {
record.eighthValue = reader.IsDBNull(eighthOrdinal) ? (long?)null : reader.GetValue(eighthOrdinal) as long?; }
if (ninthOrdinal >= 0) {
record.ninthValue = reader.IsDBNull(ninthOrdinal) ? (long?)null : reader.GetValue(ninthOrdinal) as long?; }
if (tenthOrdinal >= 0) {
record.tenthValue = reader.IsDBNull(tenthOrdinal) ? (long?)null : reader.GetValue(tenthOrdinal) as long?; }
if (eleventhOrdinal >= 0) {
record.eleventhValue = reader.IsDBNull(eleventhOrdinal) ? (long?)null : reader.GetValue(eleventhOrdinal) as long?; }
if (twelfthOrdinal >= 0) {
record.twelfthValue = reader.IsDBNull(twelfthOrdinal) ? (long?)null : reader.GetValue(twelfthOrdinal) as long?; }
if (labelOrdinal >= 0) {
// A database null or a non-string value leaves the label null, so callers must check it before
// use.
record.label = reader.IsDBNull(labelOrdinal) ? null : reader.GetValue(labelOrdinal) as string; }
if (primaryBlobOrdinal >= 0) {
record.primaryBlob = reader.IsDBNull(primaryBlobOrdinal) ? null : reader.GetValue(primaryBlobOrdinal) as byte[]; }
if (secondaryBlobOrdinal >= 0) {
record.secondaryBlob = reader.IsDBNull(secondaryBlobOrdinal) ? null : reader.GetValue(secondaryBlobOrdinal) as byte[]; }
// As in ItemRecord, a repeated id replaces the earlier record in the dictionary rather than
// throwing.
result[record.id] = record; }
}
return result;
}
}
}
