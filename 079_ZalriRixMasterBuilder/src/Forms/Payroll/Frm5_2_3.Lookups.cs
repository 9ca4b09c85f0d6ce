/*
 * Loads payroll lookup tables (pay groups, workers' comp codes, payroll positions, equipment and
 * WIP jobs) into business-object lists for this form. Each reader sends one SELECT through
 * MiddleMan.ReadData, splits every returned row with MBString.ConvertToStringArray, and reads the
 * selected columns from element 1 onward in SELECT order. Ledger accounts are gathered from
 * position and deduction account numbers through AddAccount, which skips non-positive numbers and
 * ones already in the list, then fetches each new account singly through GetAccount. The form also
 * keeps a lazily created default instance, and enables either OK or Uncompute depending on the
 * undo radio button.
 */
#pragma warning disable IDE1006 // Naming violation - This file record names must be Vb6 code.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.MasterBuilder.CodePort.RtnExterns;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using NorveTor.SQL;
using ZalriRix.BusinessObjects.Payroll;
using Button = System.Windows.Forms.Button;
using Label = System.Windows.Forms.Label;
using RadioButton = System.Windows.Forms.RadioButton;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_3 : VbxForm
	{

		/// <summary>
		/// Shared default instance handed out by DefInstance; the constructor may also store itself
		/// here.
		/// </summary>
		static Frm5_2_3 m_vb6FormDefInstance;
		/// <summary>
		/// True only while the DefInstance getter runs its constructor call, so that constructor
		/// stores itself as the default instance.
		/// </summary>
		static bool m_InitializingDefInstance;

		private string formBasicCaption = string.Empty;

		#region Vb6ControlDeclarations
		/// <summary>
		/// Control arrays with fixed sizes: one button, five labels, eight text boxes and three
		/// radio buttons.
		/// </summary>
		public Button[] Btn_Wnd = new Button[1];
		public Label[] Label1 = new Label[5];
		public VbxTextBox[] Text1 = new VbxTextBox[8];
		public RadioButton[] Trial = new RadioButton[3];
		#endregion
		#region VbxControlDeclaration
		#endregion
		#region ReportXmlNode
		#endregion

		#region DefInstance
		/// <summary>
		/// The getter builds a new form when none exists or the stored one has been disposed, so a
		/// closed form is replaced on next access; the setter stores the value as given.
		/// </summary>
		public static Frm5_2_3 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm5_2_3();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public Frm5_2_3()
		{
			// A form only registers itself when no default instance exists yet: either because
			// DefInstance is creating it, or because its type declares the assembly entry point.
			// If EntryPoint is null the access throws, and the exception is logged and ignored.
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception ex)
					{
						Sage.Diagnostics.Log.Exception(ex, "", "");
					}

				}
			}
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			InitializeLabel1();
			InitializeText1();
			InitializeBtn_Wnd();
			InitializeTrial();
		}
		#endregion

		#region Cleanup
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// Designer components are released only on an explicit dispose, not when called from a
			// finalizer.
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

		#region FormEvents

		#endregion

		#region ControlEvents

		#endregion

		#region UserCode

		private List<PayGroup> GetPayGroups(Transaction transaction)
		{
			List<PayGroup> payGroups = new List<PayGroup>();
			// Column order fixes the array positions read below: recnum lands in element 1 and
			// pcerte in element 11.
			string buildTransferString = "recnum,grpnme,wrkcls,clslvl,clsprc,clscde,ovrrde,payrt1,payrt2,payrt3,pcerte";
			string sqlStatement = "Select " + buildTransferString + " from paygrp";
			RowData rowData = MiddleMan.ReadData(transaction, sqlStatement);
			List<string> dataRows = rowData.GetFieldData();
			// The array is replaced by each ConvertToStringArray result, so its initial size has
			// no effect.
			string[] strData = new string[12];
			foreach (string row in dataRows)
			{
				strData = MBString.ConvertToStringArray(row);
				PayGroup payGroup = new PayGroup();
				// The int casts drop any fraction, so a stored 3.9 becomes 3.
				payGroup.PayGroupNumber = (int)MBString.Str_Num_Val(strData[1]);
				payGroup.GroupName = strData[2];
				payGroup.WorkClassification = strData[3];
				payGroup.ClassificationLevel = (int)MBString.Str_Num_Val(strData[4]);
				payGroup.ClassificationPercent = MBString.Str_Num_Val(strData[5]);
				payGroup.ClassificationCode = strData[6];
				payGroup.Override = strData[7];
				payGroup.Rate1 = MBString.Str_Num_Val(strData[8]);
				payGroup.Rate2 = MBString.Str_Num_Val(strData[9]);
				payGroup.Rate3 = MBString.Str_Num_Val(strData[10]);
				payGroup.PieceRate = MBString.Str_Num_Val(strData[11]);

				payGroups.Add(payGroup);

			}
			return payGroups;
		}

		private List<WorkersComp> GetWorkerCompRates(Transaction transaction)
		{
			List<WorkersComp> workersCompRates = new List<WorkersComp>();
			string buildTransferString = "recnum,cdenme,taxste,pctrte,emehrs,emrhrs,libins,expmod,addmod,maxwge";
			// Ten columns map to elements 1 through 10; the numeric ones go through Str_Num_Val.
			string sqlStatement = "Select " + buildTransferString + " from wkrcmp";
			RowData rowData = MiddleMan.ReadData(transaction, sqlStatement);
			List<string> dataRows = rowData.GetFieldData();
			string[] strData = new string[11];
			foreach (string row in dataRows)
			{
				strData = MBString.ConvertToStringArray(row);
				WorkersComp workerComp = new WorkersComp();
				workerComp.CompCodeNumber = (int)MBString.Str_Num_Val(strData[1]);
				workerComp.Description = strData[2];
				workerComp.TaxState = strData[3];
				workerComp.EmployerPercentage = MBString.Str_Num_Val(strData[4]);
				workerComp.EmployeeHourly = MBString.Str_Num_Val(strData[5]);
				workerComp.EmployerHourly = MBString.Str_Num_Val(strData[6]);
				workerComp.Liability = MBString.Str_Num_Val(strData[7]);
				workerComp.ExperienceModifier = MBString.Str_Num_Val(strData[8]);
				workerComp.AdditionalExperienceModifier = MBString.Str_Num_Val(strData[9]);
				workerComp.MaximumWage = MBString.Str_Num_Val(strData[10]);

				workersCompRates.Add(workerComp);

			}
			return workersCompRates;
		}

		private List<PayrollPosition> GetPayrollPositions(Transaction transaction)
		{
			List<PayrollPosition> payPositions = new List<PayrollPosition>();
			string buildTransferString = "recnum,jobact,eqpact,othact,dptmnt";
			// Position rows hold three GL account numbers and a department; GetPayrollAccounts
			// later resolves the account numbers.
			string sqlStatement = "Select " + buildTransferString + " from paypst";
			RowData rowData = MiddleMan.ReadData(transaction, sqlStatement);
			List<string> dataRows = rowData.GetFieldData();
			string[] strData = new string[6];
			foreach (string row in dataRows)
			{
				strData = MBString.ConvertToStringArray(row);
				PayrollPosition position = new PayrollPosition();
				position.PositionNumber = (int)MBString.Str_Num_Val(strData[1]);
				position.JobWagesAccount = MBString.Str_Num_Val(strData[2]);
				position.EquipmentShopWagesAccount = MBString.Str_Num_Val(strData[3]);
				position.OtherAccount = MBString.Str_Num_Val(strData[4]);
				position.Department = MBString.Str_Num_Val(strData[5]);

				payPositions.Add(position);

			}

			return payPositions;
		}

		/// <summary>
		/// For each position the accounts are added in the order job, other, equipment shop, and
		/// the list keeps first-seen order. With no positions the list comes back empty.
		/// </summary>
		private List<LedgerAccount> GetPayrollAccounts(Transaction transaction, List<PayrollPosition> payrollPositions)
		{
			List<LedgerAccount> payrollAccounts = new List<LedgerAccount>();
			// Get accounts from PAYPST:
			foreach (PayrollPosition payrollPosition in payrollPositions)
			{
				AddAccount(transaction, payrollPosition.JobWagesAccount, ref payrollAccounts);
				AddAccount(transaction, payrollPosition.OtherAccount, ref payrollAccounts);
				AddAccount(transaction, payrollPosition.EquipmentShopWagesAccount, ref payrollAccounts);
			}
			return payrollAccounts;
		}
		private void AddAccount(Transaction transaction, decimal accountNumber, ref List<LedgerAccount> payrollAccounts)
		{
			// Zero or negative numbers mean no account is set and are skipped without a database
			// call.
			if (accountNumber > 0)
			{
				// A linear scan by record number, so an account shared by several positions or
				// deductions is fetched and added once.
				bool accountExists = payrollAccounts.Any(acc => acc.RecordNumber == accountNumber);
				if (!accountExists)
				{
					LedgerAccount account = GetAccount(transaction, accountNumber);
					if (account != null)
					{
						payrollAccounts.Add(account);
					}
				}
			}

		}

		/// <summary>
		/// Reads one lgract row keyed on recnum rather than loading the whole account table. If
		/// nothing is found, the returned object keeps its default field values.
		/// </summary>
		private LedgerAccount GetAccount(Transaction transaction, decimal accountNumber)
		{
			// Don't want to have to load ALL accounts into memory for account lookup
			LedgerAccount result = new LedgerAccount();
			string buildTransferString = "recnum,subact,acttyp";
			string fieldData = MiddleMan.GetField(transaction,
				"lgract",
				buildTransferString,
				accountNumber.ToString(),
				"recnum");
			if (fieldData.Length > 0)
			{
				// Each call passes fieldData by ref with position 1, so the three calls rely on it
				// advancing to read recnum, subact and acttyp in turn.
				result.RecordNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fieldData, "\t"));
				result.SubAccount = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fieldData, "\t"));
				result.AccountType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fieldData, "\t"));
			}
			return result;
		}

		/// <summary>
		/// Element 0 of ClcPrp is never read. Each later entry contributes up to five accounts
		/// (three debit kinds, admin and credit), appended to the caller's list so duplicates
		/// already present are skipped.
		/// </summary>
		private void GetDeductionAccounts(Transaction transaction, ClcAry[] ClcPrp, ref List<LedgerAccount> payrollAccounts)
		{
			for (int I = 1; I < ClcPrp.Length; I++)
			{
				AddAccount(transaction, ClcPrp[I].DbtAct, ref payrollAccounts);
				AddAccount(transaction, ClcPrp[I].DbtShp, ref payrollAccounts);
				AddAccount(transaction, ClcPrp[I].DbtOvh, ref payrollAccounts);
				AddAccount(transaction, ClcPrp[I].DbtAdm, ref payrollAccounts);
				AddAccount(transaction, ClcPrp[I].CrdAct, ref payrollAccounts);
			}
		}

		/// <summary>
		/// The equipment number stays a decimal while the unit type is cast to int.
		/// </summary>
		private List<VELNENIX.BusinessObjects.Equipment.Equipment> GetEquipment(Transaction transaction)
		{
			List<VELNENIX.BusinessObjects.Equipment.Equipment> equipment = new List<VELNENIX.BusinessObjects.Equipment.Equipment>();
			string buildTransferString = "recnum,unttyp,ttlhrs,ttlmls";
			string sqlStatement = "Select " + buildTransferString + " from eqpmnt";
			RowData rowData = MiddleMan.ReadData(transaction, sqlStatement);
			List<string> dataRows = rowData.GetFieldData();
			string[] strData = new string[5];
			foreach (string row in dataRows)
			{
				strData = MBString.ConvertToStringArray(row);
				VELNENIX.BusinessObjects.Equipment.Equipment unit = new VELNENIX.BusinessObjects.Equipment.Equipment();
				unit.EquipmentNumber = MBString.Str_Num_Val(strData[1]);
				unit.Unit = (int)MBString.Str_Num_Val(strData[2]);
				unit.Hours = MBString.Str_Num_Val(strData[3]);
				unit.Miles = MBString.Str_Num_Val(strData[4]);

				equipment.Add(unit);

			}

			return equipment;
		}
		
		/// <summary>
		/// Only actrec rows flagged pstwip = 1 are returned, as bare record numbers.
		/// </summary>
		private List<decimal> GetWIPJobs(Transaction transaction)
		{
			List<decimal> wipJobs = new List<decimal>();
			string buildTransferString = "recnum";
			string sqlStatement = "Select " + buildTransferString + " from actrec Where pstwip = 1";
			RowData rowData = MiddleMan.ReadData(transaction, sqlStatement);
			List<string> dataRows = rowData.GetFieldData();
			string[] strData = new string[2];
			foreach (string row in dataRows)
			{
				strData = MBString.ConvertToStringArray(row);
				wipJobs.Add(MBString.Str_Num_Val(strData[1]));
			}
			return wipJobs;
		}
		
		/// <summary>
		/// Refreshes the button states whenever the undo radio button changes.
		/// </summary>
		private void rdoUndoFinalCompute_CheckedChanged(object sender, EventArgs e)
        {
			SetComputeUncomputeButtonsEnablement();
        }

        private void btnUncompute_Click(object sender, EventArgs e)
        {
			// Passes the Uncompute button as the sender into the same OK handler.
			OK_Click(sender, e);
        }

		private void SetComputeUncomputeButtonsEnablement()
        {
			// After this runs, exactly one of Uncompute and OK is enabled.
			btnUncompute.Enabled = rdoUndoFinalCompute.Checked;
			OK.Enabled = !rdoUndoFinalCompute.Checked;
        }
        #endregion
    }
}
#pragma warning restore IDE1006 // Naming violation - This file record names must be Vb6 code.
