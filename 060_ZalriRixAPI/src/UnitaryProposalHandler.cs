/*
 * Recalculates a unit-based proposal: each unprln line's total is its number of units times its
 * unit cost, and the sum of those totals is written to the proposal header. Both are written as
 * text with thousands separators and two decimals. Validation is delegated to the handler set
 * through setdef.
 */
using System;
using System.Data;
using System.Windows.Forms;
 
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.API
{
	class UnitaryProposalHandler : MBObjStateHandler
	{
		mbAPIDataHandler baseDH;
		MBObjStateHandler defHandler;

		static UnitaryProposalHandler()
		{
			new mbAPIGlobal();
		}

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
		
		#region CALCULATION ROUTINES
		/// <summary>
		/// Returns 10000 through errHandler when there is no unprln line table; otherwise every
		/// line is recalculated and 0 is returned.
		/// </summary>
		public Int32 calculateFields(mbAPIErrorHandler errHandler)
		{
			mbAPIDataHandler DH1 = baseDH;

			Int32 reval = 0;
            Int32 objLn = DH1.findLineTable("unprln");
			if( objLn < 0 )
			{
				reval = 10000; //No Items
				errHandler.SetError(reval);
				return reval;
			}
			decimal LinTtl = 0;
            decimal LinQty = 0;
            decimal LinPrc = 0;
			decimal TtlAmt = 0;
			String FmtStr = "###,###,###,###,##0.00";
            for (Int32 _Lne = 1; _Lne <= (DH1.get_LinesRowCount(objLn)); _Lne++)
			{
				DH1.CurrentLine = _Lne;

				LinQty = MBString.Str_Num_Val(DH1.GetValue("unprln.numunt"));
				LinPrc = MBString.Str_Num_Val(DH1.GetValue("unprln.cstunt"));

				// Example: 3 units at 12.50 give 37.50. The format string turns 1234.5 into
				// "1,234.50".
				LinTtl = LinPrc * LinQty;
				DH1.PutValue("unprln.ttlcst", (LinTtl.ToString(FmtStr)).Trim());
				// The header total sums the unrounded line products, so it can differ by a cent
				// from the sum of the formatted line totals.
				TtlAmt = TtlAmt + LinTtl;

			}

			DH1.PutValue("untprp.ttlcst", TtlAmt.ToString(FmtStr));
	
			return 0;
		}
		#endregion


        public Int32 validateObj(String strVerb, mbAPIErrorHandler eh)
        {
            return defHandler.validateObj(strVerb, eh);
        }

        public Int32 validateFields(String strVerb, mbAPIErrorHandler eh)
        {
            return defHandler.validateFields(strVerb, eh);
        }

        public bool publishData()
        {
            return false;
        }
	}
}
