/*
 * Models one report row: its top, height, type, the PageObjects placed on it and the splitters
 * between fields. Setting RowType also sets Description from a fixed table. The copy constructor
 * builds a new object list, while Clone reuses the same list. CreateFormatString flattens a row
 * into one comma-separated line.
 */
using ZalriRix.ReportManager;
using System.Collections.Generic;
using System;
using System.Text;
namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    //row object which will be collection of report objects
    public class ReportRow : ICloneable
    {

        private PageObject.eRowType _type;
        public string Description { get; set; }
        public int Top { get; set; }
        public int Height { get; set; }

        public List<PageObject> PageObjects { get; set; }

        public List<FieldSplitter> Splitters { get; set; }
        public int RowNumber { get; set; }

        public ReportRow(int top, int height)
        {
            Top = top;
            Height = height;
            PageObjects = new List<PageObject>();
            Splitters = new List<FieldSplitter>();
        }

        /// <summary>
        /// Copies a row under a new row number. Each PageObject goes through its own copy
        /// constructor into a new list, so adding or removing objects leaves the original row's
        /// list untouched.
        /// </summary>
        public ReportRow(ReportRow row, int rowNumber)
        {
            Top = row.Top;
            Height = row.Height;
            PageObjects = new List<PageObject>();
            foreach (PageObject origObject in row.PageObjects)
            {
                PageObjects.Add(new PageObject(origObject));
            }

            // Assigns the field directly and copies Description as it is, so the RowType setter
            // does not run.
            this._type = row.RowType;
            this.Description = row.Description;
            RowNumber = rowNumber;
        }


        public PageObject.eRowType RowType
        {
            get { return _type; }
            set
            {
                _type = value;
                Description = GetDescription(_type);
            }
        }
        /// <summary>
        /// Any type without a case here gets an empty description.
        /// </summary>
        private string GetDescription(PageObject.eRowType type)
        {
            switch (type)
            {
                case PageObject.eRowType.Heading:
                    return "Heading";
                case PageObject.eRowType.Group1:
                    return "Group 1";
                case PageObject.eRowType.Group2:
                    return "Group 2";
                case PageObject.eRowType.Group3:
                    return "Group 3";
                case PageObject.eRowType.Detail:
                    return "Detail";
                case PageObject.eRowType.Subtotal3:
                    return "Subtotal 3";
                case PageObject.eRowType.Subtotal2:
                    return "Subtotal 2";
                case PageObject.eRowType.Subtotal1:
                    return "Subtotal 1";
                case PageObject.eRowType.Total:
                    return "Total";
                case PageObject.eRowType.NoPrint:
                    return "No Print";
                default:
                    return "";

            }
        }
        /// <summary>
        /// Reads only the row that is passed in, not this instance. The last three values of each
        /// object keep just the first character of their text, so a value printing as True gives T.
        /// Example: a Detail row of height 20 gives "Detail, 20, " and then one group per object,
        /// each ending with a trailing ", ".
        /// </summary>
        public string CreateFormatString(ReportRow row)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(row.RowType.ToString() + ", ");
            sb.Append(row.Height.ToString() + ", ");

            foreach (PageObject obj in row.PageObjects)
            {
                sb.Append(obj.Text + "- ");
                sb.Append(obj.CharLength.ToString() + ", ");
                sb.Append(obj.Format + ", ");
                sb.Append(obj.PrintZero.ToString().Substring(0, 1) + ", ");
                sb.Append(obj.NoPrint.ToString().Substring(0, 1) + ", ");
                sb.Append(obj.Nototal.ToString().Substring(0, 1) + ", ");
            }
            return sb.ToString();
        }

        public object Clone()
        {
            // Setting RowType through the setter recomputes Description. PageObjects is the same
            // list instance, so changes to it show in both rows. RowNumber is not carried over,
            // and Splitters starts empty.
            ReportRow t = new ReportRow(this.Top, this.Height);

            t.RowType = this.RowType;
            t.PageObjects = this.PageObjects;

            return t;
        }
    }
}
