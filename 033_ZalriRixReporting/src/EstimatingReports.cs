/*
 * Builds a recap of estimate lines grouped by job, bid item and phase, with amounts split into
 * nine cost types. Rpt09010781 queries the filtered tkflin rows in job, item, phase order and
 * walks them as a control break. RecapByCostTypeNewJob prints the job title, RecapByCostTypeNewBid
 * and RecapByCostTypeNewPhase build the item and phase names, and RecapByCostTypeNewPhase also
 * resets and seeds the totals. RecapByCostTypeAddLine accumulates matching rows, and
 * RecapByCostTypeOutputTotals prints a phase's block whenever the group changes and once more
 * after the last row. The four decimal arrays, the current job, item and phase strings, and the
 * detail text and text height passed by ref are shared across these calls, and each totals line's
 * formulas point at references of lines written before it in the same block.
 */
using System;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using Sage.Diagnostics;
using ZalriRix.Reporting;

namespace ZalriRix.Reporting
{
	/// <summary>
	/// Provides reporting support to allow the user to select a range of jobs then selects
	/// detail lines from within the range and then outputs the items to a System Report.
	/// A range of Cost Types are displayed and totaled according to the header provided and
	/// the filters selected.
	/// </summary>
	public class EstimatingReports
	{
		/// <summary>
		/// Records strJob as the current job and writes the two job title lines RptLns[1] and
		/// RptLns[2], each filled with "&lt;job&gt; - &lt;jobnme&gt;" where the name is read from
		/// actrec matched on recnum. Both writes update the shared strDetailText, lngTextHeight and
		/// RptHdr, so the running text and height carry across the whole report.
		/// </summary>
		private static void RecapByCostTypeNewJob(Connection connection, string strJob, ref string strThisJob, string[] strLineData, string[] RptLns, ref string strDetailText, ref int lngTextHeight,
			ref string RptHdr)
		{
			strThisJob = strJob;

			strLineData[1] = strThisJob + " - " + MiddleMan.GetField(connection, "actrec", "jobnme", strThisJob, "recnum");
			ReportUtilities.Rpt_Usg_Str(connection, "tkf*jobnam", RptLns[1], strLineData, ref strDetailText, ref lngTextHeight, ref RptHdr);
			ReportUtilities.Rpt_Usg_Str(connection, "tkf*jobnam", RptLns[2], strLineData, ref strDetailText, ref lngTextHeight, ref RptHdr);
		}

		/// <summary>
		/// Makes strBid the current bid item and sets strItemName, which is printed later by
		/// RecapByCostTypeOutputTotals. A bid whose numeric value is 0 gets the fixed label "0 -
		/// None" with no lookup. Otherwise the name is read from biditm by item number within
		/// strThisJob, so bid 3 gives "3 - " plus that item's itmnme. strThisJob must already hold
		/// the row's job, which is why the caller runs RecapByCostTypeNewJob first.
		/// </summary>
		private static void RecapByCostTypeNewBid(Connection connection, string strBid, ref string strThisBid, ref string strItemName, string strThisJob)
		{
			strThisBid = strBid;
			if (MBString.Str_Num_Val(strThisBid) == 0)
			{
				strItemName = "0 - None";
			}
			else
			{
				var whereData = new Dictionary<string, string>();
				whereData.Add("itmnum", strThisBid);
				whereData.Add("recnum", strThisJob);
				strItemName = strThisBid + " - " + MiddleMan.GetField(connection, "biditm", "itmnme", whereData);
			}
		}

		/// <summary>
		/// Adds one detail row into the running phase totals, with field 4 choosing the slot. Cost
		/// takes field 5 plus field 9, so a row with 200 and 16 there adds 216 to that slot's cost.
		/// Overhead, profit and bid take fields 6, 7 and 8. The caller passes only rows of the same
		/// job, item and phase as the group's first row.
		/// </summary>
		private static void RecapByCostTypeAddLine(string[] strFieldData, decimal[] curCostTotal, decimal[] curOverTotal, decimal[] curProfitTotal, decimal[] curBidTotal)
		{
			int intSubScript = 0;

			intSubScript = (int)MBString.Str_Num_Val(strFieldData[4]);
			curCostTotal[intSubScript] = curCostTotal[intSubScript] + MBString.Str_Num_Val(strFieldData[5]) + MBString.Str_Num_Val(strFieldData[9]);
			curOverTotal[intSubScript] = curOverTotal[intSubScript] + MBString.Str_Num_Val(strFieldData[6]);
			curProfitTotal[intSubScript] = curProfitTotal[intSubScript] + MBString.Str_Num_Val(strFieldData[7]);
			curBidTotal[intSubScript] = curBidTotal[intSubScript] + MBString.Str_Num_Val(strFieldData[8]);
		}

		/// <summary>
		/// Starts a new phase group: sets the current phase and its display name, clears slots 1 to
		/// 9 of all four totals, then seeds them from this row. Because it seeds rather than
		/// calling RecapByCostTypeAddLine, the row that opens a group is counted exactly once, and
		/// callers must not add it again.
		/// </summary>
		private static void RecapByCostTypeNewPhase(Connection connection, string strThisJob, string[] strFieldData, ref string strThisPhase, ref string strPhaseName, decimal[] curCostTotal, decimal[] curOverTotal,
			decimal[] curProfitTotal, decimal[] curBidTotal)
		{
			int intSubScript = 0;

			strThisPhase = strFieldData[3];
			// A phase whose numeric value is 0 is labelled "0 - None"; any other phase name is
			// looked up in jobphs by phase number and job.
			if (MBString.Str_Num_Val(strThisPhase) == 0)
			{
				strPhaseName = "0 - None";
			}
			else
			{
				var whereData = new Dictionary<string, string>();
				whereData.Add("phsnum", strThisPhase);
				whereData.Add("recnum", strThisJob);
				strPhaseName = strFieldData[3] + " - " + MiddleMan.GetField(connection, "jobphs", "phsnme", whereData);
			}

			// Slot 0 is neither cleared here nor printed; the report reads only slots 1 to 9.
			for (intSubScript = 1; intSubScript <= 9; intSubScript++)
			{
				curCostTotal[intSubScript] = 0;
				curOverTotal[intSubScript] = 0;
				curProfitTotal[intSubScript] = 0;
				curBidTotal[intSubScript] = 0;
			}

			intSubScript = (int)MBString.Str_Num_Val(strFieldData[4]);
			curCostTotal[intSubScript] = MBString.Str_Num_Val(strFieldData[5]) + MBString.Str_Num_Val(strFieldData[9]);
			curOverTotal[intSubScript] = MBString.Str_Num_Val(strFieldData[6]);
			curProfitTotal[intSubScript] = MBString.Str_Num_Val(strFieldData[7]);
			curBidTotal[intSubScript] = MBString.Str_Num_Val(strFieldData[8]);
		}

		/// <summary>
		/// Writes one phase block: pending orphan lines, the item title (RptLns[3] and [4]), the
		/// phase title ([5] and [6]), ten total lines ([7] to [16]) and the fill line [17]. Each
		/// total line carries values for slots 1 to 9 plus a tenth total column, and all but the
		/// cost, profit and bid lines carry a formula for every field. The parameters take bid
		/// before profit, unlike RecapByCostTypeNewPhase and RecapByCostTypeAddLine. The totals
		/// arrays are only read here.
		/// </summary>
		public static void RecapByCostTypeOutputTotals(Connection connection, string strItemName, string strPhaseName, string[] RptLns, ref string RptHdr, ref string strDetailText, ref int lngTextHeight,
			decimal[] curCostTotal, decimal[] curOverTotal, decimal[] curBidTotal, decimal[] curProfitTotal)
		{
			string[] strData = new string[11];
			// Reference arrays for earlier lines of the block: strBasis holds the cost line,
			// strMargin the overhead line, arsBidBasis the subtotal line, arsProfitBasis the
			// profit line and arsBidGPMBasis the bid line. Later formulas are assembled from them,
			// so each must be filled before the line that uses it.
			string[] strBasis = new string[11];
			string[] strMargin = new string[11];
			string[] arsBidBasis = new string[11];
			string[] arsProfitBasis = new string[11];
			string[] arsBidGPMBasis = new string[11];
			string arsOrphanLineWidths = "3,4,5,6,7,8,9,10,11,12,13,14,15";    //Remove width 2 from this list.

			ReportUtilities.Rpt_Wid_Orp(connection, arsOrphanLineWidths, RptLns, RptHdr, ref strDetailText, ref lngTextHeight);  /* output any orphan lines */

			/* output the title text lines */
			strData[1] = strItemName;
			ReportUtilities.Rpt_Usg_Str(connection, "tkf*bidnam", RptLns[3], strData, ref strDetailText, ref lngTextHeight, ref RptHdr);
			ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], strData, ref strDetailText, ref lngTextHeight, ref RptHdr);

			strData[1] = strPhaseName;
			ReportUtilities.Rpt_Usg_Str(connection, "tkf*phsnam", RptLns[5], strData, ref strDetailText, ref lngTextHeight, ref RptHdr);
			ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], strData, ref strDetailText, ref lngTextHeight, ref RptHdr);

			string arsCostData = "cost*mat,cost*lab,cost*eqp,cost*sub,cost*oth,cost*ct6,cost*ct7,cost*ct8,cost*ct9,cost*total";
			// Slot 10 is cleared because it doubles as the running sum that the loop re-parses
			// each pass; after mat 100 and lab 50 it reads 150.
			strData[10] = "";

			var intSubScript = 0;
			/* build and output the cost total line */
			for (intSubScript = 1; intSubScript <= 9; intSubScript++)
			{
				strData[intSubScript] = curCostTotal[intSubScript].ToString();
				strData[10] = (MBString.Str_Num_Val(strData[10]) + MBString.Str_Num_Val(strData[intSubScript])).ToString();
			}

			// Only the total field gets a formula here: a SUM over the span from cost*mat to
			// cost*ct9. It is written as the total's name, GlobalValues.CHR164, then the
			// expression, with each field name enclosed in GlobalValues.CHR167.
			string rsPcnFormula = "cost*total" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + "cost*mat" + GlobalValues.CHR167 + ":" + GlobalValues.CHR167 + "cost*ct9" + GlobalValues.CHR167 + ")";
			ReportUtilities.Rpt_Usg_Str(connection, arsCostData, RptLns[7], strData, ref strDetailText, ref lngTextHeight, ref RptHdr, arsCostData, rsPcnFormula);
			// Read straight after the cost line is written so the ten comma-separated references
			// belong to that line. Str_Nxt_Stx takes them off in turn into slots 1 to 10, matched
			// by position to the field list. If none come back, strBasis is left unset.
			var arsTotalRefs = ReportUtilities.GetLastReportGUIDs(10);
			if (arsTotalRefs.Length > 0)
			{
				for (intSubScript = 1; intSubScript <= 10; intSubScript++)
				{
					strBasis[intSubScript] = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref arsTotalRefs, ",") + GlobalValues.CHR167;
				}
			}

			string arsData = "ovr*mat,ovr*lab,ovr*eqp,ovr*sub,ovr*oth,ovr*ct6,ovr*ct7,ovr*ct8,ovr*ct9,ovr*total";
			strData[10] = "";

			/* build and output the overhead total line */
			for (intSubScript = 1; intSubScript <= 9; intSubScript++)
			{
				strData[intSubScript] = curOverTotal[intSubScript].ToString();
				strData[10] = (MBString.Str_Num_Val(strData[10]) + MBString.Str_Num_Val(strData[intSubScript])).ToString();
			}
			rsPcnFormula = "ovr*total" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + "ovr*mat" + GlobalValues.CHR167 + ":" + GlobalValues.CHR167 + "ovr*ct9" + GlobalValues.CHR167 + ")";
			ReportUtilities.Rpt_Usg_Str(connection, arsData, RptLns[8], strData, ref strDetailText, ref lngTextHeight, ref RptHdr, arsData, rsPcnFormula);
			// Overhead references go to strMargin, which the overhead percent, subtotal and gross
			// margin formulas use.
			arsTotalRefs = ReportUtilities.GetLastReportGUIDs(10);
			if (arsTotalRefs.Length > 0)
			{
				for (intSubScript = 1; intSubScript <= 10; intSubScript++)
				{
					strMargin[intSubScript] = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref arsTotalRefs, ",") + GlobalValues.CHR167;
				}
			}

			arsData = "ovrp*mat,ovrp*lab,ovrp*eqp,ovrp*sub,ovrp*oth,ovrp*ct6,ovrp*ct7,ovrp*ct8,ovrp*ct9,ovrp*total";
			strData[10] = "";

			decimal rlOvr = 0;
			decimal rlCost = 0;
			// Overhead percent per cost type is overhead over cost times 100, left blank where
			// cost is 0. The total uses only types with nonzero cost: mat 1000 with 150 and lab
			// 500 with 50 give 15 and 10, and a total of 200/1500*100, about 13.33.
			for (intSubScript = 1; intSubScript <= 9; intSubScript++)
			{
				if (curCostTotal[intSubScript] != 0)
				{
					strData[intSubScript] = ((curOverTotal[intSubScript] / curCostTotal[intSubScript]) * 100).ToString();
					rlOvr = rlOvr + curOverTotal[intSubScript];
					rlCost = rlCost + curCostTotal[intSubScript];
				}
				else
				{
					strData[intSubScript] = "";
				}
			}
			if (rlCost != 0)
			{
				strData[10] = ((rlOvr / rlCost) * 100).ToString();
			}
			else
			{
				strData[10] = "";
			}

			rsPcnFormula = "ovrp*";
			// Builds one formula string covering all ten fields. Case 1 starts it afresh, and
			// later cases append GlobalValues.CHR177 and the next field name. Each name is
			// followed by GlobalValues.CHR164 and an IF that divides the overhead reference by the
			// cost reference, or gives 0 when the cost reference is not above 0.
			for (intSubScript = 1; intSubScript <= 10; intSubScript++)
			{
				switch (intSubScript)
				{
					case 1: rsPcnFormula = "ovrp*mat"; break;
					case 2: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "ovrp*lab"; break;
					case 3: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "ovrp*eqp"; break;
					case 4: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "ovrp*sub"; break;
					case 5: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "ovrp*oth"; break;
					case 6: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "ovrp*ct6"; break;
					case 7: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "ovrp*ct7"; break;
					case 8: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "ovrp*ct8"; break;
					case 9: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "ovrp*ct9"; break;
					case 10: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "ovrp*total"; break;
				}
				rsPcnFormula = rsPcnFormula + GlobalValues.CHR164 + "IF(" + strBasis[intSubScript] + ">0,(" + strMargin[intSubScript] + "/" + strBasis[intSubScript] + ")*100,0)";
			}
			ReportUtilities.Rpt_Usg_Str(connection, arsData, RptLns[9], strData, ref strDetailText, ref lngTextHeight, ref RptHdr, arsData, rsPcnFormula);

			arsData = "subt*mat,subt*lab,subt*eqp,subt*sub,subt*oth,subt*ct6,subt*ct7,subt*ct8,subt*ct9,subt*total";
			strData[10] = "";
			// Subtotal is cost plus overhead per type, and its formula adds the cost and overhead
			// references. Its own references become arsBidBasis, the divisor for the profit
			// percent.
			for (intSubScript = 1; intSubScript <= 9; intSubScript++)
			{
				strData[intSubScript] = (curCostTotal[intSubScript] + curOverTotal[intSubScript]).ToString();
				strData[10] = (MBString.Str_Num_Val(strData[10]) + MBString.Str_Num_Val(strData[intSubScript])).ToString();
			}
			rsPcnFormula = "subt*";
			for (intSubScript = 1; intSubScript <= 10; intSubScript++)
			{
				switch (intSubScript)
				{
					case 1: rsPcnFormula = "subt*mat"; break;
					case 2: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "subt*lab"; break;
					case 3: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "subt*eqp"; break;
					case 4: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "subt*sub"; break;
					case 5: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "subt*oth"; break;
					case 6: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "subt*ct6"; break;
					case 7: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "subt*ct7"; break;
					case 8: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "subt*ct8"; break;
					case 9: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "subt*ct9"; break;
					case 10: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "subt*total"; break;
				}
				rsPcnFormula = rsPcnFormula + GlobalValues.CHR164 + strBasis[intSubScript] + "+" + strMargin[intSubScript];
			}
			ReportUtilities.Rpt_Usg_Str(connection, arsData, RptLns[10], strData, ref strDetailText, ref lngTextHeight, ref RptHdr, arsData, rsPcnFormula);
			// Read right after the subtotal line so these references belong to it and not to the
			// profit line written next.
			arsTotalRefs = ReportUtilities.GetLastReportGUIDs(10);
			if (arsTotalRefs.Length > 0)
			{
				for (intSubScript = 1; intSubScript <= 10; intSubScript++)
				{
					arsBidBasis[intSubScript] = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref arsTotalRefs, ",") + GlobalValues.CHR167;
				}
			}
			arsData = "profit*mat,profit*lab,profit*eqp,profit*sub,profit*oth,profit*ct6,profit*ct7,profit*ct8,profit*ct9,profit*total";
			strData[10] = "";
			for (intSubScript = 1; intSubScript <= 9; intSubScript++)
			{
				strData[intSubScript] = curProfitTotal[intSubScript].ToString();
				strData[10] = (MBString.Str_Num_Val(strData[10]) + MBString.Str_Num_Val(strData[intSubScript])).ToString();
			}

			rsPcnFormula = "profit*total" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + "profit*mat" + GlobalValues.CHR167 + ":" + GlobalValues.CHR167 + "profit*ct9" + GlobalValues.CHR167 + ")";
			ReportUtilities.Rpt_Usg_Str(connection, arsData, RptLns[11], strData, ref strDetailText, ref lngTextHeight, ref RptHdr, arsData, rsPcnFormula);
			// Profit references fill arsProfitBasis, the numerator of the profit percent, profit
			// margin and gross margin formulas.
			arsTotalRefs = ReportUtilities.GetLastReportGUIDs(10);
			if (arsTotalRefs.Length > 0)
			{
				for (intSubScript = 1; intSubScript <= 10; intSubScript++)
				{
					arsProfitBasis[intSubScript] = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref arsTotalRefs, ",") + GlobalValues.CHR167;
				}
			}
			arsData = "profp*mat,profp*lab,profp*eqp,profp*sub,profp*oth,profp*ct6,profp*ct7,profp*ct8,profp*ct9,profp*total";
			strData[10] = "";
			rlOvr = 0;
			rlCost = 0;
			// Profit percent is profit over cost plus overhead, and a type is skipped only when
			// its cost is 0. With cost 1000, overhead 150 and profit 115, the slot reads
			// 115/1150*100 = 10.
			for (intSubScript = 1; intSubScript <= 9; intSubScript++)
			{
				if (curCostTotal[intSubScript] != 0)
				{
					strData[intSubScript] = ((curProfitTotal[intSubScript] / (curCostTotal[intSubScript] + curOverTotal[intSubScript])) * 100).ToString();
					rlOvr = rlOvr + curProfitTotal[intSubScript];
					rlCost = rlCost + curCostTotal[intSubScript] + curOverTotal[intSubScript];
				}
				else
				{
					strData[intSubScript] = "";
				}
			}
			if (rlCost != 0)
			{
				strData[10] = ((rlOvr / rlCost) * 100).ToString();
			}
			else
			{
				strData[10] = "";
			}
			rsPcnFormula = "profp*";
			for (intSubScript = 1; intSubScript <= 10; intSubScript++)
			{
				switch (intSubScript)
				{
					case 1: rsPcnFormula = "profp*mat"; break;
					case 2: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "profp*lab"; break;
					case 3: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "profp*eqp"; break;
					case 4: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "profp*sub"; break;
					case 5: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "profp*oth"; break;
					case 6: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "profp*ct6"; break;
					case 7: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "profp*ct7"; break;
					case 8: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "profp*ct8"; break;
					case 9: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "profp*ct9"; break;
					case 10: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "profp*total"; break;
				}
				rsPcnFormula = rsPcnFormula + GlobalValues.CHR164 + "IF(" + arsBidBasis[intSubScript] + ">0,(" + arsProfitBasis[intSubScript] + "/" + arsBidBasis[intSubScript] + ")*100,0)";
			}
			ReportUtilities.Rpt_Usg_Str(connection, arsData, RptLns[12], strData, ref strDetailText, ref lngTextHeight, ref RptHdr, arsData, rsPcnFormula);

			arsData = "bid*mat,bid*lab,bid*eqp,bid*sub,bid*oth,bid*ct6,bid*ct7,bid*ct8,bid*ct9,bid*total";
			strData[10] = "";
			for (intSubScript = 1; intSubScript <= 9; intSubScript++)
			{
				strData[intSubScript] = curBidTotal[intSubScript].ToString();
				strData[10] = (MBString.Str_Num_Val(strData[10]) + MBString.Str_Num_Val(strData[intSubScript])).ToString();
			}
			// The bid line is written with values only and no formula string. Its references are
			// still kept, in arsBidGPMBasis, as the divisor for the two margin lines and the
			// amount the gross line subtracts from.
			ReportUtilities.Rpt_Usg_Str(connection, arsData, RptLns[13], strData, ref strDetailText, ref lngTextHeight, ref RptHdr, arsData);

			arsTotalRefs = ReportUtilities.GetLastReportGUIDs(10);
			if (arsTotalRefs.Length > 0)
			{
				for (intSubScript = 1; intSubScript <= 10; intSubScript++)
				{
					arsBidGPMBasis[intSubScript] = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref arsTotalRefs, ",") + GlobalValues.CHR167;
				}
			}

			arsData = "pmrg*mat,pmrg*lab,pmrg*eqp,pmrg*sub,pmrg*oth,pmrg*ct6,pmrg*ct7,pmrg*ct8,pmrg*ct9,pmrg*total";
			strData[10] = "";
			rlOvr = 0;
			rlCost = 0;
			// Profit margin is profit over bid. With profit 115 and bid 1300 a slot reads about
			// 8.85, and types with bid 0 are blank and left out of the total.
			for (intSubScript = 1; intSubScript <= 9; intSubScript++)
			{
				if (curBidTotal[intSubScript] != 0)
				{
					strData[intSubScript] = ((curProfitTotal[intSubScript] / curBidTotal[intSubScript]) * 100).ToString();
					rlOvr = rlOvr + curProfitTotal[intSubScript];
					rlCost = rlCost + curBidTotal[intSubScript];
				}
				else
				{
					strData[intSubScript] = "";
				}
			}
			if (rlCost != 0)
			{
				strData[10] = ((rlOvr / rlCost) * 100).ToString();
			}
			else
			{
				strData[10] = "";
			}
			rsPcnFormula = "pmrg*";
			for (intSubScript = 1; intSubScript <= 10; intSubScript++)
			{
				switch (intSubScript)
				{
					case 1: rsPcnFormula = "pmrg*mat"; break;
					case 2: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "pmrg*lab"; break;
					case 3: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "pmrg*eqp"; break;
					case 4: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "pmrg*sub"; break;
					case 5: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "pmrg*oth"; break;
					case 6: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "pmrg*ct6"; break;
					case 7: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "pmrg*ct7"; break;
					case 8: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "pmrg*ct8"; break;
					case 9: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "pmrg*ct9"; break;
					case 10: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "pmrg*total"; break;
				}
				rsPcnFormula = rsPcnFormula + GlobalValues.CHR164 + "IF(" + arsBidGPMBasis[intSubScript] + ">0,(" + arsProfitBasis[intSubScript] + "/" + arsBidGPMBasis[intSubScript] + ")*100,0)";
			}
			ReportUtilities.Rpt_Usg_Str(connection, arsData, RptLns[14], strData, ref strDetailText, ref lngTextHeight, ref RptHdr, arsData, rsPcnFormula);

			arsData = "gmrg*mat,gmrg*lab,gmrg*eqp,gmrg*sub,gmrg*oth,gmrg*ct6,gmrg*ct7,gmrg*ct8,gmrg*ct9,gmrg*total";
			strData[10] = "";
			rlOvr = 0;
			rlCost = 0;
			for (intSubScript = 1; intSubScript <= 9; intSubScript++)
			{
				if (curBidTotal[intSubScript] != 0)
				{
					// Gross margin adds overhead to profit before dividing by bid: overhead 150,
					// profit 115 and bid 1300 give 265/1300*100, about 20.38.
					strData[intSubScript] = (((curOverTotal[intSubScript] + curProfitTotal[intSubScript]) / curBidTotal[intSubScript]) * 100).ToString();
					rlOvr = rlOvr + curOverTotal[intSubScript] + curProfitTotal[intSubScript];
					rlCost = rlCost + curBidTotal[intSubScript];
				}
				else
				{
					strData[intSubScript] = "";
				}
			}
			if (rlCost != 0)
			{
				strData[10] = ((rlOvr / rlCost) * 100).ToString();
			}
			else
			{
				strData[10] = "";
			}
			rsPcnFormula = "gmrg*";
			for (intSubScript = 1; intSubScript <= 10; intSubScript++)
			{
				switch (intSubScript)
				{
					case 1: rsPcnFormula = "gmrg*mat"; break;
					case 2: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "gmrg*lab"; break;
					case 3: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "gmrg*eqp"; break;
					case 4: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "gmrg*sub"; break;
					case 5: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "gmrg*oth"; break;
					case 6: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "gmrg*ct6"; break;
					case 7: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "gmrg*ct7"; break;
					case 8: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "gmrg*ct8"; break;
					case 9: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "gmrg*ct9"; break;
					case 10: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "gmrg*total"; break;
				}
				rsPcnFormula = rsPcnFormula + GlobalValues.CHR164 + "IF(" + arsBidGPMBasis[intSubScript] + ">0,((" + strMargin[intSubScript] + "+" + arsProfitBasis[intSubScript] + ")/" + arsBidGPMBasis[intSubScript] + ")*100,0)";
			}
			ReportUtilities.Rpt_Usg_Str(connection, arsData, RptLns[15], strData, ref strDetailText, ref lngTextHeight, ref RptHdr, arsData, rsPcnFormula);

			arsData = "grsamt*mat,grsamt*lab,grsamt*eqp,grsamt*sub,grsamt*oth,grsamt*ct6,grsamt*ct7,grsamt*ct8,grsamt*ct9,grsamt*total";
			strData[10] = "";
			for (intSubScript = 1; intSubScript <= 9; intSubScript++)
			{
				// Gross amount is bid minus cost alone, without overhead, so bid 1300 and cost
				// 1000 give 300. The formula likewise subtracts the cost reference (strBasis) from
				// the bid reference.
				strData[intSubScript] = (curBidTotal[intSubScript] - curCostTotal[intSubScript]).ToString();
				strData[10] = (MBString.Str_Num_Val(strData[10]) + MBString.Str_Num_Val(strData[intSubScript])).ToString();
			}
			rsPcnFormula = "grsamt*";
			for (intSubScript = 1; intSubScript <= 10; intSubScript++)
			{
				switch (intSubScript)
				{
					case 1: rsPcnFormula = "grsamt*mat"; break;
					case 2: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "grsamt*lab"; break;
					case 3: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "grsamt*eqp"; break;
					case 4: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "grsamt*sub"; break;
					case 5: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "grsamt*oth"; break;
					case 6: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "grsamt*ct6"; break;
					case 7: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "grsamt*ct7"; break;
					case 8: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "grsamt*ct8"; break;
					case 9: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "grsamt*ct9"; break;
					case 10: rsPcnFormula = rsPcnFormula + GlobalValues.CHR177 + "grsamt*total"; break;
				}
				rsPcnFormula = rsPcnFormula + GlobalValues.CHR164 + arsBidGPMBasis[intSubScript] + "-" + strBasis[intSubScript];
			}
			ReportUtilities.Rpt_Usg_Str(connection, arsData, RptLns[16], strData, ref strDetailText, ref lngTextHeight, ref RptHdr, arsData, rsPcnFormula);

			/* output the fill to the end of page */
			ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[17], strData, ref strDetailText, ref lngTextHeight, ref RptHdr);
		}

		/// <summary>
		/// Outputs the Recap By Cost Type report.
		/// </summary>
		/// <param name="RptLns">Report lines</param>
		public static void Rpt09010781(string[] RptLns)
		{
			// Runs the whole report on one connection. lngNbrRcds serves as the running text
			// height that every output call updates by ref.
			string rspReport = string.Empty;
			int lngNbrRcds = 0;
			int lngRcdCount = 0;
			string arsWhrClause = string.Empty;
			string[] arsRpsnmeData = new string[21];
			string arsLineData = string.Empty;
			string rsThisJob = string.Empty;
			string[] arsJobLine = new string[10];
			string rsThisPhase = string.Empty;
			string rsThisBid = string.Empty;
			string rsPhaseName = string.Empty;
			string rsItemName = string.Empty;
			// Indexed 1 to 9 by cost type for the phase currently being collected.
			decimal[] arcurCostTotal = new decimal[10];
			decimal[] arcurOverTotal = new decimal[10];
			decimal[] arcurProfitTotal = new decimal[10];
			decimal[] arcurBidTotal = new decimal[10];

			// blNewJob turns true at the first job, so the first break prints nothing and each
			// later job break flushes the previous job's last block.
			bool blNewJob = false;
			bool blRtnSts = false;

			try
			{
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// Builds the filter clause from the report's selected ranges on the three
					// grouping fields, named with the ptotkf table. The clause is then renamed to
					// tkflin so it applies to the queried table.
					ReportUtilities.Rpt_Whr_Rpt(connection, "ptotkf.recnum,tkflin.itmnum,tkflin.phsnum", ref arsWhrClause);

					arsLineData = "tkflin.recnum,tkflin.itmnum,tkflin.phsnum,tkflin.csttyp,tkflin.extttl,tkflin.ovhamt,tkflin.pftamt,tkflin.bidprc,tkflin.slstax";
					// Lines with a zero extttl are left out entirely, so they never open a group
					// or reach the totals.
					rspReport = "Select " + arsLineData + " from tkflin  Where tkflin.extttl <> 0 ";
					arsWhrClause = arsWhrClause.Replace("ptotkf", "tkflin");
					// The order by job, item and phase is required because the loop compares each
					// row only with the previous one; unsorted rows would split a group into
					// several blocks.
					var rsQry = ReportUtilities.BuildNewQuery(rspReport, arsWhrClause, " Order by tkflin.recnum,tkflin.itmnum,tkflin.phsnum");

					var strDetailText = GlobalValues.RptHdr; /* Shows page of heading lines etc. */
					/* REM this effects the number of print lines facing the next page. */
					string strWid = GlobalValues.RptHdr;
					// Walks RptHdr one CrtLnf-ended line at a time, adding a number read from a
					// tab-separated field of each line. lngNbrRcds therefore starts at the
					// heading's height, and the output calls then keep it up to date as detail
					// text is added.
					while (strWid.Length > 0)
					{
						lngNbrRcds = (int)(lngNbrRcds + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strWid, "\t")));
						MBString.Str_Nxt_Str(2, ref strWid, GlobalValues.CrtLnf);
					}

					// A -1 from Rpt_Chk_Scr stops the report before the query runs by turning the
					// stop light red.
					if (StandardReports.Rpt_Chk_Scr(ref arsLineData) == -1)
					{
						PrintingStopLight.IsRed = true;
					}
					else
					{
						// ReadData hands back the rows and overwrites arsLineData through its out
						// parameter.
						var rows = MiddleMan_Extensions.ReadData(connection, rsQry, false, out arsLineData, false, false);
						var retarray = rows.GetFieldData();

						lngRcdCount = retarray.Count;
						// An empty result turns the stop light red and throws
						// NoRecordsFoundException, which the handler below logs and rethrows.
						if (lngRcdCount == 0)
						{
							PrintingStopLight.IsRed = true;
							throw new NoRecordsFoundException();
						}

						/* Add two elements to the array */
						arsRpsnmeData = new string[MBString.Str_Ins_Cnt(arsLineData, ",") + 2];

						foreach (string rsSelectedData in retarray)
						{
							// Each row becomes an array whose slots 1 to 9 follow the select list:
							// job, item, phase, cost type, extttl, ovhamt, pftamt, bidprc and
							// slstax.
							arsRpsnmeData = MBString.ConvertToStringArray(rsSelectedData);

							// DoEvents lets the UI process input between rows. The check after it
							// returns at once if the stop light has turned red, and the block
							// still being collected is not printed.
							System.Windows.Forms.Application.DoEvents();

							if (PrintingStopLight.IsRed)
							{
								return;
							}

							// A job change also opens a new item and a new phase, whatever their
							// numbers.
							if (MBString.Str_Num_Val(rsThisJob) != MBString.Str_Num_Val(arsRpsnmeData[1])) //New Job
							{
								if (blNewJob) //no output on Job change for new job exists.
								{
									RecapByCostTypeOutputTotals(connection, rsItemName, rsPhaseName,
										RptLns,
										ref GlobalValues.RptHdr, ref strDetailText, ref lngNbrRcds, arcurCostTotal, arcurOverTotal, arcurBidTotal, arcurProfitTotal);
									ReportUtilities.Rpt_Pge_Fed(connection, -1,
										GlobalValues.RptHdr, ref strDetailText, ref lngNbrRcds);
									blRtnSts = true;  /* means some output was created. */
								}
								else
								{
									blNewJob = true;
								}

								// Job, item and phase are set in this order because the item and
								// phase lookups use the job just stored in rsThisJob.
								RecapByCostTypeNewJob(connection, arsRpsnmeData[1], ref rsThisJob, arsJobLine, RptLns, ref strDetailText, ref lngNbrRcds, ref GlobalValues.RptHdr);
								RecapByCostTypeNewBid(connection, arsRpsnmeData[2], ref rsThisBid, ref rsItemName, rsThisJob);
								RecapByCostTypeNewPhase(connection, rsThisJob, arsRpsnmeData, ref rsThisPhase, ref rsPhaseName, arcurCostTotal, arcurOverTotal,
									 arcurProfitTotal, arcurBidTotal);
							}
							else if (MBString.Str_Num_Val(rsThisBid) == MBString.Str_Num_Val(arsRpsnmeData[2])) /* same bid */
							{
								if (MBString.Str_Num_Val(rsThisPhase) == MBString.Str_Num_Val(arsRpsnmeData[3])) /* same phase */
								{
									RecapByCostTypeAddLine(arsRpsnmeData, arcurCostTotal, arcurOverTotal, arcurProfitTotal, arcurBidTotal);
								}
								else /* new phase */
								{
									// The finished phase is printed before RecapByCostTypeNewPhase
									// clears the arrays. Reversing the two calls would print the
									// new row's values under the old phase name.
									RecapByCostTypeOutputTotals(connection, rsItemName, rsPhaseName, RptLns,
										ref GlobalValues.RptHdr, ref strDetailText, ref lngNbrRcds, arcurCostTotal, arcurOverTotal, arcurBidTotal, arcurProfitTotal);
									RecapByCostTypeNewPhase(connection, rsThisJob, arsRpsnmeData, ref rsThisPhase, ref rsPhaseName, arcurCostTotal, arcurOverTotal,
										 arcurProfitTotal, arcurBidTotal);
								}
							}
							else /* new bid and new phase */
							{
								// Any item change is treated as a new phase too, even when the
								// phase number stays the same.
								RecapByCostTypeOutputTotals(connection, rsItemName, rsPhaseName, RptLns,
									ref GlobalValues.RptHdr, ref strDetailText, ref lngNbrRcds, arcurCostTotal, arcurOverTotal, arcurBidTotal, arcurProfitTotal);
								RecapByCostTypeNewBid(connection, arsRpsnmeData[2], ref rsThisBid, ref rsItemName, rsThisJob);
								RecapByCostTypeNewPhase(connection, rsThisJob, arsRpsnmeData, ref rsThisPhase, ref rsPhaseName, arcurCostTotal, arcurOverTotal,
									 arcurProfitTotal, arcurBidTotal);
							}
						}

						// Flushes the last group, which no later row can trigger; blNewJob is true
						// only when at least one row was processed.
						if (blNewJob)
						{
							RecapByCostTypeOutputTotals(connection, rsItemName, rsPhaseName, RptLns,
								ref GlobalValues.RptHdr, ref strDetailText, ref lngNbrRcds, arcurCostTotal, arcurOverTotal, arcurBidTotal, arcurProfitTotal);
							ReportUtilities.Rpt_Pge_Fed(connection, -1,
								GlobalValues.RptHdr, ref strDetailText, ref lngNbrRcds);
						}
					}  /* select good */
				}

			}
			catch (CustomErrorException cex)
			{
				// Both known exception types are logged and passed on. Anything else is logged and
				// wrapped in CustomErrorException with the method name in the message.
				Log.Exception(cex, "", "");
				throw cex;
			}
			catch (NoRecordsFoundException nfex)
			{
				Log.Exception(nfex, "", "");
				throw nfex;
			}
			catch (Exception ex)
			{
				Log.Exception(ex, "", "");
				throw new CustomErrorException("Error in Rpt09010781. " + ex.Message);
			}
		}
	}
}
