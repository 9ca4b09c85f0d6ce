using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace ZalriRix.ReportManager
{
    /// <summary>
    /// This class holds all utility functions used only by the POParser class.
    /// </summary>
    public class POConvert
    {
        #region Parsing Functions
        /// <summary>
        /// Checks the given string for Text/Box/Line/Picture/Detail and returns the Enum value.
        /// </summary>
        /// <param name="type">String that should contain the 'type' portion of a Page Object</param>
        /// <returns>Returns an enum value of eElementType.</returns>
        public static PageObject.eElementType ToObjectType(string type)
        {
            // Trim and lower-casing make names case-insensitive, and the numeric codes 1 to 5 are
            // accepted as aliases; anything else maps to Unknown, which IsValidPageObject then
            // rejects.
            switch (type.Trim().ToLower())
            {
                case "text":
                case "1":
                    return PageObject.eElementType.Text;
                case "box":
                case "2":
                    return PageObject.eElementType.Box;
                case "line":
                case "3":
                    return PageObject.eElementType.Line;
                case "picture":
                case "4":
                    return PageObject.eElementType.Picture;
                case "detail":
                case "5":
                    return PageObject.eElementType.Detail;
                default:
                    return PageObject.eElementType.Unknown;
            }
        }

        /// <summary>
        /// An object is only usable when width, height and font size are all strictly positive and
        /// its type was recognised; zero or negative on any of them rejects it.
        /// </summary>
        public static bool IsValidPageObject(PageObject.eElementType objType, int objWidth, int objHeight, float objFontSize)
        {
            bool ret = false;

            if (objWidth > 0 && objHeight > 0 && objFontSize > 0 && objType != PageObject.eElementType.Unknown)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// These start at 15 twips per pixel, which is 1440 twips per inch at 96 DPI, until
        /// SetTwipsPerPixel overwrites them for a real device; being static, that one setting
        /// governs every later conversion.
        /// </summary>
        private static int _twipsPerPixelX = 15; // default from VB program
        private static int _twipsPerPixelY = 15; // default from VB program
        /// <summary>
        /// Accepts a numeric string in twips, converts to an Int32, then converts to pixels
        /// using integer division by the current twips per pixel value.
        /// </summary>
        /// <param name="twips">String that contains a numeric value representing twips.</param>
        /// <returns>Returns an integer representing a page location or page object size in pixels.</returns>
        public static int ToPixelsX(string twips)
        {
            // Int32.Parse throws on empty or non-integer text, and the integer division truncates,
            // so 1000 twips at 15 gives 66 pixels, not 67.
            int temp = Int32.Parse(twips);
            return temp / _twipsPerPixelX;
        }

        public static int ToPixelsY(string twips)
        {
            // Unlike ToPixelsX this path parses a decimal and rounds up, so vertical values never
            // shrink: 1000 twips at 15 gives 66.67 and then 67 pixels, and "22.5" is accepted.
            decimal temp = decimal.Parse(twips);
            return (int) Math.Ceiling(temp / _twipsPerPixelY);
        }
        
        /// <summary>
        /// Checks to see if input string is empty, equals 'false' (ignore case), or equals '0'.
        /// If it is, false is returned, otherwise true is returned.
        /// </summary>
        /// <param name="flagValue">String containing boolean values to be checked.</param>
        /// <returns>Returns true or false based on input string.</returns>
        public static bool ToBoolean(string flagValue)
        {
            // Only "0" is compared after trimming, so " false " or "  " with spaces counts as
            // true. Any other text, "no" included, is true as well.
            if (flagValue.Trim() == "0" || flagValue.ToLower() == "false" || flagValue == "")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Takes the string ARGB values, and converts it to a color.
        /// Ex. 255, 0, 52, 77
        /// </summary>
        public static Color ToColorFromARGB(string argbString, char delimiter)
        {
            // Exactly four parts are required; three or five parts, or any part that fails to
            // parse or falls outside 0 to 255, give Color.Empty rather than an exception.
            string[] argbArray = argbString.Split(delimiter);
            const int numARGBValues = 4;
            if (argbArray.Length == numARGBValues)
            {
                int a = -1;
                int r = -1;
                int g = -1;
                int b = -1;
                if (int.TryParse(argbArray[0], out a)
                    && int.TryParse(argbArray[1], out r)
                    && int.TryParse(argbArray[2], out g)
                    && int.TryParse(argbArray[3], out b)

                    && a >= 0 && a <= 255
                    && r >= 0 && r <= 255
                    && g >= 0 && g <= 255
                    && b >= 0 && b <= 255)
                {

                    Color color = Color.FromArgb(a, r, g, b);

                    // if the Color is still not known, check more specifically (as we are doing with known colors)
                    // (also don't need to check for Opacity because Color.FromArgb() doesn't allow invalid values)
                    if (!color.IsKnownColor && !color.IsEmpty && color.A == 255)
                    {
                        // do a more detailed comparison to known colors
                        Array possibleColors = Enum.GetValues(typeof(KnownColor));
                        foreach (KnownColor knownColor in possibleColors)
                        {
                            Color tmpColor = Color.FromKnownColor(knownColor);

                            // don't want to use system colors because would match the black color value
                            if (tmpColor.IsSystemColor)
                            {
                                continue;
                            }
                            // check for ARGB match
                            if (color.ToArgb() == tmpColor.ToArgb())   
                            {
                                return tmpColor;
                            }

                        }
                        // nothing was found, just return the original color
                    } 

                    return color;
                }
            }

            return Color.Empty;
        }
        /// <summary>
        /// Converts a string into the a Color that matches the string. A numeric string is
        /// translated as a Win32 color value, a string holding 'A=' is read as ARGB values and
        /// all other strings are converted as known colors. Errors result in Black.
        /// </summary>
        /// <param name="color">The string containing the color.</param>
        /// <returns>Returns a Color that relates directly to the input string.</returns>
        public static Color ToColor(string color)
        {
            int temp;
            Color retCol;
            try
            {
                temp = 0;

                // A plain integer is read as a Win32 COLORREF, which is 0x00BBGGRR, so 255 is red
                // and 0 is black. This check runs first, so numeric strings never reach the name
                // or ARGB parsing.
                if (Int32.TryParse(color, out temp))
                {
                    // handles black situation..
                    return ColorTranslator.FromWin32(temp);
                }

                // Figure out if the color string is in known color form or ARGB form
                // We can't always assume the ARGB form (or tell if it is the ARGB form) because the 
                // color value from the SQL database is stored as a String value.
                              
                ColorConverter myColorConverter = new System.Drawing.ColorConverter();
                // IndexOf returns -1 when there is no "[", so wordStart becomes 0. With no "]"
                // either, wordEnd - wordStart is negative and partialWord stays empty.
                int wordStart = color.IndexOf("[") + 1;
                int wordEnd = color.IndexOf("]"); 

                string partialWord = String.Empty;
                // only take the part between the brackets when there is one, otherwise the
                // substring would fail on a bad character entered in to the color field
                if (wordEnd - wordStart > 0)
                {
                    partialWord = color.Substring(wordStart, wordEnd - wordStart);
                }
                // The text between the brackets, as in "Color [A=255, R=0, G=52, B=77]", is split
                // into its four channels here. A bracketed name with no "A=" falls through to
                // ColorConverter.
                if (partialWord.Length > 0 && partialWord.IndexOf("A=") > -1)
                {
                    /* Rarely the color will not be in the ColorConvertor 'known' color format because the user may
                     * have entered it and when creating a new mark may result with a '{Name=-1}'
                     * You won't see this unless you edit a mark and you get a runtime error message
                     * '{"'-1' is not a valid value for 'R' ']"}' System.FormatException' */                    
                    int alpha;
                    int red; 
                    int green;
                    int blue;

                    ConvertStringToARGB(partialWord, out alpha, out red, out green, out blue);

                    return Color.FromArgb(alpha, red, green, blue); 
                }

                // the normal known case
                retCol = (System.Drawing.Color)myColorConverter.ConvertFromString(partialWord.Length > 0 ? partialWord : color);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex , "", "");
                retCol = System.Drawing.Color.Black;
            }

            return retCol;
        }
        /// <summary>
        /// Maps the 16 colour indexes 0 to 15 to fixed colours. Any value outside that range falls
        /// back to Black, the same as index 0.
        /// </summary>
        public static Color ToColor(int MBColor)
        {
            switch (MBColor)
            {
                case 0:
                    return Color.Black;
                case 1:
                    return Color.Blue;
                case 2:
                    return Color.Lime;
                case 3:
                    return Color.Cyan;
                case 4:
                    return Color.Red;
                case 5:
                    return Color.Magenta;
                case 6:
                    return Color.Yellow;
                case 7:
                    return Color.Silver;
                case 8:
                    return Color.DimGray;
                case 9:
                    return Color.PowderBlue;
                case 10:
                    return Color.PaleGreen;
                case 11:
                    return Color.PaleTurquoise;
                case 12:
                    return Color.Salmon;
                case 13:
                    return Color.Plum;
                case 14:
                    return Color.LemonChiffon;
                case 15:
                    return Color.White;
                default:
                    return Color.Black;
            }
        }

        /// <summary>
        /// This expects "A=a, R=r, G=g, B=b" in that order. The first three values are taken off
        /// the front, and what is left over is the blue part. Each piece has its two-character
        /// prefix cut off, so a missing or reordered channel throws, and ToColor catches it.
        /// </summary>
        private static void ConvertStringToARGB(string colorName, out int alpha, out int red, out int green, out int blue)
        {
            const string delimiter = ",";
            string a = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref colorName, delimiter);
            string r = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref colorName, delimiter);
            string g = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref colorName, delimiter);
	
            alpha = Int32.Parse(a.Trim().Substring(2)); //cut off the A=
            red = Int32.Parse(r.Trim().Substring(2)); //cut off the R=
            green = Int32.Parse(g.Trim().Substring(2)); //cut off the G=
            blue =Int32.Parse(colorName.Trim().Substring(2)); //cut off the B=
        }

        /// <summary>
        /// Checks to see what is contained in the input string to determine alignment.
        /// Returns left alignment if the string equals 'left' (ignore case) or 
        /// zero, or right alignment in all other cases.
        /// </summary>
        /// <param name="alignment">String containing alignment value. Can be zero or 'left'</param>
        /// <returns>Returns left alignment if an acceptable value is used, otherwise returns right alignment.</returns>
        public static PageObject.eAlignment ToAlignment(string alignment)
        {
            // "0" and "left" give Left. Everything else gives Right, including empty text,
            // "center" and "1".
            if (alignment.Trim() == "0" || alignment.Trim().ToLower() == "left")
            {
                // left alignment
                return PageObject.eAlignment.Left;
            }
            else
            {
                return PageObject.eAlignment.Right;
            }
        }

        /// <summary>
        /// Functions that accepts various variations of 'on/true' to convert to on. In all other
        /// variations, plus empty entries, a normal FontStyle is returned.
        /// </summary>
        /// <param name="intItalic">Value is zero or one (or minus one) to turn the style on.</param>
        /// <param name="intBold">Value is zero or one (or minus one) to turn the style on.</param>
        /// <param name="intUnderline">Value is zero or one (or minus one) to turn the style on.</param>
        /// <returns>Returns a FontStyle based on the parameters.</returns>
        public static FontStyle ToFontStyle(int intItalic, int intBold, int intUnderline)
        {
            bool italic = false, bold = false, underline = false;
            // Both 1 and -1 turn a style on, because -1 is the usual true value in VB. Values such
            // as 2 leave the style off.
            if (Math.Abs(intItalic) == 1)
            {
                italic = true;
            }
            if (Math.Abs(intBold) == 1)
            {
                bold = true;
            }
            if (Math.Abs(intUnderline) == 1)
            {
                underline = true;
            }
            return ToFontStyle(italic, bold, underline);
        }

        /// <summary>
        /// Functions that accepts 'on/true' and turns those values into a FontStyle on. In all other
        /// variations, plus empty entries, a normal FontStyle is returned.
        /// </summary>
        /// <param name="isItalic">Value is 'true' or 'on' for a FontStyle other than normal.</param>
        /// <param name="isBold">Value is 'true' or 'on' for a FontStyle other than normal.</param>
        /// <param name="isUnderline">Value is 'true' or 'on' for a FontStyle other than normal.</param>
        /// <returns>Returns a FontStyle based on the parameters.</returns>
        public static FontStyle ToFontStyle(bool isItalic, bool isBold, bool isUnderline)
        {
            FontStyle ret = FontStyle.Regular;
            if (isItalic)
            {
                ret = FontStyle.Italic;
            }
            if (isBold)
            {
                // The branch and the OR come to the same thing here, since Regular is 0. Bold and
                // underline are combined into any style already set instead of replacing it.
                if (ret == FontStyle.Regular)
                {
                    ret = FontStyle.Bold;
                }
                else
                {
                    ret = ret | FontStyle.Bold;
                }
            }
            if (isUnderline)
            {
                if (ret == FontStyle.Regular)
                {
                    ret = FontStyle.Underline;
                }
                else
                {
                    ret = ret | FontStyle.Underline;
                }
            }

            return ret;
        }

        /// <summary>
        /// Converts to a DashStyle based on the input string. Solid is the default if no acceptable
        /// values are entered.
        /// </summary>
        /// <param name="drawMode">String value that contains what DashStyle to be used.</param>
        /// <returns>Returns a DashStyle that matches the input string.</returns>
        public static DashStyle ToDashStyle(string drawMode)
        {
            switch (drawMode.Trim().ToLower())
            {
                case "solid":
                case "0":
                    return DashStyle.Solid;
                case "dash":
                case "1":
                    return DashStyle.Dash;
                case "dot":
                case "2":
                    return DashStyle.Dot;
                case "dashdot":
                case "dot-dash":
                case "3":
                    return DashStyle.DashDot;
                default:
                    return DashStyle.Solid;
            }
        }
        #endregion

        #region DataColumn2 Parser
         /// <summary>
        /// Sets the twips to pixels values for this device.
        /// </summary>
        /// <param name="g">Graphics to use for DPI retrieval.</param>
        public static void SetTwipsPerPixel(Graphics g)
        {
            // This is 1440 twips per inch divided by DPI and truncated, so 96 DPI gives 15 and 120
            // DPI gives 12. A fractional DPI such as 144.5 truncates to 9.
            _twipsPerPixelX = (int)(1440 / g.DpiX);
            _twipsPerPixelY = (int)(1440 / g.DpiY);
        }

        /// <summary>
        /// Converts all twip values to pixels
        /// </summary>
        /// <param name="rowData">The string with the object data.</param>
        /// <returns>The row data with the twip values converted to pixels.</returns>
        public static string RowDataToPixel(string rowData)
        {
            string tab = "\t";
            StringBuilder newData = new StringBuilder();
            // Fields 0, 1 and 3 are copied unchanged and only field 2 is converted to pixels.
            // Fewer than four tab fields makes the indexing throw.
            string[] rowDataArray = rowData.Split(char.Parse(tab));
            //_height, _rowNumber, rowType, Height, lineText
            newData.Append(rowDataArray[0] + tab);
            newData.Append(rowDataArray[1] + tab); 
            newData.Append(ToPixelsY(rowDataArray[2]).ToString() + tab);
            newData.Append(rowDataArray[3] + tab);
            // The final element is skipped and never copied; because of the trailing tab that the
            // input ends with, that element is normally empty. From index 4 on, every fourth field
            // (4, 8, 12 ...) holds an element definition that gets converted, and the fields in
            // between pass through as they are.
            for (int x = 4; x < rowDataArray.Length - 1; x++)
            {
                if (x % 4 == 0)
                {
                   newData.Append( ConvertElement(rowDataArray[x])  + tab); 
                }
                else
                {
                    newData.Append(rowDataArray[x] + tab);
                }
            }
            return newData.ToString();
        }

        private static string ConvertElement(string element)
        {
            StringBuilder converted = new StringBuilder();
            // This needs at least six comma fields: type, top, left, width, height and a sixth.
            // Anything after the sixth is dropped. Top and height round up via ToPixelsY, while
            // left and width truncate via ToPixelsX.
            string[] elementDetails = element.Split(char.Parse(","));
            converted.Append(elementDetails[0] + ",");            //Type
            converted.Append(ToPixelsY(elementDetails[1]).ToString() + ",");         //Top
            converted.Append(ToPixelsX(elementDetails[2]).ToString() + ",");         //Left
            converted.Append(ToPixelsX(elementDetails[3]).ToString() + ",");         //Width
            converted.Append(ToPixelsY(elementDetails[4]).ToString() + ",");         //Height
            converted.Append(elementDetails[5]);                 
            
            return converted.ToString();
        }

        /// <summary>
        /// Accepts a string containing Page Element info and parses the string by delimiting (tab)
        /// to put the Page Elements in the appropriate locations and ultimately return a fully
        /// populated Page Element.
        /// </summary>
        /// <param name="data">String containing the PageObject info.</param>
        /// <param name="pageNumbers">Keeps track of current page numbers</param>
        /// <returns>A populated PageObject based on the input strings.</returns>
        public static PageObject StringToPageObject(string data, ref List<int> pageNumbers)
        {
            const string delimiter = "\t";
            // Str_Nxt_Stx takes text up to the next tab off the front of data, so these reads have
            // to stay in the order of the record's columns. Adding or reordering a column shifts
            // every field after it.
            int detailPageNumber = int.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));

            // pageNumbers collects each distinct page number once, in the order the pages are
            // first seen.
            if (!pageNumbers.Contains(detailPageNumber))
            {
                pageNumbers.Add(detailPageNumber);
            }

            PageObject.eElementType type = ToObjectType(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            int vertOffset = Int32.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            int horzOffset = Int32.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            int horz = Int32.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            int vert = Int32.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            string fontName = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter);
            float fontSize = Single.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            // Boolean.Parse takes only "True" or "False" in any case. "1", "-1" and empty text
            // throw, unlike ToBoolean in this class.
            bool fontBold = Boolean.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            bool fontItalic = Boolean.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            bool fontUnderline = Boolean.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));

            FontStyle myFontStyle = ToFontStyle(fontItalic, fontBold, fontUnderline);

            // A Font is created for every object and handed to the PageObject, so releasing it is
            // up to whatever owns that object.
            System.Drawing.Font font = new System.Drawing.Font(fontName, fontSize, myFontStyle);
            PageObject.eAlignment alignment = ToAlignment(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            System.Drawing.Color fontColor = ToColor(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            System.Drawing.Color backgroundColor = ToColor(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            DashStyle drawMode = ToDashStyle(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            int lineWidth = Int32.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));

            // Nothing below uses isRepeat, and it never goes into the PageObject, but it still has
            // to be read so that textData starts after that column.
            int powerPack = Int32.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            string stringValue = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter);

            bool mailMerge = Boolean.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            bool hiddenText = Boolean.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            bool notPrintable = Boolean.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));

            int quantityVisible = Int32.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            string columnName = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter);

            int isRepeat = Int32.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, delimiter));
            string textData = data;
            // Once the fixed columns are read, the rest is the text. One trailing tab is removed,
            // and every "<-'" becomes a CRLF line break.
            if (textData.EndsWith("\t")) textData = textData.Substring(0, textData.Length - 1);

            textData = textData.Replace("<-'", "\r\n");


            // Detail objects have their size offset by the position offsets. Lines use the offset
            // as is when the stored value is zero, which comes out the same as adding zero.
            if (type == PageObject.eElementType.Detail)
            {
                vert = vert + vertOffset;
                horz = horz + horzOffset;
            }

            if (type == PageObject.eElementType.Line)
            {
                if (vert == 0)
                {
                    vert = vertOffset;
                }
                else
                {
                    vert = vert + vertOffset;
                }

                if (horz == 0)
                {
                    horz = horzOffset;
                }
                else
                {
                    horz = horz + horzOffset;
                }
            }

            return new PageObject(type, detailPageNumber, vertOffset, horzOffset, vert, horz, font, 
                    alignment, fontColor, backgroundColor, textData, powerPack, stringValue, mailMerge,
                    hiddenText, notPrintable, columnName, drawMode, lineWidth, quantityVisible); 
        }
        #endregion

        #region Row Parsing Functions
        /// <summary>
        /// Checks the string and determines type of BOE row type based on the opening results.
        /// </summary>
        /// <param name="type">String value containing the row type.</param>
        /// <returns>Returns a row type from eRowType enum.</returns>
        public static PageObject.eRowType ToRowType(string type)
        {
            // The numbers 1 to 10 are aliases for the named row types. Any unknown string gives
            // None.
            switch (type.Trim().ToLower())
            {
                case "heading":
                case "1":
                    return PageObject.eRowType.Heading;
                case "group1":
                case "2":
                    return PageObject.eRowType.Group1;
                case "group2":
                case "3":
                    return PageObject.eRowType.Group2;
                case "group3":
                case "4":
                    return PageObject.eRowType.Group3;
                case "detail":
                case "5":
                    return PageObject.eRowType.Detail;
                case "subtotal3":
                case "6":
                    return PageObject.eRowType.Subtotal3;
                case "subtotal2":
                case "7":
                    return PageObject.eRowType.Subtotal2;
                case "subtotal1":
                case "8":
                    return PageObject.eRowType.Subtotal1;
                case "total":
                case "9":
                    return PageObject.eRowType.Total;
                case "noprint":
                case "10":
                    return PageObject.eRowType.NoPrint;
                default:
                    return PageObject.eRowType.None;
            }
        }

        /// <summary>
        /// Converts the twip based row height into a pixel based one.
        /// The twip based row height the sent to us here is 1 twip
        /// short because of the method row height is calculated in SPROC BOELinesAndRows.
        /// Here we need to shorten the row height a one twip more to 
        /// display and recieve as expected.
        /// </summary>
        /// <param name="height">The height in twips</param>
        /// <returns>The row height in pixels.</returns>
        public static int ToRowHeight(int height)
        {
            // height / 15 uses integer division, so twips are truncated to whole pixels at a fixed
            // 15 before the 22/16 scale is applied and the result rounded up. 1000 twips gives 66,
            // then 66 * 22 = 1452, then 1452 / 16 = 90.75, which becomes 91.
            return (int)Math.Ceiling((height / 15 * 22) / (double)16);
        }
        #endregion

        #region lineText Parser
        /// <summary>
        /// To so we don't have long strings passing in from SPROC.
        /// </summary>
        /// <param name="lineText">The tab delimited line name, height and line objects.</param>
        /// <returns>The line text with the heights adjusted.</returns>
        public static string RowHeightl(string lineText)
        {
            //lineName, height, lineText 
            string lineName = ZalriRix.StringUtilities.MBString.Str_Rtn_Str(2, ref lineText, "\t"); //up to 2nd tab
            // The first two tab fields are kept together as lineName and the third is the height.
            // The height is scaled by 16/22 and floored, the opposite of the 22/16 in ToRowHeight,
            // so 91 becomes 66.
            int height = Int32.Parse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref lineText, "\t")); //next up to next tab

            int intHeight = (int)(Math.Floor(((double)height * 16) / 22));

            //lineText another delimited string
            return lineName + "\t" + intHeight.ToString() + "\t" + ConvertLineObjects(lineText);
        }

        private static string ConvertLineObjects(string lineText)
        {
            StringBuilder converted = new StringBuilder();
            while (lineText.Length > 0)
            {
                // Box, Line and Picture objects keep their top and height as given. Every other
                // type has both scaled by 16/22. The match is case-sensitive and only looks at the
                // start of the text.
                bool objIsBoxOrLineOrPicture = (lineText.StartsWith("Box") || lineText.StartsWith("Line") || lineText.StartsWith("Picture") );
    

                //lineName, height, lineText Elements type
                converted.Append(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref lineText, ",") + ",");
                //lineName, height, lineText Elements top
                string textTop = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref lineText, ",");
                if (objIsBoxOrLineOrPicture)
                {
                    converted.Append(textTop + ",");
                }
                else
                {
                    converted.Append(AdjustToObjectHeight(textTop) + ",");
                }
                //lineName, height, lineText Elements left
                converted.Append(ZalriRix.StringUtilities.MBString.Str_Rtn_Str(2, ref lineText, ",") + ",");
                string height = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref lineText, ",");
                if (objIsBoxOrLineOrPicture)
                {
                    converted.Append(height + ",");
                }
                else
                {
                    converted.Append(AdjustToObjectHeight(height) + ",");
                }
                //lineName, height, lineText Elements line size, noprint, justified  
                converted.Append(ZalriRix.StringUtilities.MBString.Str_Rtn_Str(4, ref lineText, "\t") + "\t");
            }
            return converted.ToString();
        }

        private static string AdjustToObjectHeight(string y)
        {              
            int intY = Int32.Parse(y);
            // This scales by 16/22 and floors the result, so 22 becomes 16 and 10 becomes 7.
            // Non-integer text throws.
            intY = (int)(Math.Floor(((double)intY * 16) / 22));               
            return intY.ToString();
        }
        #endregion
        #region NoPrintFlag
        //<~> parser
        public static string NoPrintFlag(string lineText)
        {
            // Text that already holds the marker is returned as is, so running this conversion
            // twice never applies it a second time.
            if (lineText.IndexOf("<~>") > -1)
            {
                return lineText;
            }
            else
            {
                string imputLineText = lineText;
                lineText = imputLineText;
                string leftString = string.Empty;
                string argsString = string.Empty;
                string noPrint = string.Empty;
                // The first three tab fields form the header. Each object after that is three
                // pass-through tab fields followed by a comma list, where the field after the
                // first three commas is the no-print flag.
                leftString = ZalriRix.StringUtilities.MBString.Str_Rtn_Str(3, ref lineText, "\t") + "\t";
                    while (lineText.Length > 0)
                    {
                        leftString = leftString + ZalriRix.StringUtilities.MBString.Str_Rtn_Str(3, ref lineText, "\t") + "\t";
                        //type, top, left, leftString now
                        argsString = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref lineText, "\t");        
                        //type top left
                        leftString = leftString + ZalriRix.StringUtilities.MBString.Str_Rtn_Str(3, ref argsString, ",") + ",";        
                        //type top left height
                        noPrint = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref argsString, ",");
                        // Only a flag of "true", in any case, is swapped for the "<~>" marker.
                        // Every other value is kept unchanged, and the rest of the comma list is
                        // appended after it.
                        if (noPrint.ToLower() == "true")
                        {
                            noPrint = "<~>";
                        }
                        //type top left height noPrint , line size  
                        leftString = leftString + noPrint + "," + argsString + "\t";    
                    }
                         return leftString;
            }

        }
        #endregion

    }

    /// <summary>
    /// The POConvert methods that callers call on the value itself (text.ToColorFromARGB('|')).
    /// </summary>
    public static class POConvertExtensions
    {
        public static Color ToColorFromARGB(this string argbString, char delimiter) => POConvert.ToColorFromARGB(argbString, delimiter);
    }
}
