/*
 * Provides a design surface for form layouts: it loads and saves a page definition, its placed
 * objects and its calculated fields through FileIO, and edits pages by renumbering, copying and
 * pasting objects. Pages have no separate collections. Each PageObject carries a PageNumber, so
 * inserting, removing or copying a page means scanning PageObjects and adjusting or re-creating
 * entries. Calculated fields used on the page are checked against CalcFields, and some are also
 * checked with a database lookup, before a design counts as valid. Painting draws the rulers and
 * page margins, and the print preview renders only the objects of the current PageNumber.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class FieldSelectedEventArgs : EventArgs
    {
        public string FieldName { get; set; }
        public string TableDotField { get; set; }

        public FieldSelectedEventArgs(string fieldName, string tableDotField)
        {
            FieldName = fieldName;
            TableDotField = tableDotField;
        }
    }

    public class FormDesignPage : Canvas, IDisposable
    {
        #region Constructor
        /// <summary>
        /// Buffer for copying and pasting pages. CopyPage fills it and PastePage reads it. It stays
        /// null until the first copy.
        /// </summary>
        private List<PageObject> _storage; 
        private bool _isMouseDown;
        private System.ComponentModel.IContainer components;
        private MBRuler _ruler = new MBRuler();

        public FormDesignPage()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        public bool IsMouseDown
        {
            get { return _isMouseDown; }
        }
        #endregion

        #region Public Methods

        public void NewPage()
        {
            ClearAll();
        }

        /// <summary>
        /// Loads a design through FileIO, and OpenForm hands back fileName and pages through the
        /// ref parameters. When OpenForm returns null, the method returns false and leaves the
        /// current content in place. Changes is cleared in both cases.
        /// </summary>
        public  bool LoadFormDesignFile(ref string fileName, ref int pages)
        {
            bool retVal = false;
            List<ZalriRix.MasterBuilder.Reporting.CalcField> calcFields = new List<ZalriRix.MasterBuilder.Reporting.CalcField>();
            List<PageObject> pageObjs = new List<PageObject>();
            ZalriRix.MasterBuilder.IO.FileIO fd = new ZalriRix.MasterBuilder.IO.FileIO();
            Page p = fd.OpenForm(ref calcFields, ref pageObjs, ref fileName, ref pages);
            if (p != null)
            {
                foreach (PageObject po in pageObjs)
                {
                    if (po.Type == PageObject.eElementType.Picture)
                    {
                        po.Path = ReportUtilities.ValidImagePath(GlobalConstants.CurUsr, po.Path);
                    }
                }
                this.PageObjects = pageObjs;
                ModifyLines();
                this.CalcFields = calcFields;
                SetCalcFieldDisplayText();
                retVal = true;
                // The grid flag is read from the old page before the page is replaced, so the
                // user's grid setting survives loading a file.
                bool gridOn = FormPage.IsGridOn;
                this.FormPage = p;
                this.FormPage.IsGridOn = gridOn;
                this.Invalidate();
            }
            Changes = false;
            return retVal;
        }

        internal  Page SetPage
        {
            set
            {
                this.FormPage = value;
            }
        }

        /// <summary>
        /// Writes the calc fields, objects and page settings in one call, then clears Changes so
        /// the design counts as saved.
        /// </summary>
        internal  void SaveFormDesign(string fileName)
        {
            ZalriRix.MasterBuilder.IO.FileIO fd = new ZalriRix.MasterBuilder.IO.FileIO();
            fd.SaveFormDesign(CalcFields, PageObjects, fileName, FormPage);
            this.Changes = false;
        }

        /// <summary>
        /// Shows a message and returns false when calculated fields are used on the page but not
        /// defined. It says "field" or "fields" depending on whether a comma is left in the trimmed
        /// list.
        /// </summary>
        internal bool FormDesignIsValid()
        {
            string invalidFields = GetInvalidCalcsFields();
            if (invalidFields.Length > 0)
            {
                invalidFields = invalidFields.Trim();
                // GetInvalidCalcsFields ends every entry with ", ". For example, "A, B, " trims to
                // "A, B," and dropping the last character gives "A, B".
                invalidFields = invalidFields.Substring(0, invalidFields.Length - 1).Trim();
                string field = string.Empty;
                if (invalidFields.IndexOf(",") > -1)
                {
                    field = "fields";
                }
                else
                {
                    field = "field";
                }
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("The following calculated " + field +
                    " needs to be added to the form design: " + invalidFields);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Builds a list of texts that IsCalcField accepts but that match no CalcField code,
        /// compared case-insensitively, with each entry followed by ", ". Unmatched texts starting
        /// with "cmpany" are listed only when the glbclc lookup yields 0. Other unmatched texts are
        /// skipped when they start with "cp^" or have '*' at index 6.
        /// </summary>
        internal string GetInvalidCalcsFields()
        {
            string result = string.Empty;
            foreach (PageObject po in PageObjects)
            {
                //if its a calc field
                if (this.IsCalcField(po.Text))
                {
                    bool invalid = true;
                    //go through the calc fields
                    foreach (ZalriRix.MasterBuilder.Reporting.CalcField cf in this.CalcFields)
                    {
                        if (cf.Code.ToLower() == po.Text.ToLower())
                        {
                            invalid = false;
                            break;
                        }
                    }
                    //if its not valid lets check first to make sure its not in GLBCLC
                    if (invalid)
                    {
                        bool add = false;
                        if (po.Text.ToLower().StartsWith("cmpany"))
                        {
                            add = false;
                            using (NorveTor.SQL.Connection dba = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                // Reads clcnme for the upper-cased text keyed by omwlck in glbclc
                                // and converts it to a number. A result of 0 marks the field for
                                // listing.
                                int c = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(dba, "glbclc", "omwlck", po.Text.ToUpper(), "clcnme"));
                                if (c == 0)
                                {
                                    add = true;
                                }
                            }
                        }
                        else
                        {
                            if (!po.Text.ToLower().StartsWith("cp^") && po.Text[6] != '*')
                            {
                                add = true;
                            }
                        }

                        if (add)
                        {
                            result += po.Text + ", ";
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The PrintPage handler is CreateDoc, so the preview draws from the PageObjects list as it
        /// is when printing runs.
        /// </summary>
        private PrintDocument CreatePreviewDoc()
        {
            PrintDocument p = new PrintDocument();
            p.PrintPage += new PrintPageEventHandler(this.CreateDoc);
            return p;
        }

        /// <summary>
        /// Draws only the objects whose PageNumber equals this control's PageNumber at the moment
        /// PrintPage fires.
        /// </summary>
        private void CreateDoc(Object sender, PrintPageEventArgs e)
        {
            Artist a = new Artist();

            foreach (PageObject po in this.PageObjects)
            {
                if (po.PageNumber == this.PageNumber)
                {
                    a.DrawPageObject(po, e.Graphics);
                }
            }
        }

        public void ShowPreview(int displayPage, int totalPages)
        {
            using (ZalriRix.MasterBuilder.Forms.ReviewAndReporting.FormDesignPreview fdp = new ZalriRix.MasterBuilder.Forms.ReviewAndReporting.FormDesignPreview())
            {
                fdp.InitializePreview(displayPage, totalPages, this.PageObjects, CreatePreviewDoc());
                // Lets pending window messages be processed before the modal dialog opens. The
                // using block disposes the dialog once it closes.
                Application.DoEvents();
                fdp.ShowDialog();
            }
        }

        /// <summary>
        /// Returns the texts of text objects that are exactly 13 characters long and have '^' or
        /// '`' at index 6. Each entry is followed by a tab, and duplicates are kept.
        /// </summary>
        public string UsedCalcFields()
        {
            string ret = string.Empty;
            foreach (PageObject p in PageObjects)
            {
                if (p.Type == PageObject.eElementType.Text)
                {
                    if (p.Text.Length == 13)
                    {
                        if (p.Text[6].ToString() == "^" || p.Text[6].ToString() == "`")
                        {
                         ret += p.Text + "\t";
                        }
                    }
                }
            }
            return ret;
        }

        #endregion

        #region Interface Methods
        void IDisposable.Dispose()
        {
            base.Dispose();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Adds new objects built from the _storage entries, each with PageNumber set to page.
        /// Objects already on that page stay, so pasting onto a filled page layers both sets. Does
        /// nothing if CopyPage was never called.
        /// </summary>
        internal void PastePage(int page)
        {
            if (_storage == null) { return; }
            // Copies of the buffered objects are added, so the same buffer can be pasted onto
            // several pages.
            foreach (PageObject po in _storage)
            {
                PageObject copy = new PageObject(po);
                copy.PageNumber = page;
                this.PageObjects.Add(copy);
            }
            Changes = true;
            this.Invalidate();
        }

        internal void CopyPage(int page)
        {
            // Any previous buffer is discarded. Copying an empty page gives an empty buffer, and
            // pasting that adds nothing.
            _storage = new List<PageObject>();
            foreach (PageObject po in this.PageObjects)
            {
                if (po.PageNumber == page)
                {
                    _storage.Add(new PageObject(po));
                }
            }
        }

        /// <summary>
        /// Moves every object at or after page up by one, which leaves page empty. For example,
        /// inserting at 2 moves page 2 to 3 and page 3 to 4, and page 1 is untouched.
        /// </summary>
        internal void InsertPage(int page)
        {
            foreach (PageObject po in this.PageObjects)
            {
                if (po.PageNumber >= page)
                {
                    po.PageNumber++;
                }
            }
            Changes = true;
            this.Invalidate();
        }

        /// <summary>
        /// Rebuilds PageObjects without the given page: earlier pages are kept, that page's objects
        /// are dropped and later pages move down one. For example, removing page 2 from pages 1, 2
        /// and 3 leaves 1, with old page 3 renumbered to 2. The decrement is applied to the old
        /// object before it is re-created.
        /// </summary>
        internal void RemovePageObjects(int page)
        {
            // The loop walks a snapshot because PageObjects is replaced with a new list inside the
            // loop's method.
            List<PageObject> temp = new List<PageObject>(this.PageObjects);
            this.PageObjects = new List<PageObject>();
            foreach (PageObject po in temp)
            {
                if (po.PageNumber < page)
                {
                    this.PageObjects.Add(new PageObject(po));
                }
                else if (po.PageNumber != page)
                {
                    po.PageNumber--;
                    this.PageObjects.Add(new PageObject(po));
                }
            }
            Changes = true;
        }

        internal void SaveActiveText()
        {
            AssignText();
        }

        /// <summary>
        /// Skipped in the designer. At run time it draws the rulers from the current scroll offsets
        /// and working area, then the page outline and margins from FormPage.
        /// </summary>
        private void FormDesignPage_Paint(object sender, PaintEventArgs e)
        {
            if (DesignMode)
            {
                return;
            }

            _ruler.DrawAllRulers(e.Graphics, HScrollValue, VScrollValue, WorkingWidth, WorkingHeight);
            FormPage.DrawBordersAndMargins(e.Graphics);
        }
        #endregion

        #region New Public Methods
        internal List<ZalriRix.MasterBuilder.Reporting.CalcField> GetCalcFieldList()
        {
            return CalcFields;
        }
        internal void SetCalcFieldList(List<ZalriRix.MasterBuilder.Reporting.CalcField> calcFields)
        {
            CalcFields = calcFields;
        }

        /// <summary>
        /// For each text object, finds the first calc field whose Name equals the object's
        /// DisplayText and copies its Code into Text. Nototal is set when that code contains a
        /// backtick. Changes is raised only when a match is found.
        /// </summary>
        internal void UpdateCalcs()
        {
            foreach (PageObject po in PageObjects)
            {
                if (po.Type == PageObject.eElementType.Text)
                {
                    foreach (ZalriRix.MasterBuilder.Reporting.CalcField calc in CalcFields)
                    {
                        if (po.DisplayText == calc.Name)
                        {
                            po.Text = calc.Code;
                            po.Nototal = calc.Code.Contains("`");
                            Changes = true;
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        #region Designers

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormDesignPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FormDesignPage";
            this.PageBackColor = System.Drawing.Color.White;
            this.PageForeColor = System.Drawing.Color.Black;
            this.Size = new System.Drawing.Size(281, 191);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormDesignPage_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
