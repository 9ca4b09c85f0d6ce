using ZalriRix.DB;

namespace ZalriRix.API
{
	// MOD_DB_FUNCTIONS

	internal class Mod_DB_Functions
	{

		static Mod_DB_Functions()
		{
			new mbAPIGlobal();
		}

		//----------------------------------------
		//-- Dbs_Qry_Cnt
		//-- Opens and reads the datafile defined in a query statment
		//-- and returns the number of rows found in the query
		//--
		//-- INPUT: DtaPth  - Data file's path
		//-- SqlQry - Query
		//--
		//-- OUTPUT: Number of data rows found in the query or 0 if file is empty
		public static int Dbs_Qry_Cnt(string DtaPth, string SqlQry)
		{
			string[] OpnArry = new string[2];
			string[] ResStrArry = new string[4];
			int[] HdrArry = new int[4];
			int RetVal = 0;
			int ConnId = 0;
			double RecCnt = 0;
			int FldCnt = 0;
			string Recnum = "recnum";
			bool BMask = true;
			// ConnId 0 and BMask true are passed unchanged.
			int rtn = mbAPIdbs.Dbs_Opn_Qry(ConnId, DtaPth, SqlQry, OpnArry, ref Recnum, ref RetVal, ref HdrArry, ref ResStrArry, ref FldCnt, BMask);

			// One row is counted for each nonzero return, starting with the open call's. So a
			// nonzero open result must mean a first row is ready.
			while (rtn !=0)
			{
				RecCnt ++;
				rtn = mbAPIdbs.Dbs_Nxt_Qry(ConnId, OpnArry, Recnum, RetVal, HdrArry, ResStrArry);
			}
			// Runs even when no rows are found. The close result is not checked.
			rtn = mbAPIdbs.Dbs_Cls_Qry(ref RetVal, ResStrArry);

			// RecCnt is a double and is truncated to int here.
			return (int)RecCnt;
		}




		//----------------------------------------
		//-- Dbs_Qry_Del
		//-- Opens and deletes all records in the datafile defined
		//-- in a query statment
		//--
		//-- INPUT: PthNme  - Data file's path
		//-- TblNme - Datafile Name
		//-- SqlQry - Query

		public static int Dbs_Qry_Del(string PthNme, string TblNme, string SqlQry)
		{
			return ZalriRix.DB.CBFunctions.Dbs_Qry_Del(PthNme, TblNme, SqlQry);
		}
	}
}
