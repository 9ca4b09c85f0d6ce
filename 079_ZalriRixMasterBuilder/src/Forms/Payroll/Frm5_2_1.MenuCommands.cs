using System;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	// The record menu handlers that the designer connects and that read as on the other entry
	// screens (3-6 Clients and the like).
	partial class Frm5_2_1 : VbxForm
	{
		public void Mnu_New_Click(Object eventSender, EventArgs eventArgs)
		{
			// The same as the toolbar's New button; New_Rcd offers to save pending changes first.
			New_Rcd();
		}

		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			// A result of 2 (Cancel) leaves the form open. A result of 6 (Yes) saves first, and if
			// changes remain afterwards the save failed, so the form stays open.
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}

			Close();
		}

		public void Mnu_Find_Click(Object eventSender, EventArgs eventArgs)
		{
			// FndQry is -1 only while the find screen is open.
			GlobalConstants.FndQry = -1;
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
			GlobalConstants.FndQry = 0;
		}

		public void Mnu_Recall_Click(Object eventSender, EventArgs eventArgs)
		{
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Shows the list of recent records and displays the one picked.
				Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
			FormManager.Frm_Nxt_Tab(this);
		}

		public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
		{
			// Text1[7] holds the employee's notes (employ.ntetxt).
			string currentNoteText = Text1[7].Text;
			FormManager.Frm_Edt_Nte(Text1[7], ref Changes);

			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(currentNoteText);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}

		public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
		{
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}

			// These three numbers pick this screen's entry in the report menu.
			GlobalConstants.RptMn1 = 5;
			GlobalConstants.RptMn2 = 2;
			GlobalConstants.RptMn3 = 1;
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}

		// The View menu items do what their buttons do, as Training does (Btn_View[5]).
		public void Mnu_Earnings_Click(Object eventSender, EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[2], eventArgs);
		}

		public void Mnu_Payroll_Click(Object eventSender, EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[3], eventArgs);
		}

		public void Mnu_Licenses_Click(Object eventSender, EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[4], eventArgs);
		}

		public void mnu_Help_Click(Object eventSender, EventArgs eventArgs)
		{
			// The Help menu only opens its items (as on 5-2-2).
		}
	}
}
