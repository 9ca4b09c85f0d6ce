/*
 * Holds a pay group's number and name, its work classification level, percent and code, three
 * rates plus a piece rate, and an Override string and Union value, with no logic.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class PayGroup
    {
        public int PayGroupNumber { get; set; }
        public string GroupName { get; set; }
        public string WorkClassification { get; set; }
        public int ClassificationLevel { get; set; }
        public decimal ClassificationPercent { get; set; }
        public string ClassificationCode { get; set; }        
        public string Override { get; set; }
        public decimal Rate1 { get; set; }
        public decimal Rate2 { get; set; }
        public decimal Rate3 { get; set; }
        public decimal PieceRate { get; set; }
        public decimal Union { get; set; }

    }
}
