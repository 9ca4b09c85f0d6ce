/*
 * Pairs a column name with an ascending or descending sort direction.
 */
namespace NorveTor.SQL
{
    public class ColumnOrderSpecification
    {
        public enum Order { ASC, DESC };

        public string Column { get; set; }
        public Order OrderBy { get; set; }
    }
}
