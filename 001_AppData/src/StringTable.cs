using System;

namespace App.Data
{
    /// <summary>
    /// The product's own strings, fetched by number from a table that this source does not hold.
    /// Every call throws; Get and GetString are one lookup under two names.
    /// </summary>
    internal static class StringTable
    {
        internal static string Get(int id)
        {
            return GetString(id);
        }

        internal static string GetString(int id)
        {
            return Hidden(id.ToString());
        }

        /// <summary>
        /// Throws for the string with the given number or resource name.
        /// </summary>
        internal static string Hidden(string key)
        {
            throw new NotSupportedException("String " + key + " belongs to the hidden string table, which is not part of this source.");
        }
    }

    /// <summary>
    /// The exceptions' descriptions, fetched by number from the hidden string table.
    /// </summary>
    internal static class StringResolver
    {
        internal static string GetString(int id)
        {
            return StringTable.GetString(id);
        }
    }

    /// <summary>
    /// The numbered SQL scripts and column names of the data access layer, held in the hidden
    /// string table.
    /// </summary>
    internal static class Resources_DBScripts
    {
        internal static string DataAccessLayer_DALClasses_003 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_003)); } }
        internal static string DataAccessLayer_DALClasses_004 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_004)); } }
        internal static string DataAccessLayer_DALClasses_005 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_005)); } }
        internal static string DataAccessLayer_DALClasses_006 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_006)); } }
        internal static string DataAccessLayer_DALClasses_007 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_007)); } }
        internal static string DataAccessLayer_DALClasses_008 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_008)); } }
        internal static string DataAccessLayer_DALClasses_009 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_009)); } }
        internal static string DataAccessLayer_DALClasses_010 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_010)); } }
        internal static string DataAccessLayer_DALClasses_011 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_011)); } }
        internal static string DataAccessLayer_DALClasses_012 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_012)); } }
        internal static string DataAccessLayer_DALClasses_013 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_013)); } }
        internal static string DataAccessLayer_DALClasses_014 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_014)); } }
        internal static string DataAccessLayer_DALClasses_015 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_015)); } }
        internal static string DataAccessLayer_DALClasses_016 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_016)); } }
        internal static string DataAccessLayer_DALClasses_017 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_017)); } }
        internal static string DataAccessLayer_DALClasses_018 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_018)); } }
        internal static string DataAccessLayer_DALClasses_019 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_019)); } }
        internal static string DataAccessLayer_DALClasses_020 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_020)); } }
        internal static string DataAccessLayer_DALClasses_021 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_021)); } }
        internal static string DataAccessLayer_DALClasses_022 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_022)); } }
        internal static string DataAccessLayer_DALClasses_023 { get { return StringTable.Hidden(nameof(DataAccessLayer_DALClasses_023)); } }
    }
}
