/*
 * Describes one column of a query result: its table, its column, its position in the field list,
 * its lowercased type name and its decimal scale. Only nvarchar columns ask
 * MiddleMan.IsSecureField whether they are encrypted. For every other type IsEncryptedColumn stays
 * false, so GetRecordString never decrypts them.
 */
namespace ZalriRix.DataAccess
{
    /// <summary>Contains information about columns in a DataReader.</summary>
    public class DataReaderFieldProperty
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public int ColumnOrdinal { get; set; }
        public string DataTypeName { get; set; }
        public int NumericScale { get; set; }
        public bool IsEncryptedColumn { get; set; }

        public DataReaderFieldProperty(string tableName, string columnName, int columnOrdinal, string dataTypeName, int numericScale)
        {
            this.TableName = tableName;
            this.ColumnName = columnName;
            this.ColumnOrdinal = columnOrdinal;
            this.DataTypeName = dataTypeName;
            this.NumericScale = numericScale;

            if (dataTypeName == "nvarchar")
            {
                this.IsEncryptedColumn = MiddleMan.IsSecureField(tableName, columnName);
            }
        }
    }
}
