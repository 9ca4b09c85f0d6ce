/*
 * Translates the integer codes of a printer's stored settings into System.Drawing.Printing
 * enumerations, and formats a printer resolution as text. Each of the three converters is an
 * independent switch with no shared state, so they can be called in any order on one instance.
 * Every unmatched code falls back to a fixed default rather than throwing. FilterResolution works
 * on an already built PrinterResolution and returns either its kind name or its pixel dimensions.
 */
using System.Drawing.Printing;


namespace ZalriRix.PrintingUtilities
{
    /// <summary>
    /// Holds no fields; every method depends only on its argument, so one instance can be shared or
    /// a new one made per call.
    /// </summary>
    public class ConvertPrinterProps
    {
        // Convert DevMode binaries to .Net Printer Properties.
        // -----------------------------------------------------
        // Paper Sources

        public PaperSourceKind ConvertDevModePaperSource(int defaultPaperSource)
        {
            // Codes 1 to 11, 14 and 256 have their own kind. The gaps 12 and 13, zero, negatives
            // and anything else fall to the default, so an unknown tray reads as AutomaticFeed,
            // the same result code 7 gives.
            switch (defaultPaperSource)
            {
                case 1:
                    return PaperSourceKind.Upper;
                case 2:
                    return PaperSourceKind.Lower;
                case 3:
                    return PaperSourceKind.Middle;
                case 4:
                    return PaperSourceKind.Manual;
                case 5:
                    return PaperSourceKind.Envelope;
                case 6:
                    return PaperSourceKind.ManualFeed;
                case 7:
                    return PaperSourceKind.AutomaticFeed;
                case 8:
                    return PaperSourceKind.TractorFeed;
                case 9:
                    return PaperSourceKind.SmallFormat;
                case 10:
                    return PaperSourceKind.LargeFormat;
                case 11:
                    return PaperSourceKind.LargeCapacity;
                case 14:
                    return PaperSourceKind.Cassette;
                // 256 maps to Custom here and in the paper size converter, so callers see Custom
                // for the same code in both.
                case (256):
                    return PaperSourceKind.Custom;
                // Falling back instead of throwing keeps a settings read working with an
                // unfamiliar tray code, but callers cannot tell a true AutomaticFeed from an
                // unmatched one.
                default:
                    return PaperSourceKind.AutomaticFeed;
            }
        }


        // Printer Resolutions

        public PrinterResolutionKind ConvertDevModePrinterResolution(int defaultPrinterResolution)
        {
            // Only -1 through -4 are named quality levels, and their order differs from the
            // enum's: -1 Draft, -2 Low, -3 Medium, -4 High. Any other value, including zero and
            // every positive number, becomes Custom.
            switch (defaultPrinterResolution)
            {
                case -1:
                    return PrinterResolutionKind.Draft;
                case -4:
                    return PrinterResolutionKind.High;
                case -2:
                    return PrinterResolutionKind.Low;
                case -3:
                    return PrinterResolutionKind.Medium;
                // A positive input, for example 600, gives Custom without keeping the number, so
                // the caller must carry the X and Y values separately on the PrinterResolution
                // that FilterResolution later formats.
                default:
                    return PrinterResolutionKind.Custom;
            }
        }


        // Paper Sizes

        public PaperKind ConvertDevModePaperSize(int defaultPaperSize)
        {
            // Codes 1 through 47 are contiguous. Above that, 48, 49, 55 and 57 have no case, and
            // 68 is the highest named code before 256.
            switch (defaultPaperSize)
            {
                case 1:
                    return PaperKind.Letter;
                case 2:
                    return PaperKind.LetterSmall;
                case 3:
                    return PaperKind.Tabloid;
                case 4:
                    return PaperKind.Ledger;
                case 5:
                    return PaperKind.Legal;
                case 6:
                    return PaperKind.Statement;
                case 7:
                    return PaperKind.Executive;
                case 8:
                    return PaperKind.A3;
                case 9:
                    return PaperKind.A4;
                case 10:
                    return PaperKind.A4Small;
                case 11:
                    return PaperKind.A5;
                case 12:
                    return PaperKind.B4;
                case 13:
                    return PaperKind.B5;
                case 14:
                    return PaperKind.Folio;
                case 15:
                    return PaperKind.Quarto;
                case 16:
                    return PaperKind.Standard10x14;
                case 17:
                    return PaperKind.Standard11x17;
                case 18:
                    return PaperKind.Note;
                case 19:
                    return PaperKind.Number9Envelope;
                case 20:
                    return PaperKind.Number10Envelope;
                case 21:
                    return PaperKind.Number11Envelope;
                case 22:
                    return PaperKind.Number12Envelope;
                case 23:
                    return PaperKind.Number14Envelope;
                case 24:
                    return PaperKind.CSheet;
                case 25:
                    return PaperKind.DSheet;
                case 26:
                    return PaperKind.ESheet;
                case 27:
                    return PaperKind.DLEnvelope;
                case 28:
                    return PaperKind.C5Envelope;
                case 29:
                    return PaperKind.C3Envelope;
                case 30:
                    return PaperKind.C4Envelope;
                case 31:
                    return PaperKind.C6Envelope;
                case 32:
                    return PaperKind.C65Envelope;
                case 33:
                    return PaperKind.B4Envelope;
                case 34:
                    return PaperKind.B5Envelope;
                case 35:
                    return PaperKind.B6Envelope;
                case 36:
                    return PaperKind.ItalyEnvelope;
                case 37:
                    return PaperKind.MonarchEnvelope;
                case 38:
                    return PaperKind.PersonalEnvelope;
                case 39:
                    return PaperKind.USStandardFanfold;
                case 40:
                    return PaperKind.GermanStandardFanfold;
                case 41:
                    return PaperKind.GermanLegalFanfold;
                case 42:
                    return PaperKind.IsoB4;
                case 43:
                    return PaperKind.JapanesePostcard;
                case 44:
                    return PaperKind.Standard9x11;
                case 45:
                    return PaperKind.Standard10x11;
                case 46:
                    return PaperKind.Standard15x11;
                case 47:
                    return PaperKind.InviteEnvelope;
                case 50:
                    return PaperKind.LetterExtra;
                case 51:
                    return PaperKind.LegalExtra;
                case 52:
                    return PaperKind.TabloidExtra;
                case 53:
                    return PaperKind.A4Extra;
                case 54:
                    return PaperKind.LetterTransverse;
                // 55 has no case between 54 and 56, so it falls through to Letter.
                case 56:
                    return PaperKind.LetterExtraTransverse;
                case 58:
                    return PaperKind.BPlus;
                case 59:
                    return PaperKind.LetterPlus;
                case 60:
                    return PaperKind.A4Plus;
                case 61:
                    return PaperKind.A5Transverse;
                case 62:
                    return PaperKind.B5Transverse;
                case 63:
                    return PaperKind.A3Extra;
                case 64:
                    return PaperKind.A5Extra;
                case 65:
                    return PaperKind.B5Extra;
                case 66:
                    return PaperKind.A2;
                case 67:
                    return PaperKind.A3Transverse;
                case 68:
                    return PaperKind.A3ExtraTransverse;
                case (256):
                    return PaperKind.Custom;
                // Unmatched codes, including zero and the gaps, return Letter, which cannot be
                // told apart from a real code 1.
                default:
                    return PaperKind.Letter;
            }
        }

        /// <summary>
        /// Gives a display label for a resolution: the enum name for named kinds, or width by
        /// height for Custom. A null argument fails at the first member access.
        /// </summary>
        public string FilterResolution(PrinterResolution resolution)
        {

            string _pres = resolution.Kind.ToString();
            // Compares the lowered name so the check matches Custom regardless of case. For X 600
            // and Y 300 the result is 600x300, while a High kind stays High.
            if (_pres.ToLower() == "custom")
                _pres = (resolution.X).ToString() + "x" + resolution.Y.ToString();

            return _pres;
        }

    }
}
