/*
 * Maintains vendor records. calculateFields gives each vndcnt contact line that has data a
 * reference key and clears the key on lines that are empty. validateObj clears retired actpay
 * fields and checks the format of the 1099 or T5018 ID, which depends on the product edition. It
 * then passes the rest of validation to the handler set through setdef.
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
	class VendorHandler : MBObjStateHandler
	{
        mbAPIFieldLibrary mFldLib = mbAPIGlobal.GetFldLib();
        mbAPIDataHandler baseDH;
		MBObjStateHandler defHandler;

		static VendorHandler()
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
        /// Keeps linref in step with each contact line's content. An existing reference is kept
        /// while the line has data, so a line's key stays the same across recalculations.
        /// </summary>
        public Int32 calculateFields(mbAPIErrorHandler errHandler)
        {
            Int32 retval = 0;
            retval = 0;

            mbAPIDataHandler DH1 = baseDH;

            Int32 _Lne = DH1.findLineTable("vndcnt");

            Int32 _Cnt =  (DH1.get_LinesRowCount(_Lne));

            for (Int32 Lin = 1; Lin <= _Cnt; Lin++)
            {
                DH1.CurrentLine = Lin;

                bool FldHit = ContactFieldHasEntry(DH1);

                if ((DH1.GetValue("vndcnt.linref").Trim()).Length == 0)
                {
                    if (FldHit)
                    {
                        // The new key is a GUID with its dashes removed and uppercased, giving 32
                        // hex characters.
                        String RefNum = System.Guid.NewGuid().ToString();
                        RefNum = RefNum.Replace("-", "").ToUpper();
                        DH1.PutValue("vndcnt.linref", RefNum);
                    }
                }
                else
                {
                    if (!FldHit)
                    {
                        DH1.PutValue("vndcnt.linref", "");
                    }
                }

            }

            return 0;
        }

        /// <summary>
        /// True as soon as any listed contact field has non-blank text. The list string is rebuilt
        /// on each call because Str_Nxt_Stx consumes it token by token.
        /// </summary>
        private bool ContactFieldHasEntry(mbAPIDataHandler dh)
        {
            String CntFldsList = "vndcnt.cntnme,vndcnt.jobttl,vndcnt.phnnum,vndcnt.phnext," +
                                    "vndcnt.e_mail,vndcnt.cllphn,vndcnt.faxnum,vndcnt.othphn,vndcnt.othdsc,vndcnt.ntetxt";
            while (CntFldsList.Length > 0)
            {
                String CurFld = MBString.Str_Nxt_Stx(ref CntFldsList, ",");
                if( (dh.GetValue(CurFld)).Trim().Length > 0 )
                    return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// For Add, AddNext and Mod only: retired fields that hold data are blanked and reported as
        /// 502 for text and 503 for numbers, and validation continues. An ID format failure reports
        /// 14201 and returns at once, without calling defHandler.
        /// </summary>
        public Int32 validateObj(String strVerb, mbAPIErrorHandler eh)
        {
            mbAPIDataHandler DH1 = baseDH;
            Int32 reval = 0;

            if (strVerb == "Add" ||
                strVerb == "AddNext" ||
                strVerb == "Mod")
            {
                // Retired fields -- blank out if they are there

                String DeprecatedFields = "actpay.contct,actpay.phnnum,actpay.pagnum,actpay.faxnum,actpay.cllphn,actpay.homphn,actpay.e_mail";
                if (DeprecatedFieldHasEntry(DH1, DeprecatedFields, false)) {
                    ClearDeprecatedFields(DH1, DeprecatedFields);
                    reval = 502;
                    eh.SetError(reval);
                }

                DeprecatedFields = "actpay.bal199,actpay.ytdact,actpay.lstact";
                // These fields count as filled only when their value is non-zero, so "0" does not
                // trigger 503.
                if (DeprecatedFieldHasEntry(DH1, DeprecatedFields, true)) {
                    ClearDeprecatedFields(DH1, DeprecatedFields);
                    reval = 503;
                    eh.SetError(reval);
                }

                //14301 Vendor table check for 1099 validation
                decimal Prt199 = MBString.Str_Num_Val(baseDH.GetValue("actpay.prt199"));
                String FedIdn = baseDH.GetValue("actpay.fedidn");
                String Contct = baseDH.GetValue("actpay.ownnme");
                // Edition 0: with a 1099 type from 1 to 4, a Federal ID shaped like ddd-dd-dddd
                // needs an owner name. IDs in EIN form are accepted without one.
                if ((Int32)(Mod_Gate.GetProductEdition()) == 0)
                {
                    //14201,14301 US Regex check for SSN when 1099 fields are set and ownnme is empty
                    if (Prt199 > 0 && Prt199 < 5 && FedIdn.Length > 0 && Contct.Length == 0)
                    {
                        System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"^\d\d\d\-\d\d\-\d\d\d\d$");
                        if (rx.IsMatch(FedIdn))
                        {
                            eh.SetError(14201, "Owner name is required for 1099 processing if the vendor's Federal ID# is a social security number. " +
                                "Social security numbers (SSN) are formatted as 'XXX-XX-XXXX' and employer identification numbers (EIN) are formatted as 'XX-XXXXXXX.'");
                            return 14201;
                        }
                    }
                }
                else if (Mod_Gate.GetProductEdition() == ProductEdition.Canada) 
                {
                    //14201,14301 Canadian Regex check for Individual or Business, check against Contct if Individual is chosen

                    if (Prt199 == 1)
                    {
                        // T5018 type 1 accepts nine digits with or without dashes in 3-3-3 groups,
                        // and then also needs an owner name.
                        System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"^\d\d\d\-\d\d\d\-\d\d\d$");
                        System.Text.RegularExpressions.Regex rx2 = new System.Text.RegularExpressions.Regex(@"^\d\d\d\d\d\d\d\d\d$");
                        if (!(rx.IsMatch(FedIdn) || rx2.IsMatch(FedIdn)))
                        {
                            eh.SetError(14201, "Invalid T5018 ID#. The vendor's T5018 ID# must be " +
                                "a social insurance number if the vendor's T5018 Type is set to 'Individual'. " +
                                "Social insurance numbers (SIN) are 9 digits that may be entered with or without dashes, as 'XXX-XXX-XXX' or 'XXXXXXXXX.'");
                            return 14201;
                        }
                        else if (Contct.Length == 0)
                        {
                            eh.SetError(14201, "Unable to save: The Owner Name field is required for T5018 processing if the vendor's T5018 Type is set to 'Individual'.");
                            return 14201;
                        }
                    }
                    else if (Prt199 == 2)
                    {
                        // T5018 type 2 accepts nine digits, two letters and four digits, or the
                        // nine-digit forms used for type 1. Other types are not checked.
                        System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"^\d\d\d\d\d\d\d\d\d[a-zA-Z][a-zA-Z]\d\d\d\d$");
                        System.Text.RegularExpressions.Regex rx2 = new System.Text.RegularExpressions.Regex(@"^\d\d\d\-\d\d\d\-\d\d\d$");
                        System.Text.RegularExpressions.Regex rx3 = new System.Text.RegularExpressions.Regex(@"^\d\d\d\d\d\d\d\d\d$");
                        if (!(rx.IsMatch(FedIdn) || rx2.IsMatch(FedIdn) || rx3.IsMatch(FedIdn)))
                        {
                            eh.SetError(14201, "Unable to save: Invalid T5018 ID#. The vendor's T5018 ID# must be a 15-character account number " +
                                "or a nine-digit business number when the vendor's T5018 Type is set to 'Business'. " +
                                "Account numbers consist of the nine-digit business number, a two-letter program identifier, and a four-digit reference number; " +
                                "business numbers are nine digits that may be entered with or without dashes, as 'XXX-XXX-XXX' or 'XXXXXXXXX.'");
                            return 14201;
                        }
                    }
                }
            }

            DH1 = null;

            // Once the local checks pass, the final result is whatever the default handler
            // returns.
            return defHandler.validateObj(strVerb, eh);
        }

        /// <summary>
        /// Numeric mode treats a field as filled when its value is non-zero, and text mode when its
        /// trimmed text is non-empty. Consuming the list here does not touch the caller's string,
        /// so the same list can be passed to ClearDeprecatedFields afterwards.
        /// </summary>
        private bool DeprecatedFieldHasEntry(mbAPIDataHandler dh, String deprecatedFields, bool isNumericFields)
        {
            while (deprecatedFields.Length > 0)
            {
                String CurFld = MBString.Str_Nxt_Stx(ref deprecatedFields, ",");
                if (isNumericFields)
                {
                    if (MBString.Str_Num_Val(dh.GetValue(CurFld)) != 0)
                        return true;
                }
                else if (dh.GetValue(CurFld).Trim().Length > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Blanks each field named in the comma-separated list.
        /// </summary>
        private void ClearDeprecatedFields(mbAPIDataHandler dh, String deprecatedFields)
        {
            while (deprecatedFields.Length > 0)
            {
                String CurFld = MBString.Str_Nxt_Stx(ref deprecatedFields, ",");
                dh.PutValue(CurFld, "");
            }
        }

        public Int32 validateFields(String strVerb, mbAPIErrorHandler eh)
        {
            return defHandler.validateFields(strVerb, eh);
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
