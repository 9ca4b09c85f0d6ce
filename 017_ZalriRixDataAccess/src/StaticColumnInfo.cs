/*
 * Holds a column's fixed schema details. Core looks these up by lowercased table.column and reads
 * DataType and NumericScale to decide which columns get formatting rules and how many decimals
 * they show.
 */
using System;
using System.Data;

namespace ZalriRix.DataAccess
{
    /// <summary>
    /// Contain the important information for a column in a table.
    /// </summary>
    public class StaticColumnInfo
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public SqlDbType DataType { get; set; }
        public Boolean IsNullable { get; set; }
        public int OrdinalPosition { get; set; }
        public Boolean IsMemoField { get; set; }
        public Boolean IsYesNoField { get; set; }
        public Boolean IsEncryptable { get; set; }
        public Boolean IsAlwaysEncrypted { get; set; }

        public int CharacterMaxLength { get; set; }
        public int NumericScale { get; set; }
    }
}
