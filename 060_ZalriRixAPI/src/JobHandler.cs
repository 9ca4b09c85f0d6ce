/*
 * Keeps a reference key on each job contact line and guards job records before validation reaches
 * the fallback handler. On Add, AddNext and Mod, validateObj rejects reserved income accounts and
 * clears old job contact fields. For users under job-level security it also records the creating
 * user and adds the job to the security list. calculateFields works line by line through jobcnt
 * the way the client handler works through clncnt.
 */
using System;

namespace ZalriRix.API
{
	internal class JobHandler : MBObjStateHandler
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
			int result = 0;
			mbAPIDataHandler dh = this.baseDH;
			result = dh.findLineTable("jobcnt");
			int linesRowCount = dh.get_LinesRowCount(result);
			// Lines are numbered from 1, and CurrentLine points the jobcnt.* reads and writes at
			// each line in turn.
			for (int i = 1; i <= linesRowCount; i++)
			{
				dh.CurrentLine = i;
				bool hasContact = this.ContactFieldHasEntry(dh);
				if (dh.GetValue("jobcnt.linref").Trim().Length == 0)
				{
					if (hasContact)
					{
						// The key scheme is the same as for clients: a GUID with its dashes
						// removed, upper-cased, 32 characters long.
						string newValue = Guid.NewGuid().ToString();
						newValue = newValue.Replace("-", "").ToUpper();
						dh.PutValue("jobcnt.linref", newValue);
					}
				}
				else
				{
					if (!hasContact)
					{
						dh.PutValue("jobcnt.linref", "");
					}
				}
			}
			return 0;
		}

		public int validateObj(string strVerb, mbAPIErrorHandler eh)
		{
			mbAPIDataHandler dh = this.baseDH;
			int result = 0;
			if (strVerb == "Add" || strVerb == "AddNext" || strVerb == "Mod")
			{
				// The account text is compared with the string form of each of the seven accounts
				// from mbGlobals.LgrDed(1) to LgrDed(7). A match ends validation with error 14201,
				// and the fallback is not called.
				if (dh.GetValue("actrec.lgract") == mbGlobals.LgrDed(1).ToString() || dh.GetValue("actrec.lgract") == mbGlobals.LgrDed(2).ToString() || dh.GetValue("actrec.lgract") == mbGlobals.LgrDed(3).ToString() || dh.GetValue("actrec.lgract") == mbGlobals.LgrDed(4).ToString() || dh.GetValue("actrec.lgract") == mbGlobals.LgrDed(5).ToString() || dh.GetValue("actrec.lgract") == mbGlobals.LgrDed(6).ToString() || dh.GetValue("actrec.lgract") == mbGlobals.LgrDed(7).ToString())
				{
					result = 14201;
					eh.SetError(result, "Invalid income account for job");
					return result;
				}
				string deprecatedFields = "actrec.contct,actrec.phnnum,actrec.faxnum";
				// Text in any of the three actrec contact fields blanks all three and posts error
				// 500, but validation continues.
				if (this.DeprecatedContactFieldHasEntry(dh, deprecatedFields))
				{
					this.ClearDeprecatedContactFields(dh, deprecatedFields);
					result = 500;
					eh.SetError(result);
				}
				if (mbAPIGlobal.UserSubjectToJobLevelSecurity && (strVerb == "Add" || strVerb == "AddNext"))
				{
					// For new jobs only, the user list is replaced, not extended, by the
					// upper-cased session user between bars, so user abc gives |ABC|.
					dh.PutValue("actrec.usrlst", "|" + mbAPIGlobal.GetSession().userName.ToUpper() + "|");
					decimal jobNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(dh.GetValue("actrec.recnum"));
					// The security list entry is added only when the record already has a positive
					// job number.
					if (jobNumber > 0m)
					{
						ZalriRix.DB.DataFunctions.AddJobToSecurityList(jobNumber);
					}
				}
			}
			dh = null;
			return this.defHandler.validateObj(strVerb, eh);
		}

		private bool DeprecatedContactFieldHasEntry(mbAPIDataHandler dh, string deprecatedFields)
		{
			while (deprecatedFields.Length > 0)
			{
				string fieldName = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref deprecatedFields, ",");
				if (dh.GetValue(fieldName).Trim().Length > 0)
				{
					return true;
				}
			}
			return false;
		}

		private void ClearDeprecatedContactFields(mbAPIDataHandler dh, string deprecatedFields)
		{
			while (deprecatedFields.Length > 0)
			{
				string fieldName = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref deprecatedFields, ",");
				dh.PutValue(fieldName, "");
			}
		}

		private bool ContactFieldHasEntry(mbAPIDataHandler dh)
		{
			string text = "jobcnt.cntnme,jobcnt.jobttl,jobcnt.phnnum,jobcnt.phnext,jobcnt.e_mail,";
			text += "jobcnt.cllphn,jobcnt.faxnum,jobcnt.othphn,jobcnt.othdsc,jobcnt.ntetxt";
			while (text.Length > 0)
			{
				string fieldName = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref text, ",");
				if (dh.GetValue(fieldName).Trim().Length > 0)
				{
					return true;
				}
			}
			return false;
		}

		public int validateFields(string strVerb, mbAPIErrorHandler eh)
		{
			return this.defHandler.validateFields(strVerb, eh);
		}

		public bool publishData()
		{
			return false;
		}

        static JobHandler()
		{
			new mbAPIGlobal();
		}
	}
}
