/*
 * Builds a takeoff template's name, date and user from one tab-separated text record.
 */
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Estimating;

public class TakeoffTemplate
{
	public string Name { get; set; }
	public string Date { get; set; }
	public string User { get; set; }

	public TakeoffTemplate(string data)
	{
		// Order matters: data passes by reference, so each call works on what the previous call
		// left.
		Name = MBString.Str_Nxt_Stx(ref data, "\t");
		Date = MBString.Str_Nxt_Stx(ref data, "\t");
		User = MBString.Str_Nxt_Stx(ref data, "\t");
	}
}
