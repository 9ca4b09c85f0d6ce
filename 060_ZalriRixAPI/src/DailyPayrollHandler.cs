/*
 * Fills two derived daily payroll fields from other tables: the equipment unit type from eqpmnt
 * when an equipment record number is given, and the job number from srvinv when a work order is
 * given. Validation is passed to the fallback handler set through setdef.
 */
using ZalriRix.StringUtilities;

namespace ZalriRix.API
{
	internal class DailyPayrollHandler : MBObjStateHandler
	{
		private mbAPIFieldLibrary mFldLib = mbAPIGlobal.GetFldLib();

		private mbAPIDataHandler baseDH;

		private MBObjStateHandler defHandler;

		public void setbase(mbAPIDataHandler dh)
		{
			if (this.baseDH == null)
			{
				this.baseDH = dh;
			}
		}

		public void setdef(MBObjStateHandler def)
		{
			if (this.defHandler == null)
			{
				this.defHandler = def;
			}
		}

		public int calculateFields(mbAPIErrorHandler eh)
		{
			mbAPIDataHandler dh = this.baseDH;
			// Str_Num_Val turns the field text into a decimal, and zero or blank skips the lookup.
			// A value of 12 gives the query select unttyp from eqpmnt where recnum = 12.
			if (MBString.Str_Num_Val(dh.GetValue("dlypyr.opreqp")) > 0m)
			{
				mbAPIResultset rs = new mbAPIResultset();
				string sql = "select unttyp from eqpmnt where recnum = " + MBString.Str_Num_Val(dh.GetValue("dlypyr.opreqp")).ToString();
				rs.openSQL(sql);
				if (rs.RowCount > 0)
				{
					// GetField(1, 1) is the first column of the first row; when no row matches,
					// eqpunt keeps its old value.
					dh.PutValue("dlypyr.eqpunt", rs.GetField(1, 1));
				}
				rs = null;
			}
			if (MBString.Str_Num_Val(dh.GetValue("dlypyr.wrkord")) > 0m)
			{
				mbAPIResultset rs = new mbAPIResultset();
				string sql = "SELECT jobnum " + " FROM srvinv " + " WHERE ordnum = " + mbAPIGlobal.fmtSqlValue(dh.GetValue("dlypyr.wrkord"), "dlypyr", "wrkord");
				rs.openSQL(sql);
				if (rs.RowCount > 0)
				{
					dh.PutValue("dlypyr.jobnum", rs.GetField(1, 1));
				}
				rs = null;
			}
			return 0;
		}

		public int validateObj(string strVerb, mbAPIErrorHandler eh)
		{
			return this.defHandler.validateObj(strVerb, eh);
		}

		public int validateFields(string strVerb, mbAPIErrorHandler eh)
		{
			return this.defHandler.validateFields(strVerb, eh);
		}

		public bool publishData()
		{
			return false;
		}

        static DailyPayrollHandler()
		{
			new mbAPIGlobal();
		}
	}
}
