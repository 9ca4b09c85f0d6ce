/*
 * Records a cash receipt that applies payments, overpayments, discounts and credits to AR invoices
 * and work orders described in an XML node. load reads the header elements, then each
 * CashReceiptARInvoiceLineAdd child, loading the referenced record through a data handler.
 * validate checks each line's status and amounts and adds up the receipt, discount and credit
 * totals. execute runs calculate, which writes new balances into the handlers and builds the
 * ledger text, grid rows and payment record strings, and then post, which saves them. The totals
 * are added up only in validate, so calculate builds no ledger data unless validate has run first.
 */
using System;
using System.Xml;
using ZalriRix.StringUtilities;

namespace ZalriRix.API
{
	internal class mbXMLCashReceiptHandler
	{
		#region constants
		
		/// <summary>
		/// Element name of each receipt line. isLineNode compares it ignoring case, while load
		/// selects lines with this same name through a case-sensitive XPath.
		/// </summary>
		private const string CASHRECEIPT_LINEADD = "CashReceiptARInvoiceLineAdd";

		/// <summary>
		/// readLine compares the first child of a line with this name, with case, to choose a work
		/// order handler. Any other name gives an AR invoice.
		/// </summary>
		private const string WORKORDERREF = "WorkOrderRef";
		/// <summary>
		/// Passed to the handler factory and compared with ObjName in validate and calculate to
		/// choose the service branch.
		/// </summary>
		private const string WORKORDER = "WorkOrder";

		private const string ARINVOICEREF = "ARInvoiceRef";
		/// <summary>
		/// Handler name for AR invoice lines. calculate and validate read and write the acrinv
		/// fields of these handlers.
		/// </summary>
		private const string ARINVOICE = "ARInvoice";

		/// <summary>
		/// Header and line element names below are matched ignoring case in setHeaderData and
		/// setLineData.
		/// </summary>
		private const string ACCOUNTREF = "AccountRef";
		private const string depositnumber = "DepositNumber";
		private const string STRDATE = "Date";
		private const string desc = "Desc";
		private const string memo = "Memo";
		private const string CLIENTREF = "ClientRef";
		private const string JOBREF = "JobRef";
		private const string checknum = "CheckNum";
		private const string paid = "Paid";
		private const string overpayment = "OverPayment";
		private const string discount = "Discount";
		private const string credit = "Credit";

		#endregion
        
		#region private types
		
		/// <summary>
		/// Header values from setHeaderData. The ref fields hold the parsed ObjectID number, and
		/// date holds text that DateTime.ToString produced in the current culture.
		/// </summary>
		struct headerInfo
		{
			public int account;
			public int	depositnumber;
			public string date;
			public string desc;
			public string memo;
			public int client;
			public int Job;
		}

		/// <summary>
		/// One receipt line. dataHandlerObj and id come from readLine, and the amounts come from
		/// setLineData. An amount element that is absent leaves that amount at zero.
		/// </summary>
		struct lineInfo
		{
			public int  id;
			public mbAPIDataHandler dataHandlerObj;
            public string checknum;
            public decimal paid;
            public decimal overpayment;
            public decimal discount;
            public decimal credit;
        }

		#endregion

		#region  private fields

		/// <summary>
		/// Sum of absolute paid amounts over all lines, added up in validate. calculate tests it to
		/// decide whether to build ledger data, and post adds it as the Cash Receipts grid row.
		/// </summary>
		private decimal TtlRcp;
		/// <summary>
		/// Sum of absolute discount amounts, added up in validate and posted as the Discounts grid
		/// row.
		/// </summary>
		private decimal TtlDcp;
		/// <summary>
		/// Sum of absolute credit amounts. calculate tests it with a strict zero limit, not the
		/// 0.004 tolerance used for the other two totals.
		/// </summary>
		private decimal TtlCcp;
		private headerInfo mvarHeader = new headerInfo();
		/// <summary>
		/// Lines sit at indexes 1 to n, and slot 0 is never used. Every loop runs from 1 to
		/// GetUpperBound(0), so the single-slot array gives zero passes.
		/// </summary>
		private lineInfo[] mvarLines = new lineInfo[1];
        /// <summary>
        /// Tab-separated name and value pairs for the ledger transaction, built by calculate and
        /// passed by ref to Dbs_Lgr_Rcd in post.
        /// </summary>
        private string LgrDta = string.Empty;
        /// <summary>
        /// Grid rows whose fields are tab-separated and end with a tab and carriage return.
        /// calculate appends rows to it without clearing it, and post puts the total rows in front.
        /// </summary>
        private string Grd = string.Empty;
        /// <summary>
        /// Payment record strings for service lines, in the form recnum, check number, paid plus
        /// overpayment, discount and credit, separated by tabs. Slot 0 holds an empty string that
        /// post skips.
        /// </summary>
        private string[] SrvLgrRec = new string[1];
        /// <summary>
        /// Same layout as SrvLgrRec, but for AR invoice lines, which post writes to acrpmt.
        /// </summary>
        private string[] CntLgrRec = new string[1];

		#endregion

		#region public methods

		/// <summary>
		/// Runs once before the type is first used. It constructs an mbAPIGlobal instance and
		/// discards it.
		/// </summary>
		static mbXMLCashReceiptHandler()
		{
			new mbAPIGlobal();
		}
		
		public mbXMLCashReceiptHandler()
		{
			// A fresh handler has one unused slot, so validate, calculate and post do nothing
			// until load has filled lines.
			mvarLines = new lineInfo[1]; 
		}

		~mbXMLCashReceiptHandler()
		{

		}

		#endregion

		#region private methods

		/// <summary>
		/// Stores one header element in mvarHeader. Unknown names return emsAPIBADELEMNAME.
		/// Example: &lt;ClientRef&gt;&lt;ObjectID&gt;42&lt;/ObjectID&gt;&lt;/ClientRef&gt; sets
		/// client to 42. A non-numeric value makes Int32.Parse or DateTime.Parse throw.
		/// </summary>
		private int setHeaderData(XmlElement currElem)
		{
			string	xmlElemValue = string.Empty;
			string	xmlElemName = currElem.Name;

			// Tests for a case-sensitive "Ref" suffix. Math.Min keeps the Substring start at zero
			// or more for names shorter than three characters, so "Id" compares the whole name.
			// Such elements take their value from an ObjectID child, and if none exists
			// SelectSingleNode returns null and reading InnerText throws.
			if (String.Compare(xmlElemName.Substring(xmlElemName.Length-Math.Min(xmlElemName.Length, 3)), "Ref") == 0)
			{
				xmlElemValue = currElem.SelectSingleNode("./ObjectID").InnerText;
			}
			else
			{
				xmlElemValue = currElem.InnerText;
			}

			int	returnval = 0;

			if (String.Compare(xmlElemName.ToLower(), ACCOUNTREF.ToLower()) == 0)
			{
				mvarHeader.account = Int32.Parse(xmlElemValue);
			}
			else if (String.Compare(xmlElemName.ToLower(), depositnumber.ToLower()) == 0)
			{
				mvarHeader.depositnumber = Int32.Parse(xmlElemValue);
			}
			else if (String.Compare(xmlElemName.ToLower(), STRDATE.ToLower()) == 0)
			{
				// The parsed date is written back as culture-formatted text. That text goes
				// unchanged into LgrDta and into field 4 of each payment record.
				mvarHeader.date = DateTime.Parse(xmlElemValue).ToString();
			}      
			else if (String.Compare(xmlElemName.ToLower(), desc.ToLower()) == 0)
			{
				mvarHeader.desc = xmlElemValue;
			}
			else if (String.Compare(xmlElemName.ToLower(), memo.ToLower()) == 0)
			{
				mvarHeader.memo = xmlElemValue;
			}
			else if (String.Compare(xmlElemName.ToLower(), CLIENTREF.ToLower()) == 0)
			{
				mvarHeader.client = Int32.Parse(xmlElemValue);
			}
			else if (String.Compare(xmlElemName.ToLower(), JOBREF.ToLower()) == 0)
			{
				mvarHeader.Job = Int32.Parse(xmlElemValue);
			}
			else
			{
				returnval = (int)mbAPIStatusCodes.emsAPIBADELEMNAME;
			}
			
			return returnval;
		}

		/// <summary>
		/// A null node is not a line. Otherwise the name is compared ignoring case.
		/// </summary>
		private bool isLineNode(XmlElement node)
		{
			if (node == null)
			{
				return false;
			}

			return(String.Compare(node.Name.ToLower(), CASHRECEIPT_LINEADD.ToLower()) == 0);
		}

		/// <summary>
		/// Walks the children in document order until the first line element, so any header element
		/// placed after a line is not read. Each child is cast to XmlElement, so the node is
		/// expected to hold only elements.
		/// </summary>
		private int readHeader(XmlNode node, mbAPIErrorHandler eh)
		{
			int	status = (int)mbAPIStatusCodes.emsAPIOK;
			int retVal = status;

			for (XmlElement currElem = (XmlElement)node.FirstChild; currElem != null; currElem = (XmlElement)currElem.NextSibling)
			{
				if (isLineNode(currElem))
				{
					currElem = null;
					return status;
				}

				retVal = setHeaderData(currElem);
      }

			return status;
		}

		/// <summary>
		/// Fills one amount or the check number on the line passed by ref. If an element repeats,
		/// the last one wins. Convert.ToDecimal parses with the current culture and throws on text
		/// that is not a number.
		/// </summary>
		private int setLineData(XmlElement currElem, ref lineInfo currLineId)
		{
			string	xmlElemName = currElem.Name;
			int	returnval = (int)mbAPIStatusCodes.emsAPIOK;

			if (String.Compare(xmlElemName.ToLower(), checknum.ToLower()) == 0)
			{
				currLineId.checknum = currElem.InnerText;
			}
			else if (String.Compare(xmlElemName.ToLower(), paid.ToLower()) == 0)
			{
				currLineId.paid = Convert.ToDecimal(currElem.InnerText);
			}
			else if (String.Compare(xmlElemName.ToLower(), overpayment.ToLower()) == 0)
			{
				currLineId.overpayment = Convert.ToDecimal(currElem.InnerText);
			}
			else if (String.Compare(xmlElemName.ToLower(), discount.ToLower()) == 0)
			{
				currLineId.discount = Convert.ToDecimal(currElem.InnerText);
			}
			else if (String.Compare(xmlElemName.ToLower(), credit.ToLower()) == 0)
			{
				currLineId.credit = Convert.ToDecimal(currElem.InnerText);
			}
			else
			{
				returnval = (int)mbAPIStatusCodes.emsAPIBADELEMNAME;
			}
			
			return returnval;
		}

		// LINE 
		private int readLine(XmlNode node, ref lineInfo currLineId, mbAPIErrorHandler eh)
		{
			int	status = (int)mbAPIStatusCodes.emsAPIOK;

			XmlElement currElem = (XmlElement)node.FirstChild;

			bool	rt = false;

			string[] s = new string[2];

			s[1] = currElem.SelectSingleNode("./ObjectID").InnerText;

			// The name test uses ==, so it is case-sensitive. "workorderref" loads an ARInvoice
			// handler.
			currLineId.dataHandlerObj = mbAPIGlobal.GetController().DHFactory.getInstance(currElem.Name == WORKORDERREF ? WORKORDER : ARINVOICE, "Mod");
			rt = currLineId.dataHandlerObj.ReadByObjRef(ref s);

			if (!rt)
			{
				status = (int)mbAPIStatusCodes.emsAPISRCERROR;
				eh.SetError(status);
				return status;
			}

			// The same ObjectID is parsed again as the line id, and Convert.ToInt32 throws if it
			// is not numeric.
			currLineId.id = Convert.ToInt32(currElem.SelectSingleNode("./ObjectID").InnerText);

			//goto next sibling to proceed to lines
			currElem = (XmlElement)currElem.NextSibling;

			while (currElem != null)
			{
				status = setLineData(currElem, ref currLineId);

				currElem = (XmlElement)currElem.NextSibling;

			}
        
			currElem = null;
			return status;
		}

		#endregion

		#region IXMLHandler Impl.

		/// <summary>
		/// Reads the header, then every line. Example: three line elements give an array of length
		/// 4 with lines at indexes 1 to 3. The first line whose readLine result is not emsAPIOK
		/// ends the load and returns that code. Lines after it stay default, with a null handler.
		/// </summary>
		public int load(XmlNode node, mbAPIErrorHandler eh)
		{
			int	status = readHeader(node, eh);

			XmlNodeList	dataContext = node.SelectNodes("./CashReceiptARInvoiceLineAdd");

			int	lineCount = dataContext.Count;

			if (lineCount > 0)
			{
        mvarLines = new lineInfo[lineCount + 1];

				for (int i = 1; i <= lineCount; i++)
				{
					// The struct is copied out, filled through ref and stored back into its slot.
					lineInfo line = mvarLines[i];
					status = readLine(dataContext.Item(i-1), ref line, eh);
					mvarLines[i] = line;
					if (status != (int)mbAPIStatusCodes.emsAPIOK)
					{
						return status;
					}
				}
			}

			// The header's status is not carried into the result. 0 is returned once every line
			// has read OK.
			status = 0;
			return status;
		}

		/// <summary>
		/// Returns 0 or -1 and sets eh with a message naming the line. The first pass rejects
		/// records whose status is too high. The second pass adds up the totals, checks each line's
		/// amounts against its record through Vfy_Csh_Grd, and finally requires the credit column
		/// to net to zero. It returns on the first failure, so totals after that line are not
		/// added.
		/// </summary>
		public int validate(mbAPIErrorHandler eh)
		{
			int	retval = 0;
			string sMsg = string.Empty;
			decimal OrgAmt;
			decimal OrgBal;

			// A handler whose ObjName matches neither name gets no status check here. The second
			// loop treats it as a service line.
			for (int i = 1; i <= mvarLines.GetUpperBound(0); i++)
			{
				if (mvarLines[i].dataHandlerObj.ObjName == WORKORDER)
				{
					// double.Parse throws if the stored status is not numeric. Work orders allow
					// statuses up to 5 and AR invoices up to 4.
					if (double.Parse(mvarLines[i].dataHandlerObj.GetValue("srvinv.status")) > 5)
					{
						retval = -1;
						eh.SetError(retval, "Invalid Service Invoice status Line " + i.ToString());
						return retval;
					}
				}
				else if (mvarLines[i].dataHandlerObj.ObjName == ARINVOICE)
				{
					if (double.Parse(mvarLines[i].dataHandlerObj.GetValue("acrinv.status")) > 4)
					{
						retval = -1;
						eh.SetError(retval, "Invalid AR Invoice status Line " + i.ToString());
						return retval;
					}
				}
			}


      // calculate resets these arrays again before filling them.
      CntLgrRec = new string[] {""};
      SrvLgrRec = new string[] {""};

      decimal InvTtl = 0;
      decimal InvBal = 0;
      decimal DspInvBal = 0;
      decimal DspDrgBal = 0;
      decimal DspRcpBal = 0;
      decimal DspDcpBal = 0;
      decimal DspCcpBal = 0;
      decimal DspCrmBal = 0;
      decimal RcpPad = 0;
      decimal DrgPad = 0;
      decimal CrmPad = 0;
    
      int ViewPer = mbGlobals.CmpPer();

      for (int i = 1; i <= mvarLines.GetUpperBound(0); i++) {
      if (mvarLines[i].dataHandlerObj.ObjName == ARINVOICE) {
          OrgAmt = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.invttl"));
          OrgBal = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.invbal"));
          DspInvBal = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.retain"));
          DspRcpBal = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.dsctkn"));
          DspDrgBal = mvarLines[i].paid;
          DspDcpBal = mvarLines[i].overpayment;
          DspCrmBal = mvarLines[i].discount;
          DspCcpBal = mvarLines[i].credit;
          // Absolute values are added, so a reversal of -50 raises TtlRcp by 50 just as a payment
          // of 50 does. These fields are not reset here, so each call of validate adds again.
          TtlRcp += Math.Abs(DspDrgBal);
          TtlDcp += Math.Abs(DspCrmBal);
          TtlCcp += Math.Abs(DspCcpBal);
          // Sums signed credits over all lines. Example: +100 on one line and -100 on another net
          // to 0 and pass the check at the end, while a lone +100 fails.
          InvTtl += DspCcpBal;
          InvBal = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.invttl"));
          RcpPad = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.amtpad"));
          DrgPad = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.dsctkn"));
          CrmPad = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.invbal"));

          // Only AR lines reject a negative overpayment here.
          if (DspDcpBal < 0)
					{
              retval = -1;
              eh.SetError(retval, "Negative Overpayment amounts are not allowed. (See line# " + i.ToString() + " in Contract grid.)");
              return retval;
          }
          // Arguments in order: invttl as OrgAmt, invbal as OrgBal, paid, overpayment, discount,
          // credit, dsctkn as DscTaken, amtpad as AmtPaid and invbal again as TtlBal.
          if (Vfy_Csh_Grd(1, i, OrgAmt, OrgBal, DspDrgBal,DspDcpBal,DspCrmBal,DspCcpBal,DrgPad,RcpPad,CrmPad, ref sMsg) != 0)
				{
					retval = -1;
					eh.SetError(retval, sMsg);
					return retval;
				}

        } else {//service invoice portion
          OrgAmt = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.invttl"));
          OrgBal = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.invbal"));
          DspInvBal = 0;
          DspRcpBal = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.dsctkn"));
          DspDrgBal = mvarLines[i].paid;
          DspDcpBal = mvarLines[i].overpayment;
          DspCrmBal = mvarLines[i].discount;
          DspCcpBal = mvarLines[i].credit;
          TtlRcp += Math.Abs(DspDrgBal);
          TtlDcp += Math.Abs(DspCrmBal);
          TtlCcp += Math.Abs(DspCcpBal);
          InvTtl += DspCcpBal;
          InvBal = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.invttl"));
          RcpPad = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.amtpad"));
          DrgPad = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.dsctkn"));
          CrmPad = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.invbal"));
          if (Vfy_Csh_Grd(1, i, OrgAmt, OrgBal, DspDrgBal,DspDcpBal,DspCrmBal,DspCcpBal,DrgPad,RcpPad,CrmPad, ref sMsg) != 0) {
            retval = -1;
            eh.SetError(retval, sMsg);
            return retval;
          }
        }
      }
      // The balance check runs only after every line has passed its own checks.
      if (InvTtl != 0) {
          sMsg = "Applied credit column does not balance! (Total of credit column must be zero.)";
		      retval = -1;
		      eh.SetError(retval, sMsg);
          return retval;
      }
      return retval;
		}

		/// <summary>
		/// Writes each line's new paid, taken, balance, status and net values into its handler,
		/// which post saves later. It also builds LgrDta, appends grid rows to Grd and records each
		/// changed line in CntLgrRec or SrvLgrRec. It returns 0 in every case.
		/// </summary>
		private int calculate(mbAPIErrorHandler errHandler)
		{
			int retval = 0;

      // Both arrays start as a single empty slot 0, which post skips by its Length check.
      CntLgrRec = new string[] { "" };
      SrvLgrRec = new string[] { "" };

      decimal InvTtl = 0;
      decimal InvAmt = 0;
      decimal InvPad = 0;
      decimal InvDsc = 0;
      decimal InvRcp = 0;
      decimal DspInvBal = 0;
      decimal AmtPad = 0;
      decimal TtlDsc = 0;
      string CldTag;
      int CntCnt = 0;
      int SrvCnt = 0;
      decimal CntInv = 0;
      decimal CntClm = 0;
      string CntNum;
      decimal RcpBal = 0;
      decimal DscBal = 0;
      decimal CrdBal = 0;
      int ViewPer = mbGlobals.CmpPer();

      // Example: TtlRcp 0.003 with the other totals at 0 skips everything, leaving LgrDta, the
      // grid and the record arrays as they were. post still runs afterwards.
      if (TtlRcp > (decimal)0.004 || TtlDcp > (decimal)0.004 || TtlCcp > 0) {
          decimal depNum = MBString.Str_Num_Val(mvarHeader.depositnumber.ToString());
          LgrDta = "trnnum" + "\t" + mvarHeader.depositnumber.ToString() + "\t";
          LgrDta = LgrDta + "trndte" + "\t" + mvarHeader.date + "\t";
          LgrDta = LgrDta + "dscrpt" + "\t" + mvarHeader.desc + "\t";
          LgrDta += "status" + "\t" + "1" + "\t";
          LgrDta += "srcnum" + "\t" + "10" + "\t";
          LgrDta = LgrDta + "actprd" + "\t" + ViewPer.ToString() + "\t";
          LgrDta = LgrDta + "entdte" + "\t" + mbAPIGlobal.CurDte() + "\t";
          LgrDta = LgrDta + "ntetxt" + "\t" + mvarHeader.memo + "\t";
          LgrDta = LgrDta + "usrnme" + "\t" + mbAPIGlobal.GetSession().userName + "\t";

          // The payee comes from the client's reccln name when client is above 0. Otherwise, when
          // Job is above 0, the clnnum stored on that actrec record is looked up. With neither, no
          // payee1 pair is written.
          if (MBString.Str_Num_Val(mvarHeader.client.ToString()) > 0) {
              CldTag = mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "reccln", "clnnme", mvarHeader.client.ToString(), "recnum");
              LgrDta = LgrDta + "payee1" + "\t" + CldTag + "\t";
          } else if (MBString.Str_Num_Val(mvarHeader.Job.ToString()) > 0) {
			 decimal  clnnum = MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "actrec", "clnnum",
               MBString.Str_Num_Val(mvarHeader.Job.ToString()).ToString(), "recnum"));
              CldTag = mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "reccln", "clnnme", clnnum.ToString(), "recnum");
              LgrDta = LgrDta + "payee1" + "\t" + CldTag + "\t";
          }

          SrvCnt = 0;//SERVICE
          CntCnt = 0;//CONTRACT

          for (int i = 1; i <= mvarLines.GetUpperBound(0); i++) {
              if (mvarLines[i].dataHandlerObj.ObjName == ARINVOICE) {
                  // The third grid column holds the AR record's jobnum. Service lines use clnnum
                  // in that column.
                  CntInv = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.recnum"));
                  CntClm = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.jobnum"));
                  InvTtl = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.invttl"));
                  InvAmt = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.amtpad"));
                  InvPad = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.dsctkn"));
                  InvRcp = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.retain"));
                  InvDsc = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.dscavl"));
                  DspInvBal = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.retain"));
                  CntNum = mvarLines[i].checknum;

                  RcpBal = MBString.Str_Num_Val(mvarLines[i].paid.ToString());
                  DscBal = MBString.Str_Num_Val(mvarLines[i].overpayment.ToString());
                  TtlDsc = MBString.Str_Num_Val(mvarLines[i].discount.ToString());
                  CrdBal = MBString.Str_Num_Val(mvarLines[i].credit.ToString());
                  // Grid row layout: description, ledger account from LgrDed(1) for AR lines,
                  // CntClm, an empty column, and the amount. The paid row carries paid plus
                  // overpayment, but is written only when paid itself exceeds 0.004 in absolute
                  // value.
                  if (System.Math.Abs((double)RcpBal) > 0.004) {
                      Grd = Grd + "Inv# " + mvarLines[i].dataHandlerObj.GetValue("acrinv.invnum") + "; Chk# " + CntNum + "\t" + mbGlobals.LgrDed(1).ToString() + "\t" + CntClm.ToString() + "\t\t" +
                                    (RcpBal + DscBal).ToString().Trim() + "\t\r";

                  }
                  if (System.Math.Abs((double)TtlDsc) > 0.004) {
                      Grd = Grd + "Inv# " + mvarLines[i].dataHandlerObj.GetValue("acrinv.invnum") + "; Dsc# " + CntNum + "\t" + mbGlobals.LgrDed(1).ToString() + "\t" + CntClm.ToString() + "\t\t" +
                                    TtlDsc.ToString().Trim() + "\t\r";
                  }
                  if (System.Math.Abs((double)CrdBal) > 0.004) {
                      Grd = Grd + "Inv# " + mvarLines[i].dataHandlerObj.GetValue("acrinv.invnum") + "; Crd# " + CntNum + "\t" + mbGlobals.LgrDed(1).ToString() + "\t" + CntClm.ToString() + "\t\t" +
                                    CrdBal.ToString().Trim() + "\t\r";
                  }
                  // No tolerance applies here, so any nonzero paid, discount or credit updates the
                  // record. An overpayment alone updates nothing.
                  if (System.Math.Abs((double)RcpBal) > 0 || System.Math.Abs((double)TtlDsc) > 0 || System.Math.Abs((double)CrdBal) > 0){
                      // Example: invttl 1000, amtpad 300, dsctkn 0, with paid 680 and discount 20,
                      // gives amtpad 980, dsctkn 20, ttlpad 1000 and invbal 0, so the status
                      // becomes 4.
                      InvAmt = InvAmt + RcpBal + DscBal;
                      InvPad = InvPad + TtlDsc + CrdBal;
                      AmtPad = InvTtl;
                      DspInvBal = InvRcp;

                      mvarLines[i].dataHandlerObj.PutValue("acrinv.amtpad", InvAmt.ToString());
                      mvarLines[i].dataHandlerObj.PutValue("acrinv.dsctkn", InvPad.ToString());
                      mvarLines[i].dataHandlerObj.PutValue("acrinv.ttlpad", (InvPad + InvAmt).ToString());
                      mvarLines[i].dataHandlerObj.PutValue("acrinv.dscavl", "0");
                      mvarLines[i].dataHandlerObj.PutValue("acrinv.invbal", ((double)AmtPad - (double)(InvAmt + InvPad)).ToString());

                      // A remaining balance within 0.004 of zero sets status 4. Otherwise a record
                      // that was at 4 goes back to 1, and other statuses are left alone.
                      if (Math.Abs((double)(AmtPad - (InvAmt + InvPad))) < 0.004) {
                          mvarLines[i].dataHandlerObj.PutValue("acrinv.status", "4");
                      } else {
                          int nStatus = (int)MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("acrinv.status"));
                          if (nStatus == 4) {
                              mvarLines[i].dataHandlerObj.PutValue("acrinv.status", "1");
                          }
                      }

                      // retain is held between 0 and the remaining balance, with the order swapped
                      // when invttl is not positive. Example: invttl 1000, new paid total 900 and
                      // retain 150 leave 100 remaining, so retain becomes 100 and invnet becomes
                      // 1000 - (900 + 100) = 0.
                      if (AmtPad > 0) {
                          if (DspInvBal > (AmtPad - (InvAmt + InvPad))) {
                              DspInvBal = (AmtPad - (InvAmt + InvPad));
                          }
                          if (DspInvBal < 0) {
                              DspInvBal = 0;
                          }
                      } else {
                          if (DspInvBal > 0) {
                              DspInvBal = 0;
                          }
                          if (DspInvBal < (AmtPad - (InvAmt + InvPad))) {
                              DspInvBal = (AmtPad - (InvAmt + InvPad));
                          }
                      }
                      mvarLines[i].dataHandlerObj.PutValue("acrinv.retain", DspInvBal.ToString());
                      mvarLines[i].dataHandlerObj.PutValue("acrinv.invnet", (AmtPad - (InvAmt + InvPad + DspInvBal)).ToString());

                     // The array grows by one for each changed line, and earlier entries are
                     // copied across. After two AR lines it is ["", rec1, rec2].
                     CntCnt += 1;
                     string[] CntLgrRecTmp = new string[CntCnt + 1];
                      if (CntLgrRec != null) {
                          Array.Copy(CntLgrRec, CntLgrRecTmp, Math.Min(CntLgrRec.Length, CntLgrRecTmp.Length));
                      }
                      CntLgrRec = CntLgrRecTmp;
                      // Field order read back by post: recnum, check number, paid plus
                      // overpayment, discount, credit.
                      CntLgrRec[CntCnt] = CntInv.ToString() + "\t" + CntNum + "\t" + (RcpBal + DscBal).ToString() + "\t" + TtlDsc.ToString() + "\t" + CrdBal.ToString();

                  }
              } else { //Service XML Snippet
                  CntInv = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.recnum"));
                  CntClm = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.clnnum"));

                  InvTtl = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.invttl"));
                  InvAmt = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.amtpad"));
                  InvPad = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.dsctkn"));
                  InvDsc = MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.dscavl"));
                  CntNum = mvarLines[i].checknum;

                  RcpBal = MBString.Str_Num_Val(mvarLines[i].paid.ToString());
                  DscBal = MBString.Str_Num_Val(mvarLines[i].overpayment.ToString());
                  TtlDsc = MBString.Str_Num_Val(mvarLines[i].discount.ToString());
                  CrdBal = MBString.Str_Num_Val(mvarLines[i].credit.ToString());
                  if (Math.Abs((double)RcpBal) > 0.004) {
                      // Service rows post to the ledger account from LgrDed(2).
                      Grd = Grd + "Inv# " + mvarLines[i].dataHandlerObj.GetValue("srvinv.invnum") + "; Chk# " + CntNum + "\t" + mbGlobals.LgrDed(2).ToString() + "\t" + CntClm.ToString() + "\t\t" +
                                     (RcpBal + DscBal).ToString().Trim() + "\t\r";
                  }
                  if (Math.Abs((double)TtlDsc) > 0.004) {
                      Grd = Grd + "Inv# " + mvarLines[i].dataHandlerObj.GetValue("srvinv.invnum") + "; Dsc# " + CntNum + "\t" + mbGlobals.LgrDed(2).ToString() + "\t" + CntClm.ToString() + "\t\t" +
                                     TtlDsc.ToString().Trim() + "\t\r";
                  }
                  if (Math.Abs((double)CrdBal) > 0.004) {
                      Grd = Grd + "Inv# " + mvarLines[i].dataHandlerObj.GetValue("srvinv.invnum") + "; Crd# " + CntNum + "\t" + mbGlobals.LgrDed(2).ToString() + "\t" + CntClm.ToString() + "\t\t" +
                                     CrdBal.ToString().Trim() + "\t\r";
                  }
                  // Service lines have no retain step, so invnet is written equal to the new
                  // invbal.
                  if (System.Math.Abs((double)RcpBal) > 0 || System.Math.Abs((double)TtlDsc) > 0 || System.Math.Abs((double)CrdBal) > 0) {
                      InvAmt = InvAmt + RcpBal + DscBal;
                      InvPad = InvPad + TtlDsc + CrdBal;
                      AmtPad = InvTtl;
                      mvarLines[i].dataHandlerObj.PutValue("srvinv.amtpad", InvAmt.ToString());
                      mvarLines[i].dataHandlerObj.PutValue("srvinv.dsctkn", InvPad.ToString());
                      mvarLines[i].dataHandlerObj.PutValue("srvinv.ttlpad", (InvPad + InvAmt).ToString());
                      mvarLines[i].dataHandlerObj.PutValue("srvinv.dscavl", "0");
                      mvarLines[i].dataHandlerObj.PutValue("srvinv.invbal", ((double)AmtPad - (double)(InvAmt + InvPad)).ToString());
                      if (Math.Abs((double)(AmtPad - (InvPad + InvAmt))) < 0.004) {
                          mvarLines[i].dataHandlerObj.PutValue("srvinv.status", "4");
                      } else {
                          int nStatus = (int)MBString.Str_Num_Val(mvarLines[i].dataHandlerObj.GetValue("srvinv.status"));
                          if (nStatus == 4) {
                              mvarLines[i].dataHandlerObj.PutValue("srvinv.status", "1");
                          }
                      }
                      mvarLines[i].dataHandlerObj.PutValue("srvinv.invnet", ((double)AmtPad - (double)(InvAmt + InvPad)).ToString());

                      SrvCnt += 1;
                      string[] SrvLgrRecTmp = new string[SrvCnt + 1];
                      if (SrvLgrRec != null) {
                          Array.Copy(SrvLgrRec, SrvLgrRecTmp, Math.Min(SrvLgrRec.Length, SrvLgrRecTmp.Length));
                      }
                      SrvLgrRec = SrvLgrRecTmp;
                      SrvLgrRec[SrvCnt] = CntInv.ToString() + "\t" + CntNum + "\t" + (RcpBal + DscBal).ToString() + "\t" + TtlDsc.ToString() + "\t" + CrdBal.ToString();

                  }
              }
          }
      }

      return retval;
		}

    /// <summary>
    /// Returns 0 or -1. Each failing check overwrites Msg, so the message left is that of the last
    /// failing check. Cases follow the sign of OrgBal: an open positive balance, a negative balance
    /// split by the sign of OrgAmt, and a zero balance split by whether OrgAmt is positive.
    /// </summary>
    private int Vfy_Csh_Grd(int Opt, int Cnt,  decimal OrgAmt, decimal OrgBal, decimal TtlDep, decimal TtlOvr,
            decimal TtlDsc, decimal TtlCrd, decimal DscTaken, decimal AmtPaid, decimal TtlBal, ref string Msg) {
            int ret = 0;
            var tag = string.Empty;
            if (Opt == 1) {
                tag = "Contract";
            }
            else {
                tag = "Service";
            }
            if (OrgBal > 0) {
                // Example: a balance of 500 with paid 450 and discount 60 gives 510, which is
                // larger than 500 and fails.
                if (TtlDep + TtlDsc + TtlCrd > TtlBal) {
                    Msg = "Paid + Discount + Credit is larger than invoice balance. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                    ret = -1;
                }
                // Example: with a balance of 500, paid 500 plus overpayment 20 passes, while paid
                // 400 plus overpayment 20 fails.
                if (TtlOvr > 0 && TtlDep + TtlDsc + TtlCrd < TtlBal) {
                    Msg = "Overpayment amounts can only be entered when Paid + Discount + Credit equals the invoice balance. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                    ret = -1;
                }
                // A negative paid amount cannot exceed the amount already paid, amtpad.
                if (TtlDep < 0 && Math.Abs(TtlDep) > AmtPaid) {
                    Msg = "Payment being reversed is larger than the amount previously paid. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                    ret = -1;
                }
                // The combined reversal of discount and credit cannot exceed the taken amount,
                // dsctkn.
                if ((TtlDsc < 0 || TtlCrd < 0) && Math.Abs(TtlDsc + TtlCrd) > DscTaken) {
                    Msg = "Discount or Credit being reversed is larger than the previously taken discount/credit. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                    ret = -1;
                }
            } else if (OrgBal < 0) {
                // A negative original amount on a negative balance accepts only the credit column.
                if (OrgAmt < 0) {
                    if (Math.Abs((double)TtlDep) > 0 || Math.Abs((double)TtlDsc) > 0 || TtlOvr > 0) {
                        Msg = "Credits must be applied using the Credit column. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                        ret = -1;
                    }
                } else {
                    if (TtlDep > 0 || TtlOvr > 0 || TtlDsc > 0 || TtlCrd > 0) {
                        Msg = "Additional payment of any kind cannot be applied to overpaid invoices. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                        ret = -1;
                    }
                    if (TtlDsc < 0) {
                        Msg = "Overpaid invoices may have payment reversed using the Paid column, or may be applied using the Credit column. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                        ret = -1;
                    }

                }
                // TtlBal is negative here. Example: a balance of -200 with credit -250 fails,
                // because -250 < -200. Credit -150 passes.
                if (TtlCrd < TtlBal) {
                    Msg = "Credit application is larger than the credit balance. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                    ret = -1;
                }
                // A positive credit on a negative balance cannot exceed the absolute taken amount.
                if (TtlCrd > 0 && Math.Abs((double)TtlCrd) > Math.Abs((double)DscTaken)) {
                    Msg = "Credit being reversed is larger than the credit previously taken. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                    ret = -1;
                }
            } else if (OrgAmt > 0) {
                // A zero balance on a positive original amount accepts only reversals, each
                // limited like the open-balance case.
                if (TtlDep > 0 || TtlOvr > 0 || TtlDsc > 0 || TtlCrd > 0) {
                    Msg = "Additional payment of any kind cannot be applied to a Paid invoice. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                    ret = -1;
                }
                if (TtlDep < 0 && Math.Abs(TtlDep) > AmtPaid) {
                    Msg = "Payment being reversed is larger than the amount previously paid. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                    ret = -1;
               }
               if ((TtlDsc < 0 || TtlCrd < 0) && Math.Abs(TtlDsc + TtlCrd) > DscTaken) {
                    Msg = "Discount or Credit being reversed is larger than the previously taken discount/credit. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                    ret = -1;
                }

            } else {
                // A zero balance with an original amount of zero or less accepts only a positive
                // credit, up to the absolute taken amount.
                if (Math.Abs((double)TtlDep) > 0 || Math.Abs((double)TtlDsc) > 0 || Math.Abs((double)TtlOvr) > 0) {
                    Msg = "Credits cannot be reversed using the Paid, Overpayment or Discount columns. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                    ret = -1;
                }
                if (TtlCrd > 0 && TtlCrd > Math.Abs(DscTaken)) {
                    Msg = "Credit being reversed is larger than the credit previously taken. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                    ret = -1;
                }
                if (TtlCrd < 0) {
                    Msg = "Additional Credit cannot be applied on a Paid credit. (See line# " + Cnt.ToString() + " in " + tag + " grid.)";
                    ret = -1;
                }
            }
            return ret;
        }

		/// <summary>
		/// Saves every line handler, adds the total rows to Grd, writes the ledger transaction and
		/// its grid, stores the deposit number on the cash account's lgract record, and then
		/// creates one payment record for each entry in CntLgrRec and SrvLgrRec. status stays 0.
		/// </summary>
		public int post(mbAPIErrorHandler eh)
		{
			int	status = 0;

			for (int i = 1; i <= mvarLines.GetUpperBound(0); i++)
			{
				mvarLines[i].dataHandlerObj.SaveData();
			}

      decimal LC_con_trnnum = 0;
      string[] LC_InvRcd = new string[9];
      string CntLgrRecTmp = string.Empty;
      string SrvLgrRecTmp = string.Empty;

      // Total rows put the amount in the fourth column and leave the third and fifth empty. Line
      // rows put it in the fifth column.
      if (TtlDcp != 0) {
          Grd = "Discounts " + "\t" + mbGlobals.LgrDed(12).ToString() + "\t" + "" + "\t" + TtlDcp.ToString().Trim() + "\t" + "" + "\t\r" + Grd;
      }
      // This row is added in front after the Discounts row, so Cash Receipts ends up first in the
      // grid.
      if (TtlRcp != 0) {
          Grd = "Cash Receipts " + "\t" + mvarHeader.account.ToString().Trim() + "\t" + "" + "\t" + TtlRcp.ToString().Trim() + "\t" + "" + "\t\r" + Grd;
      }

      // Writes the ledger transaction and returns its number through LC_con_trnnum. Every payment
      // record below stores that number, so the payment records must be written after this call.
      // The grid's ledger lines are then posted under the transaction's record.
      int LgrTrnRec = mbAPIdbs.Dbs_Lgr_Rcd(mbAPIGlobal.GetDBPath(), ref LgrDta, ref LC_con_trnnum);

      int ViewPer = mbGlobals.CmpPer();
      mbAPIdbs.Dbs_Lgr_Grd(mbAPIGlobal.GetDBPath(), ref Grd, LgrTrnRec, ViewPer, mbGlobals.CurrentFiscalYear());
      decimal cashnum = MBString.Str_Num_Val(mvarHeader.account.ToString());
      decimal depNum = MBString.Str_Num_Val(mvarHeader.depositnumber.ToString());
      string fieldNxt = "nxtdep";
      string value = depNum.ToString();
      // Writes the header's deposit number, as it stands, into nxtdep of the lgract record whose
      // recnum is the header account.
      mbAPIdbs.Dbs_Upd_Fld(mbAPIGlobal.GetDBPath(), "lgract", ref fieldNxt, ref value, cashnum.ToString(), "recnum");

      // Slot 0 and any empty entry are skipped.
      for (int i = 1; i <= CntLgrRec.GetUpperBound(0); i++) {
          if (CntLgrRec[i].Length > 0) {
              // Ten slots are used, and slot 0 is left unused. Successive Str_Nxt_Str calls on the
              // copy, passed by ref, fill slots 1, 3, 6, 7 and 8 from the fields laid out in
              // calculate. Slot 2 holds "Receipt", slot 4 the header date and slot 5 the period.
              LC_InvRcd = new string[10];
              CntLgrRecTmp = CntLgrRec[i];
              LC_InvRcd[1] = MBString.Str_Nxt_Str(1, ref CntLgrRecTmp, "\t");
              LC_InvRcd[2] = "Receipt";
              LC_InvRcd[3] = MBString.Str_Nxt_Str(1, ref CntLgrRecTmp, "\t");
              LC_InvRcd[4] = mvarHeader.date;
              LC_InvRcd[5] = ViewPer.ToString();
              LC_InvRcd[6] = MBString.Str_Nxt_Str(1, ref CntLgrRecTmp, "\t");
              LC_InvRcd[7] = MBString.Str_Nxt_Str(1, ref CntLgrRecTmp, "\t");
              LC_InvRcd[8] = MBString.Str_Nxt_Str(1, ref CntLgrRecTmp, "\t");
              // This is the transaction number returned by Dbs_Lgr_Rcd, which links the payment
              // record to the ledger entry.
              LC_InvRcd[9] = LC_con_trnnum.ToString();

              mbAPIdbs.Dbs_New_Rcd(mbAPIGlobal.DtaPth, "acrpmt", LC_InvRcd);
          }
      }

      for (int i = 1; i <= SrvLgrRec.GetUpperBound(0); i++) {
          if (SrvLgrRec[i].Length > 0) {
              LC_InvRcd = new string[10];
              SrvLgrRecTmp = SrvLgrRec[i];
              LC_InvRcd[1] = MBString.Str_Nxt_Str(1, ref SrvLgrRecTmp, "\t");
              LC_InvRcd[2] = "Receipt";
              LC_InvRcd[3] = MBString.Str_Nxt_Str(1, ref SrvLgrRecTmp, "\t");
              LC_InvRcd[4] = mvarHeader.date;
              LC_InvRcd[5] = ViewPer.ToString();
              LC_InvRcd[6] = MBString.Str_Nxt_Str(1, ref SrvLgrRecTmp, "\t");
              LC_InvRcd[7] = MBString.Str_Nxt_Str(1, ref SrvLgrRecTmp, "\t");
              LC_InvRcd[8] = MBString.Str_Nxt_Str(1, ref SrvLgrRecTmp, "\t");
              LC_InvRcd[9] = LC_con_trnnum.ToString();

              // Service entries go to srvpmt with the same slot layout as acrpmt.
              mbAPIdbs.Dbs_New_Rcd(mbAPIGlobal.DtaPth, "srvpmt", LC_InvRcd);
          }
      }

			return status;
		}

		/// <summary>
		/// node is not used. load and validate must already have run, since calculate relies on the
		/// lines and totals they set. post runs only when calculate returns 0.
		/// </summary>
		public int execute(XmlNode node, mbAPIErrorHandler errHandler)
		{
			int	status = calculate(errHandler);

			if (status == 0)
			{
        status = this.post(errHandler);
			}

			return status;

		}

		/// <summary>
		/// Returns a fixed comma-separated list of table names in upper case.
		/// </summary>
		public string getTransTableNames()
		{
            return "ACRINV,ACRPMT,ACTREC,RECCLN,SRVINV,SRVPMT";
		}

		#endregion

	}
}
