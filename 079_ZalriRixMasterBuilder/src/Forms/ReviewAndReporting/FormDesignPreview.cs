/*
 * Shows a page-at-a-time print preview of a list of page objects, with four buttons that move to
 * the first, previous, next or last page. InitializePreview stores the current page, the page
 * total and the page objects, and shows the document the caller passes in. Each button click moves
 * and clamps the current page, then installs a new PrintDocument whose PrintPage handler draws
 * only the page objects whose Row equals that page. A static default instance exists alongside
 * ordinary instances. InitializePreview must run before any button is clicked, because the drawing
 * handler iterates the stored page objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.ReportManager;
namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	internal class FormDesignPreview : VbxForm
	{

		private int _displayPage;
		private int _totalPages;
		private List<PageObject> _pageObjects;
		private static FormDesignPreview m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		private System.ComponentModel.IContainer components;
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Forms need to be public for the time being.")]
		public System.Windows.Forms.ToolTip ToolTip1;
		private System.Windows.Forms.Button _Btn_Dta_1;
		private System.Windows.Forms.Button _Btn_Dta_2;
		private System.Windows.Forms.Button _Btn_Dta_4;

		private System.Windows.Forms.Button _Btn_Dta_5;
		public System.Windows.Forms.Label lblPage;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PrintPreviewControl printPreviewControl1;
		/// <summary>
		/// The first render uses doc exactly as given, not CreateDoc, so the caller's document
		/// decides what the opening page shows; with displayPage 2 and totalPages 5 the label reads
		/// "Page 2 of 5".
		/// </summary>
		internal void InitializePreview(int displayPage, int totalPages, List<PageObject> pageObjects, PrintDocument doc)
		{
			printPreviewControl1.Document = doc;

			_displayPage = displayPage;
			_totalPages = totalPages;
			_pageObjects = pageObjects;

			lblPage.Text = "Page " + displayPage + " of " + totalPages;
		}


		private void OnDataControlClick(Object sender, EventArgs  e)
		{
			Button btn = ((Button) (sender));
			// The Tag strings set in InitializeComponent select the move; any other tag leaves the
			// page number unchanged.
			switch (btn.Tag.ToString()) {
				case "|<":
					_displayPage = 1;
					break;
				case "<":
					_displayPage -= 1;
					break;
				case ">":
					_displayPage += 1;
					break;
				case ">|":
					_displayPage = _totalPages;
					break;
			}

			// Clamping keeps the page within 1.._totalPages: on page 1, "<" gives 0, which is
			// raised back to 1; if _totalPages is 0, ">|" sets 0 and the first branch raises it to
			// 1.
			if (_displayPage < 1) {
				_displayPage = 1;
			} else if (_displayPage > _totalPages) {
				_displayPage = _totalPages;
				}

			// A new document is built on every click, and its handler reads _displayPage only when
			// the preview draws, so the page shown is the clamped value above.
			printPreviewControl1.Document = CreatePreviewDoc();
			
			//refresh content
			printPreviewControl1.InvalidatePreview();
			
			//update the page count label
			lblPage.Text = "Page " + _displayPage + " of " + _totalPages;
		}

		private PrintDocument CreatePreviewDoc()
		{
			PrintDocument doc = new PrintDocument();
			doc.PrintPage += CreateDoc;

			return doc;
		}
		private void CreateDoc(Object sender, PrintPageEventArgs e)
		{
			//whenever the artist is asked to draw, use a new instance
			// in an attempt to work around various caching bugs
			Artist artist = new Artist();
			foreach (var pageObject in _pageObjects) {
				// Row serves as the page number here, so objects whose Row falls outside
				// 1.._totalPages are never drawn.
				if (pageObject.Row == _displayPage) {
					artist.DrawPageObject(pageObject, e.Graphics);
				}
			}
		}

		private void FormDesignPreview_Load(Object sender, EventArgs  e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false, false);

		}
		/// <summary>
		/// Gets or sets default instance for this Form class
		/// </summary>
		public static FormDesignPreview DefInstance {
			get {
				//The VBUpgrade designer likes to catch references to the form during the initialize components method and
				//redirect them to "DefInstance" since we should only have one instance of 'each' form. But since
				//we also need to support multiple instances of 'this' form we must be careful not to redirect
				//them to the static default instance.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed) {
					// The flag makes the constructor register the new form as the default
					// instance; the assignment below then stores the same object again.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new FormDesignPreview();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set {
				m_vb6FormDefInstance = value;
			}
		}

		/// <summary>
		/// Slots are indexed by the number in each button's name, so slots 0 and 3 stay null.
		/// </summary>
		public System.Windows.Forms.Button[] Btn_Dta = new System.Windows.Forms.Button[6];

		#region Windows Form Designer generated code
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Forms need to be public for the time being.")]
		public FormDesignPreview()
		{
			// A form can become the default instance only while none is set, either during
			// DefInstance construction or when this type declares the assembly's entry point;
			// failures in that lookup are logged and construction continues.
			if (m_vb6FormDefInstance == null) {
				if (m_InitializingDefInstance) {
					m_vb6FormDefInstance = this;
				} else {
					try {
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType()) {
							m_vb6FormDefInstance = this;
						}
					} catch (Exception exc) {
						Sage.Diagnostics.Log.Exception(exc, "", "");
					}
				}
			}

			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// Must follow InitializeComponent, because the button fields it copies are created
			// there.
			InitializeBtn_Dta();
		}
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// Designer components are disposed only on an explicit Dispose, not from a finalizer.
			if (Disposing) {
				if ((components != null)) {
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

	 
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDesignPreview));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Dta_1 = new System.Windows.Forms.Button();
			this._Btn_Dta_2 = new System.Windows.Forms.Button();
			this._Btn_Dta_4 = new System.Windows.Forms.Button();
			this._Btn_Dta_5 = new System.Windows.Forms.Button();
			this.lblPage = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.printPreviewControl1 = new System.Windows.Forms.PrintPreviewControl();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			this._Btn_Dta_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Dta_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Dta_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Dta_1.FlatAppearance.BorderSize = 0;
			this._Btn_Dta_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Dta_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Dta_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Dta_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Dta_1.Image = (System.Drawing.Image)resources.GetObject("_Btn_Dta_1.Image");
			this._Btn_Dta_1.Location = new System.Drawing.Point(69, 397);
			this._Btn_Dta_1.Name = "_Btn_Dta_1";
			this._Btn_Dta_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Dta_1.Size = new System.Drawing.Size(18, 20);
			this._Btn_Dta_1.TabIndex = 4;
			this._Btn_Dta_1.TabStop = false;
			this._Btn_Dta_1.Tag = "|<";
			this.ToolTip1.SetToolTip(this._Btn_Dta_1, "Display the first page");
			this._Btn_Dta_1.UseVisualStyleBackColor = false;
			this._Btn_Dta_1.Click += new System.EventHandler(this.OnDataControlClick);
			this._Btn_Dta_2.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Dta_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Dta_2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Dta_2.FlatAppearance.BorderSize = 0;
			this._Btn_Dta_2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Dta_2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Dta_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Dta_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Dta_2.Image = (System.Drawing.Image)resources.GetObject("_Btn_Dta_2.Image");
			this._Btn_Dta_2.Location = new System.Drawing.Point(87, 397);
			this._Btn_Dta_2.Name = "_Btn_Dta_2";
			this._Btn_Dta_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Dta_2.Size = new System.Drawing.Size(18, 20);
			this._Btn_Dta_2.TabIndex = 3;
			this._Btn_Dta_2.TabStop = false;
			this._Btn_Dta_2.Tag = "<";
			this.ToolTip1.SetToolTip(this._Btn_Dta_2, "Display the previous page");
			this._Btn_Dta_2.UseVisualStyleBackColor = false;
			this._Btn_Dta_2.Click += new System.EventHandler(this.OnDataControlClick);
			this._Btn_Dta_4.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Dta_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Dta_4.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Dta_4.FlatAppearance.BorderSize = 0;
			this._Btn_Dta_4.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Dta_4.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Dta_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Dta_4.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Dta_4.Image = (System.Drawing.Image)resources.GetObject("_Btn_Dta_4.Image");
			this._Btn_Dta_4.Location = new System.Drawing.Point(198, 397);
			this._Btn_Dta_4.Name = "_Btn_Dta_4";
			this._Btn_Dta_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Dta_4.Size = new System.Drawing.Size(18, 20);
			this._Btn_Dta_4.TabIndex = 2;
			this._Btn_Dta_4.TabStop = false;
			this._Btn_Dta_4.Tag = ">";
			this.ToolTip1.SetToolTip(this._Btn_Dta_4, "Display the next page");
			this._Btn_Dta_4.UseVisualStyleBackColor = false;
			this._Btn_Dta_4.Click += new System.EventHandler(this.OnDataControlClick);
			this._Btn_Dta_5.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Dta_5.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Dta_5.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Dta_5.FlatAppearance.BorderSize = 0;
			this._Btn_Dta_5.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Dta_5.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Dta_5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Dta_5.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Dta_5.Image = (System.Drawing.Image)resources.GetObject("_Btn_Dta_5.Image");
			this._Btn_Dta_5.Location = new System.Drawing.Point(216, 397);
			this._Btn_Dta_5.Name = "_Btn_Dta_5";
			this._Btn_Dta_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Dta_5.Size = new System.Drawing.Size(18, 20);
			this._Btn_Dta_5.TabIndex = 1;
			this._Btn_Dta_5.TabStop = false;
			this._Btn_Dta_5.Tag = ">|";
			this.ToolTip1.SetToolTip(this._Btn_Dta_5, "Display the last page");
			this._Btn_Dta_5.UseVisualStyleBackColor = false;
			this._Btn_Dta_5.Click += new System.EventHandler(this.OnDataControlClick);
			this.lblPage.BackColor = System.Drawing.Color.White;
			this.lblPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblPage.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblPage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblPage.Location = new System.Drawing.Point(106, 397);
			this.lblPage.Name = "lblPage";
			this.lblPage.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblPage.Size = new System.Drawing.Size(91, 20);
			this.lblPage.TabIndex = 5;
			this.lblPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.printPreviewControl1);
			this.panel1.Location = new System.Drawing.Point(1, 1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(300, 390);
			this.panel1.TabIndex = 6;
			this.printPreviewControl1.Location = new System.Drawing.Point(0, 0);
			this.printPreviewControl1.Name = "printPreviewControl1";
			this.printPreviewControl1.Size = new System.Drawing.Size(297, 386);
			this.printPreviewControl1.TabIndex = 0;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(302, 423);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this._Btn_Dta_1);
			this.Controls.Add(this._Btn_Dta_2);
			this.Controls.Add(this._Btn_Dta_4);
			this.Controls.Add(this._Btn_Dta_5);
			this.Controls.Add(this.lblPage);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(3, 22);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDesignPreview";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Form Design Preview";
			this.Load += new System.EventHandler(this.FormDesignPreview_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		private void InitializeBtn_Dta()
		{
			this.Btn_Dta[1] = this._Btn_Dta_1;
			this.Btn_Dta[2] = this._Btn_Dta_2;
			this.Btn_Dta[4] = this._Btn_Dta_4;
			this.Btn_Dta[5] = this._Btn_Dta_5;
		}
	}
}
