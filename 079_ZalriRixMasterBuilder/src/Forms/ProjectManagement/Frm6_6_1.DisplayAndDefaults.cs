/*
 * Loads one purchase-order record into the form and applies job, tax-district and vendor defaults
 * to it, and routes toolbar and view buttons to the form's menu handlers. Dsp_Rcd drives the
 * display. It loads the header through DBFunctions.Dbs_Dsp_Rcd and fills Grid1 from pcorln. It
 * then calls Get_Vnd_Dft, GetTaxDistrictCostTypeTaxability and GetJobCostTypeTaxability, sets
 * which fields, buttons and menus are usable, and finally copies the header and lines into
 * _poDisplayed. Two arrays, TaxDistrictCostTypeTaxable and JobCostTypeTaxable, use slots 1 to 9
 * and are combined per row by GetTaxableRowDefault. The shared Changes flag is set to -1 when the
 * record is edited and to 0 when it is clean.
 */
using System;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{

	internal partial class Frm6_6_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		#region Public Methods

		/// <summary>
		/// Shows record RcdNum. While one display is running, isDisplaying is true and any nested
		/// call returns at once; Application.DoEvents below can let such a call in. The flag is
		/// cleared only on the last line.
		/// </summary>
		private void Dsp_Rcd(NorveTor.SQL.Connection connection, decimal RcdNum)
		{
			if (this.isDisplaying)
			{
				return;
			}
			this.isDisplaying = true;
			int lretval = 0;
			string vender = string.Empty;
			int BytesRequested = 0;
			string LodAttrVal = string.Empty;
			string recSelectForSelSql = string.Empty;
			// Per-record state is reset before loading, so nothing from the previously shown
			// record carries over.
			this.Changes = 0;
			this._poDisplayed = null;
			this.displayedVendorChangedMessage = false;
			int LinesNumber = -1;
			// The result picks one of three paths. On -1 the header is loaded and the lines,
			// defaults and edit rules follow. On 0 the history lists are cleared and custom fields
			// refreshed. Any other value clears Changes and starts a new record.
			int rv = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, vender, ref LinesNumber);
			if (rv == -1)
			{
				this._dropMan.ClearAll();
				// Reads job (Text1[3]), record number (Text1[0]) and the trimmed Text1[1] after
				// Dbs_Dsp_Rcd has filled those boxes.
				this._dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[3].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text), this.Text1[1].Text.Trim());
				this._udfMan.ClearAll();
				this._udfMan.Populate(this.ThsFle, RcdNum);
				this._udfMan.ParentRecordExists = true;
				// The custom-fields screen opens only when it is the bolted entry screen and the
				// record actually has UDF data.
				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				{
					ShowCustomFieldsScreen(true, true);
				}
				// LckEdt takes the CheckState value of Check1[2]: 0 when unchecked, 1 when
				// checked, 2 when indeterminate.
				LckEdt = (int)this.Check1[2].CheckState;
				// These names serve both as the SELECT list and as the grid's column map; the line
				// loop below looks values up by the same "pcorln.xxx" names. Ordering by linnum
				// keeps grid rows in stored line order.
				recSelectForSelSql = "pcorln.prtnum,pcorln.prtdsc,pcorln.alpnum,pcorln.untdsc,pcorln.linqty,pcorln.linprc,pcorln.extttl,pcorln.rcvdte,pcorln.currnt,pcorln.cancel,pcorln.gstsbj,pcorln.pstsbj,pcorln.hstsbj,pcorln.cstcde,pcorln.csttyp,pcorln.taxabl,pcorln.invloc,pcorln.lgract,pcorln.subact,pcorln.usrdf1,pcorln.ntetxt,pcorln._idnum";
				LodAttrVal = "Select " + recSelectForSelSql + " from pcorln where pcorln.recnum = " + RcdNum.ToString() + " order by pcorln.linnum";
				BytesRequested = DBFunctions.ReadGrid(connection, LodAttrVal, recSelectForSelSql, this.Grid1, this.Text2);
				// this.canadaTaxCode is cleared first, so Get_Vnd_Dft does not compare its result
				// with the code of the record shown before.
				this.canadaTaxCode = 0;
				// The code returned here is kept, and it is what a later Get_Vnd_Dft call compares
				// against to detect a tax-code change.
				this.canadaTaxCode = this.Get_Vnd_Dft(connection);
				// District flags are loaded before job flags. GetJobCostTypeTaxability resets the
				// job array and refills it only when the job's sales tax matches the district
				// shown.
				this.GetTaxDistrictCostTypeTaxability(connection);
				this.GetJobCostTypeTaxability(connection);
				if (this.IsShowingFieldHistory)
				{
					this.SetFieldHistoryIndicators();
					if (this._udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
					{
						this.customFields.SetFieldHistoryIndicators();
					}
				}
				// Standard edition reads status and the exported value from Text1[9] and
				// Text1[36]; Enterprise reads them from Text1[40] and Text1[41].
				decimal recordStatus = ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[9].Text);
				string exported = this.Text1[36].Text;
				if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise)
				{
					recordStatus = ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[40].Text);
					exported = this.Text1[41].Text;
				}
				// The vendor box (Text1[22]) becomes editable, white and tabbable only when
				// PurchaseOrderEditRules allows a vendor change for this status, exported value,
				// order number and vendor.
				if (PurchaseOrderEditRules.IsVendorChangeAllowed(connection, recordStatus, exported, this.Text1[1].Text, ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[22].Text)))
				{
					this.Text1[22].ReadOnly = false;
					this.Text1[22].BackColor = System.Drawing.SystemColors.Window;
					this.Text1[22].TabStop = true;
				}
				// The same rule check controls the job (Text1[3]) and phase (Text1[8]) boxes
				// together.
				if (PurchaseOrderEditRules.IsJobChangeAllowed(connection, recordStatus, exported))
				{
					this.Text1[3].ReadOnly = false;
					this.Text1[3].BackColor = System.Drawing.SystemColors.Window;
					this.Text1[3].TabStop = true;
					this.Text1[8].ReadOnly = false;
					this.Text1[8].BackColor = System.Drawing.SystemColors.Window;
					this.Text1[8].TabStop = true;
				}
				this.DisplayImportantNote("");
				this.Mnu_ViewRecordHistory.Enabled = true;
				this.Mnu_ViewFieldHistory.Enabled = true;
				this.sortedEditableGridWithLineNum = false;
			}
			else if (rv == 0)
			{
				// No record is shown on this path, so the history lists start empty, editing is
				// unlocked and the notes panel is hidden.
				this.headerHistories = new System.Collections.Generic.List<FieldChange>();
				this.gridHistories = new System.Collections.Generic.List<FieldChange>();
				this.LckEdt = 0;
				this.ImportantNotes.Visible = false;
				this.RefreshCustomFields();
				this._udfMan.ParentRecordExists = false;
				if (this._udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
				{
					// Custom fields are reparented to the number in Text1[0] only when the bolted
					// screen is already visible.
					this._udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
					ShowCustomFieldsScreen(true, true);
				}
			}
			else
			{
				this.Changes = 0;
				New_Rcd(connection);
			}
			// Btn_View[1] and the New Order menu are enabled together only when PchComb[1] has
			// index 5 selected.
			if (PchComb[1].SelectedIndex == 5)
			{
				this.Btn_View[1].Enabled = true;
				this.Mnu_NewOrder.Enabled = true;
			}
			else
			{
				this.Btn_View[1].Enabled = false;
				this.Mnu_NewOrder.Enabled = false;
			}
			// Text1[35] is read as an integer; values 1, 3, 4 and 5 enable the Source button and
			// menu. For example, 2 or 0 disables both.
			lretval = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[35].Text);
			if (lretval == 1 || lretval == 3 || lretval == 4 || lretval == 5)
			{
				this.Btn_View[2].Enabled = true;
				this.Mnu_Source.Enabled = true;
			}
			else
			{
				this.Btn_View[2].Enabled = false;
				this.Mnu_Source.Enabled = false;
			}
			//CUT button
			mbToolBar1.SetCommandButtonEnablement("btnCut", true);
			//PASTE button
			mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
			this.Btn_View[3].Enabled = true;
			this.Mnu_Delete.Enabled = true;
			this.Mnu_Paste.Enabled = false;
			this.Mnu_Invoices.Enabled = true;
			this.Mnu_Template.Enabled = false;

			// Pending UI messages run here before the grid text is captured. Because isDisplaying
			// is still true, any re-entry into Dsp_Rcd returns at once.
			System.Windows.Forms.Application.DoEvents();

			this.EntDta = this.Grid1.CtlText;
			this.OrgSchd = Text1[5].Text;  //used to prevent checking of certain field values for the history feature

			// When Text1[36] holds a valid date or Text1[37] is positive, only Retract is enabled;
			// otherwise only Issue is enabled.
			if (ZalriRix.DateUtilities.MBDate.MbIsDate(this.Text1[36].Text) || ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[37].Text) > 0)
			{
				this.mnu_IssuePO.Enabled = false;
				this.mnu_RetractPO.Enabled = true;
			}
			else
			{
				this.mnu_IssuePO.Enabled = true;
				this.mnu_RetractPO.Enabled = false;
			}

			// set up the object we're displaying
			if (this.Text1[0].Text.Length > 0)
			{
				this._poDisplayed = new ZalriRix.BusinessObjects.ProjectManagement.PurchaseOrder();
				this._poDisplayed.RecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
				this._poDisplayed.Job = ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[3].Text);
				this._poDisplayed.Phase = ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[8].Text);
				this._poDisplayed.TaxDistrict = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[27].Text);
				this._poDisplayed.Vendor = ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[22].Text);
				// Stores whether JobWarnings reports a budget with the warning set for this job
				// and phase, for purchase-order transactions.
				this._verifyOverBudget = JobWarnings.BudgetExistsAndWarningIsSet(connection, JobWarnings.TransactionType.PurchaseOrder, this._poDisplayed.Job, this._poDisplayed.Phase);

				this._poDisplayed.PurchaseOrderLines = new System.Collections.Generic.List<ZalriRix.BusinessObjects.ProjectManagement.PurchaseOrder.PurchaseOrderLine>();

				// LineNumber is the grid row index r, not a stored column. Lines stored as 1, 3
				// and 4 therefore become 1, 2 and 3 here, in linnum order.
				for (int r = 1; r <= GridManager.Fnd_Lst(this.Grid1); r++)
				{
					ZalriRix.BusinessObjects.ProjectManagement.PurchaseOrder.PurchaseOrderLine pcorli = new ZalriRix.BusinessObjects.ProjectManagement.PurchaseOrder.PurchaseOrderLine();
					pcorli.RecordNumber = this._poDisplayed.RecordNumber;
					pcorli.LineNumber = r;
					pcorli.Quantity = ZalriRix.StringUtilities.MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.linqty", r, this.Grid1));
					pcorli.Price = ZalriRix.StringUtilities.MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.linprc", r, this.Grid1));
					pcorli.ExtendedTotal = ZalriRix.StringUtilities.MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.extttl", r, this.Grid1));
					pcorli.ToDate = ZalriRix.StringUtilities.MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.rcvdte", r, this.Grid1));
					pcorli.Current = ZalriRix.StringUtilities.MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.currnt", r, this.Grid1));
					pcorli.Canceled = ZalriRix.StringUtilities.MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.cancel", r, this.Grid1));
					// Each flag is true only for the exact text "Yes"; null is turned into "", so
					// null, "No" or "Y" all give false.
					pcorli.GSTisTaxable = (GridManager.GetGridFieldValueOnRow("pcorln.gstsbj", r, this.Grid1) ?? "") == "Yes";
					pcorli.PSTisTaxable = (GridManager.GetGridFieldValueOnRow("pcorln.pstsbj", r, this.Grid1) ?? "") == "Yes";
					pcorli.HSTisTaxable = (GridManager.GetGridFieldValueOnRow("pcorln.hstsbj", r, this.Grid1) ?? "") == "Yes";
					pcorli.CostCode = ZalriRix.StringUtilities.MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.cstcde", r, this.Grid1));
					pcorli.CostType = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("pcorln.csttyp", r, this.Grid1));
					pcorli.Taxable = ((GridManager.GetGridFieldValueOnRow("pcorln.taxabl", r, this.Grid1) ?? "") == "Yes");
					this._poDisplayed.PurchaseOrderLines.Add(pcorli);
				}
			}
			GridManager.Grt_Mve_Pos(this.Btn_Gtx[1], this.Grid1, this.Text2, true);
			this.isDisplaying = false;
		}

		/// <summary>
		/// Reads the job's actrec record (key from Text1[3]) as tab-separated text and takes the
		/// fields off the front in SELECT order with Str_Nxt_Stx. The order is slstax, five address
		/// fields, dptmnt, then nine cost-type flags.
		/// </summary>
		public void Get_Job_Dft(NorveTor.SQL.Connection connection)
		{
			string lresult = string.Empty;
			string SlsTax = string.Empty;
			decimal R;
			R = default(decimal);
			R = ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[3].Text);
			string V = R.ToString();
			string Fle_Rcd = ZalriRix.DataAccess.MiddleMan.GetField(connection, "actrec", "slstax,addrs1,addrs2,ctynme,state_,zipcde,dptmnt,csttym,csttyl,csttye,csttys,csttyo,usrcs6,usrcs7,usrcs8,usrcs9", V, "Recnum");
			// The department and the job flag array (slot 0 unused, slots 1 to 9) are cleared
			// first, so both stay empty when the job is not found.
			this.DftJobDept = string.Empty;
			this.JobCostTypeTaxable = new string[10];
			if (Fle_Rcd.Length > 0)
			{
				SlsTax = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Fle_Rcd, "\t");
				// The address boxes are overwritten only for an unsaved record (Text1[0] empty) or
				// when the job differs from origJob. Otherwise Str_Nxt_Str skips the five address
				// fields, so dptmnt and the flags still line up.
				if (Text1[0].Text == "" || Text1[3].Text != origJob)
				{
					Text1[24].Text = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Fle_Rcd, "\t");
					Text1[23].Text = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Fle_Rcd, "\t");
					Text1[26].Text = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Fle_Rcd, "\t");
					Text1[32].Text = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Fle_Rcd, "\t");
					Text1[25].Text = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Fle_Rcd, "\t");
				}
				else
				{
					ZalriRix.StringUtilities.MBString.Str_Nxt_Str(5, ref Fle_Rcd, "\t");
				}
				DftJobDept = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Fle_Rcd, "\t");
				// Slots 1 to 9 take csttym, csttyl, csttye, csttys, csttyo, usrcs6, usrcs7, usrcs8
				// and usrcs9 in that order.
				for (int i = 1; i < 10; i++)
				{
					JobCostTypeTaxable[i] = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Fle_Rcd, "\t");
				}
				// Only Standard edition with a non-blank job sales tax sets Text1[27] to "code -
				// name" and loads the nine district flags, uppercased.
				if (SlsTax.Trim() != "" && GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Standard)
				{
					string RC = ZalriRix.DataAccess.MiddleMan.GetField(connection, "taxdst", "dstnme,mattax,labtax,eqptax,subtax,othtax,usrcs6,usrcs7,usrcs8,usrcs9", SlsTax, "recnum");
					Text1[27].Text = SlsTax.Trim() + " - " + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref RC, "\t");
					for (int i = 1; i < 10; i++)
					{
						TaxDistrictCostTypeTaxable[i] = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref RC, "\t").ToUpper();
					}
				}
				// Marks the record changed, but only when the job record was found and its
				// defaults applied.
				Changes = -1;
			}
		}

		/// <summary>
		/// Gives the Taxable default for a grid row from the cost type in column 15. A non-empty
		/// job flag overrides the district flag, and "Y" or "N" become "Yes" or "No". For example,
		/// district "y" with job "" gives "Yes", and district "Y" with job "n" gives "No". A cost
		/// type of 0 or less gives "".
		/// </summary>
		private string GetTaxableRowDefault(int row)
		{
			string taxableDefault = string.Empty;
			int costType = (int)(ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Grid1.get_TextMatrix(row, 15)));
			if (costType > 0)
			{
				if (TaxDistrictCostTypeTaxable[costType] != null)
				{
					taxableDefault = TaxDistrictCostTypeTaxable[costType].ToUpper();
				}

				if (JobCostTypeTaxable[costType] != null && JobCostTypeTaxable[costType].Length > 0)
				{
					taxableDefault = JobCostTypeTaxable[costType].ToUpper();
				}
			}

			if (taxableDefault == "Y") { taxableDefault = "Yes"; }
			else if (taxableDefault == "N") { taxableDefault = "No"; }

			return taxableDefault;
		}

		/// <summary>
		/// Standard edition only; Enterprise leaves both arrays untouched. The nine district flags
		/// are loaded with Text1[27]'s text as the taxdst key. Job flags are cleared when there is
		/// no job, or when the job's own slstax differs from the district shown, so that the
		/// district flags decide the defaults.
		/// </summary>
		public void GetTaxDistrictCostTypeTaxability(NorveTor.SQL.Connection connection)
		{
			if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Standard)
			{
				if (Text1[27].Text.Length > 0)
				{
					string RC = ZalriRix.DataAccess.MiddleMan.GetField(connection, "taxdst", "mattax,labtax,eqptax,subtax,othtax,usrcs6,usrcs7,usrcs8,usrcs9", Text1[27].Text, "recnum");
					for (int i = 1; i < 10; i++)
					{
						TaxDistrictCostTypeTaxable[i] = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref RC, "\t");
					}
					decimal job = MBString.Str_Num_Val(Text1[3].Text);
					if (job > 0)
					{
						if (MBString.Str_Num_Val(Text1[27].Text) != MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "actrec", "slstax", job.ToString(), "Recnum")))
						{
							JobCostTypeTaxable = new string[10];
						}
					}
					else
					{
						JobCostTypeTaxable = new string[10];
					}
				}
				else
				{
					// With no tax district entered, the district flags are reset to empty.
					this.TaxDistrictCostTypeTaxable = new string[10];
				}
			}
		}

		/// <summary>
		/// Always resets the job flags first. They are refilled from actrec only when the job is
		/// positive, the record exists and its slstax equals the numeric value of Text1[27]. For
		/// example, job tax 4 against district 7 leaves them empty.
		/// </summary>
		public void GetJobCostTypeTaxability(NorveTor.SQL.Connection connection)
		{
			decimal job = MBString.Str_Num_Val(Text1[3].Text);
			this.JobCostTypeTaxable = new string[10];

			if (job > 0)
			{
				string RC = ZalriRix.DataAccess.MiddleMan.GetField(connection, "actrec", "slstax,csttym,csttyl,csttye,csttys,csttyo,usrcs6,usrcs7,usrcs8,usrcs9", job.ToString(), "Recnum");
				if (RC.Length > 0)
				{
					int slsTax = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref RC, "\t"));
					if (slsTax == MBString.Str_Num_Val(this.Text1[27].Text))
					{
						for (int i = 1; i < 10; i++)
						{
							JobCostTypeTaxable[i] = MBString.Str_Nxt_Stx(ref RC, "\t");
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads vendor defaults from actpay (key Text1[22]) and returns the vendor's Canada tax
		/// code. The code is found only in Enterprise edition for a found vendor; otherwise it is
		/// 0. Side effects: VndDftCde, VndDftTyp and VndDftAct are filled as "code - name", the
		/// terms prompt may appear, and totals may be recalculated.
		/// </summary>
		public int Get_Vnd_Dft(NorveTor.SQL.Connection connection)
		{
			string CncDsc = string.Empty;
			string TypDsc = string.Empty;
			string AccDsc = string.Empty;
			string LocDft = string.Empty;
			string Ortdte = string.Empty;
			string Ordtyp = string.Empty;
			string OrdDsc = string.Empty;
			string MKEght = string.Empty;
			string UKEght = string.Empty;
			string Field = string.Empty;
			string Vender = string.Empty;
			decimal R;
			R = default(decimal);
			// This local holds the new vendor code, while this.canadaTaxCode still holds the
			// earlier one; both are compared below.
			int canadaTaxCode = 0;

			R = ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[22].Text);

			Vender = R.ToString();

			Field = ZalriRix.DataAccess.MiddleMan.GetField(connection, "actpay", "cdedft,typdft,lgrdft,ordtyp,orddsc,duedte", Vender, "recnum");

			if (Field.Length > 0)
			{
				// Str_Nxt_Str(1, ...) takes one field at a time in SELECT order: cdedft, typdft,
				// lgrdft, ordtyp, orddsc, duedte.
				UKEght = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Field, "\t");
				MKEght = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Field, "\t");
				string LgrDft = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Field, "\t");
				string HldDft = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Field, "\t");
				string OrdttD = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Field, "\t");
				string DueDte = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Field, "\t");
				if (UKEght != "")
				{
					CncDsc = ZalriRix.DataAccess.MiddleMan.GetField(connection, "cstcde", "cdenme", UKEght, "recnum");
					this.VndDftCde = UKEght + " - " + CncDsc;
				}
				if (MKEght != "")
				{
					TypDsc = ZalriRix.DataAccess.MiddleMan.GetField(connection, "csttyp", "typnme", MKEght, "recnum");
					this.VndDftTyp = MKEght + " - " + TypDsc;
				}
				if (LgrDft != "")
				{
					AccDsc = ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgract", "shtnme", LgrDft, "recnum");
					this.VndDftAct = LgrDft + " - " + AccDsc;
				}
				// The PchComb[2] default is applied only to an unsaved record and only when the
				// value is positive.
				if (MBString.Str_Num_Val(HldDft) > 0 && Text1[0].Text == "")
				{
					ListBoxManager.Lst_Dft_Cmb(1, this.PchComb[2], MBString.Str_Num_Val(HldDft).ToString());
				}
				// Fills Text1[7] only when it is blank, so existing text is never replaced.
				if (OrdttD != "" && Text1[7].Text == "")
				{
					Text1[7].Text = OrdttD;
				}
				// A blank terms box (Text1[29]) is filled silently. A different existing value
				// prompts the user, and it is replaced only on Yes. For example, "Net 30" shown
				// with vendor terms "Net 15" prompts.
				if (DueDte != "")
				{
					if (Text1[29].Text == "")
					{
						Text1[29].Text = DueDte;
					}
					if (DueDte != Text1[29].Text)
					{
						if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("The terms have changed for the vendor.\n\nDo you want to have the program update the Terms entry?", 4) == MBMessageBox.mbYes)
						{
							Text1[29].Text = DueDte;
						}
					}
				}
				if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise)
				{
					canadaTaxCode = CanadaSalesTax.GetVendorTaxCode(connection, R);
					// The rates and the compounding flag are written straight into the form fields
					// through the out parameters.
					CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, canadaTaxCode, out this.gstRate, out this.pstRate, out this.hstRate, out this.isPstCompounded);
					this.taxCodeHasQSTPaid = CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(connection, canadaTaxCode);
				}
			}
			else
			{
				// When the vendor is not found, the QST-paid flag is cleared and the returned code
				// stays 0.
				this.taxCodeHasQSTPaid = false;
			}
			if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise)
			{
				this.SetPSTLabelsForQuebec(connection, canadaTaxCode);
				// An unsaved record (number 0) is always recalculated. A saved one is
				// recalculated, with a message, only when the earlier code was positive and
				// differs; for example, 3 to 5 triggers it and 0 to 5 does not.
				if (ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text) == 0)
				{
					this.Clc_Ttl();
				}
				else
				{
					if (this.canadaTaxCode > 0 && this.canadaTaxCode != canadaTaxCode)
					{
						this.Clc_Ttl();
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("The tax code for this vendor has changed and the program recalculated the purchase order.");
					}
				}
			}
			return canadaTaxCode;
		}

		/// <summary>
		/// This will configure tool buttons on the toolbar
		/// </summary>
		/// <remarks></remarks>
		private void ConfigureToolBar()
		{
			// Text1[0] becomes the first tab stop and is placed in the toolbar's data-control
			// area.
			this.Text1[0].TabIndex = 0;
			mbToolBar1.ShowDataControl(Text1[0]);
			mbToolBar1.AddCommandButton(CodePort.Controls.MBToolBar.CommandButton.SaveAndPrint, "btnSave", CodePort.Controls.MBToolBar.InsertRelation.InsertAfter, false);
			mbToolBar1.AddCommandButton(CodePort.Controls.MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", CodePort.Controls.MBToolBar.InsertRelation.InsertBefore, false);
			// Every ToolStripButton in the data strip is wired to Btn_Dta_Click. Every button in
			// the command strip is wired to Btn_Cmd_Click and the hover handlers. Each call to
			// this method adds the handlers again.
			foreach (System.Windows.Forms.ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (item is System.Windows.Forms.ToolStripButton)
				{
					//See controls in Reset for DataControl
					item.Click += new System.EventHandler(this.Btn_Dta_Click);
				}
			}
			foreach (System.Windows.Forms.ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is System.Windows.Forms.ToolStripButton)
				{
					//See controls in Reset for CommandButton
					item.Click += new System.EventHandler(this.Btn_Cmd_Click);
					item.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
					item.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
				}
			}
		}
		#endregion

		#region Command Button Subroutines

		/// <summary>
		/// Routes each command button, by its Name, to the matching menu handler; an unlisted name
		/// does nothing. The connection is used only by New_Rcd and is disposed when the using
		/// block ends.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
				// On the bolted entry screen, skipBtnCmd becomes true after one handled click, and
				// while it stays true clicks are ignored.
				if (!skipBtnCmd)
				{
					System.Windows.Forms.ToolStripButton sender = ((System.Windows.Forms.ToolStripButton)eventSender);
					switch (sender.Name)
					{
						case "btnSave":
							{
								this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
								break;
							}
						case "btnSaveAndPrint":
							{
								//goes to MnuSavePrint.Click
								this.Mnu_SavePrint_Click(this.Mnu_SavePrint, eventArgs);
								break;
							}
						case "btnNew":
							{
								this.New_Rcd(connection);
								break;
							}
						case "btnRecall":
							{
								this.Mnu_Recall_Click(this.Mnu_Recall, eventArgs);
								break;
							}
						case "btnFind":
							{
								this.Mnu_Find_Click(this.Mnu_Find, eventArgs);
								break;
							}
						case "btnAttachments":
							{
								this.Mnu_Attachments_Click(this.Mnu_Attachments, eventArgs);
								break;
							}
						case "btnCut":
							{
								this.Mnu_Delete_Click(this.Mnu_Delete, eventArgs);
								break;
							}
						case "btnCopy":
							{
								this.Mnu_Copy_Click(this.Mnu_Copy, eventArgs);
								break;
							}
						case "btnPaste":
							{
								this.Mnu_Paste_Click(this.Mnu_Paste, eventArgs);
								break;
							}
						case "btnUserDefinedFields":
							{
								this.Mnu_UserDefinedFields_Click(this.Mnu_UserDefinedFields, eventArgs);
								break;
							}
						case "btnNotes":
							{
								this.Mnu_Notes_Click(this.Mnu_Notes, eventArgs);
								break;
							}
						case "btnPrint":
							{
								this.Mnu_Print_Click(this.Mnu_Print, eventArgs);
								break;
							}
					}
					if (this._udfMan.IsBoltedEntryScreen)
					{
						skipBtnCmd = true;
					}
				}
			}
		}

		private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// LstFcs is -1 while the pointer is over a command button and 0 after it leaves; the
			// Sht and Wnd buttons follow the same rule.
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Moves between records. Unsaved changes are handled first, then the data strip is
		/// disabled, the target record number is found and shown, and the strip is enabled again.
		/// The early returns happen before the strip is disabled, so it stays enabled.
		/// </summary>
		private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal R;
				R = default(decimal);

				switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(this.IsRecordChanged()))
				{
					case 2:  //User selected Cancel
						return;
					case 6:  //User selected Yes, Save
						Mnu_Save_Click(Mnu_Save, eventArgs);
						// If saving left changes pending, for example because the save did not
						// complete, the move is abandoned.
						if (IsRecordChanged() != 0)
						{
							return;
						}
						break;
					case 7:  //User selected No
						// Answering No clears both change flags so the discarded edits are not
						// prompted for again.
						_udfMan.Changes = false;
						Changes = 0;
                        break;
				}
				// Result codes other than 2, 6 and 7 fall through to navigation unchanged.
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

				switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
				{
					case "btnFirst":
						{
							R = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
							break;
						}
					case "btnPrevious":
						{
							// Previous and Next move relative to LstRcd, which Dbs_Dsp_Rcd updates
							// on each display.
							R = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
							break;
						}
					case "btnLookup":
						{
							R = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
							break;
						}
					case "btnNext":
						{
							R = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
							break;
						}
					case "btnLast":
						{
							R = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
							break;
						}
				}
				// R starts at 0, so an unknown button or a lookup returning 0 shows nothing. The
				// field-history view is switched off before Dsp_Rcd so the new record opens
				// without history indicators.
				if (R > 0)
				{
					Mnu_ViewFieldHistory.Checked = false;
					this.IsShowingFieldHistory = false;
					Dsp_Rcd(connection, R);
				}
			}
			ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
			if (!ImportantNotes.Visible)
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
			}
		}

		private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Clears the shared WndSql value, then opens the grid lookup for Grid1 and Text2,
			// which can update Changes by reference.
			GlobalConstants.WndSql = "";
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
		}

		private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The clicked button's index in Btn_Sht picks the Text1 box with the same index; for
			// example, Btn_Sht[3] acts on Text1[3]. Phase and job column names are passed for the
			// lookup.
			ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] switchVar = Text1;
			object[] switchExpression = Btn_Sht;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sht_Clk(switchVar[Array.IndexOf(switchExpression, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}

		private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// A button whose Tag names a restricted security action does nothing.
			if (((System.Windows.Forms.Control)eventSender).Tag != null && ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.Control)eventSender).Tag.ToString()))
			{
				return;
			}
			string Select_Renamed = string.Empty;
			object[] switchExpression = Btn_View;
			int Index = Array.IndexOf(switchExpression, eventSender);
			switch (Index)
			{
                case 1:
                    {
                        Mnu_NewOrder_Click(Mnu_NewOrder, eventArgs);
                        break;
                    }
                case 2:
                    {
                        Mnu_Source_Click(Mnu_Source, eventArgs);
                        break;
                    }
                case 3:
					{
						// Invoices are listed only when Frm_Vld_Rcd accepts Text1[0]. The column
						// list depends on the edition.
						if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vld_Rcd(Text1[0]) == false)
						{
							return;
						}
						if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Standard)
						{
							Select_Renamed = "acpinv.recnum,acpinv.invnum,acpinv.dscrpt,acpinv.invdte,acpinv.status,acpinv.adjust,acpinv.freigh,acpinv.invttl,acpinv.ttlpad,acpinv.invbal";
						}
						else if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise)
						{
							Select_Renamed = "acpinv.recnum,acpinv.invnum,acpinv.dscrpt,acpinv.invdte,acpinv.status,acpinv.subttl,acpinv.hldrem,acpinv.adjust,acpinv.freigh,acpinv.ttlpad,acpinv.invbal";
						}
						// The order number is padded with Str_Pad_Wrd to 20 and each quote is
						// doubled, so "AB'1" becomes "AB''1" inside the SQL literal. The query and
						// dialog settings travel to GridForm through GlobalConstants.
						GlobalConstants.DlgTxt = "Select " + Select_Renamed + " From acpinv where status < 5 And Ucase$(acpinv.pchord) = '" + ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Text1[1].Text, 20, false).Replace("'", "''") + " ' ORDER BY acpinv.recnum Group By acpinv.pchord";
						GlobalConstants.DlgTtl = "Invoices";
						GlobalConstants.QGrdDrill = 1;
						GlobalConstants.AllowGridSortOnGroupedGrid = true;
						GlobalConstants.DlgEdt = 0;
						ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
						break;
					}
			}
			// The button is disabled and then enabled again, so it ends up enabled whatever its
			// state was before; the early returns above skip this.
			switchExpression = Btn_View;
			int tmpIndex = Array.IndexOf(switchExpression, eventSender);
			Btn_View[tmpIndex].Enabled = false;
			switchExpression = Btn_View;
			tmpIndex = Array.IndexOf(switchExpression, eventSender);
			Btn_View[tmpIndex].Enabled = true;
		}

		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Same index pairing as Btn_Sht_Click: Btn_Wnd[i] opens the window lookup for
			// Text1[i].
			ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] switchVar = Text1;
			object[] switchExpression = Btn_Wnd;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(switchVar[Array.IndexOf(switchExpression, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}

		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Any click on a check box marks the record changed with Changes = -1.
		/// </summary>
		private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Forwards every check-state change, including one made from code, so those changes
			// also set Changes to -1.
			Check1_Click(eventSender, eventArgs);
		}

		#endregion
	}
}
