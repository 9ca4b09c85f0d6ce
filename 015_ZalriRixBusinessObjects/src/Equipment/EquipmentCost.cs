/*
 * Records one cost charged against a piece of equipment, with its date, period, source and status
 * codes, cost code and type, and links to vendor, employee or payroll record plus the amount and
 * ledger reference.
 */
namespace ZalriRix.BusinessObjects.Equipment
{
    public class EquipmentCost
    {
        public decimal RecordNumber { get; set; }
        public decimal Equipment { get; set; }
        public string TransactionNumber { get; set; }
        public string Description { get; set; }
        public string TransactionDate { get; set; }
        public int Period { get; set; }
        public int PostingYear { get; set; }
        public int Source { get; set; }
        public int Status { get; set; }
        public decimal CostCode { get; set; }
        public int CostType { get; set; }
        public decimal Vendor { get; set; }
        public decimal OperatedEquipment { get; set; }
        public decimal Employee { get; set; }
        public decimal PayrollRecord { get; set; }
        public int PayType { get; set; }
        public decimal GrossWage { get; set; }
        public decimal CostHours { get; set; }
        public int EquipmentType { get; set; }
        public int EquipmentUnit { get; set; }
        public decimal EquipmentQuantity { get; set; }
        /// <summary>
        /// CostAmount is stored as given; it is not worked out from CostHours, GrossWage or
        /// EquipmentQuantity here.
        /// </summary>
        public decimal CostAmount { get; set; }
        public string EnteredDate { get; set; }
        public string UserName { get; set; }
        public string Notes { get; set; }
        public decimal LedgerReference { get; set; }
    }
}
