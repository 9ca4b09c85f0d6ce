/*
 * A payroll selector form for certified payroll forms, built on the shared BratalinSelector base.
 * A static default instance is created on demand by DefInstance. The constructor registers an
 * instance as the default only while that getter is building it, or when this type is the
 * program's entry-point type. On load, the handler sizes and positions the description label,
 * list, group box and buttons. It then reads the cash-fringe offset setting from the database into
 * a menu check mark and shows the forms list with nothing selected.
 */
using Sage.CBE.Foundation.Utilities;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.SQLAccess;
using ZalriRix.SQLStringUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	public class Frm5_1_11 : Common.BratalinSelector
	{

     // Class level variables
		#region "Upgrade Support "
		private static Frm5_1_11 m_vb6FormDefInstance;
		/// <summary>
		/// True only while the DefInstance getter is constructing, so the constructor knows to
		/// adopt that new instance as the default.
		/// </summary>
		private static bool m_InitializingDefInstance;
		#endregion

     #region "Windows Form Designer generated code "

     public Frm5_1_11() : base() {
	    if( m_vb6FormDefInstance == null ) {
			if( m_InitializingDefInstance ) {
				m_vb6FormDefInstance = this;
			} else {
				// Reflection failures are logged and ignored, leaving no default instance.
				try {
					//For the start-up form, the first instance created is the default instance.
					if( System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType() ) {
						m_vb6FormDefInstance = this;
					}
				}
				catch( System.Exception e ) { Sage.Diagnostics.Log.Exception(e, "", ""); }
			}
		}
          //This call is required by the Windows Form Designer.
          InitializeComponent();
     }

     //Form overrides dispose to clean up the component list.
     protected override void Dispose( bool disposing ) {
          if( disposing ) {
			if ( components != null ) {
				components.Dispose();
			}
		}
          base.Dispose( disposing );
     }

     // Required by the Windows Form Designer
     private System.ComponentModel.IContainer components;
     // NOTE: The following procedure is required by the Windows Form Designer
     // It can be modified using the Windows Form Designer.
     // Do not modify it using the code editor.
     [System.Diagnostics.DebuggerStepThrough()]
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm5_1_11));
		this.pnlPeriodPanel.SuspendLayout();
		this.pnlDateRangePanel.SuspendLayout();
		this.pnlStateSelectorPanel.SuspendLayout();
		this.SuspendLayout();
		this.toolTip1.SetToolTip(this.btnHistory, "View or edit previously saved reports");
		this.toolTip1.SetToolTip(this.btnRunReport, "Generate the selected government form");
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(553, 294);
		this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
		this.Name = "Frm5_1_11";
		this.Text = "5-1-11 Certified Payroll Forms by Bratalin®";
		this.Load += new System.EventHandler(this.Frm5_1_11_Load);
		this.pnlPeriodPanel.ResumeLayout(false);
		this.pnlDateRangePanel.ResumeLayout(false);
		this.pnlDateRangePanel.PerformLayout();
		this.pnlStateSelectorPanel.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
		#endregion 

		private void Frm5_1_11_Load(System.Object sender, System.EventArgs e)
		{
			this.HelpContextID = 5661;
			PopulateStateListForCertifiedReports();
			toolTip1.SetToolTip(this.btnRunReport, "Generate the selected Certified Payroll Form");
			this.formBasicCaption = this.Text;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod_Lite(this);
			int oldLableHeight = lblDesc.Height;
			// Integer arithmetic: a 40-pixel label becomes 40 + 800/100 = 48. The gain is measured
			// next so later controls can shift with it.
			lblDesc.Height = lblDesc.Height + (lblDesc.Height * 20 / 100); //Adding 20% to the label's height for supporting more Fedral Forms								 
			int heightDiff = lblDesc.Height - oldLableHeight;
			groupBox1.Top = lblDesc.Bottom + this.lstBratalinForms.Left;
			groupBox1.Height = (int)(96.0 * GlobalConstants.dpiFactor);
			// The list is stretched one item past the group box's bottom. The group box is then
			// shrunk to end just below the list.
			lstBratalinForms.Height = groupBox1.Bottom - lstBratalinForms.Top + lstBratalinForms.ItemHeight;
			//We adjust group height to match the exact height of the list box. The idea is to prevent
			//the 'half a line' to be displayed within the groupbox.
			groupBox1.Height = lstBratalinForms.Bottom - groupBox1.Top + 1;
			btnHistory.Top = lstBratalinForms.Bottom + btnHistory.Height;
			btnRunReport.Top = btnHistory.Top;
			// Subtracting the client height leaves only the border and caption size. The client
			// area then runs to the buttons' bottom, plus a margin equal to the button's left
			// offset, plus four pixels scaled for DPI.
			this.Height = this.Height - ClientRectangle.Height + btnHistory.Top + btnHistory.Height + btnHistory.Left + (int)( 4.0 * GlobalConstants.dpiFactor);
			this.Width = lblDesc.Left + lblDesc.Width + btnHistory.Left + (this.Width - this.ClientSize.Width);
			this.AlignLabels();
			string SQL = "M5M1M11ReduceCashFringeByEmployeeOffset";
			// The lookup key is padded to 150 characters and upper-cased before it is used as the
			// search value in MscTbl.
			SQL = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(SQL, 150, false).ToUpper();
			string setting = "";
			using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				setting = MiddleMan.GetField(conn, "MscTbl", "DtaLin", SQL, "dtanme");
			}
			// A missing or empty setting is treated as False.
			if (setting == "") setting = "False";
			// Matching "true" or "false" ignores case. Any other text is parsed as a number, so
			// "0" gives false and "-1" gives true. Non-numeric text makes double.Parse throw.
			Mnu_ReduceFringeByOffset.Checked = (setting.ToLower().Equals("true") || (!setting.ToLower().Equals("false") && Convert.ToBoolean(double.Parse(setting))));
			Mnu_ReduceFringeByOffset.Visible = true;
			Mnu_ReduceFringeByOffset.Enabled = true;
			mnu_PayrollCalcMapper.Available = false;
			historyFilter = ZalriRix.IxteDex.eHistoryFilter.eHistoryFedAndStateForms;
			cmbStateSelector.SelectedIndex = 0;
			const bool selected = false;
			DisplaySelectedForms(selected);
			btnRunReport.Enabled = true;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Dft(this);
			WindowState = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDefaultWindowState(this);
		}


		#region "Upgrade Support "
		public static Frm5_1_11 DefInstance
		{
			get
			{
				// A disposed default instance is replaced as well as a missing one, so closing the
				// form does not leave a dead reference.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm5_1_11();
					m_InitializingDefInstance = false;
					// Marks the freshly built instance as the default one.
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				// The setter stores the value as given, without the disposal check the getter
				// applies.
				m_vb6FormDefInstance = value;
			}
		}
		#endregion 
	}
}
