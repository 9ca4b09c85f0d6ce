/*
 * Recalculates each takeoff line held in the data handler and writes the results back as formatted
 * strings. A line's quantity and price can come from a comma-separated formula. Component lines
 * multiply by their assembly line's quantity and add their cost into that line's price. Sales tax,
 * overhead and profit are then added. calculateFields walks the rows in keyset order through
 * getRowId and calls Clc_Frm for formulas, which uses ReplaceVariables and AddNewVariable to keep
 * a per-item variable table. Calc_TLU adds labor units into slot 1 of that table. setbase and
 * setdef must be called before any other member.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.API
{
	/// <summary>
	/// All running values of a calculation are locals of calculateFields; the only instance state
	/// is the two handlers bound by setbase and setdef.
	/// </summary>
	class TakeoffHandler : MBObjStateHandler
	{
		/// <summary>
		/// Every read and write goes through this handler's CurrentLine. Any routine that moves it
		/// to reach another row must move it back, or later GetValue and PutValue calls hit the
		/// wrong row.
		/// </summary>
		mbAPIDataHandler baseDH;
		MBObjStateHandler defHandler;

		/// <summary>
		/// A static constructor runs once, before the first instance or static member of this class
		/// is used, so an mbAPIGlobal is built before any calculation reads mbAPIGlobal.DtaPth.
		/// </summary>
		static TakeoffHandler()
		{
			new mbAPIGlobal();
		}

		/// <summary>
		/// Only the first non-null assignment sticks; later calls leave the existing handler in
		/// place. setdef below follows the same rule.
		/// </summary>
		public void setbase(mbAPIDataHandler dh)
		{
			if(baseDH == null)
			{
				baseDH = dh;
			}
		}
		public void setdef(MBObjStateHandler def)
		{
			if(defHandler == null)
			{
				defHandler = def;
			}
		}

        /// <summary>
        /// Advances a two-level cursor over the tkflin keysets and returns the row id stored at the
        /// new position. Starting from keyset 1, position 0, with 2 rows in keyset 1: the calls
        /// return keyset 1 rows 1 and 2, then keyset 2 row 1, because reaching the keyset's count
        /// moves to the next keyset and resets the position to 1.
        /// </summary>
        private Int32 getRowId(ref Int32 keysetIndex, ref Int32 currIndex)
        {
            Int32 keysetCount = baseDH.getKeysetCountByIndex("tkflin", keysetIndex);

            if (currIndex == keysetCount)
            {
                keysetIndex++;
                currIndex = 1;
            }
            else
                currIndex++;

            return baseDH.getDHCurrentLineForKeysetIndex("tkflin", keysetIndex, currIndex);
        }

        #region CALCULATION ROUTINES
        /// <summary>
        /// Walks every tkflin row and recomputes it in place. An assembly line (asmnum &gt; 0) sets
        /// the multiplier QntOne for the component lines after it. Component and standalone lines
        /// get extended quantity, amount, tax, overhead, profit and bid price. Returns 10000
        /// through errHandler when a component line's item or phase differs from its assembly line.
        /// Otherwise it returns 0.
        /// </summary>
        public Int32 calculateFields(mbAPIErrorHandler errHandler)
        {
            Int32 retval = 0;
            Int32 temp=0;
            
			retval = 0;
			
			Int32 TmpCnt =  0;
			decimal ItmCnt =  0;
			decimal ItmNum =  0, ItmPar =  0, LinQty =  0, LinPrc =  0, ExtTxa =  0;
			String Lnf = "";
			decimal ItmIte =  0;
			decimal ExtQty =  0, ExtAmt =  0;
			decimal OvhMrk =  0, OvhAmt =  0, PftMrk =  0, PftAmt =  0, ExtTtl =  0;
            Int32 TmpItm =  0;
            decimal PhsChk =  0;
			// Per-item formula variables: names and values share an index, index 0 is never used,
			// and index 1 is reserved for the TLU labor-unit accumulator.
			String[] TmpNme = new String[2];
			decimal[] TmpTtl = new decimal[(1001)];
			decimal[] TmpExt = new decimal[(1001)];
			decimal[] TmpOvh = new decimal[(1001)];
			decimal[] TmpPft = new decimal[(1001)];
			decimal[] TmpAmt = new decimal[2];
            decimal TtlMat = 0, TtlLbr = 0;
			// Multiplier applied to component lines; it holds the quantity of the most recent
			// assembly line and starts at 1 for lines seen before any assembly line.
			decimal QntOne = new decimal(1);
			Int32 TmpAtl =  0;
			// Non-zero only right after a component line of the first kind (asmchk " " or "L"); it
			// decides whether a following "R" line adds to the assembly price.
			Int32 AsmFlg =  0;
            // Highest variable index in use; 1 means only the TLU slot exists.
            Int32 OldCnt = 1;

			Int32 TmpLst =  0;
			
			//15504 added check for takeoff rev 1
            bool ContinueCheckForFormula = chkFormula() == 0 ? false : true;
			
            //14601 cache vendor rates
            Dictionary<decimal, VendorRates> VendorRateCache = new Dictionary<decimal, VendorRates>();

            // Canada only: the takeoff customer's rates are stored under the takeoff record
            // number. Lines without a primary vendor fall back to that entry.
            if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                VendorRateCache = new Dictionary<decimal, VendorRates>();
                //load takeoff's assigned customer's tax rates into the cache:
                decimal takeoffId = MBString.Str_Num_Val(baseDH.GetValue("ptotkf.recnum"));
                string customer = mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "actrec", "state_", takeoffId.ToString(), "recnum");
                decimal gstRate, pstRate, hstRate;
                // With no customer on the takeoff no entry is added, so lines without a vendor get
                // no tax.
                if (!String.IsNullOrEmpty(customer))
                {
                    bool compound;
                    DataFunctions.GetCanadaSalesTaxRates(mbAPIGlobal.DtaPth, customer, out gstRate, out pstRate, out hstRate, out compound);
                    VendorRateCache.Add(takeoffId, new VendorRates(gstRate, pstRate, hstRate, compound));
                }
            }
            Int32 keysetIndex = baseDH.findLineTable("tkflin");
            Int32 LIn = 0;
			Int32 keysetIndexHelper = 1;
            Int32 keysetCurrIndex = 0;
			// _Line only counts rows, while LIn is the actual row id taken from the keyset walk. A
			// deleted row still uses up one count.
			for (Int32 _Line = 1; _Line <= (baseDH.get_LinesRowCount(keysetIndex)); _Line++)
			{
				LIn = getRowId(ref keysetIndexHelper, ref keysetCurrIndex);
				baseDH.CurrentLine = LIn;
				if(baseDH.isRowDeleted(keysetIndex, LIn))
					continue;
								
				// A new item or phase starts a fresh variable table, so formula variables never
				// carry over between items.
				if(_Line == 1 || (MBString.Str_Num_Val(baseDH.GetValue("tkflin.itmnum")) != ItmIte || MBString.Str_Num_Val(baseDH.GetValue("tkflin.phsnum")) != PhsChk))
				{
					TmpNme = new String[2];
					TmpAmt = new decimal[2];
					TmpNme[1] = "TLU";
					TmpAmt[1] = 0;

					OldCnt = 1;
					ItmIte = MBString.Str_Num_Val(baseDH.GetValue("tkflin.itmnum"));
					PhsChk = MBString.Str_Num_Val(baseDH.GetValue("tkflin.phsnum"));
						
				}
				
				TmpAtl = (Int32)MBString.Str_Num_Val(baseDH.GetValue("tkflin.asmnum"));
				if(TmpAtl > 0)
				{
					// The assembly line's price is cleared here and rebuilt as the sum of its
					// components' quantity × price in the branches below.
					baseDH.PutValue("tkflin.linprc", "");
					TmpItm = LIn;

					ItmNum = MBString.Str_Num_Val(baseDH.GetValue("tkflin.itmnum"));
					ItmPar = MBString.Str_Num_Val(baseDH.GetValue("tkflin.phsnum"));
					LinQty = MBString.Str_Num_Val(baseDH.GetValue("tkflin.linqty"));

					Lnf = baseDH.GetValue("tkflin.qtyfrm").Trim();
					if(Lnf.Length > 0)
					{
						// The assembly's formula result is stored back at 4 decimals before it
						// becomes the multiplier for the following components.
						Clc_Frm(ref Lnf, ref LinQty, ref LinPrc, ref TmpNme, ref TmpAmt, ref OldCnt);
						baseDH.PutValue("tkflin.linqty", MBString.Str_Fmt_Num(LinQty, 4));
					}
					QntOne = LinQty;

				}
				else
				{
					LinQty = MBString.Str_Num_Val(baseDH.GetValue("tkflin.linqty"));
					LinPrc = MBString.Str_Num_Val(baseDH.GetValue("tkflin.linprc"));

					Lnf = baseDH.GetValue("tkflin.qtyfrm").Trim();

					if(Lnf.Length > 0)
						Clc_Frm(ref Lnf, ref LinQty, ref LinPrc, ref TmpNme, ref TmpAmt, ref OldCnt);
					

					OvhMrk = MBString.Str_Num_Val(baseDH.GetValue("tkflin.ovhmrk"));
					PftMrk = MBString.Str_Num_Val(baseDH.GetValue("tkflin.pftmrk"));

					// A component line (asmchk one space or "L") must share the assembly line's
					// item and phase. Otherwise the whole calculation stops with error 10000 and
					// later rows are left as they were.
					if(baseDH.GetValue("tkflin.asmchk") == new String((char) 32, 1) || (baseDH.GetValue("tkflin.asmchk").ToUpper()) == "L")
					{
						if( ItmNum != MBString.Str_Num_Val( baseDH.GetValue("tkflin.itmnum")) || ItmPar != MBString.Str_Num_Val(baseDH.GetValue("tkflin.phsnum")))
						{
							temp= 10000;
							errHandler.SetError(temp);
							return(temp);
						}
                        // Example: assembly quantity 3 and component quantity 2 at price 5 give
                        // ExtQty 6 and ExtAmt 30, and the assembly line's price grows by 2 × 5 =
                        // 10.
                        ExtQty = QntOne * LinQty;
						ExtAmt = QntOne * LinQty * LinPrc;
						TmpLst = baseDH.CurrentLine;
						baseDH.CurrentLine = TmpItm;
						
						baseDH.PutValue("tkflin.linprc", MBString.Str_Fmt_Num(MBString.Str_Num_Val(baseDH.GetValue("tkflin.linprc")) + unchecked(LinQty * LinPrc), 4));

						baseDH.CurrentLine = TmpLst;
						// Saved so that following "R" lines scale by this line's extended quantity
						// instead of by the assembly quantity.
						ItmCnt = ExtQty;
						if(ContinueCheckForFormula)
							Calc_TLU(LIn, ExtQty, ref TmpAmt);
						
						AsmFlg = -1;
					}
					else if(baseDH.GetValue("tkflin.asmchk") == new String((char) 32, 2) || (baseDH.GetValue("tkflin.asmchk").ToUpper()) == "R")
					{
                        ExtQty = ItmCnt * LinQty;
						ExtAmt = ItmCnt * LinQty * LinPrc;
						if(AsmFlg != 0)
						{
							TmpLst = baseDH.CurrentLine;
							baseDH.CurrentLine = TmpItm;

							baseDH.PutValue("tkflin.linprc", MBString.Str_Fmt_Num(MBString.Str_Num_Val(baseDH.GetValue("tkflin.linprc")) + unchecked(LinQty * LinPrc), 4));

							baseDH.CurrentLine = TmpLst;
						}
					}
					else
					{
						// A standalone line uses its own quantity and clears AsmFlg, so an "R"
						// line after it does not add to any assembly price.
						ExtQty = LinQty;
						ExtAmt = LinQty * LinPrc;
                        ItmCnt = ExtQty;
						if(ContinueCheckForFormula)
							Calc_TLU(LIn, ExtQty, ref TmpAmt);
						AsmFlg = 0;
					}

					// Edition 0 works out tax through the ledger routine, and only when the line
					// has a tax district.
					if(Mod_Gate.GetProductEdition() == 0)
					{
						if((baseDH.GetValue("tkflin.taxdst").Length > 0))
						{
							ExtTxa = mbGlobals.Lgr_Clc_Stx(ExtAmt,MBString.Str_Num_Val(baseDH.GetValue("tkflin.recnum")),MBString.Str_Num_Val(baseDH.GetValue("tkflin.taxdst")),"",0,0,0,mbGlobals.CmpPer(),mbGlobals.CurrentFiscalYear());
						}
						else
						{
							ExtTxa = 0;
						}
					}
                    else if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
                    {
                        ExtTxa = 0;
                        if (baseDH.GetValue("tkflin.pstsbj").ToUpper() == "Y")
                        {
                            //14601 use cache for tax rates
                            VendorRates rates = new VendorRates();
                            decimal vendor = MBString.Str_Num_Val(baseDH.GetValue("tkflin.prmvnd"));
                            if (vendor > 0)
                            {
                                if (!VendorRateCache.ContainsKey(vendor))
                                    CacheVendorTaxRates(vendor, ref VendorRateCache); //vendor and vendor's rate not in cache
                                // TryGetValue sets rates to null when the key is absent, which
                                // leaves ExtTxa at 0.
                                VendorRateCache.TryGetValue(vendor, out rates);
                            }
                            else
                            {
                                VendorRateCache.TryGetValue(MBString.Str_Num_Val(baseDH.GetValue("tkflin.recnum")), out rates); //takeoff's rate from cache
                            }

                            //move these rates into Takeoff's variables used for tax rate/calculation:
                            decimal GST = 0;
                            if (rates != null)
                            {
                                // Only the PST share is stored as tax; GST only enters its base
                                // when the rates are compound. Example: ExtAmt 100, GST 5 and PST
                                // 7 give 7.35 when compound (105 × 7%) and 7.00 when not.
                                if (rates.IsCompound)
                                    GST = Math.Round(ExtAmt * rates.GST / 100, 2, MidpointRounding.AwayFromZero);
                                ExtTxa = Math.Round((ExtAmt + GST) * rates.PST / 100, 2, MidpointRounding.AwayFromZero);
                            }
                        }
                    }
					
					// Overhead is charged on amount plus tax, and profit on amount plus tax plus
					// overhead. Example: 100 + 7 tax at 10% overhead gives 10.70, and 5% profit
					// gives 5.885, for a total of 123.585.
					OvhAmt = (ExtAmt + ExtTxa) * OvhMrk / 100;
					PftAmt = (ExtAmt + OvhAmt + ExtTxa) * PftMrk / 100;
					ExtTtl = ExtAmt + OvhAmt + PftAmt  + ExtTxa ;	//14359
					
					baseDH.PutValue("tkflin.linqty" , MBString.Str_Fmt_Num(LinQty, 4));
					baseDH.PutValue("tkflin.linprc" , MBString.Str_Fmt_Num(LinPrc, 4));
					baseDH.PutValue("tkflin.extqty" , MBString.Str_Fmt_Num(ExtQty,4));
					baseDH.PutValue("tkflin.extttl" , MBString.Str_Fmt_Num(ExtAmt));
					baseDH.PutValue("tkflin.slstax" , MBString.Str_Fmt_Num(ExtTxa));
					// When both quantity and price are zero the markup fields are blanked but kept
					// in the calculation; the amounts computed from them are 0 anyway.
					if(Math.Abs(LinQty)>0 || Math.Abs(LinPrc)>0)
					{
						baseDH.PutValue("tkflin.ovhmrk", MBString.Str_Fmt_Num(OvhMrk));
					}
					else
					{
						baseDH.PutValue("tkflin.ovhmrk", "");
					}
					baseDH.PutValue("tkflin.ovhamt" , MBString.Str_Fmt_Num(OvhAmt));
					if(Math.Abs(LinQty)>0 || Math.Abs(LinPrc)>0)
					{
						baseDH.PutValue("tkflin.pftmrk" , MBString.Str_Fmt_Num(PftMrk));
					}
					else
					{
						baseDH.PutValue("tkflin.pftmrk" , "");
					}
					baseDH.PutValue("tkflin.pftamt" , MBString.Str_Fmt_Num(PftAmt));
					baseDH.PutValue("tkflin.bidprc" , MBString.Str_Fmt_Num(ExtTtl));

					TmpTtl[TmpCnt] = TmpTtl[TmpCnt] + MBString.Str_Num_Val(baseDH.GetValue("tkflin.extttl")) + MBString.Str_Num_Val(baseDH.GetValue("tkflin.slstax"));
					TmpOvh[TmpCnt] = TmpOvh[TmpCnt] + MBString.Str_Num_Val(baseDH.GetValue("tkflin.ovhmat"));
					TmpPft[TmpCnt] = TmpPft[TmpCnt] + MBString.Str_Num_Val(baseDH.GetValue("tkflin.pftamt"));
					TmpExt[TmpCnt] = TmpExt[TmpCnt] + MBString.Str_Num_Val(baseDH.GetValue("tkflin.bidprc"));
					
                    decimal csttyp = MBString.Str_Num_Val(baseDH.GetValue("tkflin.csttyp"));
					// Cost types 2 and 4 are summed separately into TtlMat and TtlLbr from the
					// extended amount just written.
					if((csttyp.ToString()).Trim() == "2")
					{
                        TtlMat = TtlMat + MBString.Str_Num_Val(baseDH.GetValue("tkflin.extttl"));
					}
					if((MBString.Str_Num_Val(baseDH.GetValue("tkflin.csttyp")).ToString()).Trim() == "4")
					{
                        TtlLbr = TtlLbr + MBString.Str_Num_Val(baseDH.GetValue("tkflin.extttl"));
					}
								
				}
			}

			return retval;

		}

		/// <summary>
		/// Adds labor units for one line into the TLU slot (TmpAmt[1]). It uses the unit rate on
		/// the tkfprt record whose record number equals the line's asmnum, multiplied by the line's
		/// extended quantity. Example: 0.5 units × ExtQty 6 adds 3.
		/// </summary>
		private void Calc_TLU(Int32 Row, decimal ExtQty, ref decimal[] TmpAmt)
		{
			String LU_SORT = "";
			Int32 TmpCur =  baseDH.CurrentLine;
			baseDH.CurrentLine = Row;
			String AsmNum = (MBString.Str_Num_Val(baseDH.GetValue("tkflin.asmnum"))).ToString();
			baseDH.CurrentLine = TmpCur;


			// Both fields come back in one tab-separated string, which is consumed in order:
			// labunt first, then labnum.
			String RecNum = mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "tkfprt", "labunt,labnum", AsmNum, "recnum");
			decimal TmpClb = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RecNum, "\t"));
			if(TmpClb != 0)
			{
				LU_SORT = MBString.Str_Nxt_Str(1,ref RecNum, "\t");
				// Units are only added when the part record has no labnum.
				if(LU_SORT.Length == 0)
				{
					TmpAmt[1] = TmpAmt[1] + unchecked(TmpClb * ExtQty); //14214 added check
				}
			}
			

		}

        /// <summary>
        /// Returns -1 as soon as any row, taken by plain index 1..count, has Q=TLU anywhere in its
        /// quantity formula (any letter case), and 0 otherwise.
        /// </summary>
        private Int32 chkFormula()
        {
            Int32 CurLin =  baseDH.CurrentLine;
            Int32 keysetIndex = baseDH.findLineTable("tkflin");
			Int32 TmpLin = 1;
			for (Int32 _Line = 1; _Line <= (baseDH.get_LinesRowCount(keysetIndex)); _Line++)
			{
				baseDH.CurrentLine = TmpLin;
				if((baseDH.GetValue("tkflin.qtyfrm").ToUpper().IndexOf("Q=TLU")>= 0))
				{
					return -1;	//posted {15504}
				}
				TmpLin = TmpLin + 1;
			}
			baseDH.CurrentLine = CurLin;

			return 0;

		}


        /// <summary>
        /// Runs a comma-separated list of statements against the current line's quantity and price.
        /// P=Q copies the quantity into the price, and NAME=Q or NAME=P saves the current value as
        /// a variable. Q=expr and P=expr set the quantity or price. Any other NAME=expr sets a
        /// variable. Statements run left to right, so "A=Q,Q=A*2" doubles the quantity.
        /// </summary>
        public void Clc_Frm(ref String Lnf, ref decimal LinQty, ref decimal LinPrc, ref String[] TmpAbv, ref decimal[] TmpAmt, ref Int32 MaxTmp)
        {
            
			String LogOpr = "";
			String StrVar = "";
			decimal PosVar =  0;
			Int32 Int =  0;
			Int32 TmpLin =  baseDH.CurrentLine;
			Int32 TmpQty =  0;

            String[] oper = new String[3];

            oper[0] = "~,";

			// Curly and square brackets become parentheses so expressions with any bracket style
			// are evaluated the same way.
			if(Lnf != "")
			{
				Lnf = Lnf.Replace("{", "(");
				Lnf = Lnf.Replace("}", ")");
				Lnf = Lnf.Replace("[", "(");
				Lnf = Lnf.Replace("]", ")");
			}

			// A leading "~," prefix is dropped as a separate token before the statement loop.
			if(Lnf.StartsWith(oper[0]))
				LogOpr = MBString.Str_Nxt_Str(1, ref Lnf, ",");

			while(Lnf.Length > 0)
			{
				LogOpr = MBString.Str_Nxt_Str(1, ref Lnf, ",");

				// Spaces are removed and text is uppercased, so variable names compare without
				// regard to case or spacing.
				LogOpr = LogOpr.Replace(" ", "");
				LogOpr = LogOpr.ToUpper();

				// Tested before the "=Q" rule, which would otherwise treat P=Q as storing a
				// variable named P.
				if(LogOpr == "P=Q")
				{
					LinPrc = LinQty;
					
					continue;
				}

				if(LogOpr.EndsWith("=Q"))
				{
					StrVar = LogOpr.Substring(0, (LogOpr.Length - 2));
					PosVar = LinQty;
					
					AddNewVariable(PosVar, ref TmpAbv, StrVar, ref MaxTmp, ref TmpAmt);
					
					continue;
				}

				if(LogOpr.EndsWith("=P"))
				{
					StrVar = LogOpr.Substring(0, (LogOpr.Length - 2));
					PosVar = LinPrc;
					
					AddNewVariable(PosVar, ref TmpAbv, StrVar, ref MaxTmp, ref TmpAmt);
					continue;
				}

				if(LogOpr.StartsWith("Q="))
				{
					TmpQty = 0;
					// TmpAbv[1] is set again here because AddNewVariable may have replaced the
					// array. After the expression is evaluated, slot 1 is reset so the labor units
					// gathered so far are used only once.
					if(LogOpr == "Q=TLU")
					{
						TmpAbv[1] = "TLU";
						TmpQty = 1;
					}
					LogOpr = LogOpr.Substring(2);
					

					ReplaceVariables(ref LogOpr, MaxTmp, TmpAbv, ref TmpAmt);

					LinQty = MBString.Evaluate(ref LogOpr);
					if(TmpQty > 0)
						TmpAmt[TmpQty] = 0;
					
					continue;
				}
					

				if(LogOpr.StartsWith("P="))
				{
					LogOpr = LogOpr.Substring(2);

					
					ReplaceVariables(ref LogOpr, MaxTmp, TmpAbv, ref TmpAmt);

					LinPrc = MBString.Evaluate(ref LogOpr);
					
					continue;

				}

				// Int is one past the '=' position, so Int > 1 requires a non-empty name. Tokens
				// without '=', or starting with it, are skipped.
				Int = LogOpr.IndexOf('=') + 1;
				if(Int > 1)
				{
					StrVar = LogOpr.Substring(0, (Int - 1));
					LogOpr = LogOpr.Substring(Int);

					
					ReplaceVariables(ref LogOpr, MaxTmp, TmpAbv, ref TmpAmt);

					PosVar = MBString.Evaluate(ref LogOpr);
					
					AddNewVariable(PosVar, ref TmpAbv, StrVar, ref MaxTmp, ref TmpAmt);
					continue;
				} 
			}

			// ReplaceVariables moves CurrentLine across glbvar rows, so the caller's line is
			// restored here.
			baseDH.CurrentLine = TmpLin;
		}

		/// <summary>
		/// Replaces each variable name in Frm with its value. Names are runs of letters and digits
		/// that start at a character outside the digits and operators in WrkStr. Local variables in
		/// slots 1..MaxTmp are checked first, then the glbvar table by abvnme, ignoring case. Using
		/// TLU resets its accumulator to 0.
		/// </summary>
		private void ReplaceVariables(ref String Frm, Int32 MaxTmp, String[] TmpAbv, ref decimal[] TmpAmt)
		{
			Int32 TmpPos = 0;
			String VarStr = "";
			Int32 reval = 0;
			decimal VarVal = 0;
			String WrkStr = "1234567890.()+=-/!^*";
			int MtcPos = -1;

			bool ContinueChk = MBString.Str_Not_Ins(0, Frm, WrkStr, out MtcPos) ? true : false;
            
			while ((MtcPos >= 0) && (ContinueChk))
			{
				// A minus at the very start moves the scan past the first alphanumeric run that
				// follows it.
				if(Frm.Substring(0,1) == "-" && MtcPos == 0)
				{

					MBString.Str_Not_Ins(MtcPos + 1, Frm, 
						"ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890", out TmpPos);
					MtcPos = TmpPos + 1;
				}
					

				ContinueChk = MBString.Str_Not_Ins(MtcPos, Frm, 
					"ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890", out TmpPos) ? true : false;
				if(TmpPos >= 0)
				{
                    VarStr = Frm.Substring(MtcPos, TmpPos - MtcPos);
				}
				else
				{
                    VarStr = Frm.Substring(MtcPos);	
				}

				reval = 0;
				for (Int32 _Ext = 1; _Ext <= (MaxTmp); _Ext++)
				{
					if(TmpAbv[_Ext].ToUpper() == VarStr)
					{
						if(TmpPos > 0)
						{
							Frm = Frm.Substring(0, Math.Max(Math.Min(Frm.Length, MtcPos-1), 0)) + TmpAmt[_Ext] 
                                + Frm.Substring(TmpPos);  //15379
						}
						else
						{
							Frm = Frm.Substring(0, Math.Max(Math.Min(Frm.Length, MtcPos-1), 0)) + TmpAmt[_Ext];  //15379
						}
						TmpPos = MtcPos;
						reval = -1;
						if(VarStr == "TLU")
							TmpAmt[1] = 0;

						break;
					}
				}

                // Only names not found among the local variables are looked up in the global
                // variable lines.
                if (reval == 0)
                {  //Pull from global variables

                    Int32 GlbVarTableIndex = baseDH.findLineTable("glbvar");

                    for (Int32 _Row = 1; _Row <= (baseDH.get_LinesRowCount(GlbVarTableIndex)); _Row++)
                    {
                        // This moves the shared CurrentLine; Clc_Frm restores it when it finishes.
                        baseDH.CurrentLine = _Row;

                        if ((baseDH.GetValue("glbvar.abvnme").ToUpper()) == VarStr.ToUpper())
                        {
                            VarVal = MBString.Str_Num_Val(baseDH.GetValue("glbvar.glbval"));
                            if (TmpPos > -1)
                            {
                                Frm = Frm.Substring(0, Math.Max(Math.Min(Frm.Length, MtcPos-1), 0)) 
                                    + VarVal.ToString().Trim() + Frm.Substring(TmpPos);   //15379
                            }
                            else
                            {
                                Frm = Frm.Substring(0, Math.Max(Math.Min(Frm.Length, MtcPos-1), 0)) + VarVal.ToString() ;   //15379
                            }
                            TmpPos = MtcPos;

                            break;
                        }
                    }
                }

				
				// The scan resumes from the end of the spliced value.
				if(TmpPos > 0)
				{
					ContinueChk = MBString.Str_Not_Ins(TmpPos, Frm, 
						WrkStr, out MtcPos) ? true : false;
				}
				else
				{
					MtcPos = 0;
				}
			}
		}

		/// <summary>
		/// Stores Nmt under name Nbv: an existing name is overwritten in place, otherwise both
		/// arrays grow by one and the caller's references are replaced through ref. Example: MaxTmp
		/// 1 (TLU only) becomes 2, both arrays get length 3, and the new pair goes at index 2.
		/// </summary>
		private void AddNewVariable(decimal Nmt, ref String[] TmpAbv, String Nbv, ref Int32 MaxTmp, ref decimal[] TmpAmt)
		{
			Int32 TmpPos = 0;

			TmpPos = MBString.Str_Fnd_Ext(TmpAbv, TmpAbv.GetUpperBound(0) + 1, Nbv);

			if(TmpPos > -1)
			{
				TmpAmt[TmpPos] = Nmt;
			}
			else
			{
				// A count of 0 is raised to 1 first, so slot 1 stays reserved for TLU and a new
				// variable never lands there.
				if(MaxTmp == 0)
					MaxTmp = 1;

				MaxTmp = MaxTmp + 1;


				String[] TmpArrayString;
				TmpArrayString = new String[MaxTmp + 1];
				if(TmpAbv != null)
					Array.Copy(TmpAbv, TmpArrayString, Math.Min(TmpAbv.Length, TmpArrayString.Length));

				TmpAbv = TmpArrayString;


				decimal[] TmpArrayAmt;
				TmpArrayAmt = new decimal[MaxTmp + 1];
				Array.Copy(TmpAmt, TmpArrayAmt, Math.Min(TmpAmt.Length, TmpArrayAmt.Length));
				TmpAmt = TmpArrayAmt;

				if(Nbv == null)
					Nbv = "";
				TmpAbv[MaxTmp] = Nbv;
				TmpAmt[MaxTmp] = Nmt;
			}
			
		}
        #endregion


        /// <summary>
        /// Validation is entirely delegated, so setdef must have been called first. validateFields
        /// below works the same way.
        /// </summary>
        public Int32 validateObj(String strVerb, mbAPIErrorHandler eh)
        {
            return defHandler.validateObj(strVerb, eh);
        }

        public Int32 validateFields(String strVerb, mbAPIErrorHandler eh)
        {
            return defHandler.validateFields(strVerb, eh);
        }

        //Canada-only:
        //14601 Get Vendor-related tax rates
        private void CacheVendorTaxRates(decimal vendor, ref Dictionary<decimal, VendorRates> vendorRates)
        {
            decimal gstRate;
            decimal pstRate;
            decimal hstRate;
            bool compound;
            // Called only when the vendor is not yet a key, because Dictionary.Add throws on a
            // duplicate key.
            DataFunctions.GetVendorCanadaSalesTaxRates(mbAPIGlobal.DtaPth, vendor,
                out gstRate, out pstRate, out hstRate, out compound);
            vendorRates.Add(vendor, new VendorRates(gstRate, pstRate, hstRate, compound));
        }

        /// <summary>
        /// Tax rates for one customer or vendor, set once by the constructor. The parameterless
        /// constructor leaves all rates at 0 and IsCompound false.
        /// </summary>
        public class VendorRates
        {
            private decimal gst;
            private decimal pst;
            private decimal hst;
            private bool isCompound;

            public VendorRates() { }
            public VendorRates(decimal gstRate, decimal pstRate, decimal hstRate, bool compound)
            {
                this.gst = gstRate;
                this.pst = pstRate;
                this.hst = hstRate;
                this.isCompound = compound;
            }
            internal decimal GST { get { return gst; } }
            internal decimal PST { get { return pst; } }
            internal decimal HST { get { return hst; } }
            internal bool IsCompound { get { return isCompound; } }
        }

        /// <summary>
        /// Always reports false; this handler publishes nothing.
        /// </summary>
        public bool publishData()
        {
            return false;
        }
    }
}
