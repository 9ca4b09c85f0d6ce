/*
 * Supplies the fixed table names that drive copying and clearing data between databases during a
 * migration. Four set methods return new arrays whose order is the copy order: the first set, then
 * the second, third and final sets, with later tables relying on rows from earlier ones.
 * GetChildTables maps a parent table to the tables holding its dependent rows, and
 * GetSpecialTables names two tables handled apart from the sets when deleting data.
 * TablesToSkipForMigration is a shared list of names passed over during a schema update copy.
 * ChildTables keeps its own flat list of child names, filled by Init, so a caller can ask whether
 * a name is a child without knowing its parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
	/// <summary>
	/// Every name here is lower case, and every lookup in this file compares strings exactly and
	/// with case, so callers must pass names in the same lower case.
	/// </summary>
	internal static class Tables
	{		
		/// <summary>
		/// These tables go first and carry no dependency notes, and they are listed in alphabetical
		/// order, while the later sets are ordered by dependency.
		/// </summary>
		internal static string[] GetFirstSet()
		{
            // A new array is built on each call, so a caller that sorts or edits the result does
            // not change what later calls return.
            return new string[]
                   {
                       "altqry",
                       "altscd",
                       "apipay",
                       "apttyp",
                       "asmcls",
                       "calend",
                       "chgtyp",
                       "clnsts",
                       "clntyp",
                       "conlst",
                       "cortyp",
                       "cratax",
                       "cstdiv",
                       "csttyp",
                       "dptmnt",
                       "dshdft",
                       "dshprf",
                       "emlset",
                       "emlsrv",
                       "empabs",
                       "eqptyp",
                       "glbclc",
                       "grdvew",
                       "grplst",
                       "inctyp",
                       "jobmnu",
                       "jobtyp",
                       "ledsrc",
                       "lictyp",
                       "loctax",
                       "mallst",
                       "mscdta",
                       "msctbl",
                       "mtgtyp",
                       "payuni",
                       "pchtyp",
                       "pralem",
                       "prdlst",
                       "prdsts",
                       "prgalt",
                       "priort",
                       "prtcls",
                       "qrylst",
                       "reqtyp",
                       "rfityp",
                       "routin",
                       "rptdft",
                       "rptscd",
                       "sbctyp",
                       "sbmsts",
                       "smttyp",
                       "srvgeo",
                       "srvrte",
                       "stetax",
                       "szelst",
                       "taxent",
                       "tmplte",
                       "trmtyp",
                       "trntyp",
                       "tsktyp",
                       "vndtyp",
                       "wkrcmp"
                   };
		}

		/// <summary>
		/// The second set is copied after the first. The tables marked "Dependency for PAYPST" are
		/// listed after paypst, which refers to none of them, and ahead of payrec in the third set;
		/// paypst is listed ahead of employ and actrec.
		/// </summary>
		internal static string[] GetSecondSet()
		{
            // Of the 24 names, paypst is at index 13 and the six tables marked for it fill indexes
            // 14 through 19, with eqpmnt, employ, reccln and actrec closing the array at 20 to 23;
            // moving an entry changes the order for any caller that walks the array front to back.
            return new string[]
                   {
                       "alerts",
                       "brdftg",
					   "taxdst",
                       "schtsk",
                       "cstcde",
                       "lgract",
                       "lgrsub",
                       "ca_tax",
                       "dshscr",
                       "payded",
                       "actpay",
                       "paygrp",
                       "lgrset",
                       "paypst", //Dependency for PAYREC
                       "prichk", //Dependency for PAYPST
                       "pricrd", //Dependency for PAYPST
                       "privnd", //Dependency for PAYPST
                       "rcccrd", //Dependency for PAYPST
                       "srvtyp", //Dependency for PAYPST
                       "usrlst", //Dependency for PAYPST
                       "eqpmnt",
                       "employ",
                       "reccln",
                       "actrec"
                   };
		}

		/// <summary>
		/// Returns 54 names, 40 of which also have a case in GetChildTables, so most copies here
		/// bring dependent rows along with their parent.
		/// </summary>
		internal static string[] GetThirdSet()
		{
            // The trailing notes set the order inside this array: cstcmp, hrscmp and untcmp come
            // ahead of assemb, ptotkf comes ahead of invalc, and tkfprt comes ahead of invalc,
            // invhst and invbal. The last four names, bnkrec, crdrec, emptme and remids, also
            // appear in TablesToSkipForMigration.
            return new string[] 
				   {                                   
					   "eqpmln",
					   "calnte",
                       "coresp",
					   "dsptch", 
                       "emllst", 
					   "faxlst", 
                       "invloc",
					   "dlypyr", 
                       "timemp", 
                       "timeqp", 
                       "timmat", 
                       "tkfprt", 
                       "lgrtrn", 
                       "acpinv", //Vendor Invoice
                       "acrinv", //A/R Invoice
                       "aiafrm",
                       "lonfrm",
                       "untbll",
					   "rccpay",
					   "rccrec",
					   "rcctrn",
					   "atchmt",
                       "budget",
                       "propsl",
                       "untprp",
                       "cstcmp", 
                       "hrscmp", 
                       "untcmp", 
                       "assemb", //depends on HRS/CST/UNT
                       "ptotkf", //Dependency for INVALC
                       "invalc", //Stock invoice (Depends on TKF)
                       "invhst", //Stock Invoice Transaction (Depends on TKF)
                       "invbal", //WIP Inventory Balance (Depends on TKF)
                       "payrec", //Dependency for PAYPST (Do not move this down until and unless payded,prichk,pricrd,privnd,rcccrd,srvtyp,usrlst are moved after PAYREC)
                       "pchord", 
                       "subcon",
                       "prmchg",  
                       "fldrpt", 
                       "pchlst", 
                       "plnrcd", 
                       "reqinf", 
                       "reqprp",   
                       "submtl", 
                       "trnmtl", 
                       "schedl", 
                       "srvinv",
                       "srvcnt",
					   "eqpcst",
                       "eqprvw",
                       "jobcst",
                       "bnkrec",
                       "crdrec",
                       "emptme",
                       "remids"
				   };
		}

		/// <summary>
		/// Returns a one-element set, kept apart so cmpany follows every table in the earlier sets,
		/// payrec included.
		/// </summary>
		internal static string[] GetFinalSet()
		{
            return new string[]
                   { 
                       "cmpany" //depends on PAYREC 
                   };
		}

		/// <summary>
		/// HardCoded Child Tables
		/// </summary>
		internal static List<string> GetChildTables(String tableName)
		{
			// A fresh list is built on each call, so the caller owns the result, and a null or
			// unknown name matches no case and yields an empty list.
			var tables = new List<string>();
			// Children are given only one level deep: "schedl" returns schlin, schdte and sche_u,
			// and schlin has its own case returning schemp, scheqp, schprd and schsub, so a caller
			// wanting every level must call again for each child.
			switch(tableName)
			{
				// Each child ending in "_u" is named from the first four letters of its parent, as
				// acpinv gives acpi_u, and all of these "_u" names also appear in
				// TablesToSkipForMigration.
				case "acpinv":
					tables.Add("apivln");tables.Add("acppmt");tables.Add("scdpay");tables.Add("acpi_u");					
					break;
				case "acrinv":
					tables.Add("arivln");tables.Add("acrpmt");tables.Add("artxdt");tables.Add("acri_u");tables.Add("acrhst");					
					break;
				case "actpay":
					tables.Add("vndbal");tables.Add("vndcnt");tables.Add("vndcrt");tables.Add("vndrmt");tables.Add("vndytd");tables.Add("actp_u");tables.Add("vnddoc");tables.Add("vndeml");
					break;
				case "actrec":
					tables.Add("biditm");tables.Add("export");tables.Add("jobcnt");tables.Add("jobpgp");tables.Add("jobphs");tables.Add("prelen");tables.Add("scdlen");tables.Add("actr_u");tables.Add("jobeml");tables.Add("jobdoc");					
					break;
				case "aiafrm":
					tables.Add("aialin");tables.Add("aiaf_u");
					break;
                // apipay is itself in the first set, and both it and its only child apipyl are in
                // TablesToSkipForMigration.
                case "apipay":
                    tables.Add("apipyl");
                    break;
				case "assemb":
					tables.Add("asmprt");tables.Add("asse_u");
					break;
				case "atchmt":
					tables.Add("attdtl");
					break;
                case "bnkrec":
                    tables.Add("bnklin");
                    break;
				case "budget":
					tables.Add("bdglin");tables.Add("budg_u");
					break;
                case "coresp":
                    tables.Add("core_u");
                    break;
                case "crdrec":
                    tables.Add("crdlin");
                    break;
                case "cstcmp":
                    tables.Add("cscpln");
                    break;
				// The last child here, stskhr, is also in TablesToSkipForMigration.
				case "employ":
                    tables.Add("acaemp"); tables.Add("acaind"); tables.Add("alkdom"); tables.Add("empcnt"); tables.Add("emplic"); tables.Add("empqtd"); tables.Add("empque"); tables.Add("emptrn"); tables.Add("empl_u"); tables.Add("stskhr");
					break;
				// eqpmnt sits in the second set, and its child eqpmln is also listed on its own at
				// the start of the third set.
				case "eqpmnt":
					tables.Add("eqpmln");tables.Add("eqpm_u");
					break;
				case "fldrpt":
                    tables.Add("fdrpeq"); tables.Add("fdrpin"); tables.Add("fdrpln"); tables.Add("fdrpmt"); tables.Add("fdrpor"); tables.Add("fdrpsb"); tables.Add("fdrpun"); tables.Add("fldr_u");
					break;
                case "hrscmp":
                    tables.Add("hrcpln");
                    break;
				case "invalc":
					tables.Add("invtln");tables.Add("inva_u");					
					break;
				case "invbal":
					tables.Add("invout");
					break;
				case "lgract":
                    tables.Add("lgrbal"); tables.Add("crcard");
					break;
				case "lgrsub":
					tables.Add("subbal");
					break;
				case "lgrtrn":
					tables.Add("lgtnln");tables.Add("elcrcp");
					break; 
				case "lonfrm":
					tables.Add("lonlin");tables.Add("lonf_u");
					break;
				case "payded":
					tables.Add("payd_u");
					break;
				case "paygrp":
					tables.Add("benfit");
					break;
				// payrec is a parent in the third set while paypst, which payrec depends on, is
				// copied earlier in the second set.
				case "payrec":
					tables.Add("pstpyr");tables.Add("tmcddd");tables.Add("tmcdln");tables.Add("tmcdtx");tables.Add("payr_u");
					break;
				case "pchlst":
					tables.Add("pclsln");tables.Add("pchl_u");
					break;				
                case "pchord":
                    tables.Add("pcorln"); tables.Add("pcho_u");
					break;
				case "plnrcd":
                    tables.Add("plnrcv"); tables.Add("pnrcln"); tables.Add("plnr_u");
					break;
				case "prmchg":
                    tables.Add("pmcgln"); tables.Add("sbcgln"); tables.Add("prmc_u");
					break;
				case "propsl":
					tables.Add("prplin");tables.Add("prop_u");
					break;
				case "ptotkf":
                    tables.Add("glbvar"); tables.Add("tkflin"); tables.Add("ptot_u");
					break;
				case "rccpay":
                    tables.Add("rcapln"); tables.Add("rcapjb"); tables.Add("rcapeq");
					break;
				case "rccrec":
                    tables.Add("rcarln"); tables.Add("rcarjb"); tables.Add("rcareq");
					break;
				case "rcctrn":
                    tables.Add("rctnln"); tables.Add("rccjob"); tables.Add("rcceqp");
					break;				
				case "reccln":
                    tables.Add("clncnt"); tables.Add("referl"); tables.Add("srvloc"); tables.Add("srveqp"); tables.Add("recc_u"); tables.Add("clneml"); tables.Add("clndoc");
					break;
				case "reqinf":
					tables.Add("reqi_u");					
					break;
				case "reqprp":
                    tables.Add("rqprln"); tables.Add("reqp_u");
					break;
				case "schedl":
                    tables.Add("schlin"); tables.Add("schdte"); tables.Add("sche_u");
					break;
				// Reached only when a caller asks about schlin directly, for example while walking
				// the children returned for schedl.
				case "schlin":
                    tables.Add("schemp"); tables.Add("scheqp"); tables.Add("schprd"); tables.Add("schsub");
					break;
				case "srvcnt":
					tables.Add("srcneq");tables.Add("srcnlc");
					break;
				case "srvinv":
					tables.Add("srvlin");tables.Add("srvsch");tables.Add("srvpmt");tables.Add("srtxdt");tables.Add("srvi_u");tables.Add("srvhst");
					break;
				case "subcon":
					tables.Add("sbcnln");tables.Add("subc_u");
					break;
				case "submtl":
					tables.Add("sbmtln");tables.Add("subm_u");
					break;
				case "timemp":
					tables.Add("tmemln");
					break;
				case "timeqp":
					tables.Add("tmeqln");
					break;
				case "tkfprt":
                    tables.Add("hiscst"); tables.Add("invqty"); tables.Add("invser"); tables.Add("vndprc"); tables.Add("tkfp_u");
					break;
				case "trnmtl":
					tables.Add("tnmtln");tables.Add("trnm_u");
					break;
				case "untbll":
					tables.Add("untlin");tables.Add("untb_u");
					break;
				case "untcmp":
					tables.Add("uncpln");
					break;
				case "untprp":
                    tables.Add("unprln"); tables.Add("untp_u");
					break;
			}
			// When no case matches, this returns the still-empty list, not null.
			return tables;
		}


		// For DeleteTableData for both COM and WebApi.
		internal static string[] GetSpecialTables()
		{
            // Returns a new two-element array on each call; neither name is in any of the copy
            // sets.
            return new string[]
                   {
                       "fldlib",
                       "mnudat"
                   };
		}   

		/// <summary>
		/// For Schema Updates - Migration Changes
		/// When updating the database via the Schema Update procedure, the child tables need not be copied because 
		/// the child tables will be copied automatically when the parent table records are copied. Therefore these
		/// tables are skipped when copying the table sets to speed up the Migration Process during the schema update.
		/// </summary>
		internal static List<string> TablesToSkipForMigration = new List<string>()
        {
            "acpi_u", "actp_u", "acri_u", "actr_u", "aiaf_u", "apipay", "apipyl", "asse_u", "budg_u", "core_u", "empl_u",
            "eqpm_u", "fldr_u", "inva_u", "lonf_u", "payd_u", "payr_u", "pchl_u", "pcho_u", "plnr_u", "prmc_u", "prop_u",
            "ptot_u", "recc_u", "reqi_u", "reqp_u", "sche_u", "srvi_u", "subc_u", "subm_u", "tkfp_u", "trnm_u", "udfdef",
            "untb_u", "untp_u", "bnkrec", "crdrec", "emptme", "remids", "stskhr"
        };
	}

    // Provides the child tables for each table. Child tables should be cleared/migrated with the parent tables.
    class ChildTables
    {
        /// <summary>
        /// The single instance is created when the class is first used, and the private constructor
        /// keeps any other from being made.
        /// </summary>
        private static ChildTables instance = new ChildTables();
        /// <summary>
        /// The list is static rather than per instance and starts empty, so IsChildTable returns
        /// false for every name until Init runs.
        /// </summary>
        private static List<string> tables = new List<string>();
        private ChildTables() { }

        /// <summary>
        /// Always returns the same object, and since its state is static, all callers share one
        /// list.
        /// </summary>
        internal static ChildTables Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Replaces the list instead of appending to it, so calling Init more than once leaves the
        /// same contents.
        /// </summary>
        internal void Init()
        {
            // Entries follow the order of the parent cases in GetChildTables, but the two are kept
            // by hand: a name added to a case there must also be added here for IsChildTable to
            // report it.
            tables = new List<string>();
            tables.Add("apivln"); tables.Add("acpi_u"); tables.Add("acppmt"); tables.Add("scdpay");
            tables.Add("arivln"); tables.Add("acrpmt"); tables.Add("artxdt"); tables.Add("acri_u");
            tables.Add("vndbal"); tables.Add("vndcnt"); tables.Add("vndcrt"); tables.Add("vndrmt"); tables.Add("vndytd"); tables.Add("actp_u");
            tables.Add("biditm"); tables.Add("export"); tables.Add("jobcnt"); tables.Add("jobpgp"); tables.Add("jobphs"); tables.Add("prelen"); tables.Add("scdlen"); tables.Add("actr_u");
            tables.Add("aialin"); tables.Add("aiaf_u");
            tables.Add("asmprt"); tables.Add("asse_u");
            tables.Add("attdtl");
            tables.Add("bdglin"); tables.Add("budg_u");
            tables.Add("cscpln");
            tables.Add("acaemp"); tables.Add("acaind"); tables.Add("alkdom"); tables.Add("empcnt"); tables.Add("emplic"); tables.Add("empqtd"); tables.Add("empque"); tables.Add("emptrn"); tables.Add("empl_u");
            tables.Add("eqpmln"); tables.Add("eqpm_u");
            tables.Add("fdrpeq"); tables.Add("fdrpin"); tables.Add("fdrpln"); tables.Add("fdrpmt"); tables.Add("fdrpor"); tables.Add("fdrpsb"); tables.Add("fdrpun"); tables.Add("fldr_u");
            tables.Add("hrcpln");
            tables.Add("invtln"); tables.Add("inva_u");
            tables.Add("invout");
            tables.Add("lgrbal"); tables.Add("crcard");
            tables.Add("subbal");
            tables.Add("lgtnln"); tables.Add("elcrcp");
            tables.Add("lonlin"); tables.Add("lonf_u");
            tables.Add("benfit");
            tables.Add("pstpyr"); tables.Add("tmcddd"); tables.Add("tmcdln"); tables.Add("tmcdtx"); tables.Add("payr_u");
            tables.Add("pclsln"); tables.Add("pchl_u");
            tables.Add("pcorln"); tables.Add("pcho_u");
            tables.Add("plnrcv"); tables.Add("plnr_u"); tables.Add("pnrcln");
            tables.Add("pmcgln"); tables.Add("sbcgln");tables.Add("prmc_u");
            tables.Add("prplin"); tables.Add("prop_u");
            tables.Add("glbvar"); tables.Add("tkflin"); tables.Add("ptot_u");
            tables.Add("rcapln"); tables.Add("rcapjb"); tables.Add("rcapeq");
            tables.Add("rcarln"); tables.Add("rcarjb"); tables.Add("rcareq");
            tables.Add("rctnln"); tables.Add("rccjob"); tables.Add("rcceqp");
            tables.Add("clncnt"); tables.Add("referl"); tables.Add("srvloc"); tables.Add("srveqp"); tables.Add("recc_u");  
            tables.Add("rqprln"); tables.Add("reqp_u");
            tables.Add("schlin"); tables.Add("schdte"); tables.Add("sche_u");
            tables.Add("schemp"); tables.Add("scheqp"); tables.Add("schprd"); tables.Add("schsub");
            tables.Add("srcneq");	tables.Add("srcnlc");
            tables.Add("srvlin"); tables.Add("srvsch"); tables.Add("srvpmt"); tables.Add("srtxdt"); tables.Add("srvi_u");
            tables.Add("sbcnln"); tables.Add("subc_u");
            tables.Add("sbmtln"); tables.Add("subm_u");
            tables.Add("tmemln");
            tables.Add("tmeqln");
            tables.Add("hiscst"); tables.Add("invqty"); tables.Add("invser"); tables.Add("vndprc"); tables.Add("tkfp_u");
            tables.Add("tnmtln"); tables.Add("trnm_u");
            tables.Add("untlin"); tables.Add("untb_u");
            tables.Add("uncpln");
            tables.Add("unprln"); tables.Add("untp_u");
        }

        /// <summary>
        /// Only children are listed, never parents, so after Init IsChildTable("schemp") is true
        /// while IsChildTable("schedl") is false.
        /// </summary>
        internal bool IsChildTable(String tableName)
        {
            // A linear search with exact, case-sensitive matching, so "SCHEMP" returns false, and
            // a null argument also returns false.
            return tables.Contains(tableName);
        }

    }
}
