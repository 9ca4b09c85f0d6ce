/*
 * Maps a position number to its description, department and three account numbers: job wages,
 * equipment shop wages and other.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class PayrollPosition
    {
        public int PositionNumber { get; set; }
        public string Description { get; set; }
        public decimal JobWagesAccount { get; set; }
        public decimal EquipmentShopWagesAccount { get; set; }
        public decimal OtherAccount { get; set; }
        public decimal Department { get; set; }
    }
}
