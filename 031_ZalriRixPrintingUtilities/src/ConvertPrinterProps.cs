/*
 * Translates integer paper-source, resolution and paper-size codes into System.Drawing.Printing
 * enum members, and turns a PrinterResolution into the text that PrinterSetup parses back. The
 * three converters are independent switches that never throw. Any code a converter does not list
 * falls back to a fixed default member. FilterResolution yields either the kind name or, for
 * custom resolutions, an X-by-Y string, which is the resolution field read by
 * PrinterSetup.SetUpPrinter.
 */
namespace ZalriRix.PrintingUtilities
{
	public class ConvertPrinterProps
	{
		#region DevMode enumeration conversion
		/// <summary>
		/// Maps a DevMode paper-bin code to PaperSourceKind one case at a time, so gaps in the
		/// numbering are handled: 12 and 13 have no case, and 256 is tied to Custom. For example, 3
		/// returns Middle and 14 returns Cassette.
		/// </summary>
		public System.Drawing.Printing.PaperSourceKind ConvertDevModePaperSource(int defaultPaperSource)
		{       
			switch(defaultPaperSource)
			{       
				case 1:
					return System.Drawing.Printing.PaperSourceKind.Upper;
				case 2:
					return System.Drawing.Printing.PaperSourceKind.Lower;
				case 3:
					return System.Drawing.Printing.PaperSourceKind.Middle;
				case 4:
					return System.Drawing.Printing.PaperSourceKind.Manual;
				case 5:
					return System.Drawing.Printing.PaperSourceKind.Envelope;
				case 6:
					return System.Drawing.Printing.PaperSourceKind.ManualFeed;
				case 7:
					return System.Drawing.Printing.PaperSourceKind.AutomaticFeed;
				case 8:
					return System.Drawing.Printing.PaperSourceKind.TractorFeed;
				case 9:
					return System.Drawing.Printing.PaperSourceKind.SmallFormat;
				case 10:
					return System.Drawing.Printing.PaperSourceKind.LargeFormat;
				case 11:
					return System.Drawing.Printing.PaperSourceKind.LargeCapacity;
				case 14:
					return System.Drawing.Printing.PaperSourceKind.Cassette;
				case 256:
					return System.Drawing.Printing.PaperSourceKind.Custom;
				// Unknown codes, including 0, negatives and the unlisted 12 and 13, become
				// AutomaticFeed. That is the same member as code 7, so the result alone cannot
				// tell an unknown bin from code 7.
				default:
					return System.Drawing.Printing.PaperSourceKind.AutomaticFeed;
			}
		}

		/// <summary>
		/// Only the four negative codes name a quality level. Any other value, including a positive
		/// dots-per-inch figure such as 600, is reported as Custom, and the figure itself is not
		/// kept in the result.
		/// </summary>
		public System.Drawing.Printing.PrinterResolutionKind ConvertDevModePrinterResolution(
			int defaultPrinterResolution)
		{
			switch(defaultPrinterResolution)
			{
				case -1:
					return System.Drawing.Printing.PrinterResolutionKind.Draft;
				case -4:
					return System.Drawing.Printing.PrinterResolutionKind.High;
				case -2:
					return System.Drawing.Printing.PrinterResolutionKind.Low;
				case -3:
					return System.Drawing.Printing.PrinterResolutionKind.Medium;
				default:
					return System.Drawing.Printing.PrinterResolutionKind.Custom;
			}
		}


		/// <summary>
		/// Maps a DevMode paper-size code to PaperKind case by case. The list skips 48, 49, 55 and
		/// 57, stops at 68, and uses 256 for Custom. For example, 9 returns A4 and 26 returns
		/// ESheet.
		/// </summary>
		public System.Drawing.Printing.PaperKind ConvertDevModePaperSize(int defaultPaperSize)
		{
			switch(defaultPaperSize)
			{
				case 1:
					return System.Drawing.Printing.PaperKind.Letter;
				case 2:
					return System.Drawing.Printing.PaperKind.LetterSmall;
				case 3:
					return System.Drawing.Printing.PaperKind.Tabloid;
				case 4:
					return System.Drawing.Printing.PaperKind.Ledger;
				case 5:
					return System.Drawing.Printing.PaperKind.Legal;
				case 6:
					return System.Drawing.Printing.PaperKind.Statement;
				case 7:
					return System.Drawing.Printing.PaperKind.Executive;
				case 8:
					return System.Drawing.Printing.PaperKind.A3;
				case 9:
					return System.Drawing.Printing.PaperKind.A4;
				case 10:
					return System.Drawing.Printing.PaperKind.A4Small;
				case 11:
					return System.Drawing.Printing.PaperKind.A5;
				case 12:
					return System.Drawing.Printing.PaperKind.B4;
				case 13:
					return System.Drawing.Printing.PaperKind.B5;
				case 14:
					return System.Drawing.Printing.PaperKind.Folio;
				case 15:
					return System.Drawing.Printing.PaperKind.Quarto;
				case 16:
					return System.Drawing.Printing.PaperKind.Standard10x14;
				case 17:
					return System.Drawing.Printing.PaperKind.Standard11x17;
				case 18:
					return System.Drawing.Printing.PaperKind.Note;
				case 19:
					return System.Drawing.Printing.PaperKind.Number9Envelope;
				case 20:
					return System.Drawing.Printing.PaperKind.Number10Envelope;
				case 21:
					return System.Drawing.Printing.PaperKind.Number11Envelope;
				case 22:
					return System.Drawing.Printing.PaperKind.Number12Envelope;
				case 23:
					return System.Drawing.Printing.PaperKind.Number14Envelope;
				case 24:
					return System.Drawing.Printing.PaperKind.CSheet;
				case 25:
					return System.Drawing.Printing.PaperKind.DSheet;
				case 26:
					return System.Drawing.Printing.PaperKind.ESheet;
				case 27:
					return System.Drawing.Printing.PaperKind.DLEnvelope;
				case 28:
					return System.Drawing.Printing.PaperKind.C5Envelope;
				case 29:
					return System.Drawing.Printing.PaperKind.C3Envelope;
				case 30:
					return System.Drawing.Printing.PaperKind.C4Envelope;
				case 31:
					return System.Drawing.Printing.PaperKind.C6Envelope;
				case 32:
					return System.Drawing.Printing.PaperKind.C65Envelope;
				case 33:
					return System.Drawing.Printing.PaperKind.B4Envelope;
				case 34:
					return System.Drawing.Printing.PaperKind.B5Envelope;
				case 35:
					return System.Drawing.Printing.PaperKind.B6Envelope;
				case 36:
					return System.Drawing.Printing.PaperKind.ItalyEnvelope;
				case 37:
					return System.Drawing.Printing.PaperKind.MonarchEnvelope;
				case 38:
					return System.Drawing.Printing.PaperKind.PersonalEnvelope;
				case 39:
					return System.Drawing.Printing.PaperKind.USStandardFanfold;
				case 40:
					return System.Drawing.Printing.PaperKind.GermanStandardFanfold;
				case 41:
					return System.Drawing.Printing.PaperKind.GermanLegalFanfold;
				case 42:
					return System.Drawing.Printing.PaperKind.IsoB4;
				case 43:
					return System.Drawing.Printing.PaperKind.JapanesePostcard;
				case 44:
					return System.Drawing.Printing.PaperKind.Standard9x11;
				case 45:
					return System.Drawing.Printing.PaperKind.Standard10x11;
				case 46:
					return System.Drawing.Printing.PaperKind.Standard15x11;
				case 47:
					return System.Drawing.Printing.PaperKind.InviteEnvelope;
				case 50:
					return System.Drawing.Printing.PaperKind.LetterExtra;
				case 51:
					return System.Drawing.Printing.PaperKind.LegalExtra;
				case 52:
					return System.Drawing.Printing.PaperKind.TabloidExtra;
				case 53:
					return System.Drawing.Printing.PaperKind.A4Extra;
				case 54:
					return System.Drawing.Printing.PaperKind.LetterTransverse;
				case 56:
					return System.Drawing.Printing.PaperKind.LetterExtraTransverse;
				case 58:
					return System.Drawing.Printing.PaperKind.BPlus;
				case 59:
					return System.Drawing.Printing.PaperKind.LetterPlus;
				case 60:
					return System.Drawing.Printing.PaperKind.A4Plus;
				case 61:
					return System.Drawing.Printing.PaperKind.A5Transverse;
				case 62:
					return System.Drawing.Printing.PaperKind.B5Transverse;
				case 63:
					return System.Drawing.Printing.PaperKind.A3Extra;
				case 64:
					return System.Drawing.Printing.PaperKind.A5Extra;
				case 65:
					return System.Drawing.Printing.PaperKind.B5Extra;
				case 66:
					return System.Drawing.Printing.PaperKind.A2;
				case 67:
					return System.Drawing.Printing.PaperKind.A3Transverse;
				case 68:
					return System.Drawing.Printing.PaperKind.A3ExtraTransverse;
				case 256:
					return System.Drawing.Printing.PaperKind.Custom;
				// Every unlisted code, such as 48 or 69, falls back to Letter, which is also the
				// answer for code 1.
				default:
					return System.Drawing.Printing.PaperKind.Letter;
			}
		}
		#endregion

		#region public string FilterResolution(System.Drawing.Printing.PrinterResolution resolution)
		/// <summary>
		/// Make a string that will be the first field in the PrinterProperties passed to the report.
		/// </summary>
		public string FilterResolution(System.Drawing.Printing.PrinterResolution resolution)
		{
			// Kind.ToString() gives the enum member name, for example High. Only when that name is
			// Custom is it replaced by X and Y joined with an x, so a 600 by 300 custom resolution
			// yields 600x300. GetResolution in PrinterSetup splits such text at the first x to
			// rebuild X and Y.
			string res = resolution.Kind.ToString();
			if(res.ToLower()=="custom")
				res = resolution.X.ToString()+"x"+resolution.Y.ToString();

			return res;
		}
		#endregion
	}
}
