/*
 * Derives the two full-name fields of an employee from the last name, first name and middle
 * initial, and passes validation to the fallback handler.
 */
namespace ZalriRix.API
{
	internal class EmployeeHandler : MBObjStateHandler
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

		public int calculateFields(mbAPIErrorHandler errHandler)
		{
			mbAPIDataHandler dh = this.baseDH;
			// With last name L, first name F and initial M this gives L, F M; an empty initial
			// leaves a trailing space after F.
			dh.PutValue("employ.fullst", dh.GetValue("employ.lstnme") + ", " + dh.GetValue("employ.fstnme") + " " + dh.GetValue("employ.midini"));
			// Any non-empty initial, even a single space, picks the three-part form F M L;
			// otherwise the result is F L.
			if (dh.GetValue("employ.midini").Length > 0)
			{
				dh.PutValue("employ.fulfst", dh.GetValue("employ.fstnme") + " " + dh.GetValue("employ.midini") + " " + dh.GetValue("employ.lstnme"));
			}
			else
			{
				dh.PutValue("employ.fulfst", dh.GetValue("employ.fstnme") + " " + dh.GetValue("employ.lstnme"));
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

        static EmployeeHandler()
		{
			new mbAPIGlobal();
		}
	}
}
