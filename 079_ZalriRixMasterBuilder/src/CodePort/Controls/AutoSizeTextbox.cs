using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using ZalriRix.PathUtilities;
using ZalriRix.DataAccess;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// A spell-checking text box that sizes itself to its text. It also estimates field pixel
    /// widths for Artist.
    /// </summary>
    public class AutoSizeTextbox : TextBoxWithSpellCheck
    {

        #region Events

        public event InsertFieldEventHandler DoFieldInsert;

        #endregion Events

        #region Designer Specific

        private MenuItem mnuUndo;
        private MenuItem divider1;
        private MenuItem mnuCut;
        private MenuItem mnuCopy;
        private MenuItem mnuPaste;
        private MenuItem mnuDelete;
        private MenuItem divider2;
        private MenuItem mnuSelectAll;
        private MenuItem divider3;
        private MenuItem mnuInsertField;

        #endregion Designer Specific

        #region Property declaration block

        public Boolean Changes { get; set; }
        public string FieldText { get; set; }
        public int FieldWidth { get; set; }
        public string FieldType { get; set; }

        #endregion Property declaration block

        #region Class level variable

        Graphics _graphics;
        private IContainer components;

        #endregion Class level variable

        #region Method to set the licensing mode
        private static bool IsRunTimeMode()
        {
            bool isRunTime = true;
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                isRunTime = false;
            }
            return isRunTime;
        }
        #endregion

        public AutoSizeTextbox()
        {
            //Required by the Forms Designer
            InitializeComponent();

            // Custom dictionaries are skipped at design time so the Forms designer does not touch
            // the user paths.
            if (IsRunTimeMode())
            {
                AddCustomDictionary("Private", System.IO.Path.Combine(PathHelper.UserAppDataRootSQL(GlobalConstants.CurUsr), "CustomDictionary.lex"), true);
                AddCustomDictionary("Shared", System.IO.Path.Combine(PathHelper.ProductShareName, "SharedDictionary.lex"), true);
                AddCustomDictionary("Edition", System.IO.Path.Combine(PathHelper.ProgramsFolder, "LocalizationDictionary.lex"), false);
            }

            //multiline must be true when constructor called
            Multiline = true;

            // In the constructor Parent is still null, so the Graphics normally comes from a
            // throwaway Panel. That Graphics is used for every later measurement.
            if (Parent != null)
            {
                _graphics = Parent.CreateGraphics();
            }
            else
            {
                _graphics = new Panel().CreateGraphics();
            }

            this.ContextMenu = new ContextMenu();
            this.ContextMenu.Popup += new System.EventHandler(this.ContextMenu_Popup);
            this.mnuUndo = new MenuItem();
            this.divider1 = new MenuItem();
            this.mnuCut = new MenuItem();
            this.mnuCopy = new MenuItem();
            this.mnuPaste = new MenuItem();
            this.mnuDelete = new MenuItem();
            this.divider2 = new MenuItem();
            this.mnuSelectAll = new MenuItem();
            this.divider3 = new MenuItem();
            this.mnuInsertField = new MenuItem();

            // The Popup handler and SetCutCopyDelete find items by position. Reordering this array
            // would break the enable logic.
            this.ContextMenu.MenuItems.AddRange(new MenuItem[] { this.mnuUndo, this.divider1, this.mnuCut, this.mnuCopy, this.mnuPaste, this.mnuDelete, this.divider2, this.mnuSelectAll, this.divider3, this.mnuInsertField });

            this.mnuUndo.Index = 0;
            this.mnuUndo.Text = "Undo";
            this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
            this.divider1.Index = 1;
            this.divider1.Text = "-";
            this.mnuCut.Index = 2;
            this.mnuCut.Text = "Cut";
            this.mnuCut.Click += new System.EventHandler(this.mnuCut_Click);
            this.mnuCopy.Index = 3;
            this.mnuCopy.Text = "Copy";
            this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
            this.mnuPaste.Index = 4;
            this.mnuPaste.Text = "Paste";
            this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
            this.mnuDelete.Index = 5;
            this.mnuDelete.Text = "Delete";
            this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
            this.divider2.Index = 6;
            this.divider2.Text = "-";
            this.mnuSelectAll.Index = 7;
            this.mnuSelectAll.Text = "Select All";
            this.mnuSelectAll.Click += new System.EventHandler(this.mnuSelectAll_Click);
            this.divider3.Index = 8;
            this.divider3.Text = "-";
            this.mnuInsertField.Index = 9;
            this.mnuInsertField.Text = "Insert Field";
            this.mnuInsertField.Click += new System.EventHandler(this.mnuInsertField_Click);
        }

        #region Sizing methods

        /// <summary>
        /// Called to set the size of the textbox based on the text
        /// values provided.
        /// </summary>
        internal void AutoSizeText()
        {
            //call reset position each time size changes, typing with
            //aligned to right will move the box to the left
            string text = this.Text;
            if (text.Length == 0)
            {
                SetToDefaultSize();
                return;
            }
            // A trailing newline alone adds no measured height. Adding "p" makes the empty last
            // line count.
            if (text.EndsWith("\n"))
            {
                //if the new line is last char add a p to get a proper read
                text = text + "p";
            }
            MeasureText(text);
        }

        internal void SetToDefaultSize()
        {
            MeasureText("W");
        }

        private void MeasureText(string text)
        {
            int currentTextboxWidth = this.Width;

            RectangleF rf = GetRectangle(text);

            // One extra pixel is added per 50 characters, along with twice the font size as
            // padding. For example, 120 characters in 10pt text adds 2 + 20 pixels.
            int chars = (Text.Length / 50);
            Width = (int)rf.Width + ((int)(Font.Size * 2)) + chars;

            if (TextAlign == HorizontalAlignment.Right)
            {
                // Right-aligned boxes grow to the left, so their right edge stays fixed while
                // typing.
                Left -= (Width - currentTextboxWidth);
            }

            int h = (int)rf.Height;

            //Increase textbox height to account for extra height of 
            //the carriage return char
            if (text.IndexOf("\n") == -1)
            {
                //no carriage return
                Height = (int)(h * 1.75);
            }
            else
            {
                Height = (int)(h * 1.3);
            }
        }

        internal RectangleF GetRectangle(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new RectangleF(0,0,0,0);
            }

            CharacterRange[] c = new CharacterRange[1] { new CharacterRange(0, text.Length) };

            StringFormat f = new StringFormat();
            f.SetMeasurableCharacterRanges(c);

            // Parent must be set here, because its client rectangle limits the measurement.
            Region[] r = _graphics.MeasureCharacterRanges(text, Font, Parent.ClientRectangle, f);
            return r[0].GetBounds(_graphics);
        }

        internal int GetTextWidth(Font font, string text)
        {
            // Both width helpers set this control's Font as a side effect.
            Font = font;
            return (int)GetRectangle(text).Width;
        }

        internal int GetEstimatedWidth(Font font, int chars)
        {
            if (chars == 0)
            {
                return 0;
            }
            Font = font;
            // The average width is truncated before multiplying. For example, an average of 6.8
            // with 10 characters gives 60.
            return chars * (int)GetAverageCharacterLength();
        }

        #endregion Sizing methods

        #region Field Handling

        /// <summary>
        /// Used to handle field insert or load operations involving calculated fields. 
        /// </summary>
        /// <param name="fieldText">
        /// The entire field text string, including field width unit composed as
        /// follows:  Main Text - field width unit - @width unit - Main Text value - \t - underlying field.
        /// </param>
        /// <remarks>
        /// fieldText example:  Current Page: '@W8' '@W 5~P '- $~P
        /// </remarks>
        internal void SetCalcFieldText(string fieldText)
        {
            BreakOutTextPieces(fieldText);

            SetFieldWidth(FieldText, false);
            AutoSizeText();
        }

        /// <summary>
        /// Used to handle field insert or load operations for table.field type fields
        /// </summary>
        /// <param name="fieldText">
        /// The entire field text string, including field width unit composed as
        /// follows:  Main Text - field width unit - \t - underlying field.
        /// </param>
        /// <remarks>
        /// fieldText example: Customer Number: '4' \t CUSTOMER.CUSNUM.
        /// </remarks>
        internal void SetFieldText(string fieldText)
        {
            BreakOutTextPieces(fieldText);

            SetFieldWidth(FieldText, true);
            AutoSizeText();
        }

        /// <summary>
        /// Examines value of fieldText and splits the string so that the main
        /// part of the textbox value appears where it should.  Sets the FieldText
        /// value to be used later.  
        /// </summary>
        /// <param name="fieldText">
        /// The entire field text string, including field width unit.
        /// </param>
        private void BreakOutTextPieces(string fieldText)
        {
            // fieldText must contain a tab, otherwise pos1 is -1 and Substring throws.
            int pos1 = fieldText.IndexOf("\t");
            this.Text = fieldText.Substring(0, pos1);
            this.FieldText = fieldText.Substring(pos1 + 1);
        }

        /// <summary>
        /// Used to set the field width, field type and other field specific settings.
        /// </summary>
        /// <param name="fieldText">Designates table.field or indicator such as date/time</param>
        /// <param name="isTableDotField">Determines how to use fieldText.</param>
        internal void SetFieldWidth(string fieldText, bool isTableDotField)
        {
            MiddleMan.FldPrp fp = new MiddleMan.FldPrp();            
            //get property values for fields - call only once per fieldtext
            if (isTableDotField)
            {
                MiddleMan.Dbs_Get_Prp_New(ref fieldText, ref fp);
            }
            this.FieldType = string.Empty;
            if (fp.FldTyp != null)
            {
                this.FieldType = fp.FldTyp.ToUpper();
            }

            //Determine Field Width in Pixels
            float aveCharLen = GetAverageCharacterLength();
            if (isTableDotField)
            {
                // The width is the larger of the label text width and the database field length,
                // both in average character widths.
                FieldWidth = Math.Max((int)(this.Text.Length * aveCharLen), (int)(fp.FldLen * aveCharLen));
            }
            else
            {
                // Fields that are not table fields have a minimum width of 30 average characters.
                FieldWidth = Math.Max((int)(this.Text.Length * aveCharLen), (int)(30 * aveCharLen));
            }
        }

        internal float GetAverageCharacterLength()
        {
            using (StringFormat f = new StringFormat(StringFormat.GenericTypographic))
            {
                // Every upper and lower case letter is measured once, with typographic format to
                // avoid padding, and the total is divided by 52.
                string temp = "AaBbCcDdEeFfGgHhIiJjKkLlMmNnOoPpQqRrSsTtUuVvWwXxYyZz";
                SizeF avgLetterSize = _graphics.MeasureString(temp, Font, new PointF(0, 0), f);

                return avgLetterSize.Width / temp.Length;
            }
        }

        #endregion Field Handling

        #region context menu

        private void ContextMenu_Popup(object sender, System.EventArgs e)
        {
            this.ContextMenu.MenuItems[0].Enabled = this.CanUndo;	// Undo

            if (this.Text == "" || this.SelectionLength == 0)
            {
                SetCutCopyDelete(false);
            }
            else
            {
                SetCutCopyDelete(true);
            }

            bool canPaste = false;

            // Paste

            try
            {
                // The clipboard can fail or be busy. In that case Paste stays disabled.
                if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
                    canPaste = true;
            }
            catch
            {
            }

            this.ContextMenu.MenuItems[4].Enabled = canPaste;

            // Select All is enabled only when there is text and it is not all selected already.
            if (this.Text.Length > 0 && this.SelectionLength != this.Text.Length)
                this.ContextMenu.MenuItems[7].Enabled = true;
            else
                this.ContextMenu.MenuItems[7].Enabled = false;
        }

        private void SetCutCopyDelete(bool flag)
        {
            // Cut	// Copy	// Delete
            this.ContextMenu.MenuItems[2].Enabled = flag;
            this.ContextMenu.MenuItems[3].Enabled = flag;
            this.ContextMenu.MenuItems[5].Enabled = flag;
        }

        private void mnuUndo_Click(object sender, System.EventArgs e)
        {
            this.Undo();
        }

        private void mnuCut_Click(object sender, System.EventArgs e)
        {
            this.Cut();
        }

        private void mnuCopy_Click(object sender, System.EventArgs e)
        {
            this.Copy();
        }

        private void mnuPaste_Click(object sender, System.EventArgs e)
        {
            this.Paste();
        }

        private void mnuDelete_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.SendKeys.Send("{DELETE}");
        }

        private void mnuSelectAll_Click(object sender, System.EventArgs e)
        {
            this.SelectAll();
        }

        private void mnuInsertField_Click(object sender, System.EventArgs e)
        {
            if (DoFieldInsert != null)
            {
                DoFieldInsert(sender, e);
            }
        }

        #endregion

        #region Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion Designer generated code
    }
}
