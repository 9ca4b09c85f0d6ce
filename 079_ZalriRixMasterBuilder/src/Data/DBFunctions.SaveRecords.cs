/*
 * Saves record screens and grids back to their tables through MiddleMan, and applies payments to
 * invoice and scheduled-payee totals. SaveGrid_NoLineNumber matches a grid's rows against the
 * table rows under a parent: it deletes the rows the grid no longer shows, updates changed rows
 * and inserts new ones. Dbs_Sav_Frm finds a form's key, decides between adding and updating, and
 * collects the changed control values through SaveField. Dbs_Upd_Inv posts a check against an
 * invoice, and Dbs_Scd_Pay_Totals totals an invoice's payee lines. Dbs_Mve_Prv and Dbs_Fnd_Prv
 * find the previous record by a search field and load its key into the form. Every method works on
 * the transaction or connection its caller passes, except Dbs_Fnd_Prv, which opens its own.
 */
using Sage.Data.Foundation;
using Sage.Data.Foundation.PrometheusData.Cache;
using Sage.Data.Foundation.PrometheusData.Queries;
using Sage.Diagnostics;
using NorveTor.DataAccess;
using NorveTor.DataAccessWrapper;
using NorveTor.Foundation;
using NorveTor.Logging;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.Documents.CompanySetup;
using ZalriRix.DataAccess.PearIntegration;
using ZalriRix.DataIntegration;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.PmMbacco33;
using ZalriRix.MasterBuilder.CodePort.PmMbacco37;
using ZalriRix.MasterBuilder.CodePort.PmMbacco52;
using ZalriRix.MasterBuilder.CodePort.PmMbini98;
using ZalriRix.MasterBuilder.CodePort.PmMbrpt36;
using ZalriRix.MasterBuilder.MasterBuilderSettings;
using ZalriRix.MasterBuilder.MBP;
using ZalriRix.MasterBuilder.Observer;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
using System.Windows.Input;

namespace ZalriRix.MasterBuilder.Data
{
	internal partial class DBFunctions
	{
		/// <summary>
		/// Parent values in parentFields limit which table rows belong to the grid, and they also
		/// give inserted rows their parent link; for some tables they are rewritten below. A
		/// non-empty newGridTag replaces the grid's Tag as the comma-separated list of column
		/// fields.
		/// </summary>
		public static void SaveGrid_NoLineNumber(Transaction transaction, string table, MBGrid GridX,
			Dictionary<string, string> parentFields, string newGridTag)
		{
			string[]					FldDat = null;
			int							Cnt;
			string						DsplyFlds;
			string						KeyVal;
			bool						IsIntErr = false;
			Dictionary<int, string>		rowGuids;
			int							IdnNum;
			List<string>				intTypFields;
			MiddleMan.FldPrp			fieldProps;
			string						sqlWhere;
			string						sqlAllIds;
			RowData						allIds;
			List<string>				existingIds;
			List<string>				missingIds;
			string[]					tmpArr;
			string						val;
			string						parentSearchVal;

			// Maps each grid row index to that row's _idnum; both the delete pass and the
			// existence check below depend on it.
			rowGuids = GridX.GetRowGUIDs();

			// Holds the field name for each grid column. Column 0 never gets a name, because Cnt
			// is raised before it is used.
			string[] arrEtl = new string[GridX.Cols];
			for (int indexToRemove = 0; indexToRemove < arrEtl.Length; indexToRemove++)
			{
				arrEtl[indexToRemove] = string.Empty;
			}

			if (newGridTag.Length > 0)
			{
				DsplyFlds = newGridTag;
			}
			else
			{
				DsplyFlds = GridX.Tag.ToString();
			}

			Cnt = 0;
			IdnNum = 0;
			intTypFields = new List<string>();
			fieldProps = new MiddleMan.FldPrp();

			while (DsplyFlds.Length > 0)
			{
				Cnt++;
				// Each listed field is trimmed and cut to its last six characters, so
				// "abcdef.ghijkl" becomes "ghijkl".
				string tmpVar = MBString.Str_Nxt_Str(1, ref DsplyFlds, ",").Trim();
				arrEtl[Cnt] = tmpVar.Substring(Math.Max(0, tmpVar.Length - 6));
                // Remembers which column holds the row's _idnum. If no column is _idnum, IdnNum
                // stays 0.
                if (arrEtl[Cnt].ToLower() == "_idnum")
				{
					IdnNum = Cnt;
				}
				else
				{
					string dsplyKey = table + "." + arrEtl[Cnt];
					MiddleMan.Dbs_Get_Prp(dsplyKey, ref fieldProps);

					// Fields of type "Y" are passed on to PopulateRecordDataInfoFromGridRow in
					// intTypFields.
					if (fieldProps.FldTyp.ToUpper() == "Y")
					{
						intTypFields.Add(arrEtl[Cnt]);
					}
				}
			}

			// Joins the non-empty parent values with And. _idref values are quoted; other values
			// are inserted as numbers.
			sqlWhere = " Where ";
			string wherePrefix = string.Empty;

			foreach (KeyValuePair<string, string> pair in parentFields)
			{
				if(pair.Value.Length > 0)
                {
                    if (pair.Key.ToLower() == "_idref")
					{
						sqlWhere += wherePrefix + pair.Key + " = '" + pair.Value + " '";
					}
					else
					{
						sqlWhere += wherePrefix + pair.Key + " = " + pair.Value;
					}
					wherePrefix = " And ";
				}
			}

			// Records without a parent field are selected without a where clause.
			if (sqlWhere == " Where ")
			{
				sqlWhere = string.Empty;
			}

			// Reads every _idnum in the table under the parent filter, or in the whole table when
			// there is no filter.
			sqlAllIds = "Select _idnum from " + table + sqlWhere;

			allIds = MiddleMan.ReadData(transaction, sqlAllIds);

			existingIds = allIds.GetFieldData();
			missingIds = new List<string> ();

			tmpArr = new string[2];
			foreach(string row in existingIds)
			{
				// Splits the returned row; the code reads the id from element 1.
				tmpArr = MBString.ConvertToStringArray(row);

				// Ids that no grid row carries are collected and deleted in the next loop.
				if (!rowGuids.ContainsValue(tmpArr[1]))
				{
					missingIds.Add(tmpArr[1]);
				}
			}

			// Delete records which have been removed from the grid
			foreach(string id in missingIds)
			{
				Dictionary<string, string> tmpDict = new Dictionary<string, string>();
				tmpDict.Add("_idnum", id);
				MiddleMan.DeleteRecord(transaction, table, tmpDict);
			}

			// Mark records in the grid that don't exist in the database.
			foreach(KeyValuePair<int, string> row in rowGuids)
			{
				Dictionary<string, string> tmpDict = new Dictionary<string, string>();
				tmpDict.Add("_idnum", row.Value);

				// A grid row whose id is not in the table is tagged DIRTY, so the save loop below
				// inserts it.
				if (!MiddleMan.RecordExists(transaction, table, tmpDict))
				{
					GridX.GetRow(row.Key).Tag = "DIRTY";
				}
			}

			val = string.Empty;
			DsplyFlds = string.Empty;
			parentSearchVal = string.Empty;

			if (parentFields.Count > 0)
			{
				// Takes the first parent key without its table prefix, so "abc.def" becomes "def".
				// It is used as the search field when parentFields is rebuilt.
				parentSearchVal = parentFields.First().Key.ToString();
				if (parentSearchVal.Contains("."))
				{
					parentSearchVal = parentSearchVal.Substring(parentSearchVal.IndexOf(".") + 1);
				}
			}

			// For the listed tables, the first parent value is a record number in the parent table
			// named in DsplyFlds. For calnte, the parent key loses its first seven characters; a
			// shorter key makes Substring throw ArgumentOutOfRangeException.
			switch (table.ToLower())
			{
				case "benfit":
					// First() throws InvalidOperationException when parentFields is empty.
					val = parentFields.First().Value;
					DsplyFlds = "paygrp";
					break;
				case "calnte":
					string tmp = parentFields.First().Value;
					string parentFld = parentFields.First().Key.Substring(7);
					parentFields.Clear();
					parentFields.Add(parentFld, tmp);
					break;
				case "emppay":
				case "emphre":
				case "emptrn":
				case "emplic":
					val = parentFields.First().Value;
					DsplyFlds = "employ";
					break;
				case "eqpmln":
					val = parentFields.First().Value;
					DsplyFlds = "eqpmnt";
					break;
				case "jobpgp":
				case "scdlen":
					val = parentFields.First().Value;
					DsplyFlds = "actrec";
					break;
				case "srvloc":
				case "referl":
				case "srveqp":
					val = parentFields.First().Value;
					DsplyFlds = "reccln";
					break;
				case "vndcrt":
					val = parentFields.First().Value;
					DsplyFlds = "actpay";
					break;
				case "vndprc":
				case "invqty":
					val = parentFields.First().Value;
					DsplyFlds = "tkfprt";
					break;
			}

			// Rebuilds the parent link as _idref set to the parent's _idnum (found by recnum =
			// val), plus the search field with its original value. For example, eqpmln with parent
			// value 12 gets the _idnum of the eqpmnt row whose recnum is 12.
			if (val.Length > 0 && DsplyFlds.Length > 0 && parentSearchVal.Length > 0)
			{
				parentFields.Clear();
                string tmpVal = MiddleMan.GetField(transaction, DsplyFlds, "_idnum", val, "recnum");

                parentFields.Add("_idref", tmpVal);
                parentFields.Add(parentSearchVal, val);
            }

			// Add newly inserted records
			for(int row = 1; row < GridX.Rows; row++)
			{
				object tag = GridX.GetRow(row).Tag;
				if(tag != null && tag.ToString() == "DIRTY")
				{
					FldDat = new string[GridX.Cols];
					GridManager.Grd_Gtl(GridX, row, FldDat);

					bool intIsNotNull = true;

                    // intIsNotNull stays true only when columns 1 through Cols-2 are all empty;
                    // the last column is not checked.
                    for (int i = 1; i < FldDat.Length -1; i++)
                    {
                        if (FldDat[i].Length > 0)
                        {
                            intIsNotNull = false;
                            break;
                        }
                    }
                    if (intIsNotNull)
                    {
                        // An empty row that already has an _idnum is deleted from the table; an
                        // empty row without one is skipped.
                        if (FldDat[IdnNum].Length > 0)
                        {
                            MiddleMan.DeleteRecord(transaction, table, FldDat[IdnNum], "_idnum");
                        }
                    }
                    else if (FldDat[IdnNum].Length > 0)
					{
						// For vndrmt, column 1 holds the vendor's record number, and its actpay
						// _idnum becomes the only parent field. The replaced parentFields also
						// carries over to the rows that follow.
						if (table.ToLower() == "vndrmt")
						{
							val = MBString.Str_Num_Val(FldDat[1]).ToString();
							DsplyFlds = "actpay";
							parentFields = new Dictionary<string, string>();
							string tmpVal = MiddleMan.GetField(transaction, DsplyFlds, "_idnum", val, "recnum");
                            parentFields.Add("_idref", tmpVal);
                        }
						var fieldData = PopulateRecordDataInfoFromGridRow(parentFields, IsIntErr, row, IdnNum, arrEtl, FldDat, intTypFields);
						
						// A row that already has an _idnum is updated in place by that id.
						MiddleMan.IsUpdatedRecord(transaction, table, fieldData, FldDat[IdnNum], "_idnum");
					}
					else
					{
						// Add a new row
						if (table.ToLower() == "vndrmt")
						{
							val = MBString.Str_Num_Val(FldDat[1]).ToString();
							DsplyFlds = "actpay";
							parentFields = new Dictionary<string, string>();
							string tmpVal = MiddleMan.GetField(transaction, DsplyFlds, "_idnum", val, "recnum");
                            parentFields.Add("_idref", tmpVal);
                        }
						var fieldData = PopulateRecordDataInfoFromGridRow(parentFields, IsIntErr, row, IdnNum, arrEtl, FldDat, intTypFields);

						// With no parent fields the row is inserted as a parent record; otherwise
						// it is inserted as a child of parentFields.
						if (parentFields.Count == 0)
						{
							MiddleMan.AddNewParentRecord(transaction, table, fieldData, out KeyVal);
						}
						else
						{
							MiddleMan.AddNewChildRecord(transaction, table, fieldData, out KeyVal);
						}

						// Writes the new key into the _idnum column, so a later save updates the
						// row instead of inserting it again.
						GridX.set_TextMatrix(row, IdnNum, KeyVal);
					}
				}
			}
		}

		/// <summary>
		/// DataField must read "tttttt.ffffff". Its first six characters must match recordTable
		/// exactly, case included, and the text from the eighth character on is the field name.
		/// Controls bound elsewhere, controls with no field name, and control types not listed here
		/// add nothing. A value is added only for a new record or a control that reports
		/// DataChanged.
		/// </summary>
		public static void SaveField(
			System.Windows.Forms.Control currentControl, bool isNewRecord, string recordTable,
			ref List<RecordDataInfo> fieldData)
		{
			string DataFld = TypeResolver.GetControlDataField(currentControl).Trim();

			// Ensure we only save data fields
			string dataFldTbl = DataFld.Substring(0, Math.Min(DataFld.Length, 6));
			string dataFldNme = DataFld.Substring(Math.Min(DataFld.Length, 7));
			if (dataFldTbl != recordTable || dataFldNme.Length == 0)
			{
				return;
			}

			if (currentControl is VbxTextBox)
			{
				VbxTextBox TextBox = (VbxTextBox)currentControl;

				// A text box at control-array index 0 is never saved here. Dbs_Sav_Frm adds the
				// key from the first Text1 element itself.
				if ((isNewRecord || TextBox.DataChanged) && ControlArrays.GetControlIndex(currentControl) > 0)
				{
					MiddleMan.FldPrp Fld = new MiddleMan.FldPrp();
					MiddleMan.Dbs_Get_Prp(DataFld, ref Fld);

					string txtDta = TextBox.Text;

					// A type "Y" field keeps only its first character, so "Yes" becomes "Y".
					if (Fld.FldTyp == "Y" && txtDta.Length > 1)
					{
						txtDta = txtDta.Substring(0, 1);
					}

					// Stores "Inactive" in the inactv field as "1"; any other text is stored as
					// typed.
					if (dataFldNme == "inactv" && txtDta.ToLower() == "inactive")
					{
						txtDta = "1";
					}

					fieldData.Add(new RecordDataInfo(dataFldNme, txtDta));
				}
			}
			else if (currentControl is VbxComboBox)
			{
				VbxComboBox cmbBox = (VbxComboBox)currentControl;

				if (isNewRecord || cmbBox.DataChanged)
				{
					fieldData.Add(new RecordDataInfo(dataFldNme, ListBoxManager.Lst_Cmb_Val(cmbBox).ToString()));
				}
			}
			else if (currentControl is VbxCheckBox)
			{
				VbxCheckBox chkBox = (VbxCheckBox)currentControl;

				if (isNewRecord || chkBox.DataChanged)
				{
					// Stores the check state as its integer value.
					fieldData.Add(new RecordDataInfo(dataFldNme, Convert.ToInt32(chkBox.CheckState).ToString()));
				}
			}
			else if (currentControl is WpfTextBox)
			{
				WpfTextBox TextBox = (WpfTextBox)currentControl;

				if (isNewRecord || TextBox.DataChanged)
				{
					fieldData.Add(new RecordDataInfo(dataFldNme, TextBox.Text));
				}
			}
		}

		/// <summary>
		/// Takes the key from the first element of the form's Text1 array. The returned decimal is
		/// the saved key, parentID receives the record's _idnum, and recordList gets the key at its
		/// front.
		/// </summary>
		public static decimal Dbs_Sav_Frm(Transaction transaction, ref string recordList, string tableName, Form FormX,
			string IdxRcd, out string parentID)
		{
			List<RecordDataInfo> fieldData = new List<RecordDataInfo>();
			bool isNewRecord = true;
			parentID = string.Empty;
			GlobalConstants.AssNew = 0;

			Dictionary<string, string> searchCriteria = new Dictionary<string, string>();

			VbxTextBox[] pKeyTextBox = TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(FormX, "Text1");

			string pKeyFld = pKeyTextBox[0].DataField;
			// Takes the six characters after the first dot of the key's DataField. Fewer than six
			// makes Substring throw.
			string fldName = pKeyFld.Substring(pKeyFld.IndexOf(".") + 1, 6);
			string txtBox = pKeyTextBox[0].Text;

			// If the txtbox is ZERO or EMPTY grab next available number based on field
			if (MBString.Str_Num_Val(txtBox) == 0)
			{
				// A generated key means a new record, so isNewRecord stays true.
				txtBox = MiddleMan.GetNextField(transaction, tableName, fldName);
			}
			else
			{
				// Determine whether adding or editing!
				txtBox = MBString.Str_Num_Val(txtBox).ToString();
				// Ledger subaccounts are found by the ctract and recnum pair when IdxRcd is given;
				// every other table is searched by the key field alone.
				if (IdxRcd.Length != 0 && tableName.ToUpper() == "LGRSUB")
				{
					searchCriteria.Add("ctract", IdxRcd);
					searchCriteria.Add("recnum", txtBox);
				}
				else
				{
					searchCriteria.Add(fldName, txtBox);
				}

				if (MiddleMan.RecordExists(transaction, tableName, searchCriteria))
				{
					isNewRecord = false;
				}
				else
				{
					// A typed key that is not in the table leaves the key box editable, and the
					// record is added.
					pKeyTextBox[0].ReadOnly = false;
				}
			}

			// Loop through each control to test for dirty data to save
			List<Control> ChildList = new List<Control>();
			ControlArrays.GetNestedChildControls(FormX, ChildList);

			// Add pkeyfldName to the fieldData unless it is empty!
			if (txtBox.Length > 0)
			{
				// The key is always part of fieldData, for inserts and updates alike.
				fieldData.Add(new RecordDataInfo(fldName, txtBox));
			}

			foreach (Control ctrl in ChildList)
			{
				SaveField(ctrl, isNewRecord, tableName, ref fieldData);
			}

			ChildList.Clear();
			//Finalize new record with last added recordnum to recordlist too

			if (isNewRecord)
			{
				decimal newID = MiddleMan.AddNewParentRecord(transaction, tableName, fieldData, out parentID, out bool providedKeyHasBeenQuashed);

                // When the key given on insert was replaced, the returned number becomes the key
                // put into recordList and returned to the caller.
                if (providedKeyHasBeenQuashed)
				{
					txtBox = newID.ToString();
				}
            }
			else
			{
				MiddleMan.IsUpdatedRecord(transaction, tableName, fieldData, searchCriteria);
				parentID = MiddleMan.GetField(transaction, tableName, "_idnum", searchCriteria);
			}

			// For example, key 105 with recordList "101\t" gives "105\t101\t"; a list that already
			// starts with "105\t" is left alone.
			if (!recordList.StartsWith(txtBox.ToString() + "\t"))
			{
				recordList = txtBox.ToString() + "\t" + recordList;
			}

			return MBString.Str_Num_Val(txtBox);
		}

		/// <summary>
		/// Wraps the single field and value into criteria for the dictionary overload.
		/// </summary>
		public static bool Dbs_Del_Rcd(Transaction transaction, string table, string searchValue, string searField, int NoFndMsg)
		{
			Dictionary<string, string> criteria = new Dictionary<string, string>();
			criteria.Add(searField, searchValue);
			return Dbs_Del_Rcd(transaction, table, criteria, NoFndMsg);
		}

		/// <summary>
		/// Returns the result of MiddleMan.DeleteRecord for the rows matching every entry in
		/// criteria.
		/// </summary>
		public static bool Dbs_Del_Rcd(Transaction transaction, string table, Dictionary<string, string> criteria, int NoFndMsg)
		{
			return MiddleMan.DeleteRecord(transaction, table, criteria);
		}

		/// <summary>
		/// Sets lgrtrn.amt199 to Amt on the row whose lgrrec equals the given number.
		/// </summary>
		public static void Dbs_Upd_199(Transaction transaction, decimal ledgerRereerenceNumber, decimal Amt)
		{
			MiddleMan.IsUpdatedField(transaction, "lgrtrn", "amt199", Amt.ToString(), ledgerRereerenceNumber.ToString(),
				"lgrrec", false);
		}

		/// <summary>
		/// Throws when the invoice's recnum is not found, before anything is written. The invoice
		/// row is updated first, and the payee line only afterwards when strSecondPayee is
		/// non-empty.
		/// </summary>
		public static void Dbs_Upd_Inv(Transaction transaction, decimal curInvRecNum, decimal curCheckAmount, decimal curCheckDisc,
			string strSecondPayee)
		{
			if (!MiddleMan.RecordExists(transaction, "acpinv", curInvRecNum.ToString(), "recnum"))
			{
				throw new Exception("Posting halted: Invoice not found!");
			}


			decimal curInvTtl, curInvBal, curInvNet, curRetain, curAmtPad, curDscTkn, curDscAvl, curSetPay;
			curInvTtl = new decimal(0);
			curInvBal = new decimal(0);
			curInvNet = new decimal(0);
			curRetain = new decimal(0);
			curAmtPad = new decimal(0);
			curDscTkn = new decimal(0);
			curDscAvl = new decimal(0);
			curSetPay = new decimal(0);
			int lngStatus;

			string trmsql, updsql;
			string[] fldarr;
			string strScdPayLin;
			decimal curLinAmt, curLinPad, curLinBal, curLinSet;
			string strBalnceFlds, strBalnceVals, strAmtPadFlds;

			strAmtPadFlds = MiddleMan.GetField(transaction, "acpinv",
				"status,invttl,amtpad,dsctkn,retain,dscavl,setpay", curInvRecNum.ToString(), "recnum");

			// The tab-separated values are read in the order of the field list above.
			lngStatus = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strAmtPadFlds, "\t"));
			curInvTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strAmtPadFlds, "\t"));
			curAmtPad = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strAmtPadFlds, "\t"));

			curDscTkn = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strAmtPadFlds, "\t"));

			curRetain = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strAmtPadFlds, "\t"));
			curDscAvl = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strAmtPadFlds, "\t"));
			curSetPay = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strAmtPadFlds, "\t"));

			curAmtPad = curAmtPad + curCheckAmount;
			curDscTkn = curDscTkn + curCheckDisc;

			// Paid in full within half a cent gives status 4 and zeroes every open amount. For
			// example, total 1000, already paid 600, check 390 with discount 10 leaves 0.
			if (Math.Abs(curInvTtl - curAmtPad - curDscTkn) < new decimal(.005))
			{
				lngStatus = 4;
				curRetain = 0;
				curInvNet = 0;
				curDscAvl = 0;
				curSetPay = 0;
				curInvBal = 0;
			}
			else
			{
				// The retainage is capped at the remaining balance. For a credit invoice (negative
				// total) the comparison runs the other way. For example, total 1000 with 900 paid
				// and retain 150 gives retain 100 and net 0.
				if (curInvTtl < decimal.Zero)
				{
					if (curRetain < curInvTtl - curAmtPad - curDscTkn)
					{
						curRetain = curInvTtl - curAmtPad - curDscTkn;
					}
				}
				else
				{
					if (curRetain > curInvTtl - curAmtPad - curDscTkn)
					{
						curRetain = curInvTtl - curAmtPad - curDscTkn;
					}
				}

				curInvBal = curInvTtl - curAmtPad - curDscTkn;
				curInvNet = curInvTtl - curAmtPad - curDscTkn - curRetain;
				// Discount available and amount set to pay are reduced by what this check used.
				curDscAvl = curDscAvl - curCheckDisc;
				curSetPay = curSetPay - curCheckAmount;
			}

            List<RecordDataInfo> tmpFld = new List<RecordDataInfo>();
            tmpFld.Add(new RecordDataInfo("amtpad", curAmtPad.ToString()));
            tmpFld.Add(new RecordDataInfo("DscTkn", curDscTkn.ToString()));
            // TtlPad is stored as paid plus discount taken.
            tmpFld.Add(new RecordDataInfo("TtlPad", (curAmtPad + curDscTkn).ToString()));
            tmpFld.Add(new RecordDataInfo("Retain", curRetain.ToString()));
            tmpFld.Add(new RecordDataInfo("InvBal", curInvBal.ToString()));
            tmpFld.Add(new RecordDataInfo("InvNet", curInvNet.ToString()));
            tmpFld.Add(new RecordDataInfo("DscAvl", curDscAvl.ToString()));
            tmpFld.Add(new RecordDataInfo("SetPay", curSetPay.ToString()));
            tmpFld.Add(new RecordDataInfo("Status", lngStatus.ToString()));

            Dictionary<string, string> tmpCriteria = new Dictionary<string, string>();
            tmpCriteria.Add("recnum", curInvRecNum.ToString());


            MiddleMan.IsUpdatedField(transaction, "acpinv", tmpFld, tmpCriteria, false);
            // Now Update Preferred Payee, if required
            if (strSecondPayee.Length > 0)
			{
				strSecondPayee = MBString.Str_Pad_Wrd(strSecondPayee, 50, false);
				strBalnceFlds = "linnum,amount,amtpad,setpay"; // get line
				trmsql = "Select " + strBalnceFlds + " From scdpay Where recnum  = " + curInvRecNum.ToString() + " And UCase$(paynme) = '" + strSecondPayee.Replace("'", "''") + " '";
				fldarr = new string[5];

				RowData dr = MiddleMan_Extensions.ReadData(transaction, trmsql);
				List<string> data = dr.GetFieldData();
				if (data.Count > 0)
				{
					fldarr = MBString.ConvertToStringArray(data[0]);
					// Elements 1 to 4 are linnum, amount, amtpad and setpay. The amount set to pay
					// counts as paid. For example, amount 500, amtpad 200 and setpay 100 give
					// amtpad 300, balnce 200 and setpay 0.
					strScdPayLin = MBString.Str_Num_Val(fldarr[1]).ToString();
					curLinAmt = MBString.Str_Num_Val((fldarr[2]));
					curLinPad = MBString.Str_Num_Val((fldarr[3])) + MBString.Str_Num_Val((fldarr[4]));

					curLinBal = curLinAmt - curLinPad;
					curLinSet = 0;
					strBalnceFlds = "amtpad,balnce,setpay";
					strBalnceVals = curLinPad + "," + curLinBal + "," + curLinSet;
					updsql = "Select " + strBalnceFlds + " from scdpay where recnum = " + curInvRecNum.ToString() + " and linnum = " + strScdPayLin;

					// Writes the comma-separated values into the listed fields of the selected
					// payee line.
					MiddleMan.Dbs_Upd_Qry(transaction, updsql, strBalnceFlds, strBalnceVals);
				}
			}
		}

		/// <summary>
		/// Returns the raw first row of the match, or an empty string when there is none. FldTyp
		/// decides quoting: "N" compares numbers, "D" wraps dates in #, and anything else compares
		/// upper-case text.
		/// </summary>
		public static string Dbs_Mve_Prv(Transaction transaction, string TblNme, ref string SchStr, string TagNme,
			string recnum, MiddleMan.FldPrp FldInf)
		{
			string cdbmvePrv = string.Empty;
			string Strsql, Temsql;
			string rtnDta = string.Empty;
			Dbs_Cbs_Err("Dbs_Mve_Prv");
			// The table's field at ordinal 0 serves as the key, for both the key condition and the
			// sort.
			string idxNme = DataDefs.GetFieldNameFromOrdinalPosition(TblNme, 0);
			Strsql = "Select " + idxNme + " from " + TblNme;

			var strOrder = " Order By " + TagNme + " desc, " + idxNme + " desc";


			// A recnum that is not in the table is dropped, so the first search finds the highest
			// key with the same search value.
			if (!MiddleMan.RecordExists(transaction, TblNme, recnum, idxNme))
			{
				recnum = String.Empty;
			}

			// Build the criteria string
			string strSchStr = string.Empty;

			if (FldInf.FldTyp == "N")
			{
				strSchStr = " Where " + TagNme + " = " + MBString.Str_Num_Val(SchStr).ToString();

				if (recnum.Length != 0)
				{
					strSchStr = strSchStr + " And " + idxNme + " < " + recnum;
				}
			}
			else if (FldInf.FldTyp == "D")
			{
				strSchStr = " Where " + TagNme + " = #" + SchStr.Replace("#", string.Empty).Replace("'", "''") + "#";

				if (recnum.Length != 0)
				{
					strSchStr = strSchStr + " And " + idxNme + " < " + recnum;
				}
			}
			else
			{
				strSchStr = " Where Ucase$(" + TagNme + ") = '" + SchStr.ToUpper().Replace("'", "''") + " '";

				if (recnum.Length != 0)
				{
					strSchStr = strSchStr + " And " + idxNme + " < " + recnum;
				}
			}

			// Tables with an inactv column leave inactive rows out.
			if (MiddleMan.TableHasInactiveColumn(TblNme.ToLower()))
			{
				strSchStr = strSchStr + " And " + TblNme + ".inactv = 0";
			}

			// Sorting descending and taking the top row picks the nearest preceding record.
			RowData dr = MiddleMan.ReadData(transaction, Strsql + strSchStr + strOrder, true, out Temsql, " top 1 ", false, false);

			if (dr.Count() > 0)
			{
				List<string> data = dr.GetFieldData();
				rtnDta = data[0];
			}
			else
			{
				// Fix record is less than current codepath
				if (FldInf.FldTyp == "N")
				{
					// The second pass drops the key condition and looks for the greatest strictly
					// smaller search value.
					strSchStr = " Where " + TagNme + " < " + MBString.Str_Num_Val(SchStr).ToString();
				}
				else if (FldInf.FldTyp == "D")
				{
					strSchStr = " Where " + TagNme + " < #" + SchStr.Replace("#", string.Empty).Replace("'", "''") + "#";
				}
				else
				{
					strSchStr = " Where Ucase$(" + TagNme + ") < '" + SchStr.ToUpper().Replace("'", "''") + " '";
				}

				if (MiddleMan.TableHasInactiveColumn(TblNme.ToLower()))
				{
					strSchStr = strSchStr + " And " + TblNme + ".inactv = 0";
				}

				dr = MiddleMan.ReadData(transaction, Strsql + strSchStr + strOrder, true, out Temsql, " top 1 ", false, false);

				if (dr.Count() > 0)
				{
					List<string> data = dr.GetFieldData();
					rtnDta = data[0];
				}
			}

			return rtnDta;
		}

		/// <summary>
		/// Runs only for a field whose FndBtn is 1. Returns true when the lookup finishes. An
		/// exception is logged, and it is rethrown only when it happens outside the span where
		/// BEnable is true; inside that span it makes the method return false.
		/// </summary>
		public static bool Dbs_Fnd_Prv(VbxTextBox TextX)
		{
			bool BEnable = false;
			decimal numIdx;
			numIdx = 0;
			string srcString = string.Empty;
			string fldString = string.Empty;
			string tblString = string.Empty;
			Dbs_Cbs_Err("Dbs_Fnd_Prv");
			try
			{
				if (TextX.DataField.Length != 0)
				{
					MiddleMan.FldPrp fldInfo = MiddleMan.Dbs_Get_Prp_New(TextX.DataField);
					if (fldInfo.FndBtn == 1)
					{
						// The table is the first six characters of DataField and the field is the
						// last six.
						tblString = Convert.ToString(TextX.DataField).Substring(0, Math.Min(Convert.ToString(TextX.DataField).Length, 6)); // Left(TextX.DataField, 6)
						fldString = Convert.ToString(TextX.DataField).Substring(Convert.ToString(TextX.DataField).Length - Math.Min(Convert.ToString(TextX.DataField).Length, 6)); // Right(TextX.DataField, 6)
						srcString = TextX.Text.ToUpper();
						srcString = srcString.Replace("\"", "'");

						BEnable = true;
						VbxTextBox[] pKeyTextBox = TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(TextX.FindForm(), "Text1");
						using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							using (Transaction transaction = connection.BeginNoopTransaction("", false))
							{
                                // A result that is empty or not a number becomes 0 through
                                // Str_Num_Val.
                                numIdx = MBString.Str_Num_Val(Dbs_Mve_Prv(transaction, tblString, ref srcString, fldString, pKeyTextBox[0].Text, fldInfo));
								transaction.Commit();
							}
						}

						// Zero means nothing earlier was found, and the form is left as it is.
						if (numIdx > 0)
						{
							pKeyTextBox[0].Enabled = true;

							FormManager.Frm_Set_Fcs(pKeyTextBox[0]);

							pKeyTextBox[0].Text = numIdx.ToString();

							// The flag is raised only while focus moves back to TextX, and cleared
							// right after.
							GlobalConstants.SkipDisplayRecordSetFocus = true;
							FormManager.Frm_Set_Fcs(TextX);
							GlobalConstants.SkipDisplayRecordSetFocus = false;
						}

						BEnable = false;
					}
				}

				return true;
			}
			// Error Recovery
			catch(Exception e)
			{
				Log.Exception(e, "", "");
				if (!BEnable)
				{
					throw e;
				}
			}
			return false;
		}

		/// <summary>
		/// The totals are reset to zero first, so an invoice with no payee lines returns zeros.
		/// Elements 1 to 4 of each row are amount, amtpad, balnce and setpay.
		/// </summary>
		public static void Dbs_Scd_Pay_Totals(Connection connection, decimal curInvRecNum, ref decimal curAmountTotal,
			ref decimal curAmtPadTotal, ref decimal curBalnceTotal, ref decimal curSetPayTotal)
		{
			string[] flds = new string[5];
			curAmountTotal = decimal.Zero;
			curAmtPadTotal = decimal.Zero;
			curBalnceTotal = decimal.Zero;
			curSetPayTotal = decimal.Zero;
			string allfields = "amount, amtpad, balnce, setpay";
			string strsql = "Select " + allfields + " from scdpay where recnum = " + curInvRecNum.ToString();

			RowData dr = MiddleMan_Extensions.ReadData(connection, strsql);
			List<string> data = dr.GetFieldData();
			foreach (string line in data)
			{
				flds = MBString.ConvertToStringArray(line);
				curAmountTotal = curAmountTotal + MBString.Str_Num_Val(flds[1]);
				curAmtPadTotal = curAmtPadTotal + MBString.Str_Num_Val(flds[2]);
				curBalnceTotal = curBalnceTotal + MBString.Str_Num_Val(flds[3]);
				curSetPayTotal = curSetPayTotal + MBString.Str_Num_Val(flds[4]);
			}
		}

		/// <summary>
		/// Runs the three Dbs_Vfy_Grp checks in order and stops at the first one that returns
		/// non-zero. Returns true when any of them did.
		/// </summary>
		public static bool Dbs_Vfy_Grp_CostTypes(Connection connection)
		{
			bool iferrEvifFire = false;
			bool evifSomeError = false;

			// Labor/Cost V-Grp
			if (Dbs_Vfy_Grp(connection, 6, 5, 0, true) != 0)
			{
				evifSomeError = true;
			}
			else
			{
				// Object/Cost V-Grp
				if (Dbs_Vfy_Grp(connection, 6, 3, 0, true) != 0)
				{
					evifSomeError = true;
				}
				else
				{
					//  Cost Center Suffix V-Grp
					if (Dbs_Vfy_Grp(connection, 8, 2, 0, false) != 0)
					{
						evifSomeError = true;
					}
				}
			}

			if (evifSomeError)
			{
				iferrEvifFire = true;
			}
			return iferrEvifFire;
		}

		public static string GetTableDescription(string tableName)
		{
			MiddleMan.FldPrp field;
			// The table description is stored on field 0's properties, under the lower-case table
			// name plus "¦0". An unknown table returns an empty string.
			if (MiddleMan.fieldProps_ByTableAndFieldNum.TryGetValue(tableName.ToLower() + "¦0", out field))
			{
				return field.TblDsc;
			}
			return string.Empty;
		}
	}
}
