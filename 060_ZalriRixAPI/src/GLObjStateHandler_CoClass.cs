/*
 * A placeholder ledger-posting handler: it stores a data handler once, postTrans reports 0 and
 * postCalcs reports eInternalError, and neither does any other work.
 */
namespace ZalriRix.API
{
	internal class GLObjStateHandler_CoClass : GLObjStateHandler
	{
		private mbAPIFieldLibrary mFldLib = mbAPIGlobal.GetFldLib();

		private mbAPIDataHandler baseDH;

		public void setbase(mbAPIDataHandler dh)
		{
			if (this.baseDH == null)
			{
				this.baseDH = dh;
			}
		}

		public int postTrans()
		{
			return 0;
		}

		public enumErrorNumber postCalcs()
		{
			return enumErrorNumber.eInternalError;
		}

        private static void GLObjStateHandler()
		{
			new mbAPIGlobal();
		}
	}
}
