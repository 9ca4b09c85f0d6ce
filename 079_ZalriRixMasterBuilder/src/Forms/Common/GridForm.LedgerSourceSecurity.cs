using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Linq;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.BusinessObjects.GL;
using NorveTor.SQL;
using ZalriRix.IntegrationManager;
using ZalriRix.MasterBuilder.AppCommon;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UIManagement.csWpfDialogs;
using ZalriRix.Messaging;
using PelraRo.Core;
using ZalriRix.Infrastructure;
using ZalriRix.MasterBuilder.CodePort.Controls;
using PelraRo.Licensing.Interfaces;
using ZalriRix.MasterBuilder.MemoEditor;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using MBCancel = System.Boolean;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class GridForm
		: VbxForm
	{
		private string FldStr = string.Empty;

		private string TblNme = string.Empty;
		private string QryStr = string.Empty;
		private string GrpQry = string.Empty;
		private string GrdPckLst = string.Empty;
		private string ChkRef = string.Empty;
		private string EntDta = string.Empty;
		private string formBasicCaption = string.Empty;

		// Allows a list of only the Parent fields to be returned
		private Dictionary<string, string> _parentFields = new Dictionary<string, string>();

		// We do not want to validate each time we enter the form, instead we want to cache results to compare against display values
		List<CanadaSalesTaxSetup> canadaSalesTaxSetupValidationListDisplayed = new List<CanadaSalesTaxSetup>();

		List<MasterBuilder.UIManagement.FieldChange> gridHistories = new List<MasterBuilder.UIManagement.FieldChange>();

		public GridForm()
		{
			// The flag is kept on while the designer-generated controls are built, so handlers
			// that check it can skip that work during construction. It is cleared before the menu
			// and button arrays are filled in.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			InitializeMnu_Pop();
			InitializeBtn_Gtx();
		}
		#region LedgerSourceSecurity
		/// <summary>
		/// Creates a LedgerSourceSelector form to show the list of Ledger Sources that can be checked
		/// </summary>
		/// <returns>Returns a ListViewForm</returns>
		private ListViewForm CreateLedgerSourceSelector(NorveTor.SQL.Connection connection, List<int> ledgerSources, int group, string groupName)
		{
			ListViewForm form = new ListViewForm();
			form.ShowSelectAllClearAllButtons = true;
			form.ShowDefaultMenuSecurityButton = true;
			form.GLSourceSecurityGroup = group;
			// When the name is empty, the caption ends with "Group " followed by nothing, and the
			// group number is not shown.
			if (groupName.Length > 0)
			{
				groupName = group.ToString() + " - " + groupName;
			}
			form.Text = "Select Transaction Sources Allowed for Group " + groupName;

			form.List1.CheckBoxes = true;
			form.List1.FullRowSelect = true;
			form.List1.MultiSelect = true;
			form.List1.IsDoubleBuffered = true;
			form.List1.HeaderStyle = ColumnHeaderStyle.Clickable;
			form.List1.Columns.Add("Source", 100, HorizontalAlignment.Right);
			form.List1.Columns.Add("Name", 100, HorizontalAlignment.Left);
			form.List1.Columns.Add("Description", 100, HorizontalAlignment.Left);

			// Only source records numbered 1 through 30, plus 34, are offered for ledger-source
			// security; any other source never appears in the list.
			string sql = "Select recnum,srcnme,srcdsc From source where (recnum <= 30 Or recnum = 34)";
			string whereClause = string.Empty;

			// Each module check below appends an " And ..." term, so the filter depends on the
			// base query already having a where clause. Because the base condition is enclosed in
			// parentheses, each appended exclusion applies to both "recnum <= 30" and "recnum = 34".
			if (!GateKeeper.Is_Service_Available())
			{
				whereClause = " And recnum != 22";
			}
			if (!GateKeeper.Is_Inventory_Available())
			{
				whereClause += " And recnum != 23 And recnum != 24 And recnum != 13";
			}
			if (!GateKeeper.Is_Equipment_Available())
			{
				whereClause += " And recnum != 19 And recnum != 20 And recnum != 21";
			}

			sql += whereClause;
			string[] data = new string[4];

			RowData rd = DatabaseConnection.singleton.Database.ReadData(sql);
			List<string> strList = rd.GetFieldData();
			// Each row string is split into an array where index 1 is the source number, 2 the
			// name and 3 the description. The code never reads index 0.
			foreach (string l in strList)
			{
				data = MBString.ConvertToStringArray(l);

				ListViewItem lvi = new ListViewItem(data[1]);
				lvi.SubItems.Add(data[2]);
				lvi.SubItems.Add(data[3]);
				// A row starts checked only when its source number is already in the group's list.
				// A null ledgerSources would throw here, and an empty list leaves every row
				// unchecked.
				lvi.Checked = ledgerSources.Contains((int)MBString.Str_Num_Val(data[1]));
				form.List1.Items.Add(lvi);
				LedgerSource ledSource = new LedgerSource();
				ledSource.Source = (int)MBString.Str_Num_Val(data[1]);
				ledSource.Name = data[2];
				ledSource.Description = data[3];
				// The menu levels give the menu path that stands behind each source. Sources 14,
				// 15, 25 and 29 all share the path 4/3/2, and 16 and 17 share 5/2/6. Any source
				// without a case keeps the LedgerSource defaults for its menu levels.
				switch (ledSource.Source)
				{
					case 1:
						ledSource.MenuLevel1 = 1;
						ledSource.MenuLevel2 = 1;
						break;
					case 2:
						ledSource.MenuLevel1 = 1;
						ledSource.MenuLevel2 = 2;
						break;
					case 3:
						ledSource.MenuLevel1 = 1;
						ledSource.MenuLevel2 = 3;
						break;
					case 4:
						ledSource.MenuLevel1 = 1;
						ledSource.MenuLevel2 = 4;
						break;
					case 5:
						ledSource.MenuLevel1 = 3;
						ledSource.MenuLevel2 = 2;
						break;
					case 6:
						ledSource.MenuLevel1 = 3;
						ledSource.MenuLevel2 = 11;
						break;
					case 7:
						ledSource.MenuLevel1 = 3;
						ledSource.MenuLevel2 = 7;
						break;
					case 8:
						ledSource.MenuLevel1 = 3;
						ledSource.MenuLevel2 = 9;
						break;
					case 9:
						ledSource.MenuLevel1 = 3;
						ledSource.MenuLevel2 = 10;
						ledSource.MenuLevel3 = 4;
						break;
					case 10:
						ledSource.MenuLevel1 = 3;
						ledSource.MenuLevel2 = 3;
						ledSource.MenuLevel3 = 1;
						break;
					case 11:
						ledSource.MenuLevel1 = 4;
						ledSource.MenuLevel2 = 2;
						break;
					case 12:
						ledSource.MenuLevel1 = 4;
						ledSource.MenuLevel2 = 6;
						break;
					// Source 13 sits under menu 12, alongside 23 and 24, which is why all three
					// are removed together when inventory is unavailable.
					case 13:
						ledSource.MenuLevel1 = 12;
						ledSource.MenuLevel2 = 4;
						break;
					case 14:
						ledSource.MenuLevel1 = 4;
						ledSource.MenuLevel2 = 3;
						ledSource.MenuLevel3 = 2;
						break;
					case 15:
						ledSource.MenuLevel1 = 4;
						ledSource.MenuLevel2 = 3;
						ledSource.MenuLevel3 = 2;
						break;
					case 16:
						ledSource.MenuLevel1 = 5;
						ledSource.MenuLevel2 = 2;
						ledSource.MenuLevel3 = 6;
						break;
					case 17:
						ledSource.MenuLevel1 = 5;
						ledSource.MenuLevel2 = 2;
						ledSource.MenuLevel3 = 6;
						break;
					case 18:
						ledSource.MenuLevel1 = 5;
						ledSource.MenuLevel2 = 5;
						ledSource.MenuLevel3 = 1;
						break;
					case 19:
						ledSource.MenuLevel1 = 8;
						ledSource.MenuLevel2 = 4;
						break;
					case 20:
						ledSource.MenuLevel1 = 8;
						ledSource.MenuLevel2 = 5;
						break;
					case 21:
						ledSource.MenuLevel1 = 8;
						ledSource.MenuLevel2 = 6;
						break;
					case 22:
						ledSource.MenuLevel1 = 11;
						ledSource.MenuLevel2 = 2;
						break;
					case 23:
						ledSource.MenuLevel1 = 12;
						ledSource.MenuLevel2 = 2;
						break;
					case 24:
						ledSource.MenuLevel1 = 12;
						ledSource.MenuLevel2 = 5;
						break;
					case 25:
						ledSource.MenuLevel1 = 4;
						ledSource.MenuLevel2 = 3;
						ledSource.MenuLevel3 = 2;
						break;
					//If source 26 is selected for security group...
					case 26:
						//...enable access to source 26 by setting the 3 menu levels...
						ledSource.MenuLevel1 = 4;
						ledSource.MenuLevel2 = 7;
						ledSource.MenuLevel3 = 3;
						break;
					case 27:
						//...enable access to source 27 by setting the 3 menu levels...
						ledSource.MenuLevel1 = 4;
						ledSource.MenuLevel2 = 7;
						ledSource.MenuLevel3 = 4;
						break;
					case 28:
						//...enable access to source 28 by setting the 3 menu levels...
						ledSource.MenuLevel1 = 4;
						ledSource.MenuLevel2 = 7;
						ledSource.MenuLevel3 = 6;
						break;
					case 29:
						ledSource.MenuLevel1 = 4;
						ledSource.MenuLevel2 = 3;
						ledSource.MenuLevel3 = 2;
						break;
					case 30:
						ledSource.MenuLevel1 = 3;
						ledSource.MenuLevel2 = 3;
						ledSource.MenuLevel3 = 2;
						break;
					//If source 34 is selected for security group...
					case 34:
						//...enable access to source 34 by setting the 3 menu levels...
						ledSource.MenuLevel1 = 4;
						ledSource.MenuLevel2 = 7;
						ledSource.MenuLevel3 = 7;
						break;
				}
				form.LedgerSources.Add(ledSource);
			}
			// The widths are sized only after every item has been added, because ColumnContent
			// measures the rows that are present at that moment. Each column then gets a
			// DPI-scaled pad; for example, at a dpiFactor of 1.5 each column grows by 30 pixels.
			form.List1.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
			form.List1.Columns[0].Width += (int) (20.0 * GlobalConstants.dpiFactor);
			form.List1.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
			form.List1.Columns[1].Width += (int) (20.0 * GlobalConstants.dpiFactor);
			form.List1.AutoResizeColumn(2, ColumnHeaderAutoResizeStyle.ColumnContent);
			form.List1.Columns[2].Width += (int) (20.0 * GlobalConstants.dpiFactor);
			
			return form;
		}


		/// <summary>
		/// Determines whether or not to save the security groups and ultimately the form.
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="lastRow">The last security group</param>
		/// <returns>Returns the result of the validation</returns>
		private bool ValidateGLSourceSecurity(NorveTor.SQL.Connection connection, int lastRow)
		{
			// Scanning the grid tells whether any group on this form currently has ledger sources.
			// The question is asked only when that is true and the company check reports false.
			bool hasGLSourceSecurity = HasGLSourceSecurity(lastRow);
			bool okay = true;
			//when GL Source Security group is utilized, if any group doesn't have security, then close without saving.
			if (hasGLSourceSecurity && !GLSourceSecurity.CompanyHasGLSourceSecurityForGroup(connection, okay))
			{
				if (MBMessageBox.mbMsgBox("When you grant GL Transaction Source Security to any group, you turn on general ledger security for all security groups. Then, users can view general ledger transactions only for transaction sources their security group is authorized to view." +
					"\n\n This setting will impact all users the next time that they log into " + GateKeeper.FullProdName + ".\n\nDo you want continue?", MBMessageBoxType.YesNo) == DialogResult.No)
				{
					// Returning false stops the save, so the security groups are left unsaved.
					return false;
				}
			}
			return true;
		}


		/// <summary>
		/// Indicates whether or not a security group requires Ledger Source Security, based on whether at least one security group has a Ledger Source.
		/// </summary>
		/// <param name="lastRow">The last row of the form to check.</param>
		/// <returns>Returns whether at least one of the security groups has a Ledger Source and General Ledger Source security is needed.</returns>
		private bool HasGLSourceSecurity(int lastRow)
		{
			bool hasGLSourceSecurity = false;
			// Grid rows are scanned from 1 because row 0 is the header. A lastRow of 0 or less
			// finds no security.
			for (int count = 1; count <= lastRow; count++)
			{
				// Column 8 holds a group's ledger-source list, and any non-blank text counts as
				// security for that group. The scan stops at the first row that has it.
				if (Grid1.get_TextMatrix(count, 8).Trim().Length > 0)
				{
					hasGLSourceSecurity = true;
					break;
				}
			}
			return hasGLSourceSecurity;
		}
		#endregion
		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// These arrays have a fixed size, so the initializers can fill at most 2 buttons, 11
		/// labels and 1 popup menu item.
		/// </summary>
		public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
		public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[11];


		ContextMenuStrip popup = new ContextMenuStrip();
		public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];

		private void SetHireStatus()
		{
			// The codes are replaced in place with labelled text. On a second pass, a cell such as
			// "1 - Current" is parsed back through Str_Num_Val.
			for (int count = 1; count <= GridManager.Fnd_Lst(Grid1); count++)
			{
				// leaveReasonCode, NOT terminationReason
				int leaveReasonCode = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(count, 2));
				// currentHireStatus, NOT emplyeeStatus
				int currentHireStatus = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(count, 3));
				// Codes outside 1 through 8, including a blank or non-numeric cell that parses to
				// 0, fall through to the default and leave the cell text unchanged.
				switch (leaveReasonCode)
				{
					case 1:
						Grid1.set_TextMatrix(count, 2, "1 - Current");
						break;
					case 2:
						Grid1.set_TextMatrix(count, 2, "2 - On leave");
						break;
					case 3:
						Grid1.set_TextMatrix(count, 2, "3 - Quit");
						break;
					case 4:
						Grid1.set_TextMatrix(count, 2, "4 - Laid Off");
						break;
					case 5:
						Grid1.set_TextMatrix(count, 2, "5 - Terminated");
						break;
					case 6:
						Grid1.set_TextMatrix(count, 2, "6 - On probation");
						break;
					case 7:
						Grid1.set_TextMatrix(count, 2, "7 - Deceased");
						break;
					case 8:
						Grid1.set_TextMatrix(count, 2, "8 - Retired");
						break;
					default:
						break;
				}
				// Column 3 uses the same eight labels as column 2, so a change to one list has to
				// be made in the other as well.
				switch (currentHireStatus)
				{
					case 1:
						Grid1.set_TextMatrix(count, 3, "1 - Current");
						break;
					case 2:
						Grid1.set_TextMatrix(count, 3, "2 - On leave");
						break;
					case 3:
						Grid1.set_TextMatrix(count, 3, "3 - Quit");
						break;
					case 4:
						Grid1.set_TextMatrix(count, 3, "4 - Laid Off");
						break;
					case 5:
						Grid1.set_TextMatrix(count, 3, "5 - Terminated");
						break;
					case 6:
						Grid1.set_TextMatrix(count, 3, "6 - On probation");
						break;
					case 7:
						Grid1.set_TextMatrix(count, 3, "7 - Deceased");
						break;
					case 8:
						Grid1.set_TextMatrix(count, 3, "8 - Retired");
						break;
					default:
						break;
				}
			}
		}
	}
}
