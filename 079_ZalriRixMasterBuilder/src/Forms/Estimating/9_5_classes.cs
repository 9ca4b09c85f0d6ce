using ZalriRix.EstimatingCommon.Estimating;
using ZalriRix.EstimatingUtils;
using ZalriRix.MasterBuilder;
using ZalriRix.MbpCommon;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    /// <summary>
    /// This type holds int properties rather than fields and is a different type from the nested
    /// one in Frm9_5. Code inside that form resolves the name to the nested struct.
    /// </summary>
    public struct COPYDATASTRUCT
    {
        public int dwData
        {
            get;
            set;
        }
        public int cbData
        {
            get;
            set;
        }
        public int lpData
        {
            get;
            set;
        }
    };

    public class TaggedRow
    {
        /// <summary>
        /// Bid item
        /// </summary>
        internal decimal BidItem { get; set; }
        /// <summary>
        /// Phase
        /// </summary>
        internal decimal Phase { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        internal string Description { get; set; }
        /// <summary>
        /// Note
        /// </summary>
        internal string Note { get; set; }
        /// <summary>
        /// id
        /// </summary>
        internal string ID { get; set; }
        /// <summary>
        /// Visible grid row number
        /// </summary>
        internal int VisibleGridRowNum { get; set; }
        /// <summary>
        /// flag indicating that the row has been deleted from the grid.
        /// </summary>
        internal bool IsDeleted { get; set; }
        /// <summary>
        /// id for occurenceId + modified occurence dates (if updated)
        /// </summary>
        internal string ExternalSourceGUID { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="visibleGridRowNum"></param>
        /// <param name="bidItem"></param>
        /// <param name="phase"></param>
        /// <param name="description"></param>
        /// <param name="note"></param>
        public TaggedRow(int visibleGridRowNum, decimal bidItem, decimal phase, string description, string note, string externalSourceGUID)
        {
            // ID is built from BidItem, Phase and VisibleGridRowNum, so those three must be set
            // before GenerateID runs.
            BidItem = bidItem;
            Phase = phase;
            Description = description;
            Note = note;
            VisibleGridRowNum = visibleGridRowNum;
            ExternalSourceGUID = externalSourceGUID;

            IsDeleted = false;
            ID = GenerateID();
        }

        /// <summary>
        /// The output is tab-separated and ends with a carriage return only. Takeoff rows write
        /// row, bid item, phase and note; other rows write only row and note. For example, row 5,
        /// item 2, phase 100, note "x" with isTakeoff gives "5\t2\t100\tx\r".
        /// </summary>
        internal string MakeExportClipString(bool isTakeoff)
        {
            StringBuilder lineText = new StringBuilder();
            if (isTakeoff == true)
            {
                lineText.Append(VisibleGridRowNum).Append("\t").Append(BidItem).Append("\t").Append(Phase).Append("\t").Append(Note).Append("\r");
            }
            else
            {
                lineText.Append(VisibleGridRowNum).Append("\t").Append(Note).Append("\r");
            }
            return lineText.ToString();
        }

        /// <summary>
        /// This match ignores the row number, so every tagged row of the same bid item and phase
        /// matches. IsFullMatch also requires the row.
        /// </summary>
        internal bool IsGridMatch(decimal item, decimal phase)
        {
            return (BidItem == item && Phase == phase);
        }

        internal bool IsFullMatch(decimal item, decimal phase, int row)
        {
            return (BidItem == item && Phase == phase && VisibleGridRowNum == row);
        }

        /// <summary>
        /// amount is added as given, so a negative value moves the row up. The ID is rebuilt so it
        /// keeps naming the new row.
        /// </summary>
        internal void IncrementVisibleRowNumber(int amount)
        {
            VisibleGridRowNum += amount;
            ID = GenerateID();
        }

        internal void DecrementVisibleRowNumber()
        {
            --VisibleGridRowNum;
            ID = GenerateID();
        }

        /// <summary>
        /// The format is BidItem-Phase-Row; item 3, phase 10 and row 12 give "3-10-12". Decimals
        /// are appended using the current culture.
        /// </summary>
        private string GenerateID()
        {
            StringBuilder newID = new StringBuilder();
            newID.Append(BidItem).Append("-").Append(Phase).Append("-").Append(VisibleGridRowNum);
            return newID.ToString();
        }
    }

    //searched item data
    public class FoundRow
    {
        internal string BidItem { get; set; }

        internal string Phase { get; set; }

        internal int GridDataRow { get; set; }

        internal int Grid6Row { get; set; }

        internal string ColumnHeader { get; set; }

        internal int Grid6Col { get; set; }

        internal string Text { get; set; }

        internal string Replacement { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="bid"></param>
        /// <param name="phase"></param>
        /// <param name="dataRow"></param>
        /// <param name="visibleRow"></param>
        /// <param name="colHeader"></param>
        /// <param name="column"></param>
        /// <param name="cellText"></param>
        public FoundRow(string bid, string phase, int dataRow, int visibleRow, string colHeader, int column, string cellText)
        {
            BidItem = bid;
            Phase = phase;
            GridDataRow = dataRow;
            Grid6Row = visibleRow;
            // Every asterisk is removed and then the ends are trimmed, so "*Qty *" becomes "Qty".
            // A null header throws here. Replacement is not set by this constructor and stays
            // null.
            ColumnHeader = colHeader.Replace("*", "").Trim();
            Grid6Col = column;
            Text = cellText;
        }

    }

    public class TemplatePhase
    {
        /// <summary>
        /// the number of the phase
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// phase's description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// the value of the phase for contract billing
        /// </summary>
        public string BillAmount { get; set; }

        /// <summary>
        /// A percentage of phase's BillAmount to be withheld from client to provided as guarantee for contractor fuliflment of contract
        /// </summary>
        public string Retention { get; set; }

        /// <summary>
        /// phase's model
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// phase's unit
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// phase's Quantity
        /// </summary>
        public string Quantity { get; set; }

        /// <summary>
        /// phase's notes
        /// </summary>
        public string Notes { get; set; }

        public TemplatePhase()
        {
            Number = string.Empty;
            Description = string.Empty;
            BillAmount = string.Empty;
            Retention = string.Empty;
            Model = string.Empty;
            Unit = string.Empty;
            Quantity = string.Empty;
            Notes = string.Empty;
        }

        /// <summary>
        /// Fields are read in the same order GetData writes them. Number passes through
        /// Str_Num_Val, so it is stored as numeric text rather than as typed.
        /// </summary>
        public TemplatePhase(string data)
        {
            Number = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t")).ToString();
            Description = MBString.Str_Nxt_Stx(ref data, "\t");
            BillAmount = MBString.Str_Nxt_Stx(ref data, "\t");
            Retention = MBString.Str_Nxt_Stx(ref data, "\t");
            Model = MBString.Str_Nxt_Stx(ref data, "\t");            
            Unit = MBString.Str_Nxt_Stx(ref data, "\t");
            Quantity = MBString.Str_Nxt_Stx(ref data, "\t");
            Notes = MBString.Str_Nxt_Stx(ref data, "\t");

            if (string.IsNullOrEmpty(Number))
                Number = "0";
        }

        /// <summary>
        /// The argument is never read; it only tells this overload apart from the parameterless
        /// one. The result is phase "0" described as "None".
        /// </summary>
        public TemplatePhase(int i)
        {
            // for creating a pseudo-default phase
            Number = "0";
            Description = "None";
            BillAmount = string.Empty;
            Retention = string.Empty;
            Model = string.Empty;            
            Unit = string.Empty;
            Quantity = string.Empty;
            Notes = string.Empty;
        }
        /// <summary>
        /// MakeStubData
        /// </summary>
        /// <returns></returns>
        internal string GetData()
        {
            // This writes eight fields joined by seven tabs, with no trailing tab. A tab inside
            // any field would shift every later field when the line is read back.
            StringBuilder newline = new StringBuilder();
            newline.Append(Number).Append("\t");
            newline.Append(Description).Append("\t");
            newline.Append(BillAmount).Append("\t");
            newline.Append(Retention).Append("\t");
            newline.Append(Model).Append("\t");            
            newline.Append(Unit).Append("\t");
            newline.Append(Quantity).Append("\t");
            newline.Append(Notes);            
            return newline.ToString();
        }
    }

    public class TemplateBidItem
    {
        /// <summary>
        /// This is only set by SetCurrentActive. Until then it is false while Active may be true,
        /// so ActiveChanged can report a change that never happened.
        /// </summary>
        private bool origActive;

        public bool Active { get; set; }

        /// <summary>
        /// Bid item number - To maintain persistence across tabs
        /// </summary>
        public string Item { get; set; }

        /// <summary>
        /// Bid item name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Bid item code / WBS 
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Bid item US Unit
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Bid item qty in units
        /// </summary>
        public string Quantity { get; set; }

        /// <summary>
        /// Bid item overhead %
        /// </summary>
        public string Overhead { get; set; }

        /// <summary>
        /// Bid item profit %
        /// </summary>
        public string Profit { get; set; }

        /// <summary>
        /// Bid item Notes
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Bid item constructor
        /// </summary>
        public TemplateBidItem()
        {
            Active = true;
            Item = string.Empty;
            Name = string.Empty;
            Code = string.Empty;
            Unit = string.Empty;
            Quantity = string.Empty;
            Overhead = string.Empty;
            Profit = string.Empty;
            Notes = string.Empty;
        }

        /// <summary>
        /// BidItem(Value : String (text line from .stx))
        /// constructor from .stx template file
        /// </summary>
        /// <param name="data"></param>
        public TemplateBidItem(string data)
        {
            // bool.Parse accepts only "True" or "False" (case-insensitive, surrounding whitespace
            // allowed) and throws FormatException on anything else. This includes an empty first
            // field.
            Active = bool.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
            Item = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t")).ToString();
            Name = MBString.Str_Nxt_Stx(ref data, "\t");
            Code = MBString.Str_Nxt_Stx(ref data, "\t");
            Unit = MBString.Str_Nxt_Stx(ref data, "\t");
            Quantity = MBString.Str_Nxt_Stx(ref data, "\t");
            Overhead = MBString.Str_Nxt_Stx(ref data, "\t");
            Profit = MBString.Str_Nxt_Stx(ref data, "\t");
            Notes = MBString.Str_Nxt_Stx(ref data, "\t");
        }

        public TemplateBidItem(int i)
        {
            // for creating a pseudo-default bid item
            Active = true;
            Item = "0";
            Name = "None";
            Code = string.Empty;
            Unit = string.Empty;
            Quantity = string.Empty;
            Overhead = string.Empty;
            Profit = string.Empty;
            Notes = string.Empty;
        }

        /// <summary>
        /// Remembers the current active value
        /// </summary>
        internal void SetCurrentActive()
        {
            // Call this after loading, so that later ActiveChanged calls compare against the
            // loaded value.
            origActive = Active;
        }

        /// <summary>
        /// function to check to see if active value has been toggled 
        /// </summary>
        /// <returns></returns>
        internal bool ActiveChanged()
        {
            // This returns true when Active differs from the value captured by SetCurrentActive,
            // whichever way it was toggled.
            return (origActive == Active) == false;
        }

        /// <summary>
        /// MakeStubData
        /// </summary>
        /// <returns></returns>
        internal string GetData()
        {
            StringBuilder newline = new StringBuilder();
            // Active.ToString() writes "True" or "False", which is what the string constructor's
            // bool.Parse reads back.
            newline.Append(Active.ToString()).Append("\t");
            newline.Append(Item).Append("\t");
            newline.Append(Name).Append("\t");
            newline.Append(Code).Append("\t");
            newline.Append(Unit).Append("\t");
            newline.Append(Quantity).Append("\t");
            newline.Append(Overhead).Append("\t");
            newline.Append(Profit).Append("\t");
            newline.Append(Notes);
            return newline.ToString();
        }
    }

    public class TemplateRecap
    {
        /// <summary>
        /// Property Hours
        /// </summary>
        public decimal Hours { get; set; }

        /// <summary>
        /// Property Cost
        /// </summary>
        public decimal Cost { get; set; }

        /// <summary>
        /// Property Price
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// Property Profit
        /// </summary>
        public decimal Profit { get; set; }

        /// <summary>
        /// Property Overheaad
        /// </summary>
        public decimal Overhead { get; set; }
    
        /// <summary>
        /// Property recap code
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// TemplateRecap
        /// </summary>
        public TemplateRecap()
        { }

        /// <summary>
        /// TemplateRecap
        /// </summary>
        public TemplateRecap(string codeWithDesc)
        {
            // The parameterless constructor leaves Code null. All totals start at zero, and the
            // AddTo methods only accumulate, never reset.
            Code = codeWithDesc;
        }

        /// <summary>
        /// Method AddToHours
        /// </summary>
        /// <param name="hours">hours to add</param>
        internal void AddToHours(decimal hours)
        {
            Hours += hours;
        }

        /// <summary>
        /// Method AddToExtCost
        /// </summary>
        /// <param name="cost">ExtCost amount without tax</param>
        /// <param name="tax">Tax</param>
        internal void AddToExtCost(decimal cost, decimal tax)
        {
            // Tax is folded into Cost, so AddToExtCost(100, 8) adds 108.
            Cost += cost + tax;
        }

        /// <summary>
        /// Method AddToPrice
        /// </summary>
        /// <param name="extPrice"></param>
        internal void AddToExtPrice(decimal extPrice)
        {
            Price += extPrice;
        }

        /// <summary>
        /// Method AddToProfit
        /// </summary>
        /// <param name="profit"></param>
        internal void AddToProfit(decimal profit)
        {
            Profit += profit;
        }

        /// <summary>
        /// Method AddToOverhaed
        /// </summary>
        /// <param name="overhead"></param>
        internal void AddToOverhead(decimal overhead)
        {
            Overhead += overhead;
        }
    }

    public class InvalidData
    {
        /// <summary>
        /// Record field for table data
        /// </summary>
        public string Record { get; set; }

        /// <summary>
        /// the table that has invalid data
        /// </summary>
        public string Table { get; set; }

        /// <summary>
        /// the field in a table that has invalid data
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// the value that is not valid
        /// </summary>
        public string FieldVal { get; set; }

        /// <summary>
        /// the description of a field
        /// </summary>
        public string FieldDesc { get; set; }

        /// <summary>
        /// the description of a cost line item that has invalid data
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// the error from validation
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// the unit of a cost line item that has invalid data
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// the formula of a cost line item that has invalid data
        /// </summary>
        public string Formula { get; set; }

        /// <summary>
        /// the replacement value for invalid data
        /// </summary>
        public string Replacement { get; set; }

        /// <summary>
        /// resolution based on user input
        /// </summary>
        public InvDataResoltuion Resolution { get; set; }

        /// <summary>
        /// grid row from cost grid
        /// </summary>
        public int gridRow { get; set; }

        /// <summary>
        /// grid col to verify or auto replace
        /// </summary>
        public int gridcol { get; set; }

        /// <summary>
        /// holds the assembly part records with invalid data
        /// </summary>
        private List<string> oldParts = new List<string>();

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="recnum"></param>
        public InvalidData(string recnum)
        {
            // Only Record and Resolution are set here; the field and grid properties keep their
            // defaults (null strings, zero row and column).
            Record = recnum;
            Resolution = InvDataResoltuion.Ignore;
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldval"></param>
        /// <param name="fieldDesc"></param>
        /// <param name="msg"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        public InvalidData(string fieldName, string fieldval, string fieldDesc, string msg, int row, int col)
        {
            // This constructor uses an empty Record, unlike the record-based one. Both
            // constructors start the resolution at Ignore.
            Record = string.Empty;
            FieldName = fieldName;
            FieldVal = fieldval;
            // A trailing space is appended, so "Quantity" is stored as "Quantity ".
            FieldDesc = fieldDesc + " ";
            ErrorMsg = msg;
            gridRow = row;
            gridcol = col;
            Resolution = InvDataResoltuion.Ignore;
        }

        /// <summary>
        /// new description for part
        /// </summary>
        /// <param name="desc"></param>
        public void SetNewDescription(string desc)
        {
            Description = desc;
        }

        /// <summary>
        /// details of assembly
        /// </summary>
        /// <param name="desc"></param>
        /// <param name="unit"></param>
        /// <param name="formula"></param>
        public void SetAssemblyHeader(string desc, string unit, string formula)
        {
            // This overwrites any description set by SetNewDescription.
            Description = desc;
            Unit = unit;
            Formula = formula;
        }

        /// <summary>
        /// add a bad record to the list of old parts
        /// </summary>
        /// <param name="data"></param>
        public void AddOldPart(string data)
        {
            oldParts.Add(data);
        }

        /// <summary>
        /// returns oldParts
        /// </summary>
        /// <returns></returns>
        public List<string> GetOldParts()
        {
            // The live list is returned, so changes made by the caller alter this record's parts.
            // The list is created with the object, so it is never null, and PartCount is 0 when no
            // parts were added.
            return oldParts;
        }

        /// <summary>
        /// returns number of old parts
        /// </summary>
        /// <returns></returns>
        public int PartCount()
        {
            return oldParts.Count;
        }
    }
}
