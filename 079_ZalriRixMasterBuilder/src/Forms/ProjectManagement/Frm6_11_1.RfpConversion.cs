/*
 * Converts the record on this form into a purchase order or a subcontract, and handles the form's
 * toolbar, navigation, lookup, view and checkbox events. Mak_PO and Mak_Subcon both read the
 * vendor in Text1[22] and the lines in Grid1. In the Canada edition they prefill a separate entry
 * form for the user to finish. Otherwise they write a header and its lines straight to the
 * database in one transaction and then open the saved table. Btn_View_Click starts both
 * conversions and the routing dialog, and a lot of state moves through shared GlobalConstants
 * fields and the form's Changes flag, where -1 marks the record as changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.BusinessLogic;
using Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_11_1 : VbxForm
	{
		/// <summary>
		/// Builds a purchase order from the current record. In the Canada edition, a nonzero rights
		/// check for group (6, 6, 1) opens Frm6_6_1 filled from this form. In the Standard edition
		/// the pchord header and pcorln lines are inserted directly, with no rights check and no
		/// form. For any other edition the method only counts grid rows and returns.
		/// </summary>
		private void Mak_PO()
		{
		// One connection serves the tax lookup, rights check, number generation and inserts, and
		// it is disposed when the method leaves.
		using (NorveTor.SQL.Connection dbsCon = DatabaseConnection.singleton.Database.CreateConnection())
		{
			decimal GrdRws = 0;
			decimal Nxtnum1 = 0;
            string StrDlm1 = string.Empty;
			decimal CSTMAT = 0;
			decimal STCMAT = 0;
			decimal GSTMAT = 0;
			string strPSTSbj = string.Empty;
			string strGSTSbj = string.Empty;
            string strHSTSbj = string.Empty;
			// Index of the last used grid row. Both paths handle rows 1 to this value and never
			// read row 0, so a value of 0 copies or inserts no lines.
			GrdRws = GridManager.Fnd_Lst(Grid1);
			if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				decimal vendorId = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[22].Text);
				bool isTaxExempt = false;
				// The rates come back in the order CSTMAT, GSTMAT, STCMAT and feed the PST, GST
				// and HST flags. A rate above 0 gives "Yes", and 0 or less gives "No". Outside the
				// Canada edition all three flags stay empty strings.
				BusinessLogic.CanadaSalesTax.GetVendorCanadaSalesTaxRates(dbsCon, vendorId, out CSTMAT, out GSTMAT, out STCMAT, out isTaxExempt);
				if (CSTMAT > 0)
				{
					strPSTSbj = "Yes";
				}
				else
				{
					strPSTSbj = "No";
				}

				if (GSTMAT > 0)
				{
					strGSTSbj = "Yes";
				}
				else
				{
					strGSTSbj = "No";
				}

                if (STCMAT > 0)
                {
                    strHSTSbj = "Yes";
                }
                else
                {
                    strHSTSbj = "No";
                }
			}
			if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				Frm6_6_1 FrmGrp6_6_1 = null;
				// A result of 0 skips the whole block without any message, so a user without
				// rights sees nothing happen.
				bool MakBtnEnb = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Vfy_Grp(dbsCon, 6, 6, 1) != 0;
				if (MakBtnEnb)
				{
					FrmGrp6_6_1 = new Frm6_6_1();
					FrmGrp6_6_1.BackgroundLoad();
					// SetChg stays at -1 for the whole prefill and while the form is shown. It
					// returns to 0 only after Frm_Shw_Frm comes back.
					GlobalConstants.SetChg = -1;

					Cursor.Current = Cursors.WaitCursor;
					// The next order number only goes into Text1[1] of the new form. This path
					// does no insert of its own.
					StrDlm1 = MiddleMan.GetNextField(dbsCon, "pchord.ordnum");
					FrmGrp6_6_1.Text1[1].Text = StrDlm1;
					FrmGrp6_6_1.Text1[2].Text = MBDate.CurDte();
					// Job, phase and vendor are copied and their boxes take the form's background
					// colour. The other fields keep their colour. The index mapping is not
					// one-to-one: source 1 goes to 31, 11 to 32 and 10 to 25, and 35 gets the
					// fixed text "3".
					FrmGrp6_6_1.Text1[22].Text = Text1[22].Text;
					FrmGrp6_6_1.Text1[22].BackColor = FrmGrp6_6_1.BackColor;
					FrmGrp6_6_1.Text1[3].Text = Text1[3].Text;
					FrmGrp6_6_1.Text1[3].BackColor = FrmGrp6_6_1.BackColor;
					FrmGrp6_6_1.Text1[8].Text = Text1[8].Text;
					FrmGrp6_6_1.Text1[8].BackColor = FrmGrp6_6_1.BackColor;
					FrmGrp6_6_1.Text1[7].Text = Text1[7].Text;
					FrmGrp6_6_1.Text1[31].Text = Text1[1].Text;
					FrmGrp6_6_1.Text1[35].Text = "3";
					FrmGrp6_6_1.Text1[4].Text = Text1[4].Text;
					FrmGrp6_6_1.Text1[30].Text = Text1[30].Text;
					FrmGrp6_6_1.Text1[12].Text = Text1[12].Text;
					ListBoxManager.Lst_Dft_Cmb(1, FrmGrp6_6_1.PchComb[1], "1");
					FrmGrp6_6_1.Text1[24].Text = Text1[24].Text;
					FrmGrp6_6_1.Text1[23].Text = Text1[23].Text;
					FrmGrp6_6_1.Text1[26].Text = Text1[26].Text;
					FrmGrp6_6_1.Text1[32].Text = Text1[11].Text;
					FrmGrp6_6_1.Text1[25].Text = Text1[10].Text;
					FrmGrp6_6_1.Text1[33].Text = Text1[33].Text;
					// This runs after Lst_Dft_Cmb and after every other field is set, so index 0
					// is the last selection applied to PchComb[1].
					FrmGrp6_6_1.PchComb[1].SelectedIndex = 0;

					// Grows the target grid until it has at least GrdRws + 1 rows, because rows
					// are addressed 1 to GrdRws. For example, with GrdRws = 3 a one-row grid gets
					// three empty rows and ends with 4. A grid that already has enough rows is
					// left alone.
					while (FrmGrp6_6_1.Grid1.Rows <= GrdRws)
					{
						FrmGrp6_6_1.Grid1.AddItem(string.Empty);
					}
					GridManager.Grd_Ren(FrmGrp6_6_1.Grid1, 1);

					// Columns 1 to 7 copy across in place. Source columns 8, 9 and 12 land in 14,
					// 15 and 21. Columns 11 to 13 get the vendor's PST, GST and HST flags, which
					// are the same on every line.
					for (int i = 1; i <= GrdRws; i++)
					{
						FrmGrp6_6_1.Grid1.set_TextMatrix(i, 1, Grid1.get_TextMatrix(i, 1));
						FrmGrp6_6_1.Grid1.set_TextMatrix(i, 2, Grid1.get_TextMatrix(i, 2));
						FrmGrp6_6_1.Grid1.set_TextMatrix(i, 3, Grid1.get_TextMatrix(i, 3));
						FrmGrp6_6_1.Grid1.set_TextMatrix(i, 4, Grid1.get_TextMatrix(i, 4));
						FrmGrp6_6_1.Grid1.set_TextMatrix(i, 5, Grid1.get_TextMatrix(i, 5));
						FrmGrp6_6_1.Grid1.set_TextMatrix(i, 6, Grid1.get_TextMatrix(i, 6));
						FrmGrp6_6_1.Grid1.set_TextMatrix(i, 7, Grid1.get_TextMatrix(i, 7));
						FrmGrp6_6_1.Grid1.set_TextMatrix(i, 11, strPSTSbj);
						FrmGrp6_6_1.Grid1.set_TextMatrix(i, 12, strGSTSbj);
						FrmGrp6_6_1.Grid1.set_TextMatrix(i, 13, strHSTSbj);
						FrmGrp6_6_1.Grid1.set_TextMatrix(i, 14, Grid1.get_TextMatrix(i, 8));
						FrmGrp6_6_1.Grid1.set_TextMatrix(i, 15, Grid1.get_TextMatrix(i, 9));
                        FrmGrp6_6_1.Grid1.set_TextMatrix(i, 21, Grid1.get_TextMatrix(i, 12));
					}
                    // The two default loads run after the grid is filled, and Clc_Ttl comes last
                    // so it works over the final field and line values.
                    FrmGrp6_6_1.Get_Job_Dft(dbsCon);
                    FrmGrp6_6_1.Get_Vnd_Dft(dbsCon);
					FrmGrp6_6_1.Clc_Ttl();
					GlobalConstants.DlgTxt = string.Empty;
					FormManager.Frm_Shw_Frm(FrmGrp6_6_1, 1);
					Cursor.Current = Cursors.Default;
					GlobalConstants.SetChg = 0;
                }
			}
			else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Standard)
			{
				// The order number from GetNextField becomes ordnum. Header fields come from fixed
				// Text1 indexes, status is "1" and docsrc is "3", and both orddte and entdte take
				// today's date.
				StrDlm1 = MiddleMan.GetNextField(dbsCon, "pchord.ordnum");
				System.Collections.Generic.List<RecordDataInfo> recordData = new System.Collections.Generic.List<RecordDataInfo>();
				recordData.Add(new RecordDataInfo("ordnum", StrDlm1));
				recordData.Add(new RecordDataInfo("orddte", MBDate.CurDte()));
				recordData.Add(new RecordDataInfo("vndnum", Text1[22].Text));
				recordData.Add(new RecordDataInfo("attion", Text1[28].Text));
				recordData.Add(new RecordDataInfo("jobnum", Text1[3].Text));
				recordData.Add(new RecordDataInfo("phsnum", Text1[8].Text));
				recordData.Add(new RecordDataInfo("dscrpt", Text1[7].Text));
				recordData.Add(new RecordDataInfo("docnum", Text1[1].Text));
				recordData.Add(new RecordDataInfo("docsrc", "3"));
                recordData.Add(new RecordDataInfo("taxdst", Text1[27].Text));

				recordData.Add(new RecordDataInfo("appdte", Text1[4].Text));
				recordData.Add(new RecordDataInfo("deldte", Text1[30].Text));
				recordData.Add(new RecordDataInfo("delvia", Text1[12].Text));
				recordData.Add(new RecordDataInfo("status", "1"));
				recordData.Add(new RecordDataInfo("addrs1", Text1[24].Text));
				recordData.Add(new RecordDataInfo("addrs2", Text1[23].Text));
				recordData.Add(new RecordDataInfo("ctynme", Text1[26].Text));
				recordData.Add(new RecordDataInfo("state_", Text1[11].Text));
				recordData.Add(new RecordDataInfo("zipcde", Text1[10].Text));
				recordData.Add(new RecordDataInfo("subttl", Text1[6].Text));
				recordData.Add(new RecordDataInfo("slstax", Text1[9].Text));
				recordData.Add(new RecordDataInfo("pchttl", Text1[20].Text));
				recordData.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
				recordData.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
				recordData.Add(new RecordDataInfo("ntetxt", Text1[33].Text));

				try
				{

					// Header and lines share one transaction. If AddNewParentRecord returns 0 or
					// less, the transaction is rolled back and nothing is shown. On success every
					// line is added before the single Commit, and a SQLException thrown before
					// Commit skips it.
					using (NorveTor.SQL.Transaction transaction = dbsCon.BeginTransaction())
					{
						string _id_num = string.Empty;
						// The _id_num and Nxtnum1 returned here are written onto every line as
						// _idref and recnum, which ties the lines to this header.
						Nxtnum1 = MiddleMan.AddNewParentRecord(transaction, "pchord", recordData, out _id_num);
						if (Nxtnum1 > 0)
						{
							for (int i = 1; i <= GrdRws; i++)
							{
								System.Collections.Generic.List<RecordDataInfo> recordDataLine = new System.Collections.Generic.List<RecordDataInfo>();
								recordDataLine.Add(new RecordDataInfo("_idref", _id_num));
								recordDataLine.Add(new RecordDataInfo("recnum", Nxtnum1.ToString()));
								// linnum is the grid row index, so lines are numbered 1, 2, 3 in
								// grid order. Empty rows inside the range are inserted as well.
								recordDataLine.Add(new RecordDataInfo("linnum", i.ToString()));
								recordDataLine.Add(new RecordDataInfo("prtnum", Grid1.get_TextMatrix(i, 1)));
								recordDataLine.Add(new RecordDataInfo("prtdsc", Grid1.get_TextMatrix(i, 2)));
								recordDataLine.Add(new RecordDataInfo("alpnum", Grid1.get_TextMatrix(i, 3)));
								recordDataLine.Add(new RecordDataInfo("untdsc", Grid1.get_TextMatrix(i, 4)));
								recordDataLine.Add(new RecordDataInfo("linqty", Grid1.get_TextMatrix(i, 5)));
								recordDataLine.Add(new RecordDataInfo("linprc", Grid1.get_TextMatrix(i, 6)));
								recordDataLine.Add(new RecordDataInfo("extttl", Grid1.get_TextMatrix(i, 7)));
								recordDataLine.Add(new RecordDataInfo("cstcde", Grid1.get_TextMatrix(i, 8)));
								recordDataLine.Add(new RecordDataInfo("csttyp", Grid1.get_TextMatrix(i, 9)));
								recordDataLine.Add(new RecordDataInfo("taxabl", Grid1.get_TextMatrix(i, 10)));
                                recordDataLine.Add(new RecordDataInfo("ntetxt", Grid1.get_TextMatrix(i, 12)));  // Notes
								MiddleMan.AddNewChildRecord(transaction, "pcorln", recordDataLine);
							}
							transaction.Commit();
							// DlgDrl already holds the new order number when Frm_Shw_Tbl("pchord")
							// runs.
							GlobalConstants.DlgDrl = Nxtnum1.ToString();
                            // Display the record on Ord Form
							FormManager.Frm_Shw_Tbl("pchord");
						}
						else
						{
							transaction.Rollback();
						}
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException sqlExecp)
				{
					// Only SQLException is caught here. Any other exception type leaves the
					// method.
					Log.Exception(sqlExecp);
					UserMessages.MessageStrings.ShowSQLErrorMessage(sqlExecp.Message);
                }
			}
		}
		}
		/// <summary>
		/// Builds a subcontract with the same edition split as Mak_PO. In the Canada edition,
		/// rights group (6, 7, 1) must pass before Frm6_7_1 is prefilled. Every other edition
		/// inserts subcon and sbcnln rows directly. Unlike Mak_PO, the wait cursor is set at the
		/// start and reset at the end for both paths.
		/// </summary>
		private void Mak_Subcon()
		{
            using (NorveTor.SQL.Connection dbsCon = DatabaseConnection.singleton.Database.CreateConnection())
            {
            ///Declare variables
            string SubcntAcct = String.Empty;
            string GenAcctDesc = String.Empty;
            Cursor.Current = Cursors.WaitCursor;

            decimal STCMAT;
            decimal GSTMAT;
            decimal CSTMAT;

            string strPSTSbj = string.Empty;
            string strGSTSbj = string.Empty;
            string strHSTSbj = string.Empty;

            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                decimal vendorId = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[22].Text);
                bool isTaxExempt = false;

                // Same rule as in Mak_PO: a rate above 0 gives "Yes". Outside the Canada edition
                // the flags stay empty, and the direct insert stores those empty strings on every
                // line.
                BusinessLogic.CanadaSalesTax.GetVendorCanadaSalesTaxRates(dbsCon, vendorId, out CSTMAT, out GSTMAT, out STCMAT, out isTaxExempt);

                if (CSTMAT > 0)
                {
                    strPSTSbj = "Yes";
                }
                else
                {
                    strPSTSbj = "No";
                }

                if (GSTMAT > 0)
                {
                    strGSTSbj = "Yes";
                }
                else
                {
                    strGSTSbj = "No";
                }

                if (STCMAT > 0)
                {
                    strHSTSbj = "Yes";
                }
                else
                {
                    strHSTSbj = "No";
                }
            }

		if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
		{
			Frm6_7_1 FrmGrp6_7_1 = null;
			///Check for Users rights to create subconstract
			bool MakBtnEnb = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Vfy_Grp(dbsCon, 6, 7, 1) != 0;
			// A zero result skips the block without a message. The cursor is still reset at the
			// end of the method.
			if (MakBtnEnb)
			{
				FrmGrp6_7_1 = new Frm6_7_1();
				FrmGrp6_7_1.BackgroundLoad();
				GlobalConstants.SetChg = -1;

				// Text1[23] only gets the background colour and no text. Boxes 3, 8 and 22 below
				// are both copied and recoloured.
				FrmGrp6_7_1.Text1[23].BackColor = FrmGrp6_7_1.BackColor;

				FrmGrp6_7_1.Text1[3].Text = Text1[3].Text;
				FrmGrp6_7_1.Text1[3].BackColor = FrmGrp6_7_1.BackColor;

				FrmGrp6_7_1.Text1[8].Text = Text1[8].Text;
				FrmGrp6_7_1.Text1[8].BackColor = FrmGrp6_7_1.BackColor;

				FrmGrp6_7_1.Text1[22].Text = Text1[22].Text;
				FrmGrp6_7_1.Text1[22].BackColor = FrmGrp6_7_1.BackColor;

				FrmGrp6_7_1.Text1[7].Text = Text1[7].Text;
				// Text1[2] and Text1[15] both take today's date, and Text1[16] takes the current
				// user.
				FrmGrp6_7_1.Text1[2].Text = MBDate.CurDte();
				FrmGrp6_7_1.Text1[15].Text = MBDate.CurDte();
				FrmGrp6_7_1.Text1[16].Text = GlobalConstants.CurUsr;
				FrmGrp6_7_1.Text1[33].Text = Text1[33].Text;
				ListBoxManager.Lst_Dft_Cmb(1, FrmGrp6_7_1.SubComb[2], "1");
				FrmGrp6_7_1.SubComb[2].SelectedIndex = 0;
				// This GrdRws belongs to the Canada branch only. The direct insert path computes
				// its own.
				decimal GrdRws = GridManager.Fnd_Lst(Grid1);
				// Same growth as in Mak_PO, so the target ends with at least GrdRws + 1 rows.
				while (FrmGrp6_7_1.Grid1.Rows <= GrdRws)
				{
					FrmGrp6_7_1.Grid1.AddItem(string.Empty);
				}
				GridManager.Grd_Ren(FrmGrp6_7_1.Grid1, 1);

				// Columns are remapped, not copied in place: source 2 goes to 1, 8 to 2, 9 to 3, 7
				// to 4 and 11 to 13. The PST, GST and HST flags go in 7, 8 and 9.
				for (int NxtRow = 1; NxtRow <= GrdRws; NxtRow++)
				{
					FrmGrp6_7_1.Grid1.set_TextMatrix(NxtRow, 1, Grid1.get_TextMatrix(NxtRow, 2));
					FrmGrp6_7_1.Grid1.set_TextMatrix(NxtRow, 4, Grid1.get_TextMatrix(NxtRow, 7));
					FrmGrp6_7_1.Grid1.set_TextMatrix(NxtRow, 2, Grid1.get_TextMatrix(NxtRow, 8));
					FrmGrp6_7_1.Grid1.set_TextMatrix(NxtRow, 3, Grid1.get_TextMatrix(NxtRow, 9));
					FrmGrp6_7_1.Grid1.set_TextMatrix(NxtRow, 13, Grid1.get_TextMatrix(NxtRow, 11));
					FrmGrp6_7_1.Grid1.set_TextMatrix(NxtRow, 7, strPSTSbj);
					FrmGrp6_7_1.Grid1.set_TextMatrix(NxtRow, 8, strGSTSbj);
					FrmGrp6_7_1.Grid1.set_TextMatrix(NxtRow, 9, strHSTSbj);
				}
				FrmGrp6_7_1.Get_Vnd_Dft(dbsCon, out SubcntAcct, out GenAcctDesc);
				// This second Lst_Dft_Cmb call runs after SelectedIndex was set to 0, so the
				// SubcntAcct value from Get_Vnd_Dft is the last one applied to SubComb[2].
				ListBoxManager.Lst_Dft_Cmb(1, FrmGrp6_7_1.SubComb[2], SubcntAcct);
				GlobalConstants.DlgTxt = string.Empty;
				FormManager.Frm_Shw_Frm(FrmGrp6_7_1, 1);
				GlobalConstants.SetChg = 0;
			}
		}
		else
		{
			// Both recnum and ctcnum come from GetNextField before the transaction opens. Job,
			// phase and vendor are stored as the numeric value of their text. contyp is read from
			// the actpay row whose recnum is that vendor number.
			System.Collections.Generic.List<RecordDataInfo> dataRow = new System.Collections.Generic.List<RecordDataInfo>();
			dataRow.Add(new RecordDataInfo("recnum", MiddleMan.GetNextField(dbsCon, "subcon.recnum")));
			dataRow.Add(new RecordDataInfo("ctcnum", MiddleMan.GetNextField(dbsCon, "subcon.ctcnum")));
			dataRow.Add(new RecordDataInfo("jobnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text).ToString()));
			dataRow.Add(new RecordDataInfo("phsnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[8].Text).ToString()));
			dataRow.Add(new RecordDataInfo("vndnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[22].Text).ToString()));
			dataRow.Add(new RecordDataInfo("dscrpt", Text1[7].Text));
			dataRow.Add(new RecordDataInfo("status", "1"));
			dataRow.Add(new RecordDataInfo("contyp", MiddleMan.GetField(dbsCon, "actpay", "contyp", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[22].Text).ToString(), "recnum")));
			dataRow.Add(new RecordDataInfo("condte", MBDate.CurDte()));
			dataRow.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
			dataRow.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));

			try {
                // Same rule as the order path: a header result of 0 or less rolls back, and
                // otherwise all lines are added before one Commit.
                using (NorveTor.SQL.Transaction transaction = dbsCon.BeginTransaction())
                {
                string _id_num = string.Empty;
                decimal Nxtnum1 = MiddleMan.AddNewParentRecord(transaction, "subcon", dataRow, out _id_num);
                if (Nxtnum1 > 0)
                {         
                    decimal GrdRws = GridManager.Fnd_Lst(Grid1);
                    for (int NxtRow = 1; NxtRow <= GrdRws; NxtRow++)
                    {
                        System.Collections.Generic.List<RecordDataInfo> AddNewRow = new System.Collections.Generic.List<RecordDataInfo>();
                        AddNewRow.Add(new RecordDataInfo("_idref", _id_num));
                        AddNewRow.Add(new RecordDataInfo("recnum", Nxtnum1.ToString()));
                        // Line numbers follow grid rows 1 to GrdRws without gaps.
                        AddNewRow.Add(new RecordDataInfo("linnum", NxtRow.ToString()));
                        AddNewRow.Add(new RecordDataInfo("dscrpt", Grid1.get_TextMatrix(NxtRow, 2)));
                        AddNewRow.Add(new RecordDataInfo("amount", Grid1.get_TextMatrix(NxtRow, 7)));
                        AddNewRow.Add(new RecordDataInfo("cstcde", Grid1.get_TextMatrix(NxtRow, 8)));
                        AddNewRow.Add(new RecordDataInfo("csttyp", Grid1.get_TextMatrix(NxtRow, 9)));
                        AddNewRow.Add(new RecordDataInfo("ntetxt", Grid1.get_TextMatrix(NxtRow, 11)));
                        AddNewRow.Add(new RecordDataInfo("gstsbj", strPSTSbj));
                        AddNewRow.Add(new RecordDataInfo("pstsbj", strGSTSbj));
                        AddNewRow.Add(new RecordDataInfo("hstsbj", strHSTSbj));
                        MiddleMan.AddNewChildRecord(transaction, "sbcnln", AddNewRow);
                    }
                    transaction.Commit(); 

                    GlobalConstants.DlgDrl = Nxtnum1.ToString();
                    FormManager.Frm_Shw_Tbl("subcon");
                }
                else
                {
                    transaction.Rollback();
                }
				}

			}
			catch (NorveTor.SQL.Exceptions.SQLException sqlExecp)
			{
				Log.Exception(sqlExecp);
				UserMessages.MessageStrings.ShowSQLErrorMessage(sqlExecp.Message);
            }
		}
            // Reached after either branch, including after a caught SQLException, so the wait
            // cursor is cleared.
            Cursor.Current = Cursors.Default;
            }
		}
        /// <summary>
        /// Puts Text1[0] first in tab order and shows it in the data strip. It adds Save and Print
        /// after the Save button and User Defined Fields before Attachments, then attaches
        /// handlers. Only ToolStripButton items get handlers. Every call attaches them again, so a
        /// second call would make each click run its handler twice.
        /// </summary>
        private void ConfigureToolBar()
        {
            this.Text1[0].TabIndex = 0;
            this.mbToolBar1.ShowDataControl(this.Text1[0]);
            this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter);
            this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore);

            // Data-strip buttons all share Btn_Dta_Click, which tells them apart by Name.
            foreach (ToolStripItem tsi in mbToolBar1.toolStrip_DataControl.Items)
            {
                if (tsi is ToolStripButton)
                {
                    tsi.Click += new EventHandler(Btn_Dta_Click);
                }
            }

            // Command buttons also get mouse enter and leave handlers that set LstFcs.
            foreach (ToolStripItem tsi in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (tsi is ToolStripButton)
                {
                    tsi.Click += new EventHandler(Btn_Cmd_Click);
                    tsi.MouseEnter += Btn_Cmd_MouseEnter;
                    tsi.MouseLeave += Btn_Cmd_MouseLeave;
                }
            }
        }
		/// <summary>
		/// Frm_Nxt_Tab runs on every click, even when skipBtnCmd blocks the dispatch. A button name
		/// not listed below does nothing. On a bolted entry screen, the first click sets
		/// skipBtnCmd, and later clicks only run Frm_Nxt_Tab because nothing here clears it.
		/// </summary>
		private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
		{
            FormManager.Frm_Nxt_Tab(this);
            if(!skipBtnCmd)
            {
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnSave":
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        break;

                    case "btnSaveAndPrint":
                        Mnu_SavePrint_Click(Mnu_SavePrint, eventArgs);
                        break;

                    // New goes straight to New_Rcd instead of a Mnu_ handler like the other cases.
                    case "btnNew":
                        New_Rcd();
                        break;

                    case "btnRecall":
                        Mnu_Recall_Click(Mnu_Recall, eventArgs);
                        break;

                    case "btnFind":
                        Mnu_Find_Click(Mnu_Find, eventArgs);
                        break;

                    case "btnAttachments":
                        Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
                        break;

                    case "btnCut":
                        Mnu_Delete_Click(Mnu_Delete, eventArgs);
                        break;

                    case "btnCopy":
                        Mnu_Copy_Click(Mnu_Copy, eventArgs);
                        break;

                    case "btnPaste":
                        Mnu_Paste_Click(Mnu_Paste, eventArgs);
                        break;

                    case "btnUserDefinedFields":
                        Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
                        break;

                    case "btnNotes":
                        Mnu_Notes_Click(Mnu_Notes, eventArgs);
                        break;

                    case "btnPrint":
                        Mnu_Print_Click(Mnu_Print, eventArgs);
                        break;

                }

                if(_udfMan.IsBoltedEntryScreen)
                {
                    skipBtnCmd = true;
                }
            }
		}
        /// <summary>
        /// LstFcs is -1 while the pointer is over a command button and 0 after it leaves. Btn_Sht
        /// and Btn_Wnd follow the same pattern.
        /// </summary>
        private void Btn_Cmd_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }
        private void Btn_Cmd_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }
		/// <summary>
		/// First settles unsaved changes through Frm_Ext_Msg(IsRecordChanged()). A result of 2
		/// stops. A result of 6 saves, and stops if IsRecordChanged is still nonzero afterwards. A
		/// result of 7 clears Changes and the UDF flag and runs Mnu_New_Click before moving. Any
		/// other result goes on. These early returns happen before the data strip is disabled.
		/// </summary>
		private void Btn_Dta_Click(object eventSender, EventArgs eventArgs)
		{
        using (NorveTor.SQL.Connection dbsCon = DatabaseConnection.singleton.Database.CreateConnection())
        {
			decimal LstNum;
			LstNum = 0;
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
                case 7:
                    Changes = 0;
                    _udfMan.Changes = false;
                    Mnu_New_Click(Mnu_New, eventArgs);
                    break;
            }

			// The data strip stays disabled while the record is looked up and displayed. It is
			// enabled again after the using block.
			ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

			// First and Last need only the table name, Previous and Next step from LstRcd, and
			// Lookup works from Text1[0]. A name not listed leaves LstNum at 0.
			switch (((ToolStripButton)eventSender).Name)
			{
				case "btnFirst":
					LstNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Fst_Rcd(dbsCon, ThsFle);
					break;

				case "btnPrevious":
					LstNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Prv_Rcd(dbsCon, ThsFle, LstRcd);
					break;

				case "btnLookup":
					LstNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
					break;

				case "btnNext":
					LstNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Nxt_Rcd(dbsCon, ThsFle, LstRcd);
					break;

				case "btnLast":
					LstNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Lst_Rcd(dbsCon, ThsFle);
					break;
			}
			// A result of 0 or less leaves the current display as it is. Otherwise field history
			// is switched off before the new record is shown.
			if (LstNum > 0)
			{
                Mnu_ViewFieldHistory.Checked = false;
                

                IsShowingFieldHistory = false;
                Dsp_Rcd(dbsCon, LstNum);
			}
        }
			ControlEnabled(mbToolBar1.toolStrip_DataControl, true);

            // Focus moves on only when the ImportantNotes panel is hidden.
            if (!this.ImportantNotes.Visible)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
		}
		private void Btn_Gtx_Click(object eventSender, EventArgs eventArgs)
		{
			// WndSql is cleared before Grd_Wnd runs. Changes is passed by reference so that call
			// can mark the record as changed.
			GlobalConstants.WndSql = "";
			GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
		}
		private void Btn_Sht_Click(object eventSender, EventArgs eventArgs)
		{
			// The button's position in Btn_Sht picks the Text1 box with the same index; for
			// example, Btn_Sht[8] acts on Text1[8]. The phase and job names are qualified with
			// ThsFle.
			int Index = Array.IndexOf(this.Btn_Sht, eventSender);
			FormManager.Frm_Sht_Clk(this.Text1[Index], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}
        private void Btn_Sht_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }
        private void Btn_Sht_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }
		/// <summary>
		/// When a button carries a Tag and FormActionRestrictedSecurity returns true, nothing runs
		/// and the button is not toggled. Buttons with no Tag skip the check. Index 2 opens
		/// routing, 3 runs Mak_PO, 4 runs Mak_Subcon, and any other index only toggles the button.
		/// </summary>
		private void Btn_View_Click(object eventSender, EventArgs eventArgs)
		{
            if (((Button)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((Button)eventSender).Tag.ToString()))
                {
                    return;
                }
            }

			int Index = Array.IndexOf(this.Btn_View, eventSender);
			switch (Index)
			{
				case 2 :
					GlobalConstants.DlgTag = "routin.routto,routin.dscrpt,routin.sentdt,routin.needdt,routin.retdte,routin.ntetxt,routin._idnum";
					// Routing rows are filtered by the numeric value of Text1[0] and by this
					// table's name.
					GlobalConstants.DlgTxt = "Select " + GlobalConstants.DlgTag + " from routin where routin.rourec = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString() + " And routin.routbl = '" + ThsFle + " '";
					GlobalConstants.DlgTtl = "Routing";
					GlobalConstants.DlgEdt = -1;
					GlobalConstants.DlgSav = 1;
					GlobalConstants.HideAuditHistory = true;
					// RouGrd goes into the dialog through DlgRtn, and RouGrdChg through SavGrdStr.
					// A nonzero SavGrdStr afterwards means the grid was edited: the flag is reset,
					// the form and routing grid are marked changed, and the returned DlgRtn is
					// kept.
					GlobalConstants.DlgRtn = RouGrd;
					RouGrd = GlobalConstants.DlgRtn;
					GlobalConstants.SavGrdStr = RouGrdChg;
					FormManager.Frm_Shw_Frm(null, 1, "GridForm");
					if (GlobalConstants.SavGrdStr != 0)
					{
						GlobalConstants.SavGrdStr = 0;
						Changes = -1;
						RouGrdChg = -1;
						RouGrd = GlobalConstants.DlgRtn;
					}
					break;
				case 3 : 
					Mak_PO();
					break;
				case 4 : 
					Mak_Subcon();
					break;
			}
			// The clicked button is disabled and then enabled again, so it ends up enabled
			// whichever case ran.
			Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = false;
			Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = true;
		}
		private void Btn_Wnd_Click(object eventSender, EventArgs eventArgs)
		{
			int Index = Array.IndexOf(this.Btn_Wnd, eventSender);
			// Same index pairing as Btn_Sht_Click, but through Frm_Wnd_Clk.
			FormManager.Frm_Wnd_Clk(this.Text1[Index], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}
        private void Btn_Wnd_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }
        private void Btn_Wnd_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }
		private void Check1_Click(object eventSender, EventArgs eventArgs)
		{
			// Any click marks the record as changed with -1.
			Changes = -1;
		}
		private void Check1_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			// Forwards to Check1_Click, so a state change made from code also marks the record as
			// changed.
			Check1_Click(eventSender, eventArgs);
		}
		private void Check1_Enter(object eventSender, EventArgs eventArgs)
		{
			// The checkbox that was entered is found by its index in Check1 and passed to
			// Frm_Cmb_Gfc.
			FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(this.Check1, eventSender)]);
        }
	}
}
