using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.Common;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	partial class Frm5_2_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		private string LstRcd = String.Empty;
		private string ThsFle = "";
		private string CpyTxt = String.Empty;
		private string OrgPayGrp = String.Empty;
		/// <summary>
		/// VARIABLES FOR PRENOTIFICATION
		/// CR17284 Add Pre notification fields in employee maintenance
		/// </summary>
		private int[] intOrgPrenote = new int[5];
		private ZalriRix.MasterBuilder.UIManagement.DropManager _dropMan = new ZalriRix.MasterBuilder.UIManagement.DropManager();
		/// <summary>
		/// This is indexed in parallel with the five EFTStatus boxes and holds the status values as
		/// loaded. Changes are judged against these values, the same way intOrgPrenote pairs with
		/// Prenote.
		/// </summary>
		private int[] OrgEFTStatus = new int[5];
		private ContextMenuStrip popup = new ContextMenuStrip();
		private string _existingEmail = string.Empty;
		private string _existingFax = string.Empty;
		private string formBasicCaption = string.Empty;
		// CR #45044: Allow multiple ACA records by pay group
		// NOTE: ACA covered individual data is stored as delimited strings in the employee file...
		// this matches the MISTRESS code and ensures continued compatibility with both portions of the application.
		private List<ZalriRix.BusinessObjects.Payroll.ACAEmployeeInfo> ACAEmpInfo = new List<ZalriRix.BusinessObjects.Payroll.ACAEmployeeInfo>();
		private List<ZalriRix.MasterBuilder.CodePort.Controls.ACACoveredIndividualRow> ACACoveredIndividuals = new List<ZalriRix.MasterBuilder.CodePort.Controls.ACACoveredIndividualRow>();
		/// <summary>
		/// These record ids are the covered-individual rows shown when the record was loaded.
		/// Comparing them with ACACoveredIndividuals shows which rows were added or removed.
		/// </summary>
		private List<string> originalDisplayedACACoveredIndividualRecordIds = new List<string>();
		// enhancement 45688--Adding 16 ACA state-reporting elements for employees in the Montana GRP041216 group
		private string companyZipCode = string.Empty;	// for Montana from ACA Co Addl Info for ACA subscribers only
		/// <summary>
		/// The reservation is keyed on the employ.recnum column, and lastReservation holds the key
		/// currently reserved. A key must be released before another employee is reserved, or the
		/// earlier record stays locked.
		/// </summary>
		NorveTor.Database.ReservationHost<string> employeeRecordReservation = new NorveTor.Database.ReservationHost<string>(ZalriRix.DataAccess.DatabaseConnection.singleton.Database, "employ.recnum");
		string lastReservation = String.Empty;

		#region [Undo] Implementation
		// Enhancement #59660 Employee Maintenance - Undo command
		List<FieldChange> headerHistories = new List<FieldChange>();
		/// <summary>
		/// Each undo history is kept separately, so undoing in one grid never rewinds the header or
		/// the other grid.
		/// </summary>
		List<FieldChange> contactsGridHistories = new List<FieldChange>();
		List<FieldChange> calculationsGridHistories = new List<FieldChange>();
		#endregion

		#region UDF Implementation
		UDFManager _udfMan = new UDFManager();			//UDF Manager
		/// <summary>
		/// This is a second manager, kept apart from _udfMan so that copying a record's custom
		/// fields leaves the displayed values untouched.
		/// </summary>
		UDFManager _copyUDMan = new UDFManager();		//Copy UDF Manager	
		UserDefinedFields customFields = new UserDefinedFields();		//Cutom Field implementation - Employee Addr City and State
		#endregion

		/// <summary>
		/// These hold the dates exactly as shown, so an edited date can be told apart from the
		/// stored one when saving.
		/// </summary>
		string displayedHireDate = string.Empty;     //  Added 12/10/2012 CR #42566
		string displayedInactiveDate = string.Empty; //  Added 12/10/2012 CR #42566
		private ZalriRix.Refresh.RefreshManager.RestrictedEmployeeRefreshMonitor _monitor = new ZalriRix.Refresh.RefreshManager.RestrictedEmployeeRefreshMonitor();

		#region Upgrade Support
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] ActTyp = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[5];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[] Btn_Find = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[1];
		public Button[] Btn_Gtx = new Button[3];
		public Button[] Btn_Sht = new Button[1];
		public Button[] Btn_View = new Button[9];
		public Button[] Btn_Wnd = new Button[1];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[13];
		public Button[] Cmb_Lst = new Button[5];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] EmplComb = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[13];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel[] Frame1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel[1];
		public Label[] Label4 = new Label[3];
		public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] Prenote = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[5];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] EFTStatus = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[5];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] RteTypEFT = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[5];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] RteTyp = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[5];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[102];
		public Label[] Shape1 = new Label[2];
		public Label[] Shape3 = new Label[8];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] ACAWorkStatus = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[13];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] ACAOfferOfCoverage = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[13];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] ACASafeHarbor = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[13];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] ACAMinPlanPremium = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[13];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] ACAOfferOfCoverageZipCode = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[13];
		public Frm5_2_1()
			: base()
		{
			// Only the first instance to pass this check becomes the default instance, and a later
			// instance never replaces it.
			if (m_vb6FormDefInstance == null)
			{
				// While the default-instance accessor is building the form, that instance becomes
				// the default, even when this is not the startup form.
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					// An EntryPoint or DeclaringType that cannot be read throws into the catch
					// below. The exception is logged and the form is then built without becoming
					// the default instance.
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (System.Exception excep)
					{
						//The getExecuting assembly may fail in certain situations like
						//if the assembly was generated using Reflection, etc.
						Sage.Diagnostics.Log.Exception(excep, "", "");
					}
				}
			}

			// The flag stays set for the whole designer call so that handlers can tell
			// designer-driven changes from user edits. It is cleared before any Initialize routine
			// below runs.
			isInitializingComponent = true;
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			isInitializingComponent = false;
			// This is read after InitializeComponent so that it holds the tab the designer left
			// selected. Tab-change handling can then compare against the tab actually shown first.
			SSTab1PreviousTab = SSTab1.SelectedIndex;  //  Do sole assignment here so that this value is not changed in the designer.
			// The control-array groups are filled only after the designer has created their
			// controls. Each group's slot count is set by its array size above.
			InitializePrenote();
			InitializeBtn_Gtx();
			InitializeBtn_View();
			InitializeLabel4();
			InitializeBtn_Sht();
			InitializeCheck1();
			InitializeMnu_Pop();
			InitializeText1();
			InitializeActTyp();
			InitializeFrame1();
			InitializeEmplComb();
			InitializeBtn_Wnd();
			InitializeRteTypEFT();
			InitializeRteTyp();
			InitializeBtn_Find();
			InitializeEFTStatus();
			InitializeACAWorkStatus();
			InitializeACAOfferOfCoverage();
			InitializeACASafeHarbor();
			InitializeACAMinPlanPremium();
			InitializeACAOfferOfCoverageZipCode();
		}

		/// <summary>
		/// Form overrides dispose to clean up the component list.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// Only managed components are released, and only on an explicit Dispose. The finalizer
			// path goes straight to the base class.
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		#endregion
	}
}
