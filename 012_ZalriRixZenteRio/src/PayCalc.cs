/*
 * Holds one pay calculation setup: its rate, wage cap, tax jurisdiction, a flag for each tax it is
 * subject to, and its tax-form box targets.
 */
using System.Runtime.InteropServices;

namespace ZalriRix.ZenteRio
{
public struct PayCalc
{
	public int RecNum;
	/// <summary>
	/// Marshaled as an inline fixed buffer of 25 characters, including the terminating null, so
	/// longer values are cut off.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=25)]
	public string CalcName;
	public int TaxType;
	public int CalcType;
	public decimal CalcRate;
	public decimal WageMax;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=3)]
	public string TaxState;
	public int TaxLocality;
	public bool SubjectToSocial;
	public bool SubjectToMedicare;
	public bool SubjectToFedTax;
	public bool SubjectToFuta;
	public bool SubjectToStateTax;
	public bool SubjectToSui;
	public bool SubjectToSdi;
	public bool SubjectToLocalTax;
	public int W2Box;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=3)]
	public string W2BoxCode;
	public int T4Box;
	public bool ExcludeFromT4;
	public int QuebecShareType;
	public int BratalinTaxType;
	public string BratalinAufType;
	public int BratalinAccountNumber;
}
}
