using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	/// <summary>
	/// 5-2-1 Employees: delete and paste an employee (after the same-named members of 3-6
	/// Clients), the grid pop-up menu and the checks before calculation lines are deleted. Grid1
	/// holds the employee's calculations (empqtd); columns 15 to 19 are its quarter and
	/// year-to-date amounts.
	/// </summary>
	internal partial class Frm5_2_1
	{
		private const int FirstHistoryColumn = 15, LastHistoryColumn = 19;

		public void Mnu_Delete_Click(Object eventSender, EventArgs eventArgs)
		{
			if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights)) return;

			string employee = MBString.Str_Num_Val(Text1[0].Text).ToString();
			if (employee == "0") return;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// An employee paid at least once keeps the payroll history, so is not deleted.
				if (MiddleMan.Dbs_Qry_Cnt(connection, "Select recnum from payrec where empnum = " + employee) > 0)
				{
					MBMessageBox.mbMsgBox("Unable to delete. Employee#" + employee + " has payroll records.");
					return;
				}
				if (DBFunctions.HasDeleteReferences(connection, employee, "recnum", ThsFle)) return;
				if (!DBFunctions.Dbs_Cnf_Del()) return;

				CpyTxt = FormManager.Frm_Cpy_Txt(this);
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						Dictionary<string, string> key = new Dictionary<string, string>();
						key.Add("recnum", employee);
						if (!DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, key, 0))
						{
							transaction.Rollback();
							return;
						}
						_dropMan.DeleteAttachments(transaction);
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}
			Changes = 0;
			_udfMan.Changes = false;
			Mnu_New_Click(Mnu_New, eventArgs);
		}

		public void Mnu_Paste_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
			foreach (UDFObject udfColumn in _copyUDMan.UDFData)
			{
				UDFObject udfObject = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
				if (udfObject != null)
					udfObject.Value = udfColumn.Value;
			}
			_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
			// The quarter and year-to-date amounts belong to the employee copied, not to the new one.
			int lastRow = GridManager.Fnd_Lst(Grid1);
			for (int row = 1; row <= lastRow; row++)
			{
				for (int col = FirstHistoryColumn; col <= LastHistoryColumn; col++)
				{
					Grid1.set_TextMatrix(row, col, string.Empty);
				}
			}
			Changes = -1;
		}

		public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
		{
			Grid1.Refresh();
			GlobalConstants.WndSql = "";
			// The only pop-up entry is Display Window Lookup.
			if (Array.IndexOf(Mnu_Pop, eventSender) == 0)
			{
				GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
			}
			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}

		/// <summary>
		/// True when the selection covers stored calculation lines; withDetail tells whether any
		/// of them carries quarter or year-to-date amounts, lastColumn is the selection's right
		/// edge.
		/// </summary>
		private bool CheckRowsForDelete(out bool withDetail, out int lastColumn)
		{
			int firstRow = Math.Min(Grid1.Row, Grid1.RowSel);
			int lastRow = Math.Min(Math.Max(Grid1.Row, Grid1.RowSel), GridManager.Fnd_Lst(Grid1));
			lastColumn = Math.Max(Grid1.Col, Grid1.ColSel);
			withDetail = false;
			for (int row = firstRow; row <= lastRow; row++)
			{
				for (int col = FirstHistoryColumn; col <= LastHistoryColumn; col++)
				{
					if (MBString.Str_Num_Val(Grid1.get_TextMatrix(row, col)) != 0)
					{
						withDetail = true;
					}
				}
			}
			return firstRow >= 1 && firstRow <= lastRow;
		}

		/// <summary>
		/// Shows why lines are kept, or asks before whole lines are deleted; true when the
		/// deletion stops here.
		/// </summary>
		private bool NoDeleteMessageShown(int firstRow, int lastRow, bool withDetail, bool confirmDeletion)
		{
			if (withDetail && confirmDeletion)
			{
				MBMessageBox.mbMsgBox("Unable to delete. " + (firstRow == lastRow ? "This calculation has" : "These calculations have") + " quarter-to-date or year-to-date amounts.");
				return true;
			}
			if (confirmDeletion && MBMessageBox.mbMsgBox("Do you want to delete the selected calculation lines?", 36) != MBMessageBox.mbYes)
			{
				return true;
			}
			return false;
		}
	}
}
