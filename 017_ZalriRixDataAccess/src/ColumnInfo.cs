/*
 * Holds one table column's schema details together with its current value as text and a flag for
 * whether that value has changed.
 */
using System.Data;

namespace ZalriRix.DataAccess
{
    /// <summary>
    /// Contain detail information for each column in a table.
    /// </summary>
    public class ColumnInfo
    {
        public string Name { get; set; }
        public SqlDbType DataType { get; set; }
        public bool IsNullable { get; set; }
        public int OrdinalPosition { get; set; }
        /// <summary>
        /// The value is kept as a string whatever the DataType is.
        /// </summary>
        public string DataValue { get; set; }
        public bool DataChanged { get; set; }
        public bool IsMemoField { get; set; }
        public bool IsIdentityField { get; set; }
        public bool IsYesNoField { get; set; }

        public int CharacterMaxLength { get; set; }
        public bool IsEncryptedColumn { get; set; }
    }
}
