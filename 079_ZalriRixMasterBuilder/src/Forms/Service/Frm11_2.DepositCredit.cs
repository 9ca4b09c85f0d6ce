/*
 * Posts service deposits, loads custom markup tables and prepares service route posting for this
 * service invoice form. Deposit_Credit writes a general-ledger record with two grid lines inside
 * the caller's transaction, then a negative srvinv invoice header with one srvlin line tied to
 * that ledger record. Read_Cstm_Mkup parses a .MARKUP text file into the form's labour, material
 * and exception fields and checks them, keeping the loaded name in ReadTbl so an unchanged table
 * is not read again. Pst_Rut takes the route posting range left in GlobalConstants, queries
 * matching invoices, writes per-route counts to a temporary file and passes it to Pst_Rcd.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.InternalUse;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.VELNENIXControls;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess.TableManagement;
using NorveTor.Common.EntityInformation;
using NorveTor.SQL;


namespace ZalriRix.MasterBuilder.Forms.Service
{
	using GL = ZalriRix.BusinessLogic.GL;
	internal partial class Frm11_2: VbxForm
	{
		/// <summary>
		/// Does nothing unless Text1[41] shows the normal window background and holds a positive
		/// amount. It always returns true, so the result does not report whether anything was
		/// posted. Every write goes through the given transaction.
		/// </summary>
		bool Deposit_Credit(RENBEREN.SQL.Transaction transaction, string transactionNumber)
		{

			string Ref = String.Empty;
			decimal DepRec;

			string AddDesc = String.Empty;
			decimal LgrRcd = default(decimal);
			decimal GlRec;
			string GlRef = String.Empty;

			string CashKy = String.Empty;
			string Str = String.Empty;
			decimal Amt1;

			int Prd = 0;
			int Yer = 0;

			Amt1 = default(decimal);
			// Any other background leaves Amt1 at zero, which skips the whole posting.
			if (Text1[41].BackColor.Equals(SystemColors.Window))
			{
				Amt1 = MBString.Str_Num_Val(Text1[41].Text);
			}
			if (Amt1 > 0)
			{
				// Period and year come from the toolbar's selected button and are stamped on both
				// the ledger record and the invoice.
				mbToolBar1.GetPeriodAndYearFromButton(out Prd, out Yer);


				CashKy = MiddleMan.GetField(transaction, "lgract", "shtnme", SrvCsh.ToString(), "recnum");

				AddDesc = "Deposit: WO# " + Text1[79].Text;
				String trsdte = Text1[76].Text;
				// An empty transaction date falls back to today; the same value later fills the
				// invoice, due and discount dates.
				if (trsdte.Length == 0)
				{
					trsdte = MBDate.CurDte();
				}
				// The ledger header is a tab-separated list of field name and value pairs, each
				// pair ending in a tab.
				Str = "trnnum\t" + transactionNumber + "\t";
				Str = Str + "trndte\t" + trsdte + "\t";
				Str = Str + "dscrpt\t" + AddDesc + "\t";
				Str += "status\t1\t";
				Str += "srcnum\t22\t";
				Str = Str + "actprd\t" + Prd.ToString() + "\t";
				Str = Str + "postyr\t" + Yer.ToString() + "\t";
				Str = Str + "entdte\t" + MBDate.CurDte() + "\t";
				Str = Str + "ntetxt\t" + Text1[33].Text + "\t";
				Str = Str + "usrnme\t" + GlobalConstants.CurUsr + "\t";

				// Dbs_Lgr_Rcd returns GlRec, fills LgrRcd through ref and GlRef through out; GlRef
				// and GlRec feed the grid call below, and LgrRcd is stored on the invoice as
				// lgrrec.
				GlRec = GL.Dbs_Lgr_Rcd(transaction, Str, ref LgrRcd, out GlRef);

				Str = "";
				// Each grid line is tab-separated and ends with a carriage return. The first line
				// puts Amt1 in the fourth column against SrvCsh; the second puts it in the fifth
				// column against LedgerProps.LgrDed[2], with the client number in the third
				// column.
				Str = Str + AddDesc + "\t" + SrvCsh.ToString() + "\t" + "\t";
				Str = Str + Amt1.ToString() + "\t" + "\t";
				Str = Str + "\r";

				Str = Str + AddDesc + "\t" + LedgerProps.LgrDed[2].ToString() + "\t";
				Str = Str + MBString.Str_Num_Val(Text1[4].Text).ToString() + "\t";
				Str = Str + "\t";
				Str = Str + Amt1.ToString() + "\r";

				GL.Dbs_Lgr_Grd(transaction, GlRef, Str, GlRec, Prd, Yer, LedgerProps.LgrDed);

				string InvNum = string.Empty;
				// A blank invoice number takes the next number from MiddleMan.GetNextField for the
				// field's data column; otherwise a numeric suffix is added to the typed number.
				if (Text1[1].Text.Trim().Length == 0)
				{
					InvNum = MiddleMan.GetNextField(transaction, Text1[1].DataField);
				}
				else
				{
					// The suffix starts at -1 and keeps rising while a srvinv row already has that
					// invnum padded to 20 characters, e.g. INV500 gives INV500-1, then INV500-2 if
					// -1 is taken.
					int C = 1;
					InvNum = (Text1[1].Text.Trim() + "-" + C.ToString().Trim());


					// Keeps only the rightmost characters, so an overlong number loses its start
					// rather than its suffix.
					InvNum = InvNum.Substring(InvNum.Length - (System.Math.Min(InvNum.Length, 20)));

					while (MiddleMan.GetField(transaction, "srvinv", "invnum", MBString.Str_Pad_Wrd(InvNum, 20, false), "invnum") != "")
					{
						C++;
						InvNum = (Text1[1].Text.Trim() + "-" + C.ToString().Trim());

						InvNum = InvNum.Substring(InvNum.Length - (System.Math.Min(InvNum.Length, 15)));
					}
				}
				// The chosen invoice number is written back to the form.
				Text1[36].Text = InvNum;

				string OrdNum = string.Empty;

				// Order numbers follow the same pattern against the ordnum column, keeping at most
				// the last 20 characters.
				if (Text1[79].Text.Trim().Length == 0)
				{
					OrdNum = MiddleMan.GetNextField(transaction, Text1[79].DataField);
				}
				else
				{
					int C = 1;
					OrdNum = (Text1[79].Text.Trim() + "-" + C.ToString().Trim());

					OrdNum = OrdNum.Substring(OrdNum.Length - (System.Math.Min(OrdNum.Length, 20)));

					while (MiddleMan.GetField(transaction, "srvinv", "ordnum", MBString.Str_Pad_Wrd(OrdNum, 20, false), "ordnum") != "")
					{
						C++;
						OrdNum = (Text1[79].Text.Trim() + "-" + C.ToString().Trim());
						OrdNum = OrdNum.Substring(OrdNum.Length - (System.Math.Min(OrdNum.Length, 20)));
					}
				}

				// The deposit is stored as a credit invoice: every total and nontaxable field is
				// -Amt1, so a 250 deposit gives invttl, invbal and invnet of -250.
				List<RecordDataInfo> headerParams = new List<RecordDataInfo>();

				headerParams.Add(new RecordDataInfo("ordnum", OrdNum));
				headerParams.Add(new RecordDataInfo("invnum", InvNum));
				headerParams.Add(new RecordDataInfo("clnnum", MBString.Str_Num_Val(Text1[4].Text).ToString()));
				headerParams.Add(new RecordDataInfo("orddte", Text1[2].Text));
				headerParams.Add(new RecordDataInfo("dscrpt", AddDesc));
				headerParams.Add(new RecordDataInfo("locnum", MBString.Str_Num_Val(Text1[5].Text).ToString()));
				headerParams.Add(new RecordDataInfo("duedte", trsdte));
				headerParams.Add(new RecordDataInfo("dscdte", trsdte));
				headerParams.Add(new RecordDataInfo("invdte", trsdte));
				headerParams.Add(new RecordDataInfo("invtyp", MBString.Str_Num_Val(ServInvComb[0].Text).ToString()));
				headerParams.Add(new RecordDataInfo("status", "1"));
				headerParams.Add(new RecordDataInfo("priort", MBString.Str_Num_Val(ServInvComb[2].Text).ToString()));
				headerParams.Add(new RecordDataInfo("invttl", (-Amt1).ToString()));
				headerParams.Add(new RecordDataInfo("invbal", (-Amt1).ToString()));
				headerParams.Add(new RecordDataInfo("invnet", (-Amt1).ToString()));
				headerParams.Add(new RecordDataInfo("nontax", (-Amt1).ToString()));
				headerParams.Add(new RecordDataInfo("actper", Prd.ToString()));
				// lgrrec ties the invoice to the ledger record created above.
				headerParams.Add(new RecordDataInfo("lgrrec", LgrRcd.ToString()));
				headerParams.Add(new RecordDataInfo("jobnum", MBString.Str_Num_Val(Text1[42].Text).ToString()));
				headerParams.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
				headerParams.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
				headerParams.Add(new RecordDataInfo("ntxlin", (-Amt1).ToString()));
				headerParams.Add(new RecordDataInfo("ntxext", (-Amt1).ToString()));
				headerParams.Add(new RecordDataInfo("ntxovr", (-Amt1).ToString()));
				headerParams.Add(new RecordDataInfo("postyr", Yer.ToString()));

				// AddNewParentRecord returns the new record's number and, through Ref, an
				// identifier the child line uses to attach to it.
				DepRec = MiddleMan.AddNewParentRecord(transaction, "srvinv", headerParams, out Ref);

				// One line with quantity -1 and unit price Amt1, so its extended price of -Amt1
				// matches the header total; it is marked non-taxable and posted to the SrvCsh
				// account.
				List < RecordDataInfo > linesParams = new List<RecordDataInfo>();
				linesParams.Add(new RecordDataInfo("_idref", Ref));
				linesParams.Add(new RecordDataInfo("recnum", DepRec.ToString()));
				linesParams.Add(new RecordDataInfo("linnum", "1"));
				linesParams.Add(new RecordDataInfo("dscrpt", AddDesc));
				linesParams.Add(new RecordDataInfo("prtqty", "-1.0000"));
				linesParams.Add(new RecordDataInfo("prtprc", (Amt1).ToString()));
				linesParams.Add(new RecordDataInfo("extqty", "-1.0000"));
				linesParams.Add(new RecordDataInfo("extprc", (-Amt1).ToString()));
				linesParams.Add(new RecordDataInfo("slstax", "N"));
				linesParams.Add(new RecordDataInfo("actnum", SrvCsh.ToString()));
				MiddleMan.AddNewChildRecord(transaction, "srvlin", linesParams);

			}
			return true;
		}

		 /// <summary>
		 /// Returns 0 on success or when nothing needs reading, and -1 after showing a message when
		 /// the table breaks a rule. Each array keeps index 0 unused and stores data from index 1,
		 /// so GetUpperBound(0) equals the number of lines read.
		 /// </summary>
		 int Read_Cstm_Mkup()
		{
			int CstMat=0, XptMat=0;
			string Strng = string.Empty;
			string XcpQnt = string.Empty;
			string XcpPrc = string.Empty;
			string XcpFct = string.Empty;
			int Vs=0;
			int MatPrc=0, MatFct=0, MatQty=0, ExcPrc=0, ExcFct=0, ExcQty=0;
			int XI=0;
			string Item = string.Empty;

			// Rereads only when the name is longer than seven characters, ends in .MARKUP in any
			// letter case and differs from the last table loaded successfully; otherwise the
			// fields keep their current values.
			if( MkupTbl.Length > 7 && MkupTbl.ToUpper().EndsWith(".MARKUP") && ReadTbl != MkupTbl)
			{
				// Clearing ReadTbl first means a failure below forces a reread on the next call;
				// the arrays restart with one unused slot and PrtList with a leading comma.
				ReadTbl="";
				PrtList=",";
				LabrRate=0;
				MatPrice=new decimal[1];
				MatFactr=new decimal[1];
				MatQuant=new decimal[1];
				ExcPrice=new string[1];
				ExcFactr=new string[1];
				ExcQuant=new string[1];
				// If the file is absent the cleared values remain and 0 is still returned.
				if(FileIO.Exist(PathUtilities.PathHelper.CompanyDataFolderUNC + MkupTbl))
				{
					GenReader REC = new GenReader(PathUtilities.PathHelper.CompanyDataFolderUNC + MkupTbl);
					while(( Strng = REC.ReadLine()) != null)
					{
						// Section headers switch Vs; lines before any header leave Vs at 0 and
						// fall through the switch unused.
						if(Strng.Trim().ToUpper().StartsWith("[LABOR]"))  // { Labour section
							Vs=1;
						if(Strng.Trim().ToUpper().StartsWith("[MATERIAL]"))  // { Material Section
							Vs=2;
						if(Strng.Trim().ToUpper().StartsWith("[EXCEPTIONS]"))  // { Exceptions Section
							Vs=3;
						switch(Vs)
						{
							case 1:
								if(Strng.Trim().ToUpper().StartsWith("RATE:")) // { Labour Rate line
								{
									// Str_Nxt_Str with a colon is applied to the line before the
									// value is converted, with tabs replaced by spaces.
									MBString.Str_Nxt_Str(1, ref Strng, ":");
									LabrRate=MBString.Str_Num_Val(Strng.Replace("\t"," "));
								}
								break;
							case 2:
								if(Strng.Trim().ToUpper().StartsWith("PRICE:")) // { Material Price line
								{
									MatPrc=MatPrc + 1;
									Array.Resize(ref MatPrice, MatPrc+1);
									MBString.Str_Nxt_Str(1, ref Strng, ":");
									MatPrice[MatPrc]=MBString.Str_Num_Val(Strng.Replace("\t"," "));
								}
								if(Strng.Trim().ToUpper().StartsWith("FACTOR:")) // { Material Factor Line
								{
									MatFct=MatFct + 1;
									Array.Resize( ref MatFactr, MatFct+1);
									MBString.Str_Nxt_Str(1, ref Strng, ":");
									MatFactr[MatFct]=MBString.Str_Num_Val(Strng.Replace("\t"," "));
								}
								if(Strng.Trim().ToUpper().StartsWith("QUANTITY:")) // { Material Quantity Line
								{
									MatQty=MatQty+1;
									Array.Resize( ref MatQuant, MatQty+1);
									MBString.Str_Nxt_Str(1, ref Strng, ":");
									MatQuant[MatQty]=MBString.Str_Num_Val(Strng.Replace("\t"," "));
								}
								break;
							case 3:
								// Each PART line sets the current part number and appends it to
								// PrtList, giving for example ",12,34,"; following Price, Factor
								// and Quantity lines are stored as that part number and the value
								// joined by a tab, so they belong to the last part seen.
								if(Strng.Trim().ToUpper().StartsWith("PART:")) // { Exceptions Part line
								{
									MBString.Str_Nxt_Str(1, ref Strng, ":");
									Item=(MBString.Str_Num_Val(Strng.Replace("\t"," "))).ToString();
									PrtList +=Item + ",";
								}
								if(Strng.Trim().ToUpper().StartsWith("PRICE:")) // { Exceptions Price Line
								{
									ExcPrc=ExcPrc+1;
									Array.Resize( ref ExcPrice, ExcPrc+1);
									MBString.Str_Nxt_Str(1, ref Strng, ":");
									XcpPrc=(MBString.Str_Num_Val(Strng.Replace("\t"," "))).ToString();
									ExcPrice[ExcPrc]=Item + "\t" + XcpPrc;
								}
								if(Strng.Trim().ToUpper().StartsWith("FACTOR:")) // { Exceptions Factor Line
								{
									ExcFct=ExcFct + 1;
									Array.Resize( ref ExcFactr, ExcFct+1);
									MBString.Str_Nxt_Str(1, ref Strng, ":");
									XcpFct=(MBString.Str_Num_Val(Strng.Replace("\t"," "))).ToString();
									ExcFactr[ExcFct]=Item + "\t" + XcpFct;
								}
								if(Strng.Trim().ToUpper().StartsWith("QUANTITY:")) // { Exceptions Quantity Line
								{
									ExcQty=ExcQty + 1;
									Array.Resize( ref ExcQuant, ExcQty+1);
									MBString.Str_Nxt_Str(1, ref Strng, ":");
									XcpQnt=(MBString.Str_Num_Val(Strng.Replace("\t"," "))).ToString();
									ExcQuant[ExcQty]=Item + "\t" + XcpQnt;
								}
								break;
						}
					}
					REC.Dispose();

					// When Quantity lines exist they must strictly increase and count toward
					// CstMat; otherwise Price lines must strictly increase. The loop starts at
					// index 2 because index 1 has no predecessor.
					if(MatQuant.GetUpperBound(0) > 0)
					{
						CstMat=CstMat+1;
						for(XI=2;XI<=MatQuant.GetUpperBound(0);XI++)
						{
							if(MatQuant[XI] <= MatQuant[XI - 1])
							{
								MBMessageBox.mbMsgBox("Unable to continue. The Quantity values in the [Material] section of the custom markup table '" + MkupTbl + "' need to be in increasing order.");
								return -1;
							}
						}
					}
					else
					{
						if(MatPrice.GetUpperBound(0) > 0)
						{
							for(XI=2;XI<=MatPrice.GetUpperBound(0);XI++)
							{
								if(MatPrice[XI] <= MatPrice[XI - 1])
								{
									MBMessageBox.mbMsgBox("Unable to continue. The Price values in the [Material] section of the custom markup table '" + MkupTbl + "' need to be in increasing order.");
									return -1;
								}
							}
						}
					}
					// CstMat ends as the number of line kinds present among Quantity, Price and
					// Factor.
					if(MatPrice.GetUpperBound(0) > 0)
					{
						CstMat=CstMat + 1;
					}
					if(MatFactr.GetUpperBound(0) > 0)
					{
						CstMat=CstMat+1;
					}
					// Price with Factor needs equal counts, Price without Factor must match
					// Quantity, and without Price Quantity must match Factor. A section holding
					// only Factor lines fails here because the Quantity count is zero.
					if(MatPrice.GetUpperBound(0) > 0)
					{
						if(MatFactr.GetUpperBound(0) > 0)
						{
							if(MatPrice.GetUpperBound(0)!=MatFactr.GetUpperBound(0))
							{
								MBMessageBox.mbMsgBox("Unable to continue. There needs to be an equal number of Price and Factor lines in the [Material] section of the custom markup table '" + MkupTbl + ".'");
								return -1;
							}
						}
						else
						{
							if(MatPrice.GetUpperBound(0)!=MatQuant.GetUpperBound(0))
							{
								MBMessageBox.mbMsgBox("Unable to continue. There needs to be an equal number of Quantity and Price lines in the [Material] section of the custom markup table '" + MkupTbl + ".'");
								return -1;
							}
						}
					}
					else
					{
						if(MatQuant.GetUpperBound(0)!=MatFactr.GetUpperBound(0))
						{
							MBMessageBox.mbMsgBox("Unable to continue. There needs to be an equal number of Quantity and Factor lines in the [Material] section of the custom markup table '" + MkupTbl + ".'");
							return -1;
						}
					}
					// One kind alone or all three together are rejected; no material lines at all
					// gives 0 and passes.
					if(CstMat==1 || CstMat==3)
					{
						MBMessageBox.mbMsgBox("Unable to continue. The [Material] section of the custom markup table '" + MkupTbl + "' needs to contain a pair of line types; Price/Factor, Quantity/Price or Quantity/Factor.");
						return -1;
					}
					// The Exceptions section follows the same rules, with XptMat counting the
					// kinds present and order checking passed to Vfy_Exc_Ord, which stops the load
					// when it returns -1.
					if(ExcQuant.GetUpperBound(0) > 0)
					{
						XptMat=XptMat + 1;
						if(Vfy_Exc_Ord(ExcQuant, "Quantity") == -1)
						{
							return -1;
						}
					}
					else
					{
						if(ExcPrice.GetUpperBound(0) > 0)
						{
							if(Vfy_Exc_Ord(ExcPrice, "Price") == -1)
							{
								return -1;
							}
						}
					}
					if(ExcPrice.GetUpperBound(0) > 0)
					{
						XptMat=XptMat + 1;
					}
					if(ExcFactr.GetUpperBound(0) > 0)
					{
						XptMat=XptMat + 1;
					}
					if(ExcPrice.GetUpperBound(0) > 0)
					{
						if(ExcFactr.GetUpperBound(0) > 0)
						{
							if(ExcPrice.GetUpperBound(0)!=ExcFactr.GetUpperBound(0))
							{
								MBMessageBox.mbMsgBox("Unable to continue. There needs to be an equal number of Price and Factor lines in the [Exceptions] section of the custom markup table '" + MkupTbl + ".'");
								return -1;
							}
						}
						else
						{
							if(ExcPrice.GetUpperBound(0)!=ExcQuant.GetUpperBound(0))
							{
								MBMessageBox.mbMsgBox("Unable to continue. There needs to be an equal number of Quantity and Price lines in the [Exceptions] section of the custom markup table '" + MkupTbl + ".'");
								return -1;
							}
						}
					}
					else
					{
						if(ExcQuant.GetUpperBound(0)!=ExcFactr.GetUpperBound(0))
						{
							MBMessageBox.mbMsgBox("Unable to continue. There needs to be an equal number of Quantity and Factor lines in the [Exceptions] section of the custom markup table '" + MkupTbl + ".'");
							return -1;
						}
					}
					if(XptMat==1 || XptMat==3)
					{
						MBMessageBox.mbMsgBox("Unable to continue. The [Exceptions] section of the custom markup table '" + MkupTbl + "' needs to contain a pair of line types; Price/Factor, Quantity/Price or Quantity/Factor.");
						return -1;
					}
					// A valid pair of exception kinds still needs at least one PART line, since
					// PrtList starts as a single comma.
					if(XptMat == 2 && PrtList.Length <= 1)
					{
						MBMessageBox.mbMsgBox("Unable to continue. No Part numbers found in the [Exceptions] section of the custom markup table '" + MkupTbl + ".'");
						return -1;
					}
					// Recording the name marks the table as loaded, so later calls skip the file
					// until MkupTbl changes.
					ReadTbl=MkupTbl;
				}
			}
			return 0;
		}

		/// <summary>
		/// Walks grid rows from 1 to the last, replacing a column 2 value of exactly one space with
		/// L and exactly two spaces with R; other values and row 0 are left untouched.
		/// </summary>
		void	Sav_Asm_Chk()
		{

			int R;
			string Type=string.Empty;

			for(R=1;R<=Grid2.Rows - 1;R++)
			{
				Type=Grid2.get_TextMatrix(R, 2);
				if(Type==" ")
				{
					Grid2.set_TextMatrix(R, 2, "L");
				}
				else
				{
					if(Type=="  ")
					{
						Grid2.set_TextMatrix(R, 2, "R");
					}
				}
			}
		}

		// Service Invoice Route Posting.
		public void Pst_Rut(Connection connection)
		{
			int Cnt=0;

			decimal Fyr;
			decimal Byr;
			decimal Idt;
			decimal Ntx;
			decimal Cnl;
			decimal Rte;
			string Rs=string.Empty;
			string Log=string.Empty;
			string Mst=string.Empty;
			decimal Ldc;
			decimal Fdc;
			string Ldt=string.Empty;
			string Fdt=string.Empty;

			string[] Str=new string[5];

			Frm11_2 EMst=this;

			// Cancel aborts; Yes saves and then aborts if the record still reports changes
			// afterwards; any other answer continues without saving.
			switch(ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(EMst.IsRecordChanged()))
			{
				case (int)DialogResult.Cancel:
					return;
				case (int)DialogResult.Yes:
					Mnu_Save_Click(Mnu_Save, new System.EventArgs());
					if(EMst.IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}


			// The posting range is read from GlobalConstants and cleared at once, so this call
			// uses it up even when a check below stops the posting.
			Fdt=GlobalConstants.RtPstFdt;
			Ldt=GlobalConstants.RtPstLdt;
			Fdc=GlobalConstants.RtPstFdc;
			Ldc=GlobalConstants.RtPstLdc;

			GlobalConstants.RtPstFdt="";
			GlobalConstants.RtPstLdt="";
			GlobalConstants.RtPstFdc=0;
			GlobalConstants.RtPstLdc=0;

			// VfyComp picks the date test applied to each row below; the global is reset to 0
			// after it is copied.
			VfyComp=GlobalConstants.CkVerifyComp;
			GlobalConstants.CkVerifyComp=0;

			if(Fdt.Length==0 || Ldt.Length==0)
			{
				MBMessageBox.mbMsgBox("Unable to post. A Date range is required in order to process Service Routes.");
				return;
			}


			Mst="Reminder: All Service Routes with a Bill date between " + Fdt + " and " + Ldt;
			// The route range appears in the reminder only when Fdc is nonzero.
			if(Fdc!=0)
			{
				Mst+=", and Route Numbers between " + Fdc.ToString().Trim() + " and " + Ldc.ToString();
			}
			Mst+=" will be posted.";
			// Cancelling the confirmation stops before any query is run.
			if(MBMessageBox.mbMsgBox(Mst, 49) == MBMessageBox.mbCancel)
			{
				return;
			}


			Cursor.Current=Cursors.WaitCursor;
			Rs ="srvinv.recnum,srvsch.findte,srvsch.bildte,srvsch.schdte";
			// Only status 9 invoices are selected; a single route or date uses an equality test
			// and a pair uses an inclusive range, with dates wrapped in # as date literals.
			Log="Select " + Rs + " from srvsch,srvinv,srvsch Inner Join srvinv on srvsch.recnum = srvinv.recnum where srvinv.status = 9";
			if(System.Math.Abs(Fdc)>0 || System.Math.Abs(Ldc) > 0)
			{
				if(Fdc == Ldc)
				{
					Log +=" And srvinv.rutnum = " + Fdc.ToString();
				}
				else
				{
					Log +=" And srvinv.rutnum >= " + Fdc.ToString() + " And srvinv.rutnum <= " + Ldc.ToString();
				}
			}
			// Dates are checked after the query text is built but before it runs, so a bad date
			// stops the posting with nothing written.
			if( !MBDate.MbIsDate(Fdt) || !MBDate.MbIsDate(Ldt))
			{
				MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
				return;
			}
			if(Fdt==Ldt)
			{
				Log +=" And srvinv.bildte = #" + Fdt + "#";
			}
			else
			{
				Log +=" And srvinv.bildte >= #" + Fdt + "# And srvinv.bildte <= #" + Ldt + "#";
			}
			// Sorting by srvinv.recnum keeps equal keys next to each other, which the grouping
			// loop relies on.
			Log +=" Order By srvinv.recnum";


			// Rs is reused to hold the temporary file path that receives one line per qualifying
			// route.
			Rs=FileIO.CreateUniqueFileNameInTempfile();

			GenWriter GW = new GenWriter(Rs);

			RowData data = connection.ReadData(Log);

			List<string> dataList = data.GetFieldData();

			int I = 0;
			// The outer loop starts a group at row I; the inner loop consumes every following row
			// with the same Str[1] key and counts in Ntx those that pass the date test.
			while (I < dataList.Count)
			{
				Str = StringUtilities.MBString.ConvertToStringArray(dataList[I]);
				Ntx = default(decimal);
				Cnl = MBString.Str_Num_Val(Str[1]);

				Rte = Cnl;
				while(Rte == Cnl)
				{
					// With VfyComp -1 a row counts when Str[2] is nonzero, Str[3] is zero and
					// Str[2] falls on or before Ldt; with 0 the same test uses Str[4] instead of
					// Str[2]. Any other value counts nothing, so no routes are written.
					if(VfyComp == -1) // Complete date
					{
						Idt=MBString.Str_Num_Val(Str[2]);
						Fyr=MBString.Str_Num_Val(Str[3]);
						if(Fyr==0 && Idt>0 && MBDate.Date2Num(Str[2])<=MBDate.Date2Num(Ldt))
						{
							Ntx=Ntx + 1;
						}
					}
					else
					{
						if(VfyComp == 0) // Between due and complete date.
						{
							Idt=MBString.Str_Num_Val(Str[4]);
							Byr=MBString.Str_Num_Val(Str[3]);
							if(Byr==0 && Idt>0 && MBDate.Date2Num(Str[4])<=MBDate.Date2Num(Ldt))
							{
								Ntx=Ntx + 1;
							}
						}
					}
					I += 1;
					if (I < dataList.Count)
					{
						Str = StringUtilities.MBString.ConvertToStringArray(dataList[I]);
						Rte = ZalriRix.StringUtilities.MBString.Str_Num_Val(Str[1]);
					}
					else
					{
						Rte = -1;
					}
				}
				if(Ntx>0)
				{
					Cnt+=1;
					GW.WriteLine(Cnl.ToString() + "\t" + Ntx.ToString());
				}
			}
			// The writer is disposed before the path is handed to Pst_Rcd together with the route
			// count, the label and the last date.
			GW.Dispose();
			Pst_Rcd(connection, Cnt, Rs, "Routes", Ldt);

		}
	}
}
