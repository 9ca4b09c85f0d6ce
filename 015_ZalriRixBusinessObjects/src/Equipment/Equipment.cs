/*
 * Holds an equipment number with its unit code and hour and mile readings.
 */
namespace ZalriRix.BusinessObjects.Equipment
{
    public class Equipment
    {
        public decimal EquipmentNumber { get; set; }
        public int Unit { get; set; }
        public decimal Hours { get; set; }
        public decimal Miles { get; set; }
    }
}
