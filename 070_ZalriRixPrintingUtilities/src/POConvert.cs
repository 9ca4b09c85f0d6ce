using System;
using System.Drawing;
using System.Text;
using System.Resources;
using System.Drawing.Drawing2D;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DB;

namespace ZalriRix.PrintingUtilities
{
   /// <summary>
   /// This class contains functions to convert Millennium printing
   /// data into a readable format for the PageObject class.
   /// </summary>
   /// <remarks>Summaryized</remarks>
   public class POConvert
   {
      /// <summary>
      /// Twips per screen pixel along each axis. 15 matches a 96 dpi display (1440 / 96);
      /// SetTwipsPerPixel replaces both values from a real Graphics.
      /// </summary>
      private static int _twipsPerPixelX = 15;
      private static int _twipsPerPixelY = 15;

      /// <summary>
      /// Converts the reports property element type from text
      /// to a PageObject.eElementType.
      /// </summary>
      /// <param name="type">The text representation of element.</param>
      /// <returns>A PageObject.eElementType value.</returns>
      public static PageObject.eElementType ToObjectType(string type)
      {
         // Numeric codes are first mapped to their names so the second switch handles both forms.
         // A value like "text" passes through the first switch unchanged.
         switch(type.Trim().ToLower())
         {
            case "1":
               type = "text";
               break;
            case "2":
               type = "box";
               break;
            case "3":
               type = "line";
               break;
            case "4":
               type = "picture";
               break;
            case "5":
               type = "detail";
               break;
         }

         // Anything that matches neither a code nor a name becomes Unknown, and IsValidPageObject
         // then rejects it.
         switch(type.Trim().ToLower())
         {
            case "text":
               return PageObject.eElementType.Text;
            case "box":
               return PageObject.eElementType.Box;
            case "line":
               return PageObject.eElementType.Line;
            case "picture":
               return PageObject.eElementType.Picture;
            case "detail":
               return PageObject.eElementType.Detail;
            default:
               return PageObject.eElementType.Unknown;
         }
      }

      /// <summary>
      /// Determines if the sent properties make up a valid
      /// PageObject.
      /// </summary>
      /// <param name="objType">Type of the element.</param>
      /// <param name="objWidth">Width of the element.</param>
      /// <param name="objHeight">Height of the element.</param>
      /// <param name="objFontSize">Font size of the element.</param>
      /// <returns>True if its valid, false if its not.</returns>
      public static bool IsValidPageObject(PageObject.eElementType objType, int objWidth, int objHeight, float objFontSize)
      {
         bool valid = false;

         // All three sizes must be strictly positive. A zero-width line, or a box with a font size
         // of 0, is treated as invalid.
         if(objWidth > 0   &&
            objHeight > 0  &&
            objFontSize > 0   &&
            objType != PageObject.eElementType.Unknown)
         {
            valid = true;
         }
         else
            valid = false;

         return valid;
      }

      /// <summary>
      /// Converts twips to pixels.
      /// </summary>
      /// <param name="twips">The string of twips.</param>
      /// <returns>An int of pixels.</returns>
      public static int ToPixelsX(string twips)
      {
         // Integer division truncates here, so 29 twips at 15 per pixel gives 1 pixel. ToPixelsY
         // rounds up instead.
         int twips2 = int.Parse(twips);
         return twips2 / _twipsPerPixelX;
      }

      /// <summary>
      /// Converts twips to pixels.
      /// </summary>
      /// <param name="twips">The string of twips.</param>
      /// <returns>An int of pixels.</returns>
      public static int ToPixelsY(string twips)
      {
         // Decimal division rounded up keeps any fractional pixel, so 16 twips gives 2 pixels
         // rather than 1. A non-numeric string throws FormatException.
         decimal twips2 = decimal.Parse(twips);
         return (int)Math.Ceiling((twips2 / (decimal)_twipsPerPixelY));
      }

      /// <summary>
      /// Converts the string "0" "1" "false" and "true" to a true/false value.
      /// </summary>
      /// <param name="flagValue">The text value to convert.</param>
      /// <returns></returns>
      public static bool ToBoolean(string flagValue)
      {
         // Only "0", "false" (in any case) and the empty string are false; every other text,
         // including "no", is true. A null argument throws.
         if(flagValue.Trim() == "0" ||
            flagValue.ToLower() == "false" ||
            flagValue == "")
         {
            return false;
         }
         return true;
      }

      /// <summary>
      /// Converts a color string, colors separated by a desired delimiter, color codes specified in ARGB format without any prefix (Alpha, Red, Green, Blue) to a color.
      /// </summary>
      /// <param name="argbString">The string of color from database.</param>
      /// <param name="delimiter">The desired delimiter between individual colors.</param>
      /// <returns>A color.</returns>
      public static Color ToColorFromARGB(string argbString, char delimiter)
      {
         string colorString = argbString;
         string[] colorSplit = colorString.Split(delimiter);

         // Exactly four parts are required, in the order alpha, red, green, blue. A missing or
         // extra part returns Color.Empty.
         if (colorSplit.Length == 4)
         {
            int alpha = -1;
            int red = -1;
            int green = -1;
            int blue = -1;

            if (int.TryParse(colorSplit[0], out alpha) && int.TryParse(colorSplit[1], out red) && int.TryParse(colorSplit[2], out green) && int.TryParse(colorSplit[3], out blue))
            {
               // Each component must lie between 0 and 255. A value outside that range returns
               // Empty rather than letting FromArgb throw.
               if (alpha >= 0 && alpha <= 255 && red >= 0 && red <= 255 && green >= 0 && green <= 255 && blue >= 0 && blue <= 255)
               {
                  System.Drawing.Color tempColor = System.Drawing.Color.FromArgb(alpha, red, green, blue);

                  //Do not want to compare known colors, defaults to black if it finds a match so we will return it if not Empty and known color.
                  if (tempColor.IsKnownColor || tempColor.IsEmpty || tempColor.A != 255)
                  {
                     return tempColor;
                  }
                  else
                  {
                     // For an opaque colour, this looks for a named non-system KnownColor with the
                     // same ARGB value, so the result reports a name. If none matches, the plain
                     // colour is returned.
                     Array colorStructures = Enum.GetValues(typeof(System.Drawing.KnownColor));

                     foreach (System.Drawing.KnownColor colorStructure in colorStructures)
                     {
                        System.Drawing.Color rgbColor = System.Drawing.Color.FromKnownColor(colorStructure);
                        
                        // System colours are skipped because their values follow the current
                        // Windows theme and could match by chance.
                        if (!rgbColor.IsSystemColor)
                        {
                           if (tempColor.ToArgb() == rgbColor.ToArgb())
                           {
                              return rgbColor;
                           }
                        }
                     }

                     return tempColor;
                  }
               }
               else
               {
                  return System.Drawing.Color.Empty;
               }
            }
            else
            {
               return System.Drawing.Color.Empty;
            }
         }
         else
         {
            return System.Drawing.Color.Empty;
         }
      }

      /// <summary>
      /// Converts the text representation of a color value to
      /// a color object.
      /// </summary>
      /// <param name="color">The text representation of a color value.</param>
      /// <returns>A Color object.</returns>
      public static Color ToColor(string color)
      {
         try
         {
            // A plain integer is read as a Win32 COLORREF, which stores the bytes in
            // blue-green-red order. For example, 255 becomes red.
            int argb = 0;
            if (int.TryParse(color, out argb))
            {
               return ColorTranslator.FromWin32(argb);
            }
            else
            {
               ColorConverter m = new ColorConverter();
               // Otherwise the text is expected to look like Color.ToString() output, such as
               // "Color [Red]" or "Color [A=255, R=1, G=2, B=3]". Only the part between the
               // brackets is used.
               int intOpenIndex = color.IndexOf("[") + 1;
               int intCloseIndex = color.IndexOf("]");
               string colorString = string.Empty;

               if (intCloseIndex - intOpenIndex > 0)
                  colorString = color.Substring(intOpenIndex, intCloseIndex - intOpenIndex);

               // The bracketed text holds "A=" only when it is an ARGB listing; otherwise it is
               // treated as a colour name.
               if (colorString.Length > 0 && colorString.IndexOf("A=") > -1)
               {
                  int alpha = 0, red = 0, green = 0, blue = 0;
                  ConvertStringToARGB( colorString, out alpha, out red, out green, out blue );
                  return Color.FromArgb( alpha, red, green, blue );
               }
               else
                  return (Color)m.ConvertFromString(colorString.Length > 0 ? colorString : color);
            }
         }
         catch
         {
            // Any parse failure, including text with no brackets that ColorConverter rejects,
            // gives black instead of throwing.
            return Color.Black;
         }
      }

      /// <summary>
      /// Converts the MB Color to a .NET color. This is for conversion
      /// of outside data. Not Printing.
      /// </summary>
      /// <param name="MBColor"></param>
      /// <returns></returns>
      public static Color ToColor(int MBColor)
      {
         // Codes 0 to 15 map to a fixed 16-colour palette. Any other value falls back to black.
         int b = MBColor;
         switch (b)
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
      /// Convert the string text value into each of its ARGB components.
      /// </summary>
      /// <param name="colorName"></param>
      /// <param name="alpha"></param>
      /// <param name="red"></param>
      /// <param name="green"></param>
      /// <param name="blue"></param>
      private static void ConvertStringToARGB(string colorName, out int alpha, out int red, out int green, out int blue)
      {
         // The parts are split off in the order A, R, G, with blue left as the remainder.
         // Substring(2) drops the two-character "X=" prefix of each part.
         string outI = MBString.Str_Nxt_Stx(ref colorName, ",");
         string outRed = MBString.Str_Nxt_Stx(ref colorName, ",");
         string outGreen = MBString.Str_Nxt_Stx(ref colorName, ",");

         alpha = int.Parse(outI.Trim().Substring(2));
         red = int.Parse(outRed.Trim().Substring(2));
         green = int.Parse(outGreen.Trim().Substring(2));
         blue = int.Parse(colorName.Trim().Substring(2));
      }

      /// <summary>
      /// Converts a text value represting an aligment type into its
      /// PageObject.eAlignment equivalent.
      /// </summary>
      /// <param name="alignment">The alignment text value.</param>
      /// <returns>A PageObject.eAlignment value.</returns>
      public static PageObject.eAlignment ToAlignment(string alignment)
      {
         // Only "0" or "left" give Left alignment. Every other value, including an unknown one,
         // gives Right.
         if(alignment.Trim() == "0" ||
            alignment.Trim().ToLower() == "left")
            return PageObject.eAlignment.Left;
      
         return PageObject.eAlignment.Right;
      }

      /// <summary>
      /// Converts three flags into a FontStyle. The flags must be represent
      /// as 0 for false 1 for true.
      /// </summary>
      /// <param name="intItalic">Flag representing an italic font.</param>
      /// <param name="intBold">Flag representing an bold font.</param>
      /// <param name="intUnderline">Flag representing an underlined font.</param>
      /// <returns>A FontStyle value.</returns>
      public static FontStyle ToFontStyle(int intItalic, int intBold, int intUnderline)
      {
         bool isItalic = false;
         bool isBold = false;
         bool isUnderline = false;

         // Math.Abs accepts both 1 and -1 as set, which covers a true stored as -1. Any other
         // value counts as off.
         if(Math.Abs(intItalic) == 1)
            isItalic = true;

         if(Math.Abs(intBold) == 1)
            isBold = true;

         if(Math.Abs(intUnderline) == 1)
            isUnderline = true;

         return ToFontStyle(isItalic,isBold,isUnderline);
      }

      /// <summary>
      /// Converts three boolean flag values into a FontStyle.
      /// </summary>
      /// <param name="isItalic">Flag representing an italic font.</param>
      /// <param name="isBold">Flag representing an bold font.</param>
      /// <param name="isUnderline">Flag representing an underlined font.</param>
      /// <returns>A FontStyle value.</returns>
      public static FontStyle ToFontStyle(bool isItalic, bool isBold, bool isUnderline)
      {
         // The styles are combined as flags, so italic, bold and underline together give Italic |
         // Bold | Underline.
         FontStyle style = FontStyle.Regular;
         if(isItalic)
            style = FontStyle.Italic;

         if(isBold)
         {
            if(style == FontStyle.Regular)
               style = FontStyle.Bold;
            else
               style |= FontStyle.Bold;
         }

         if(isUnderline)
         {
            if(style == FontStyle.Regular)
               style = FontStyle.Underline;
            else
               style |= FontStyle.Underline;
         }

         return style;
      }

      /// <summary>
      /// Converts the text value representing the line type to its
      /// DashStyle equivalent.
      /// </summary>
      /// <param name="drawMode">The text value of the line type.</param>
      /// <returns>A DashStyle value.</returns>
      public static DashStyle ToDashStyle(string drawMode)
      {
         // Numeric codes are mapped to names first. Codes 0 to 3 map to solid, dash, dot and
         // dot-dash.
         switch(drawMode.Trim().ToLower())
         {
            case "0":
               drawMode = "solid";
               break;
            case "1":
               drawMode = "dash";
               break;
            case "2":
               drawMode = "dot";
               break;
            case "3":
               drawMode = "dot-dash";
               break;
         }

         switch(drawMode.Trim().ToLower())
         {
            case "solid":
               return DashStyle.Solid;
            case "dash":
               return DashStyle.Dash;
            case "dot":
               return DashStyle.Dot;
            // Two spellings exist for dash-dot: "dashdot" and "dot-dash" both give DashDot.
            case "dashdot":  //Line&Box
            case "dot-dash":  //Picture
               return DashStyle.DashDot;
            // An unrecognised style is drawn as a solid line.
            default:
               return DashStyle.Solid;
         }
      }

      /// <summary>
      /// Obtains the twips per pixel for the user's environment.
      /// </summary>
      /// <param name="g">A handle to the user's screen.</param>
      public static void SetTwipsPerPixel(Graphics g)
      {
         // 1440 twips make one inch. At 120 dpi this gives 12, and the cast truncates, so 144 dpi
         // gives 10 rather than 10.0.
         _twipsPerPixelX = (int)(1440.0f / g.DpiX);
         _twipsPerPixelY = (int)(1440.0f / g.DpiY);
      }

      /// <summary>
      /// Takes the text data for a row and converts it into a usable format.
      /// </summary>
      /// <param name="rowData">The text data for a row.</param>
      /// <returns>A new string that represents the text data for a row.</returns>
      public static string RowDataToPixel(string rowData)
      {
         // Fields 0, 1 and 3 are copied unchanged and field 2 is converted to pixels. At least
         // four tab-separated fields are required, or the indexing throws.
         string DELIM = "\t";
         StringBuilder sb = new StringBuilder();

         string[] tbLine = rowData.Split(char.Parse(DELIM));
         sb.Append(tbLine[0] + DELIM);
         sb.Append(tbLine[1] + DELIM);
         sb.Append(ToPixelsY(tbLine[2]) + DELIM);
         sb.Append(tbLine[3] + DELIM);
                  
         // The loop stops before the last field, which a trailing tab leaves empty. Fields at
         // indexes 4, 8, 12 and so on are element records and get their coordinates converted.
         for(int j = 4; j < tbLine.Length-1; j++)
         {   
            //Every fourth element should be a TextBox element.
            if((j) % 4 == 0)
               sb.Append(ConvertElement(tbLine[j]) + DELIM);
            else
               sb.Append(tbLine[j] + DELIM);
         }
         return sb.ToString();
      }
      
      /// <summary>
      /// Converts a single element into a usable format.
      /// </summary>
      /// <param name="element">The text data for an element.</param>
      /// <returns>A new string that represents the text data for an element.</returns>
      static string ConvertElement(string element)
      {
         StringBuilder tb = new StringBuilder();
         // An element record needs at least six comma-separated parts. Parts 1 and 4 are converted
         // on the Y scale and parts 2 and 3 on the X scale; the rest is copied unchanged.
         string[] tbElement = element.Split(char.Parse(","));
         tb.Append(tbElement[0] + ",");
         tb.Append(ToPixelsY(tbElement[1]).ToString() + ",");
         tb.Append(ToPixelsX(tbElement[2]).ToString() + ",");
         tb.Append(ToPixelsX(tbElement[3]).ToString() + ",");
         tb.Append(ToPixelsY(tbElement[4]).ToString() + ",");
         tb.Append(tbElement[5]);

         return tb.ToString();
      }
      
      /// <summary>
      /// Converts the string to a PageObject.
      /// </summary>
      /// <param name="data">The string to convert into a PageObject.</param>
      /// <param name="pages">Referece type to keep track of how many pages are being printed.</param>
      /// <returns>A PageObject representation of sent data.</returns>
      public static PageObject StringToPageObject(string data, ref int pages)
      {
         // The data is read strictly from left to right, one tab field at a time, so the order of
         // the reads below must match the stored layout exactly.
         int page = int.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));

         // pages grows by at most one per call. Objects are therefore expected to arrive in page
         // order.
         if(page > pages)
            pages += 1;
  
         PageObject.eElementType type = ToObjectType(MBString.Str_Nxt_Stx(ref data, "\t"));

         int left = int.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         int top = int.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         int height = int.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         int width = int.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         string fontName = MBString.Str_Nxt_Stx(ref data, "\t");
         float fontSize = float.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         // Flags here go through bool.Parse, which accepts only "True" or "False" (in any case).
         // Codes such as "1" throw.
         bool fontBold = bool.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         bool fontItalic = bool.Parse(MBString.Str_Nxt_Stx(ref data, "\t"))
            ;
         bool fontUnderline = bool.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         FontStyle fontStyle = ToFontStyle(fontItalic, fontBold, fontUnderline);
         Font font = new Font(fontName,fontSize,fontStyle);
         PageObject.eAlignment align = ToAlignment(MBString.Str_Nxt_Stx(ref data, "\t"));
         Color fore = ToColor(MBString.Str_Nxt_Stx(ref data, "\t"));
         Color back = ToColor(MBString.Str_Nxt_Stx(ref data, "\t"));
         DashStyle ds = ToDashStyle(MBString.Str_Nxt_Stx(ref data, "\t"));
         int lineWidth = int.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         int fillMode = int.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         string field = MBString.Str_Nxt_Stx(ref data, "\t");
         bool shrink = bool.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         bool grow = bool.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         bool slide = bool.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         int linePtr = int.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         string dupString = MBString.Str_Nxt_Stx(ref data, "\t");
         //Not used yet, go ahead and parse off the value
         int null2 = int.Parse(MBString.Str_Nxt_Stx(ref data, "\t"));
         string text = data;

         // The remaining text is the element's content. "<-'" marks a stored line break and
         // becomes CRLF.
         if(text.EndsWith("\t"))
            text = text.Substring(0,text.Length-1);
         text = text.Replace("<-'","\r\n");

         // Detail objects turn their width and height into right and bottom edges. For example,
         // left 100 and width 50 become an edge at 150.
         if (type == PageObject.eElementType.Detail)
         {
            width += left;
            height += top;
         }

         // For lines, width and height are treated as end coordinates. A zero offset keeps the
         // line at its start position along that axis.
         if (type == PageObject.eElementType.Line)
         {
            if (width == 0)
               width = left;
            else
               width = width+left;
            if (height == 0)
               height = top;
            else
               height = height+top;
         }
         return new PageObject(type,page,left,top,width,height,
                              font,align,fore,back,text,fillMode,
                              field,shrink,grow,slide,dupString,ds,lineWidth,linePtr);
      }

      /// <summary>
      /// Converts a type of string to its PageObject.eRowType equivalent.
      /// </summary>
      /// <param name="type">String type.</param>
      /// <returns>A PageObject.eRowType value.</returns>
      public static PageObject.eRowType ToRowType(string type)
      {
         // Row codes "1" to "10" map to names first. Anything unrecognised becomes None.
         switch(type.Trim().ToLower())
         {
            case "1":
               type = "heading";
               break;
            case "2":
               type = "group1";
               break;
            case "3":
               type = "group2";
               break;
            case "4":
               type = "group3";
               break;
            case "5":
               type = "detail";
               break;
            case "6":
               type = "subtotal3";
               break;
            case "7":
               type = "subtotal2";
               break;
            case "8":
               type = "subtotal1";
               break;
            case "9":
               type = "total";
               break;
            case "10":
               type = "noprint";
               break;
         }

         switch(type.Trim().ToLower())
         {
            case "heading":
               return PageObject.eRowType.Heading;
            case "group1":
               return PageObject.eRowType.Group1;
            case "group2":
               return PageObject.eRowType.Group2;
            case "group3":
               return PageObject.eRowType.Group3;
            case "detail":
               return  PageObject.eRowType.Detail;
            case "subtotal3":
               return  PageObject.eRowType.Subtotal3;
            case "subtotal2":
               return  PageObject.eRowType.Subtotal2;
            case "subtotal1":
               return  PageObject.eRowType.Subtotal1;
            case "total":
               return  PageObject.eRowType.Total;
            case "noprint":
               return  PageObject.eRowType.NoPrint;
            default:
               return PageObject.eRowType.None;
         }
      }

      /// <summary>
      /// Converts twips to pixels.
      /// </summary>
      /// <param name="height"></param>
      /// <returns></returns>
      public static int ToRowHeight(int height)
      {
         // The division by 15 is integer division and is done first, so 100 becomes 6, then 6 × 22
         // / 16.0 = 8.25, which rounds up to 9.
         return (int)Math.Ceiling((height / 15 * 22 / 16.0));
      }

      /// <summary>
      /// Changes text data for a given row to correct the surfaces.
      /// </summary>
      /// <param name="lineText">The text data for a single row.</param>
      /// <returns>A new string that contains the data for a given row.</returns>
      public static string RowHeightl(string lineText)
      {
         string lineType = MBString.Str_Rtn_Str(2, ref lineText, "\t");
         int lineHeight = int.Parse(MBString.Str_Nxt_Stx(ref lineText, "\t"));
         // This scales the height by 16/22 and rounds down. For example, 44 becomes 32.
         int newHeight = (int)Math.Floor((lineHeight * 16) / 22.0);

         return lineType + "\t" + newHeight + "\t" + ConvertLineObjects(lineText);
      }

      private static string ConvertLineObjects(string lineText)
      {
         //Text,2133,135,330,285,330,Placed By",-6,400,0,0,0,323,0,1,1,,0,0,0,0,
         StringBuilder sb = new StringBuilder();

         // Each pass consumes one tab-ended element. For Text elements, left and width are
         // rescaled by 16/22, while the other fields are copied through unchanged.
         while(lineText.Length > 0)
         {
            bool isBoxLine = false;

            // Box and Line elements keep their left and width values as stored.
            if(lineText.StartsWith("Box") || lineText.StartsWith("Line"))
               isBoxLine = true;
            
            //Get & Append Element Type
            sb.Append(MBString.Str_Nxt_Stx(ref lineText, ",") + ",");

            //Left
            string left = MBString.Str_Nxt_Stx(ref lineText, ",");
            if(isBoxLine) //Don't Convert
               sb.Append(left + ",");
            else
               sb.Append(AdjustToObjectHeight(left) + ",");

            //Top
            sb.Append(MBString.Str_Rtn_Str(2, ref lineText, ",") + ",");

            //Width
            string width = MBString.Str_Nxt_Stx(ref lineText, ",");
            if(isBoxLine) //Don't Convert
               sb.Append(width + ",");
            else
               sb.Append(AdjustToObjectHeight(width) + ",");

            //Height
            sb.Append(MBString.Str_Rtn_Str(4, ref lineText, "\t") + "\t");
         }
         return sb.ToString();
      }

      /// <summary>
      /// This returns floor(y × 16 / 22). For example, 330 becomes 240.
      /// </summary>
      private static string AdjustToObjectHeight(string y)
      {         
         int height = int.Parse(y);
         height = (int)Math.Floor((height * 16) / 22.0);

         return height.ToString();
      }

      /// <summary>
      /// Inserts omown characters that let you know 
      /// which fields are marked as noprint.
      /// </summary>
      /// <param name="lineText">The text data for a single row.</param>
      /// <returns>A new string that contains the data for a single row.</returns>
      public static string NoPrintFlag(string lineText)
      {
         // Text that already contains the "<~>" marker is returned as is, so calling this twice
         // does not mark fields twice.
         if(lineText.IndexOf("<~>") > -1)
            return lineText;
         
         string original = lineText;
         lineText = original;

         string newRow = string.Empty;
         string chunk = string.Empty;
         string noPrint = string.Empty;

         newRow = MBString.Str_Rtn_Str(3, ref lineText, "\t") + "\t";

         // Each element's fourth comma field holds the no-print flag. A "true" there is replaced
         // with "<~>"; any other value is kept as it is.
         while(lineText.Length > 0)
         {
            newRow = newRow + MBString.Str_Rtn_Str(3, ref lineText, "\t") + "\t";

            chunk = MBString.Str_Nxt_Stx(ref lineText, "\t");
            newRow = newRow + MBString.Str_Rtn_Str(3, ref chunk, ",") + ",";

            noPrint = MBString.Str_Nxt_Stx(ref chunk, ",");
            if(noPrint.ToLower() == "true")
               noPrint = "<~>";

            newRow = newRow + noPrint + "," + chunk + "\t";
         }

         return newRow;
      }
   }
}
