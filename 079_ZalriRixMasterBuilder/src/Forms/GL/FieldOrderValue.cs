/*
 * Plain data holder: a field's text value with an integer order, two boolean flags and two decimal
 * numbers, all settable properties.
 */
namespace ZalriRix.MasterBuilder.Forms.GL
{
    public class FieldOrderValue
    {
        public int Order { get; set; }
        public string FieldValue { get; set; }
        public bool IsAmount { get; set; }
        public bool IsCheckNumber { get; set; }
        public decimal NumericCheckNumber { get; set; }
        public decimal GLRecordNumber { get; set; }
    }
}
