using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.ReportManager
{
    /// <summary>
    /// One element on a report page. Position and size live in a single Rectangle, so Top, Left,
    /// Width and Height are views onto it.
    /// </summary>
    public class PageObject : ISerializable
    {


        public enum eElementType
        {
            Box,
            Line,
            Text,
            Picture,
            Detail,
            Unknown,
            // The page itself, as the scheduling charts lay it out.
            Page
        }

        /// <summary>
        /// Object type numbers of the report files (1 text field, 2 box, 3 line, 4 picture, 5 detail).
        /// </summary>
        public enum eType
        {
            Field = 1,
            Box = 2,
            Line = 3,
            Picture = 4,
            Detail = 5
        }

        public enum eAlignment
        {
            Left,
            Right,
            Unknown
        }

        public enum eRowType
        {
            None,
            Heading,
            Group1,
            Group2,
            Group3,
            Detail,
            Subtotal3,
            Subtotal2,
            Subtotal1,
            Total,
            NoPrint,
            // Row kinds the coded reports name. The engine writes the name into the Excel line
            // format (report versions after 1); only the kinds above have a version 1 code.
            AddAndLine,
            Adt,
            AfterReport,
            AllRows,
            BandRow,
            BeforeGroup,
            Blank,
            BlankRow,
            Body2,
            BoldColumns,
            Both,
            BrkTotal,
            ByRow,
            BySubRow,
            CLN,
            COLUMNTOTALROW,
            CR,
            ChkLin,
            ClientRow,
            ClientTotal,
            Column,
            ColumnHeader,
            CostCalculation,
            CumulativeTotal,
            DATADETAILROW,
            DETAIL_2,
            Data,
            DataField,
            DetailFooter,
            DetailSubTotal,
            DetailToFooting,
            DrillReport,
            END_SECTION,
            End,
            FOOTERROW,
            FORMHEADER,
            FTR_ROW,
            Fall,
            FooterLine,
            FunctionRow,
            GROUPCHANGE,
            GTl,
            GTr,
            GrandTotal,
            GrandTotalAmount,
            GroupHeader,
            GroupHeaderRow,
            GrpHdr,
            GrpTrl,
            Head,
            Header,
            HeaderRow,
            Headers,
            InsideClientData,
            InvTyp,
            JobTotal,
            LAY_HDR,
            LOC,
            LineHeader,
            Means,
            Net,
            NewCheckTotal,
            NmlLne,
            NoBorders,
            NoTotal_No_subtotal,
            PageTotal,
            PhaseHeader,
            PhaseTotal,
            R2,
            R8,
            R9,
            ROW_GRANDTOTAL,
            ROW_HEADER,
            ROW_SUBGROUP,
            ROW_SUBTOTAL,
            ROW_TOTAL,
            ROW_TYPE_DETAIL,
            ROW_TYPE_DETAIL_SUBTOTAL,
            ROW_TYPE_SUBTOTAL,
            RPT_GTL_DTL,
            RPT_HDR_DTL,
            RT_Block_Total_GrandTotal,
            RT_Label,
            ReportRow,
            ReportSubTotal,
            ReportTerminate,
            ReportTotal,
            Riser,
            RowTypAlw,
            RowTypGrandTtlLn,
            RowTypSubttlLn,
            RptTotal,
            RptTtl,
            RunningSummaryTotal,
            SECTION_HDR,
            SingleSum,
            SpecialAdd,
            SrvInv,
            SrvOrdTtl,
            SrvTypTtl,
            Standard,
            Sub1Hdr,
            Sub2Hdr,
            SubHeader,
            SubTotal,
            SubTotalRow,
            SubTotalSubTotal,
            Subheader,
            Subtotal,
            SubtotalFormat,
            SubtotalToCumulativeTotal,
            SubtotalToSubtotal,
            Subtotal_NOSPACE,
            SummaryTotal,
            TAL,
            TL,
            TOTALROW,
            TRAILER,
            Table,
            Text,
            ThkLne,
            ThnLne,
            Title,
            TopBlockRow,
            TotLinTyp,
            TotalAmount,
            TotalLine,
            TotalRow,
            TotalSubTotal,
            Totalling,
            Totals,
            TripleSum,
            UnderLine,
            UnlineTotalFormat,
            UsageFieldsWithPercentFormula,
            _sbaPRINT_DATA,
            _sbaPRINT_FIELDS,
            bold,
            cGrandTotal,
            cTaxDistrictName,
            cTaxDistrictTotal,
            detail,
            eDetail,
            eDta,
            eFootLastDraw,
            eGrandGrandTotal,
            eGrandTotal,
            eGrdTtl,
            ePhsTtl,
            eRow,
            eRow2,
            eRow3,
            eRow7,
            eRow8,
            eRow9,
            eRpt_Tot,
            eSecurityRow,
            eTotal,
            e_RPH,
            e_totals_row,
            ftr,
            ftrEncloseLineLFToCR,
            ftrRowBreakLine,
            ftrSideLines,
            group1,
            group2,
            group3,
            header,
            kSingleRow,
            kSpecFtr5,
            kTotFtr5,
            lgccgt,
            noPrint,
            prBot,
            prDetails,
            prFooter,
            prPrt,
            prTop,
            rptRGAmt,
            rtt,
            srcTotal,
            stt,
            subtotal,
            subtotal1,
            tPoAudGrdTtlBd,
            tPoverpoSubTtL,
            tPoverpoTtlBd,
            tPoverpoValueBd,
            tPoverpoVendorBd,
            total,
            unused
        }

        private Rectangle _rectangle;
        private string _format;
        private int origWidth;
        private int origHeight;

        public string ID { get; set; }

        public eElementType Type { get; set; }

        public Font Font { get; set; }

        public eAlignment Alignment { get; set; }

        public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        public DashStyle DashStyle { get; set; }

        public int LineWidth { get; set; }

        public string DisplayText { get; set; }

        public string _text = string.Empty;

        public int CharLength { get; set; }

        public bool PrintZero { get; set; }

        public bool NoPrint { get; set; }

        public bool Nototal { get; set; }

        public string Path { get; set; }


        public int Row { get; set; }

        public int PageNumber { get; set; }

        public string FontName { get; set; }

        public float FontSize { get; set; }


        public bool IsBold { get; set; }

        public bool IsItalic { get; set; }

        public bool IsUnderline { get; set; }

        public bool IsSelected { get; set; }

        public int RuleSpace { get; set; }

        public int DefaultWidth { get; set; }

        public int DefinedWidth { get; set; }

        public int RowTop { get; set; }

        public Image Picture { get; set; }




        public PageObject()
        {
        }

        /// <summary>
        /// Copy constructor. The ID is copied too, so Equals treats the copy as the same element.
        /// Font and Picture are shared references, not new objects.
        /// </summary>
        public PageObject(PageObject po)
        {
            this.ID = po.ID;
            this.Type = po.Type;
            this.Row = po.Row;
            this.PageNumber = po.PageNumber;
            this._rectangle = new Rectangle(new Point(po.Left, po.Top), new Size(po.Width, po.Height));

            this.Font = po.Font;
            this.IsBold = po.IsBold;
            this.IsItalic = po.IsItalic;
            this.IsUnderline = po.IsUnderline;
            this.Alignment = po.Alignment;
            this.ForeColor = po.ForeColor;
            this.BackColor = po.BackColor;
            this.DisplayText = po.DisplayText;
            this._text = po.Text;
            this.CharLength = po.CharLength;
            this._format = po.Format;
            this.PrintZero = po.PrintZero;
            this.NoPrint = po.NoPrint;
            this.Nototal = po.Nototal;
            this.Path = po.Path;
            this.Picture = po.Picture;
            this.DashStyle = po.DashStyle;
            this.LineWidth = po.LineWidth;
            this.RuleSpace = po.RuleSpace;
            this.DefaultWidth = po.DefaultWidth;
            this.DefinedWidth = po.DefinedWidth;
            this.IsSelected = po.IsSelected;
            this.RowTop = po.RowTop;

            // The original size is taken from the source's current size, not from the source's own
            // original values.
            this.origHeight = po.Height;
            this.origWidth = po.Width;
        }


        /// <summary>
        /// A new element gets a fresh GUID as its ID. PageNumber starts out equal to row.
        /// </summary>
        public PageObject(eElementType type, int row, int top, int left, int height, int width, Font font,
                          eAlignment alignment, Color foreColor, Color backColor, string text, int charLength,
                          string format, bool printZero, bool noPrint, bool noTotal,
                          string path, DashStyle dashStyle, int lineWidth, int ruleSpace)
        {
            this.ID = Guid.NewGuid().ToString();
            this.Type = type;
            this.Row = row;
            this.PageNumber = row;
            this._rectangle = new Rectangle(new Point(left, top), new Size(width, height));

            this.Font = font;
            // Font must not be null here, because its style flags are read straight away.
            this.IsBold = font.Bold;
            this.IsItalic = font.Italic;
            this.IsUnderline = font.Underline;
            this.Alignment = alignment;
            this.ForeColor = foreColor;
            this.BackColor = backColor;
            // Only text elements keep their text; every other type stores an empty string so the
            // export never carries stray text.
            if (text == null || type != eElementType.Text)
                text = string.Empty;
            // This goes through the Text setter, so DisplayText is worked out here as well, which
            // may do a field library lookup.
            this.Text = text;
            this.CharLength = charLength;
            this._format = format;

            // Commas become pipes, e.g. "#,##0" is stored as "#|##0". The Format setter does the
            // same, so the stored format never holds a comma.
            if (this._format != null && this._format.Length > 0)
            {
                this._format = this._format.Replace(",", "|");
            }

            this.PrintZero = printZero;
            this.NoPrint = noPrint;
            this.Nototal = noTotal;
            this.Path = path;
            this.DashStyle = dashStyle;
            this.LineWidth = lineWidth;

            this.RuleSpace = ruleSpace;
            // The default and defined widths both start at the width passed in.
            this.DefaultWidth = width;
            this.DefinedWidth = width;

            this.origHeight = height;
            this.origWidth = width;
        }

        public int Top
        {
            get { return this._rectangle.Top; }
            set { this._rectangle.Y = value; }
        }

        /// <summary>
        /// Rectangle Left
        /// </summary>
        public int Left
        {
            get { return this._rectangle.Left; }
            set { this._rectangle.X = value; }
        }

        /// <summary>
        /// Rectangle Height
        /// </summary>
        public int Height
        {
            get { return this._rectangle.Height; }
            set { this._rectangle.Height = value; }
        }

        /// <summary>
        /// Rectangle Width
        /// </summary>
        public int Width
        {
            get { return this._rectangle.Width; }
            set { this._rectangle.Width = value; }
        }

        /// <summary>
        /// Gets Rectangle from PageObject. Exposes itself directly.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return this._rectangle; }
            set { this._rectangle = value; }
        }

        /// <summary>
        /// PageObject format converted to form understood by native code.
        /// </summary>
        public string Format
        {
            get { return this._format; }
            // A null value throws here, because Replace is called on it.
            set { this._format = value.Replace(",", "|"); }
        }


        /// <summary>
        /// PageObject text. Directly after assignement, this property is determined
        /// whether it is a db field or not. If soit will convert that db field string into
        /// formatted db field text property.
        /// </summary>
        public string Text
        {
            get { return this._text; }
            set
            {
                // _text is set first, since the helpers below read it to derive DisplayText.
                this._text = value;
                if (this.IsTextDataField(this._text))
                {
                    // A field reference is lowercased before the lookup, so its case does not
                    // affect which description is found.
                    this.DisplayText = this.GetFieldDescription(this._text.ToLower());
                }
                else
                {
                    // The previous DisplayText is passed in so that certain 13-character markers
                    // can keep it.
                    this.DisplayText = AssignDisplayText(this._text, this.DisplayText);
                }

            }
        }

        /// <summary>
        /// Is PageObject text property a data field PageObject.Text is 13 characters
        /// of file.field and the seventh character is a '.'
        /// </summary>
        /// <param name="text">PageObject.Text</param>
        /// <returns>true/false</returns>
        private bool IsTextDataField(string text)
        {
            // A field reference is exactly 13 characters with a dot at index 6, e.g.
            // "abcdef.ghijkl", and it must also pass the database check, which returns -1 for a
            // valid field.
            if (text.Length == 13 && text.IndexOf(".") == 6)
            {
                if (ZalriRix.DB.CBFunctions.Dbs_Vld_Fld(text) == -1)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }


        /// <summary>
        /// A 13-character text with '^' or '`' at index 6 keeps its old display text; any other
        /// text is shown as it stands.
        /// </summary>
        private string AssignDisplayText(string text, string originalDisplay)
        {
            if (text.Length == 13)
            {
                if (text[6].ToString() == "^" || text[6].ToString() == "`")
                {
                    return originalDisplay;
                }
            }
            return text;



        }



        /// <summary>
        /// If PageObjects data text is field, this will convert that 13 character string
        /// file.field to description of field read from the field library.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string GetFieldDescription(string text)
        {
            // The lookup returns tab-separated descriptions. They are read in the same order they
            // are requested, so both lists must change together.
            string fldData = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "fldlib", "flddsc,usrdsc,candsc", text, "tblfld");
            string flddsc = MBString.Str_Nxt_Stx(ref fldData, "\t");
            string usrdsc = MBString.Str_Nxt_Stx(ref fldData, "\t");
            string candsc = MBString.Str_Nxt_Stx(ref fldData, "\t");
            // The last argument is true when the date output format starts with "d"; it chooses
            // between the description columns.
            return MBString.GetUserDefOrLocalizedDataIfExists(flddsc, usrdsc, candsc, MBDate.OutputFormat.ToLower().StartsWith("d"));

        }

        #region ISerializable Members

        /// <summary>
        /// This method has not yet been implemented.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {

        }

        #endregion

        /// <summary>
        /// Converts itself to string format for Pdf Export Format.
        /// </summary>
        /// <returns></returns>
        public string ConvertToString()
        {
            return ConvertToString(true);
        }


        /// <summary>
        /// Builds PageObject string to properly formatted string of PageObject contents for exportiing
        /// to Pdf Export software.
        /// </summary>
        /// <returns>Tab delimited PageObject element string.</returns>
        public string ConvertToString(bool replaceCrtLnf)
        {
            // Row is overwritten with PageNumber before export, so exporting changes the object.
            this.Row = this.PageNumber;
            StringBuilder sb = new StringBuilder();

            sb.Append(this.Row.ToString() + "\t");
            sb.Append(this.Type.ToString() + "\t");
            sb.Append(this.Top.ToString() + "\t");
            sb.Append(this.Left.ToString() + "\t");
            sb.Append(this.Width.ToString() + "\t");
            sb.Append(this.Height.ToString() + "\t");
            // Font must be set, because its name, size and style are written instead of the
            // separate FontName and IsBold fields.
            sb.Append(this.Font.Name + "\t");
            sb.Append(this.Font.Size.ToString() + "\t");
            sb.Append(this.Font.Bold.ToString() + "\t");
            sb.Append(this.Font.Italic.ToString() + "\t");
            sb.Append(this.Font.Underline.ToString() + "\t");
            sb.Append(this.Alignment.ToString() + "\t");
            sb.Append(this.ForeColor.ToString() + "\t");
            sb.Append(this.BackColor.ToString() + "\t");
            sb.Append(this.DashStyle.ToString() + "\t");
            sb.Append(this.LineWidth.ToString() + "\t");
            sb.Append(this.CharLength.ToString() + "\t");
            sb.Append(this.Format + "\t");
            sb.Append(this.PrintZero.ToString() + "\t");
            sb.Append(this.NoPrint.ToString() + "\t");
            sb.Append(this.Nototal.ToString() + "\t");
            sb.Append(this.RuleSpace.ToString() + "\t");
            // Fields are tab-separated in a fixed order that the PDF reader expects. A tab inside
            // Format, Path or Text would shift every field after it.
            sb.Append(this.Path + "\t");//  PDF 

            // This writes through the Text setter, so exporting a non-text element also clears its
            // text and resets its DisplayText.
            if (this.Text == null || this.Type != eElementType.Text)
                this.Text = string.Empty;
            string tempText = this.Text;
            if (replaceCrtLnf)
                tempText = tempText.Replace("\r\n", "<-'");

            //  add text length.
            sb.Append(tempText.Length.ToString() + "\t"); //PDF
            sb.Append(tempText + "\t");

            return sb.ToString();
        }

        /// <summary>
        /// Checks containership relationship to current object.
        /// </summary>
        /// <param name="po"></param>
        /// <returns></returns>
        public bool Contains(PageObject po)
        {
            // All comparisons are strict, so an element touching any edge of this one is not
            // counted as contained.
            return (po.Left > this.Left && (po.Left + po.Width) < (this.Left + this.Width)
                                        && po.Top > this.Top && (po.Top + po.Height) < (this.Top + this.Height));
        }

        /// <summary>
        /// Checks equality to current objects of posted one. This has to be used carefully as current 
        /// copy constructor copies ID. This utility is useful only when Copy Constructor is not
        /// utilied.
        /// </summary>
        /// <param name="po"></param>
        /// <returns></returns>
        public bool Equals(PageObject po)
        {
            return (this.ID == po.ID);
        }

        /// <summary>
        /// Updates current PageObject based on parameter PageObject. This method will not work properply
        /// if current object is not same type as parameter object. This will look switch of PO Type. There
        /// are three supported types. Box, Line, Text.
        /// </summary>
        /// <param name="newPO">This is new PageObject that will update current po to new value.</param>
        public void Update(PageObject newPO)
        {
            //Update base properties of PageObject.
            this.Row = newPO.Row;

            // Position and size are always taken from newPO; the rest is copied according to
            // newPO's type. Detail and Unknown copy nothing more.
            this._rectangle.Y = newPO.Top;

            this._rectangle.X = newPO.Left;
            this._rectangle.Width = newPO.Width;
            this._rectangle.Height = newPO.Height;

            switch (newPO.Type)
            {
                case eElementType.Box:
                case eElementType.Line:
                    this.UpdateLineType(newPO);
                    break;
                case eElementType.Text:
                    this.UpdateTextType(newPO);
                    break;
                case eElementType.Picture:
                    //Update Picture specific properties of PageObject.
                    this.Path = newPO.Path;
                    break;
            }


        }

        /// <summary>
        /// Updates Box or Line type PageObject.
        /// </summary>
        /// <param name="newPO"></param>
        public void UpdateLineType(PageObject newPO)
        {
            //Update Box/Line specific properties of PageObject.
            this.ForeColor = newPO.ForeColor;
            this.BackColor = newPO.BackColor;
            this.DashStyle = newPO.DashStyle;
            this.LineWidth = newPO.LineWidth;
        }

        /// <summary>
        /// Updates Text type Pageobject.
        /// </summary>
        /// <param name="newPO"></param>
        private void UpdateTextType(PageObject newPO)
        {
            this.FontName = newPO.FontName;
            this.FontSize = newPO.FontSize;
            this.IsBold = newPO.IsBold;
            this.IsItalic = newPO.IsItalic;
            this.IsUnderline = newPO.IsUnderline;

            // An empty FontName means newPO's Font object is used as is; otherwise a new Font is
            // built from the name, size and style flags.
            if (newPO.FontName == null || newPO.FontName == string.Empty)
                this.Font = newPO.Font;
            else
                this.Font = new Font(this.FontName, this.FontSize, POConvert.ToFontStyle(this.IsItalic, this.IsBold, this.IsUnderline));

            this.Alignment = newPO.Alignment;
            this.ForeColor = newPO.ForeColor;
            this.BackColor = newPO.BackColor;

            this.CharLength = newPO.CharLength;
            // The word "auto" in any case is stored as an empty format. Setting _format directly
            // skips the comma-to-pipe step, and a null Format is copied as null.
            if (newPO.Format == null || newPO.Format.ToLower() != "auto")
            {
                this._format = newPO.Format;
            }
            else
            {
                this._format = "";
            }
            this.PrintZero = newPO.PrintZero;
            this.NoPrint = newPO.NoPrint;
            this.Nototal = newPO.Nototal;
            // DisplayText is assigned after Text, so it replaces whatever the Text setter derived.
            this.Text = newPO.Text;
            this.DisplayText = newPO.DisplayText;
        }

        /// <summary>
        /// Checks Intersection with Another PageObject
        /// </summary>
        /// <param name="po"></param>
        /// <returns></returns>
        public bool Trounces(PageObject po)
        {
            // Only a text element can trounce another, and only a text element inside its
            // horizontal bounds; overlap is then tested on the rectangles.
            if (this.Type == PageObject.eElementType.Text && IsPageObjectWithinBoundry(po))
                return this.Rectangle.IntersectsWith(po.Rectangle);
            else
                return false;

        }

        private bool IsPageObjectWithinBoundry(PageObject po)
        {
            if (po.Type != PageObject.eElementType.Text)
                return false;

            // Vertically, this element's top must be more than 12 units above the bottom of po,
            // e.g. po Top 100 and Height 20 needs Top below 108.
            if (this.Left <= po.Left && (this.Left + this.Width) >= (po.Left + po.Width)
                && this.Top < (po.Top + po.Height - 12))
                return true;
            else
                return false;

        }

        public bool IsThisObjectInsideOther(PageObject po)
        {
            if (po.Type != PageObject.eElementType.Text)
                return false;

            // The reverse check: this element lies within po's left and right edges, with its top
            // above po's bottom. The edges are inclusive.
            if (this.Left >= po.Left && (this.Left + this.Width) <= (po.Left + po.Width)
                && this.Top < (po.Top + po.Height))
                return true;
            else
                return false;
        }

        //  Box type is the only one requiring inside object alignment
        //      -   the calling procedure determines which type is the outside, minus the PageObject type.
        public bool IsInsideBox(PageObject po)
        {
            // Full containment in a box, with all edges inclusive; it is false when po is not a
            // box.
            if (po.Type == PageObject.eElementType.Box && this.Left >= po.Left && (this.Left + this.Width) <= (po.Left + po.Width)
                 && this.Top >= po.Top && (this.Top + this.Height) <= (po.Top + po.Height))
                return true;
            else
                return false;

        }



    }


}
