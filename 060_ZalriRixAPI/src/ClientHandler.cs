/*
 * Keeps a reference key on each client contact line and strips old contact fields from the client
 * record before handing validation to a fallback handler. The caller first passes in the shared
 * data handler with setbase and the fallback with setdef. calculateFields and validateObj then
 * read and write fields through that data handler, and field validation goes straight to the
 * fallback.
 */
using System;
namespace ZalriRix.API
{
	internal class ClientHandler : MBObjStateHandler
	{
		private mbAPIFieldLibrary mFldLib = mbAPIGlobal.GetFldLib();

		private mbAPIDataHandler baseDH;

		private MBObjStateHandler defHandler;

		/// <summary>
		/// Once a non-null data handler is stored, later calls leave it unchanged; setdef follows
		/// the same rule.
		/// </summary>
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
			// The index of the clncnt line table is used only to count its rows. Lines are
			// numbered from 1, and setting CurrentLine points the clncnt.* reads and writes below
			// at that line.
			result = dh.findLineTable("clncnt");
			int linesRowCount = dh.get_LinesRowCount(result);
			for (int i = 1; i <= linesRowCount; i++)
			{
				dh.CurrentLine = i;
				bool hasContact = this.ContactFieldHasEntry(dh);
				if (dh.GetValue("clncnt.linref").Trim().Length == 0)
				{
					if (hasContact)
					{
						// A line with contact data but no reference gets a new key: the GUID
						// 3f2504e0-4f89-11d3-9a0c-0305e82c3301 becomes
						// 3F2504E04F8911D39A0C0305E82C3301, which is 32 upper-case hex characters.
						string newValue = Guid.NewGuid().ToString();
						newValue = newValue.Replace("-", "").ToUpper();
						dh.PutValue("clncnt.linref", newValue);
					}
				}
				else
				{
					if (!hasContact)
					{
						dh.PutValue("clncnt.linref", "");
					}
				}
			}
			return 0;
		}

		private bool ContactFieldHasEntry(mbAPIDataHandler dh)
		{
			string text = "clncnt.cntnme,clncnt.jobttl,clncnt.phnnum,clncnt.phnext,clncnt.e_mail,";
			text += "clncnt.cllphn,clncnt.faxnum,clncnt.othphn,clncnt.othdsc,clncnt.ntetxt";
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

		public int validateObj(string strVerb, mbAPIErrorHandler eh)
		{
			mbAPIDataHandler dh = this.baseDH;
			int result = 0;
			// For these three verbs only, text in any of the 24 reccln contact fields blanks all
			// of them and posts error 501 to eh.
			if (strVerb == "Add" || strVerb == "AddNext" || strVerb == "Mod")
			{
				string deprecatedFields = "reccln.contct,reccln.cntds1,reccln.phnnum,reccln.phnext,reccln.faxnum,reccln.cllphn,reccln.pagnum,reccln.e_mail,";
				deprecatedFields += "reccln.contc2,reccln.cntds2,reccln.phn002,reccln.phext2,reccln.fax002,reccln.cell02,reccln.pagr02,reccln.email2,";
				deprecatedFields += "reccln.contc3,reccln.cntds3,reccln.phn003,reccln.phext3,reccln.fax003,reccln.cell03,reccln.pagr03,reccln.email3";
				if (this.DeprecatedContactFieldHasEntry(dh, deprecatedFields))
				{
					this.ClearDeprecatedContactFields(dh, deprecatedFields);
					result = 501;
					eh.SetError(result);
				}
			}
			dh = null;
			// The fallback's result is returned, so error 501 reaches the caller only through eh.
			// defHandler must have been set, or this call throws.
			return this.defHandler.validateObj(strVerb, eh);
		}

		private bool DeprecatedContactFieldHasEntry(mbAPIDataHandler dh, string deprecatedFields)
		{
			// deprecatedFields is a by-value parameter, so consuming it here leaves the caller's
			// string whole for ClearDeprecatedContactFields.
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

		public int validateFields(string strVerb, mbAPIErrorHandler eh)
		{
			return this.defHandler.validateFields(strVerb, eh);
		}

		public bool publishData()
		{
			return false;
		}

        static ClientHandler()
		{
			new mbAPIGlobal();
		}
	}
}
