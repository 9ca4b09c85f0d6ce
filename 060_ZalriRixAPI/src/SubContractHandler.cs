using System;
using System.Collections.Generic;
using ZalriRix.API;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

/// <summary>The library of Eclipse Estimating Subcontract handler functions.</summary>
namespace ZalriRix.API
{
	/// <summary>
	/// This class is used internally to perform the Subcontract object constraints.
	/// </summary>
	internal class SubContractHandler : MBObjStateHandler
	{
		/// <summary>The Base instance to work with.</summary> 
		private mbAPIDataHandler baseDH;
		/// <summary>The Default handler to chain.</summary> 
		private MBObjStateHandler defHandler;

		static SubContractHandler()
		{
			new mbAPIGlobal();
		}

		/// <summary>Provides the handler with a data-handler instance for its use later.</summary> 
		/// <param name="dh">The first parm.</param> 
		/// <remarks>None.</remarks>
		public void setbase(mbAPIDataHandler dh)
		{
			if (baseDH == null)
			{
				baseDH = dh;
			}
		}

		/// <summary>Provides the handler with a default handler reference (to chain the handlers).</summary> 
		/// <param name="def">The first parm.</param> 
		/// <remarks>None.</remarks>
		public void setdef(MBObjStateHandler def)
		{
			if (defHandler == null)
			{
				defHandler = def;
			}
		}

		/// <summary>Performs any calculations necessary to make the
		/// currently-loaded object verifiable.</summary> 
		/// <param name="errHandler">The error handler instance.</param> 
		/// <returns>An error/status value (mbAPIGlobal.SUCCESS indicates no errors).</returns>
		/// <remarks>None.</remarks>
		public int calculateFields(mbAPIErrorHandler errHandler)
		{
			mbAPIDataHandler dh = baseDH;
			int iSbcnln = 0;
			iSbcnln = dh.findLineTable("sbcnln");
			bool bLineNotEmpty = false;
			string sLinref = string.Empty;
			decimal dblOrgTotal = 0;
			decimal dblChgTotal = 0;
			decimal dblCntTotal = 0;
			decimal dblInvTotal = 0;
			decimal dblBalTotal = 0;
			decimal dblOrgAmt = 0;
			decimal dblChgAmt = 0;
			decimal dblSubAmt = 0;
			decimal dblBilAmt = 0;
			decimal dblBalAmt = 0;
			int i = 0;
			decimal dblGSTTTL = 0;
			decimal dblPSTTTK = 0;
			decimal dblHSTTTL = 0;
			decimal dblGSTRate = 0;
			decimal dblPSTRate = 0;
			decimal dblHSTRate = 0;
			bool bGstHst = false;
			// Sales tax rates are looked up once per calculation, and only in the Canadian
			// edition. Otherwise all rates stay zero.
			if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
			{
				decimal vndnum = MBString.Str_Num_Val(baseDH.GetValue("subcon.vndnum"));
				DataFunctions.GetVendorCanadaSalesTaxRates(mbAPIGlobal.DtaPth, vndnum, out dblGSTRate, out dblPSTRate, out dblHSTRate, out bGstHst);
			}
			//calculate changes
			if (MBString.Str_Num_Val(baseDH.GetValue("subcon.recnum")) > 0)
			{
				i = 1;
				while (i <= baseDH.get_LinesRowCount(iSbcnln))
				{
					baseDH.CurrentLine = i;
					bLineNotEmpty = false;
					// A line counts as empty when its description, cost code and cost type are all
					// blank. Its linref is then cleared so it links to nothing.
					if (baseDH.GetValue("sbcnln.dscrpt").Trim().Length > 0 || baseDH.GetValue("sbcnln.cstcde").Trim().Length > 0 || baseDH.GetValue("sbcnln.csttyp").Trim().Length > 0)
					{
						bLineNotEmpty = true;
					}
					//Clear the linref if the line is considered empty
					if (!bLineNotEmpty)
					{
						baseDH.PutValue("sbcnln.linref", "");
					}
					sLinref = baseDH.GetValue("sbcnln.linref");
					if (sLinref.Length > 0)
					{
						//Calculate Changes equal to the total from sbcglns with matching linref and not yet assigned to a contract
						Update_Changes_Total_For_Line(sLinref, baseDH);
						//Calculate Invoiced amount From Subcontract Invoices	
						Update_Invoiced_Total_For_Line(sLinref, baseDH);
					}
					else
					{
						// A line without a linref cannot match change or invoice lines, so its
						// change and billed amounts are blanked.
						baseDH.PutValue("sbcnln.change", "");
						baseDH.PutValue("sbcnln.billed", "");
					}
					i += 1;
				}
			}
			i = 1;
			while (i <= baseDH.get_LinesRowCount(iSbcnln))
			{
				baseDH.CurrentLine = i;
				dblOrgAmt = MBString.Str_Num_Val(baseDH.GetValue("sbcnln.amount"));
				dblChgAmt = MBString.Str_Num_Val(baseDH.GetValue("sbcnln.changes"));
				// Each line's contract amount is its original amount plus changes, and its
				// remaining amount is that minus billed. For example, 1000 + 250 gives 1250, and
				// 1250 - 400 billed gives 850. Zero results are stored as blank.
				dblSubAmt = dblOrgAmt + dblChgAmt;
				if (dblSubAmt != 0)
				{
					baseDH.PutValue("sbcnln.cntrct", MBString.Str_Fmt_Cur(dblSubAmt));
				}
				else
				{
					baseDH.PutValue("sbcnln.cntrct", "");
				}
				dblBilAmt = MBString.Str_Num_Val(baseDH.GetValue("sbcnln.billed"));
				dblBalAmt = dblSubAmt - dblBilAmt;
				if (dblBalAmt != 0)
				{
					baseDH.PutValue("sbcnln.remain", MBString.Str_Fmt_Cur(dblBalAmt));
				}
				else
				{
					baseDH.PutValue("sbcnln.remain", "");
				}
				dblOrgTotal += dblOrgAmt;
				dblChgTotal += dblChgAmt;
				dblCntTotal += dblSubAmt;
				dblInvTotal += dblBilAmt;
				dblBalTotal += dblBalAmt;

				if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
				{
					bool gstTaxable = baseDH.GetValue("sbcnln.gstsbj").ToUpper() == "Y";
					bool pstTaxable = baseDH.GetValue("sbcnln.pstsbj").ToUpper() == "Y";
					bool hstTaxable = baseDH.GetValue("sbcnln.hstsbj").ToUpper() == "Y";
					decimal dblLineGSTAmount = 0;
					if (gstTaxable)
					{
						// GST is rounded per line, away from zero, before being added up. For
						// example, 1250 at 5% gives 62.50.
						dblLineGSTAmount = Math.Round((dblSubAmt * dblGSTRate/100), 2, MidpointRounding.AwayFromZero);
						dblGSTTTL += dblLineGSTAmount;
					}					
					if (pstTaxable)
					{
						// For a GST/HST vendor, PST is charged on the line amount plus that line's
						// GST. For example, (1250 + 62.50) × 7% = 91.875, which rounds to 91.88.
						// The line GST is zero when the line is not GST-taxable.
						if (bGstHst)
							dblPSTTTK += Math.Round(((dblSubAmt + dblLineGSTAmount) * dblPSTRate / 100), 2, MidpointRounding.AwayFromZero);
						else
							dblPSTTTK += Math.Round((dblSubAmt * dblPSTRate / 100), 2, MidpointRounding.AwayFromZero);
					}
					if (hstTaxable)
					{
						dblHSTTTL += Math.Round((dblSubAmt * dblHSTRate / 100), 2, MidpointRounding.AwayFromZero);
					}
				}
				i += 1;
			}
			// Header totals follow the same rule as the line amounts: a zero total is stored as
			// blank.
			if (dblOrgTotal != 0)
			{
				baseDH.PutValue("subcon.orgttl", MBString.Str_Fmt_Cur(dblOrgTotal));
			}
			else
			{
				baseDH.PutValue("subcon.orgttl", "");
			}
			if (dblChgTotal != 0)
			{
				baseDH.PutValue("subcon.chgttl", MBString.Str_Fmt_Cur(dblChgTotal));
			}
			else
			{
				baseDH.PutValue("subcon.chgttl", "");
			}
			if (dblCntTotal != 0)
			{
				baseDH.PutValue("subcon.cntttl", MBString.Str_Fmt_Cur(dblCntTotal));
			}
			else
			{
				baseDH.PutValue("subcon.cntttl", "");
			}
			if (dblInvTotal != 0)
			{
				baseDH.PutValue("subcon.invttl", MBString.Str_Fmt_Cur(dblInvTotal));
			}
			else
			{
				baseDH.PutValue("subcon.invttl", "");
			}
			if (dblBalTotal != 0)
			{
				baseDH.PutValue("subcon.balttl", MBString.Str_Fmt_Cur(dblBalTotal));
			}
			else
			{
				baseDH.PutValue("subcon.balttl", "");
			}

			if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
			{
				// Unlike the other totals, the tax totals are written even when they are zero.
				baseDH.PutValue("subcon.gstamt", MBString.Str_Fmt_Cur(dblGSTTTL));
				baseDH.PutValue("subcon.pstamt", MBString.Str_Fmt_Cur(dblPSTTTK));
				baseDH.PutValue("subcon.hstamt", MBString.Str_Fmt_Cur(dblHSTTTL));
			}
			
			//Assign Line ref to New Lines.
			Assign_LineGuids(baseDH, iSbcnln);

			return 0;
		}

		/// <summary>Those validations that require data & more than one field. 
		/// </summary> 
		/// <param name="strVerb">The API command being executed.</param> 
		/// <param name="eh">The error handler instance.</param> 
		/// <returns>An error/status value (mbAPIGlobal.SUCCESS indicates no errors).</returns>
		/// <remarks>None.</remarks>
		public int validateObj(string strVerb, mbAPIErrorHandler eh)
		{
			mbAPIDataHandler dh = baseDH;
			int iSbcnln = 0;
			
			decimal dblRecnum = 0;
			decimal dblCompanyRecnum = 0;

			// When adding a new subcontract, make sure the contract number doesn't already exist.
			if (strVerb == "Mod" || strVerb == "Add")
			{
				// The duplicate check runs only when the contract number was changed. The number
				// is padded to 15 and upper-cased to match the stored key, and -1 means a record
				// was found.
				if (dh.get_HeaderFieldModified(dh.findHdrFld("subcon.ctcnum")))
				{
					if (mbAPIdbs.Dbs_Rcd_Ext(mbAPIGlobal.DtaPth, "subcon", MBString.Str_Pad_Wrd(dh.GetValue("subcon.ctcnum"), 15).ToUpper(), "ctcnum") == -1)
					{
						// Contract number exists already.
						eh.SetError(14201, "Subcontract number already exists");
						return 14201;
					}
				}
			}
			bool isExistingSubcontractOverBudget = false;
			// When deleting a subcontract line make sure there are no changes or invoices for the line.
			if (strVerb == "Mod")
			{
				iSbcnln = dh.findLineTable("sbcnln");
				if (iSbcnln != -1)
				{
					// isRowDeleted takes a one-based row, hence j + 1.
					for (int j = 0; j <= dh.get_LinesRowCount(iSbcnln) - 1; j++)
					{
						if (dh.isRowDeleted(iSbcnln, j + 1))
						{
							dh.CurrentLine = (j + 1);
							if (MBString.Str_Num_Val(dh.GetValue("sbcnln.change")) != 0 || MBString.Str_Num_Val(dh.GetValue("sbcnln.billed")) != 0)
							{
								eh.SetError(14201, "Subcontract lines that have been Invoiced or have Change Orders applied to them cannot be deleted.");
								return 14201;
							}
						}
					}
					// The existing-subcontract budget check runs only on a modify where the line
					// table was found.
					isExistingSubcontractOverBudget = ValidateExistingSubcontractOverBudget(baseDH);
				}
			}
			// Deleting header always check if deleting and not record 0
			if (strVerb == "Del")
			{
				dblRecnum = MBString.Str_Num_Val(dh.GetValue("subcon.recnum"));
				dblCompanyRecnum = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "cmpany", "ctcrec", "", ""));
				// Records at or below the company ctcrec value skip the invoice and change check.
				if (dblRecnum > dblCompanyRecnum)
				{
					if (Subcontract_Has_Line_With_Invoiced_Or_Changes(dblRecnum))
					{
						// This subcontract has changes or invoices, not allowed.
						eh.SetError(14201, "Subcontracts that have been Invoiced or have Change Orders applied to them cannot be deleted.");
						return 14201;
					}
				}
				// A delete returns here and never reaches the budget check or the default handler.
				return 0;
			}

			// A new subcontract is always checked against the budget. An existing one is checked
			// only when its job, phase or lines were judged to need it.
			if (strVerb == "Add" || isExistingSubcontractOverBudget)
			{
				decimal dblFailedCostCode = 0;
				int iFailedCostType = 0;
				decimal dblTotalAmount = 0;
				decimal dblTotalBudget = 0;
				decimal dblTotalTolerance = 0;
				if (SubcontractOverBudget(dh, ref dblFailedCostCode, ref iFailedCostType, ref dblTotalAmount, ref dblTotalBudget, ref dblTotalTolerance))
				{
					// The over-tolerance figure is cost minus budget minus tolerance. For example,
					// cost 11500, budget 11000 and tolerance 300 give 200.
					decimal dblTotalRemaining = dblTotalAmount - dblTotalBudget;
					string warningDetailsMessage = "";
					warningDetailsMessage = "Job: " + dh.GetValue("subcon.jobnum") + ", Phase: " + MBString.Str_Num_Val(dh.GetValue("subcon.phsnum")).ToString();
					warningDetailsMessage = warningDetailsMessage + ", Cost Code " + dblFailedCostCode.ToString() + ", Cost Type " + iFailedCostType.ToString();
					warningDetailsMessage = warningDetailsMessage + ", Actual + Committed Cost: " + MBString.Str_Fmt_Cur(dblTotalAmount);
					warningDetailsMessage = warningDetailsMessage + ", Budget + Changes: " + MBString.Str_Fmt_Cur(dblTotalBudget);
					warningDetailsMessage = warningDetailsMessage + ", Tolerance Amount: " + MBString.Str_Fmt_Cur(dblTotalTolerance);
					warningDetailsMessage = warningDetailsMessage + ", Over Tolerance: " + MBString.Str_Fmt_Cur(dblTotalRemaining - dblTotalTolerance);
					eh.SetError(14055, warningDetailsMessage);
					return 14055;
				}
			}

			return defHandler.validateObj(strVerb, eh);
		}

		/// <summary>Those validations that require data & that relate to a single
		/// field.</summary> 
		/// <param name="strVerb">The API command being executed.</param> 
		/// <param name="eh">The error handler instance.</param> 
		/// <returns>An error/status value (mbAPIGlobal.SUCCESS indicates no errors).</returns>
		/// <remarks>None.</remarks>
		public int validateFields(string strVerb, mbAPIErrorHandler eh)
		{
			return defHandler.validateFields(strVerb, eh);
		}

		/// <summary>
		/// Assigns Guids to newly entered subcontract lines.
		/// </summary>
		private void Assign_LineGuids(mbAPIDataHandler dh, int iSbcnln)
		{
			decimal dblRecnum = MBString.Str_Num_Val(dh.GetValue("subcon.recnum"));
			decimal dblCompanyRecnum = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "cmpany", "ctcrec", "", ""));

			//only do this for new subcontracts, and only for lines that are not empty (i.e. description only lines will not have a linref)
			if (dblRecnum == 0 || (dblRecnum > dblCompanyRecnum))
			{
				int iLines = dh.get_LinesRowCount(iSbcnln);
				for (int i = 1; i <= iLines; i++)
				{
					dh.CurrentLine = i;
					if (dh.GetValue("sbcnln.linref").Trim().Length == 0 && dh.GetValue("sbcnln.dscrpt").Trim().Length > 0)
					{
						// Assign Guid to new line to link with change orders later
						string guid = Guid.NewGuid().ToString();
						// Removing the hyphens leaves 32 upper-case hex characters.
						guid = guid.Replace("-", "").ToUpper();
						dh.PutValue("sbcnln.linref", guid);
					}
				}
			}
		}

		/// <summary>
		/// Updates the Changes amount for a subcontract line.
		/// </summary>
		private void Update_Changes_Total_For_Line(string strLineRef, mbAPIDataHandler dh)
		{
			decimal totalChanges = 0;
			string myQuery = string.Empty;
			int iRet = 0;
			int iRecNumQry = 0;
			int iStatus = 0;
			string strQryFields = string.Empty;

			//adding subcon.status < 5 so that changes associated with deleted subcontracts do not get included in the calculation
			//status 5 indicates 'deleted'
			myQuery = "Select sbcgln.bdgprc From sbcgln,subcon,sbcgln inner join subcon on sbcgln.recnum = subcon.recnum Where sbcgln.linref = '" + strLineRef.Replace("'", "''") + " ' And sbcgln.chgsts = 1 and subcon.status < 5";
			string[] acvals = new string[2];
			string[] acls = new string[3];
			int[] aiPos = new int[3];

			iRet = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, myQuery, acvals, ref strQryFields, ref iStatus, ref aiPos, ref acls, ref iRecNumQry);

			while (iRet != 0)
			{
				// Values come back starting at index 1. Slot 0 of acvals is not read.
				totalChanges += MBString.Str_Num_Val(acvals[1]);
				iRet = CBFunctions.Dbs_Nxt_Qry(0, acvals, strQryFields, iStatus, aiPos, acls);
			}
			// The query is always closed after reading, whether or not any rows came back.
			iRet = CBFunctions.Dbs_Cls_Qry(ref iStatus, acls);
			if (totalChanges != 0)
			{
				dh.PutValue("sbcnln.change", MBString.Str_Fmt_Cur(totalChanges));
			}
			else
			{
				dh.PutValue("sbcnln.change", "");
			}
		}

		/// <summary>
		/// Updates the Invoiced amount for a subcontract line.
		/// </summary>
		private void Update_Invoiced_Total_For_Line(string strLineRef, mbAPIDataHandler dh)
		{
			decimal totalInvoiced = 0;
			string myQuery = string.Empty;
			int iRet = 0;
			int iRecNumQry = 0;
			int iStatus = 0;
			string strQryFields = string.Empty;

			myQuery = "Select apivln.extttl From apivln,acpinv,apivln inner join acpinv on apivln.recnum = acpinv.recnum Where apivln.linref = '" + strLineRef.Replace("'", "''") + " ' And acpinv.status < 5 and acpinv.invtyp = 1";
			string[] acvals = new string[2];
			string[] acls = new string[3];
			int[] aiPos = new int[3];

			iRet = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, myQuery, acvals, ref strQryFields, ref iStatus, ref aiPos, ref acls, ref iRecNumQry);

			while (iRet != 0)
			{
				totalInvoiced += MBString.Str_Num_Val(acvals[1]);
				iRet = CBFunctions.Dbs_Nxt_Qry(0, acvals, strQryFields, iStatus, aiPos, acls);
			}
			iRet = CBFunctions.Dbs_Cls_Qry(ref iStatus, acls);
			if (totalInvoiced != 0)
			{
				dh.PutValue("sbcnln.billed", MBString.Str_Fmt_Cur(totalInvoiced));
			}
			else
			{
				dh.PutValue("sbcnln.billed", "");
			}
		}

		/// <summary>
		/// Determines if a subcontract has invoices or changes when deleting a subcontract.
		/// </summary>
		private bool Subcontract_Has_Line_With_Invoiced_Or_Changes(decimal recordNumber)
		{
			string myQuery = string.Empty;
			int iRet = 0;
			int iRecNumQry = 0;
			int iStatus = 0;
			string qryFields = string.Empty;
			bool doesHaveInvoicesOrChanges = false;
			//set the qry fields
			qryFields = "sbcnln.change,sbcnln.billed";
			//build our qry string
			myQuery = "Select "+qryFields+" From sbcnln Where sbcnln.recnum = "+recordNumber.ToString();
			string[] acvals = new string[3];
			string[] acls = new string[2];
			int[] aiPos = new int[2];

			iRet = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, myQuery, acvals, ref qryFields, ref iStatus, ref aiPos, ref acls, ref iRecNumQry);

			while (iRet != 0)
			{
				// Once we know there are changed or invoiced lines, we stop and close the query
				if ((MBString.Str_Num_Val(acvals[1]) != 0) || (MBString.Str_Num_Val(acvals[2]) != 0))
				{
					doesHaveInvoicesOrChanges = true;
					break;
				}
				iRet = CBFunctions.Dbs_Nxt_Qry(0, acvals, qryFields, iStatus, aiPos, acls);
			}
			iRet = CBFunctions.Dbs_Cls_Qry(ref iStatus, acls);
			return doesHaveInvoicesOrChanges;
		}

		/// <summary>
		/// Determines if a subcontract is over the cost code and type budget. 
		/// </summary>
		private bool SubcontractOverBudget(mbAPIDataHandler dh, ref decimal failedCostCode, ref int failedCostType,
										   ref decimal totalAmount, ref decimal totalBudget,
										   ref decimal totalTolerance)
		{
			int iSbcnln = dh.findLineTable("sbcnln");
			decimal dblJobNumber = MBString.Str_Num_Val(dh.GetValue("subcon.jobnum"));
			decimal dblRecordNumber = MBString.Str_Num_Val(dh.GetValue("subcon.recnum"));
			int iSubStatus = (int)MBString.Str_Num_Val(dh.GetValue("subcon.status"));

			//check the subcontract status is not 'Deleted'
			if (iSubStatus != 2)
			{
				JobWarnings.WarningMessageType msgType = JobWarnings.WarningMessageType.NoMessage;
				JobWarnings.WarningToleranceType toleranceType = JobWarnings.WarningToleranceType.NoSelection;
				decimal dblPercentageTolerance = 0, dblAmountTolerance = 0, dblBothTolerance = 0;
				//get the setting for the 'Over Budget' subcontract value
				JobWarnings.GetOverBudgetSetting(JobWarnings.TransactionType.Subcontract, ref msgType, ref toleranceType, ref dblAmountTolerance, ref dblPercentageTolerance, ref dblBothTolerance);
				//if the setting requires a subcontract error message to be displayed
				if (msgType == JobWarnings.WarningMessageType.Error)
				{
					decimal dblPhase= MBString.Str_Num_Val(dh.GetValue("subcon.phsnum"));
					decimal dblCurCostCode = 0;
					int iCurCostType = 0;
					decimal dblTotalBudgetAmount = 0;
					// Lines that share a cost code and type are totalled together once.
					// processedLines keeps later lines of the same group from being checked again.
					System.Collections.Generic.List<int> processedLines = new System.Collections.Generic.List<int>();
					for (int i = 1; i <= dh.get_LinesRowCount(iSbcnln); i++)
					{
						if (!processedLines.Contains(i))
						{
							processedLines.Add(i);
							dh.CurrentLine = (i);
							dblCurCostCode = MBString.Str_Num_Val(dh.GetValue("sbcnln.cstcde"));
							iCurCostType = (int)MBString.Str_Num_Val(dh.GetValue("sbcnln.csttyp"));
							// Lines without a positive cost code and cost type play no part in the
							// budget check.
							if ((dblCurCostCode > 0) && (iCurCostType > 0))
							{
								dblTotalBudgetAmount = JobWarnings.BudgetTotal(dblJobNumber, dblPhase, dblCurCostCode, iCurCostType);
								decimal dblChangeAmount = JobWarnings.ChangeTotal(dblJobNumber, dblPhase, dblCurCostCode, iCurCostType);
								// A cost code and type with no positive budget plus changes is
								// never reported as over budget.
								bool holdsChangeTotal = (dblTotalBudgetAmount + dblChangeAmount) > 0;
								if (holdsChangeTotal)
								{
									decimal dblCostAmount = JobWarnings.CostTotal(dblJobNumber, dblPhase, dblCurCostCode, iCurCostType);
									decimal dblPurchaseOrderAmount = JobWarnings.PurchaseOrderTotal(dblJobNumber, dblPhase, dblCurCostCode, iCurCostType, 0);
									decimal dblOtherSubcontractAmount = JobWarnings.SubcontractTotal(dblJobNumber, dblPhase, dblCurCostCode, iCurCostType, dblRecordNumber);
									decimal dblCurrentSubcontractAmount = 0;

									for (int j = i; j <= dh.get_LinesRowCount(iSbcnln); j++)
									{
										dh.CurrentLine = (j);
										decimal dblLoopCostCode = MBString.Str_Num_Val(dh.GetValue("sbcnln.cstcde"));
										int iLoopCostType = (int)MBString.Str_Num_Val(dh.GetValue("sbcnln.csttyp"));
										//only include values for this cost code & type combo, other entries will be handled in their own iteration of this loop
										if ((dblLoopCostCode == dblCurCostCode) && (iLoopCostType == iCurCostType))
										{
											processedLines.Add(j);
											//get current unit cost amount
											decimal dblUnitCost = MBString.Str_Num_Val(dh.GetValue("sbcnln.amount"));
											//get current change order amount
											decimal dblChangeTotal = MBString.Str_Num_Val(dh.GetValue("sbcnln.changes"));
											//get total amount (original + changes) for the line
											decimal dblLineTotal = dblUnitCost + dblChangeTotal;
											//get amount already billed for the line
											decimal dblBilledTotal = MBString.Str_Num_Val(dh.GetValue("sbcnln.billed"));
											//get the unbilled line amount
											decimal dblLineBalance = dblLineTotal - dblBilledTotal;
											dblCurrentSubcontractAmount += dblLineBalance;
											if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
											{
												bool gstTaxable = dh.GetValue("sbcnln.gstsbj").ToUpper() == "Y";
												bool pstTaxable = dh.GetValue("sbcnln.pstsbj").ToUpper() == "Y";
												if (pstTaxable)
												{
													decimal vendorNumber = MBString.Str_Num_Val(dh.GetValue("subcon.vndnum"));
													decimal dblVendorSalesTaxRate = 0;
													decimal dblVendorPstRate = 0;
													decimal dblVendorHstRate = 0;
													bool bVendorGstHst = false;
													bool bVendorManualSalesTax = false;
													DataFunctions.GetVendorCanadaSalesTaxRates(DataFunctions.GetDataPath(), vendorNumber, out dblVendorSalesTaxRate, out dblVendorPstRate, out dblVendorHstRate, out bVendorGstHst, out bVendorManualSalesTax);
													if (!bVendorManualSalesTax)
													{
														decimal lineTax = JobWarnings.CalculateCanadaPST(dblLineBalance, gstTaxable, pstTaxable, bVendorGstHst, dblVendorSalesTaxRate, dblVendorPstRate);
														dblCurrentSubcontractAmount += lineTax;
													}
												}											
											}
										}
									}
									// For example, budget 10000 plus changes 1000 gives 11000.
									// Costs of 9000 leave 2000 remaining. An unbilled subcontract
									// amount of 2500 is then 500 over.
									decimal dblRemainingBudgetAmount = dblTotalBudgetAmount + dblChangeAmount;
									decimal dblTotalCostAmount = dblCostAmount + dblPurchaseOrderAmount + dblOtherSubcontractAmount;
									decimal dblRemainingAmount = dblRemainingBudgetAmount - dblTotalCostAmount;
									// These values are set for every group checked, so after a
									// true return they describe the group that failed.
									failedCostCode = dblCurCostCode;
									failedCostType = iCurCostType;
									totalAmount = dblCostAmount + dblPurchaseOrderAmount + dblOtherSubcontractAmount + dblCurrentSubcontractAmount;
									totalBudget = dblTotalBudgetAmount + dblChangeAmount;

									switch (toleranceType)
									{
										case JobWarnings.WarningToleranceType.NoTolerance:
											if ((dblRemainingAmount - dblCurrentSubcontractAmount) < 0)
											{
												return true;
											}
											break;
										case JobWarnings.WarningToleranceType.FlatAmount:
											if ((dblRemainingAmount - dblCurrentSubcontractAmount) < 0)
											{
												decimal dblOverAmount = Math.Abs((dblRemainingAmount - dblCurrentSubcontractAmount));
												if (dblOverAmount > dblAmountTolerance)
												{
													totalTolerance = dblAmountTolerance;
													return true;
												}
											}
											break;
										case JobWarnings.WarningToleranceType.Percent:
											if ((dblRemainingAmount - dblCurrentSubcontractAmount) < 0)
											{
												decimal dblOverPercent = Math.Abs((dblRemainingAmount - dblCurrentSubcontractAmount));
												// The percentage applies to budget plus changes. For
												// example, 5% of 11000 is 550, so being 500 over
												// does not fail.
												decimal dblTotalAmountPercent = MBNumber.Rnd_Num((dblPercentageTolerance / 100) * dblRemainingBudgetAmount, 2);
												if (dblOverPercent > dblTotalAmountPercent)
												{
													totalTolerance = dblTotalAmountPercent;
													return true;
												}
											}
											break;
										case JobWarnings.WarningToleranceType.PercentNotToExceed:
											if ((dblRemainingAmount - dblCurrentSubcontractAmount) < 0)
											{
												decimal dblOverPercentAmount = Math.Abs((dblRemainingAmount - dblCurrentSubcontractAmount));
												decimal dblTotalAmountPercentAmount = MBNumber.Rnd_Num((dblPercentageTolerance / 100) * dblRemainingBudgetAmount, 2);
												decimal dblTotalAmounts = 0;
												// With Both, the smaller of the percentage amount
												// and the fixed amount is the tolerance used.
												if (dblTotalAmountPercentAmount < dblBothTolerance)
													dblTotalAmounts = dblTotalAmountPercentAmount;
												else
													dblTotalAmounts = dblBothTolerance;

												if (dblOverPercentAmount > dblTotalAmounts)
												{
													totalTolerance = dblTotalAmounts;
													return true;
												}
											}
											break;
									}
								}								
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Determines if an existing subcontract is over the cost code and type budget if lines are added, changed or deleted.
		/// </summary>
		private bool ValidateExistingSubcontractOverBudget(mbAPIDataHandler dh)
		{
			int iSubStatus = (int)MBString.Str_Num_Val(dh.GetValue("subcon.status"));
			int iSbcnln = dh.findLineTable("sbcnln");

			//check the subcontract status is not 'Deleted'
			if (iSubStatus != 2)
			{
				JobWarnings.WarningMessageType msgType = JobWarnings.WarningMessageType.NoMessage;
				JobWarnings.WarningToleranceType toleranceType = JobWarnings.WarningToleranceType.NoSelection;
				decimal dblPercentageTolerance = 0, dblAmountTolerance = 0, dblBothTolerance = 0;
				//get the setting for the 'Over Budget' subcontract value
				JobWarnings.GetOverBudgetSetting(JobWarnings.TransactionType.Subcontract, ref msgType, ref toleranceType, ref dblPercentageTolerance, ref dblAmountTolerance, ref dblBothTolerance);
				//if the setting requires a subcontract error message to be displayed
				if (msgType == JobWarnings.WarningMessageType.Error)
				{
					//Always need to check the subcontract if the job or phase has changed even if no line changes.
					if (dh.get_HeaderFieldModified(dh.findHdrFld("subcon.jobnum")) || dh.get_HeaderFieldModified(dh.findHdrFld("subcon.phsnum")))
						return true;

					if (dh.get_LinesModified(iSbcnln))
					{
						decimal dblRecordNumber = MBString.Str_Num_Val(dh.GetValue("subcon.recnum"));
						System.Collections.Generic.List<int> processedLines = new System.Collections.Generic.List<int>();
						for (int i = 1; i <= dh.get_LinesRowCount(iSbcnln); i++)
						{
							if (!processedLines.Contains(i))
							{
								processedLines.Add(i);
								dh.CurrentLine = (i);
								decimal dblCurCostCode = MBString.Str_Num_Val(dh.GetValue("sbcnln.cstcde"));
								int iCurCostType = (int)MBString.Str_Num_Val(dh.GetValue("sbcnln.csttyp"));
								if ((dblCurCostCode > 0) && (iCurCostType > 0))
								{
									decimal dblLineTotal = 0;
									for (int j = i; j <= dh.get_LinesRowCount(iSbcnln); j++)
									{
										dh.CurrentLine = (j);
										decimal dblLoopCostCode = MBString.Str_Num_Val(dh.GetValue("sbcnln.cstcde"));
										int iLoopCostType = (int)MBString.Str_Num_Val(dh.GetValue("sbcnln.csttyp"));
										//only include values for this cost code & type combo, other entries will be handled in their own iteration of this loop
										if ((dblLoopCostCode == dblCurCostCode) && (iLoopCostType == iCurCostType))
										{
											processedLines.Add(j);
											//get current unit cost amount
											decimal dblUnitCost = MBString.Str_Num_Val(dh.GetValue("sbcnln.amount"));
											//get current change order amount
											decimal dblChangeTotal = MBString.Str_Num_Val(dh.GetValue("sbcnln.changes"));
											//get total amount (original + changes) for the line
											decimal dblCurrentLineTotal = dblUnitCost + dblChangeTotal;
											//get amount already billed for the line
											decimal dblBilledTotal = MBString.Str_Num_Val(dh.GetValue("sbcnln.billed"));
											//get the unbilled line amount
											decimal dblLineBalance = dblCurrentLineTotal - dblBilledTotal;
											dblLineTotal += dblLineBalance;
											if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
											{
												bool gstTaxable = dh.GetValue("sbcnln.gstsbj").ToUpper() == "Y";
												bool pstTaxable = dh.GetValue("sbcnln.pstsbj").ToUpper() == "Y";
												if (pstTaxable)
												{
													decimal vendorNumber = MBString.Str_Num_Val(dh.GetValue("subcon.vndnum"));
													decimal dblVendorSalesTaxRate = 0;
													decimal dblVendorPstRate = 0;
													decimal dblVendorHstRate = 0;
													bool bVendorGstHst = false;
													bool bVendorManualSalesTax = false;
													DataFunctions.GetVendorCanadaSalesTaxRates(DataFunctions.GetDataPath(), vendorNumber, out dblVendorSalesTaxRate, out dblVendorPstRate, out dblVendorHstRate, out bVendorGstHst, out bVendorManualSalesTax);
													if (!bVendorManualSalesTax)
													{
														decimal lineTax = JobWarnings.CalculateCanadaPST(dblLineBalance, gstTaxable, pstTaxable, bVendorGstHst, dblVendorSalesTaxRate, dblVendorPstRate);
														dblLineTotal += lineTax;
													}
												}
											}
										}
									}

									decimal dblExistingValue = ExistingRemainingSubcontractAmount(dblRecordNumber, dblCurCostCode, iCurCostType);
									// A group is flagged when its new unbilled total, including
									// PST, exceeds the remaining amount already stored for that
									// cost code and type.
									if (dblLineTotal > dblExistingValue)
										return true;
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the amount left on a subcontract for a cost code and type combo.
		/// </summary>
		private decimal ExistingRemainingSubcontractAmount(decimal recordNumber, decimal costCode, int costType)
		{
			decimal dblRemainingAmount = 0;
			string myQuery = string.Empty;
			int iRet = 0;
			int iRecNumQry = 0;
			int iStatus = 0;
			string qryFields = string.Empty;
			//build our qry string
			myQuery = "Select sbcnln.remain From sbcnln Where sbcnln.recnum = " + recordNumber.ToString()+" And sbcnln.cstcde = "+costCode.ToString()+" and sbcnln.csttyp = "+costType.ToString();
			string[] acvals = new string[2];
			string[] acls = new string[2];
			int[] aiPos = new int[2];

			iRet = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, myQuery, acvals, ref qryFields, ref iStatus, ref aiPos, ref acls, ref iRecNumQry);

			while (iRet != 0)
			{
				// The remaining amounts of every stored line with this cost code and type are
				// summed.
				dblRemainingAmount += MBString.Str_Num_Val(acvals[1]);
				iRet = CBFunctions.Dbs_Nxt_Qry(0, acvals, qryFields, iStatus, aiPos, acls);
			}
			iRet = CBFunctions.Dbs_Cls_Qry(ref iStatus, acls);
			return dblRemainingAmount;
		}

		/// <summary>Specifies whether this module has it's own post on
		/// save.</summary> 
		/// <returns>bool indicating whether to call an additional post-save or the
		/// standard one.</returns>
		/// <remarks>None.</remarks>
		public bool publishData()
		{
			// There is no separate post-save step for this object, so the standard one is used.
			return false;
		}
	}
}
