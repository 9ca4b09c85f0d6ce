/*
 * Helpers for a report-layout canvas. They nudge selected page objects by one unit, build eight
 * 8x8 grab handles around a selected object, and turn a mouse hit on a handle into a resize mode
 * and cursor. They also classify field text by marker characters at fixed positions and resolve
 * calc codes to names or CalcField objects from the caller's list, a fixed predefined table or a
 * glbclc database lookup. Run-time calc fields get unique codes, and calc lists can be serialized.
 * Handle lists from CreateResizeTaregets follow the order GetResizeMode decodes, so
 * TestResizeTargets needs a list built that way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    internal class CanvasManager
    {
        public CanvasManager()
        {
        }


        /// <summary>
        /// Adds 1 to Top of each object, which moves it down because screen y grows downward; the
        /// Up, Left and Right variants differ only in sign and axis.
        /// </summary>
        internal void MoveSelectedObjectsDown(List<PageObject> selectedObjects)
        {
            AdjustObjectTop(selectedObjects, 1);
        }


        internal void MoveSelectedObjectsUp(List<PageObject> selectedObjects)
        {
            AdjustObjectTop(selectedObjects, -1);
        }


        internal void MoveSelectedObjectsLeft(List<PageObject> selectedObjects)
        {
            AdjustObjectLeft(selectedObjects, -1);
        }


        internal void MoveSelectedObjectsRight(List<PageObject> selectedObjects)
        {
            AdjustObjectLeft(selectedObjects, 1);
        }


        /// <summary>
        /// Changes each object in place with no clamping, so Top can go below zero; an empty list
        /// changes nothing.
        /// </summary>
        private void AdjustObjectTop(List<PageObject> selectedObjects, int posShift)
        {
            foreach (PageObject po in selectedObjects)
            {
                po.Top += posShift;
            }
        }


        /// <summary>
        /// Same rule as AdjustObjectTop, applied to Left.
        /// </summary>
        private void AdjustObjectLeft(List<PageObject> selectedObjects, int posShift)
        {
            foreach (PageObject po in selectedObjects)
            {
                po.Left += posShift;
            }
        }


        /// <summary>
        /// Plain text that is not a calc field gets no handles, and the caller's list is left as it
        /// was. Otherwise the list is replaced with a new one filled by the line or box builder.
        /// For text objects, Text must not be null because IsCalcField calls ToUpper on it.
        /// </summary>
        internal void CreateResizeTaregets(PageObject selectedObject, ref List<Rectangle> resizeTargets)
        {
            if (selectedObject.Type == PageObject.eElementType.Text && !IsCalcField(selectedObject.Text))
            {
                return;
            }

            resizeTargets = new List<Rectangle>();

            if (selectedObject.Type == PageObject.eElementType.Line)
            {
                CreateLineTaregets(selectedObject, ref resizeTargets);
                return;
            }
            CreateBoxTaregets(selectedObject, ref resizeTargets);
        }


        /// <summary>
        /// Always adds eight entries so each slot index lines up with GetResizeMode. Unused slots
        /// are zero-size rectangles, which Rectangle.Contains never matches. The four corner slots
        /// are always empty, so a line can only be stretched along its own axis.
        /// </summary>
        internal void CreateLineTaregets(PageObject selectedObject, ref List<Rectangle> resizeTargets)
        {
            resizeTargets.Add(new Rectangle(0, 0, 0, 0));
            resizeTargets.Add(new Rectangle(0, 0, 0, 0));
            resizeTargets.Add(new Rectangle(0, 0, 0, 0));
            resizeTargets.Add(new Rectangle(0, 0, 0, 0));

            // Height 0 means horizontal; any other height is treated as vertical. Only slots 6 and
            // 7 (Left and Right) get handles here. With Left=100, Top=50 and Width=200 they sit at
            // (94,46) and (298,46), each 8x8, straddling the ends at x=100 and x=300.
            if (selectedObject.Height == 0) // a horizontal line
            {
                resizeTargets.Add(new Rectangle(0, 0, 0, 0)); // top
                resizeTargets.Add(new Rectangle(0, 0, 0, 0)); // bottom 
                resizeTargets.Add(new Rectangle(selectedObject.Left -  6, selectedObject.Top - 4, 8, 8));
                resizeTargets.Add(new Rectangle(selectedObject.Left + selectedObject.Width - 2, selectedObject.Top - 4, 8, 8));
                return;
            }
            // else a vertical line

            resizeTargets.Add(new Rectangle(selectedObject.Left - 4, selectedObject.Top - 6, 8, 8));
            // Vertical lines fill slots 4 and 5 (Top and Bottom). The previous entry is the
            // top-end handle and this one the bottom-end handle, both centred on x = Left; slots 6
            // and 7 stay empty.
            resizeTargets.Add(new Rectangle(selectedObject.Left - 4, selectedObject.Top + selectedObject.Height - 2, 8, 8));
            resizeTargets.Add(new Rectangle(0, 0, 0, 0));
            resizeTargets.Add(new Rectangle(0, 0, 0, 0));
        }


        /// <summary>
        /// Fills the eight slots in GetResizeMode's order: corners top-left, bottom-right,
        /// top-right and bottom-left, then the top, bottom, left and right midpoints. Each 8x8
        /// handle starts 6 before a left or top edge, or 2 before a right or bottom edge, so it
        /// overlaps that edge. With Left=10, Top=20, Width=100 and Height=40, top-left is (4,14),
        /// bottom-right (108,58), top-middle (58,14) and left-middle (4,36). Midpoints use integer
        /// division, so odd sizes round down.
        /// </summary>
        internal void CreateBoxTaregets(PageObject selectedObject, ref List<Rectangle> resizeTargets)
        {
            resizeTargets.Add(new Rectangle(selectedObject.Left  - 6, selectedObject.Top    - 6, 8, 8));
            resizeTargets.Add(new Rectangle(selectedObject.Left + selectedObject.Width  - 2, selectedObject.Top + selectedObject.Height - 2, 8, 8));
            resizeTargets.Add(new Rectangle(selectedObject.Left + selectedObject.Width  - 2, selectedObject.Top    - 6, 8, 8));
            resizeTargets.Add(new Rectangle(selectedObject.Left  - 6, selectedObject.Top + selectedObject.Height - 2, 8, 8));

            resizeTargets.Add(new Rectangle(selectedObject.Left + selectedObject.Width / 2 - 2, selectedObject.Top    - 6, 8, 8));
            resizeTargets.Add(new Rectangle(selectedObject.Left + selectedObject.Width / 2 - 2, selectedObject.Top + selectedObject.Height - 2, 8, 8));
            resizeTargets.Add(new Rectangle(selectedObject.Left - 6, selectedObject.Top  + selectedObject.Height / 2 - 4, 8, 8));
            resizeTargets.Add(new Rectangle(selectedObject.Left + selectedObject.Width - 2, selectedObject.Top  + selectedObject.Height / 2 - 4, 8, 8));
        }


        /// <summary>
        /// Scans by index and returns the mode of the first handle that contains the point. Where
        /// handles overlap on a tiny object, the lower index wins, so corners beat midpoints. No
        /// hit, or an empty list, gives None.
        /// </summary>
        internal Canvas.eResize TestResizeTargets(Point mouseXY, List<Rectangle> resizeTargets)
        {
            Canvas.eResize resizeMode = Canvas.eResize.None;

            for (int i = 0; i < resizeTargets.Count; i++)
            {
                if (resizeTargets[i].Contains(mouseXY))
                {
                    resizeMode = GetResizeMode(i);
                    break;
                }
            }
            return resizeMode;
        }


        /// <summary>
        /// Decodes a handle index produced by the builders; any index outside 0 to 7 maps to None.
        /// </summary>
        internal Canvas.eResize GetResizeMode(int target)
        {
            switch (target)
            {
                case 0: return Canvas.eResize.TopLeft;
                case 1: return Canvas.eResize.BottomRight;
                case 2: return Canvas.eResize.TopRight;
                case 3: return Canvas.eResize.BottomLeft;
                case 4: return Canvas.eResize.Top;
                case 5: return Canvas.eResize.Bottom;
                case 6: return Canvas.eResize.Left;
                case 7: return Canvas.eResize.Right;
                default : return Canvas.eResize.None;
            }
        }


        /// <summary>
        /// Opposite corners share a diagonal cursor and opposite sides share a straight one; None
        /// and any other value give SizeAll.
        /// </summary>
        internal Cursor GetResizeCursor(Canvas.eResize resizeMode)
        {
            switch (resizeMode)
            {
                case Canvas.eResize.TopLeft     : return Cursors.SizeNWSE;
                case Canvas.eResize.Top         : return Cursors.SizeNS;
                case Canvas.eResize.TopRight    : return Cursors.SizeNESW;
                case Canvas.eResize.Right       : return Cursors.SizeWE;
                case Canvas.eResize.BottomRight : return Cursors.SizeNWSE;
                case Canvas.eResize.Bottom      : return Cursors.SizeNS;
                case Canvas.eResize.BottomLeft  : return Cursors.SizeNESW;
                case Canvas.eResize.Left        : return Cursors.SizeWE;
                default : return Cursors.SizeAll;
            }
        }


        /// <summary>
        /// Runs the full check with coded '*' markers allowed.
        /// </summary>
        internal bool IsCalcField(string fieldText)
        {
            return IsCalcField(fieldText, false);
        }


        /// <summary>
        /// Text containing CP^ or CMPANY^, in any case, is always a calc field. Otherwise it needs
        /// at least 13 characters and a '^', '`' or '*' marker at the chosen index; for example,
        /// the 13-character "abcdef^ghijkl" has '^' at index 6 and returns true. With
        /// excludeCodedReportType set, a '*' marker returns false. fieldText must not be null since
        /// ToUpper is called first.
        /// </summary>
        internal bool IsCalcField(string fieldText, bool excludeCodedReportType)
        {
            if (fieldText.ToUpper().Contains("CP^") || fieldText.ToUpper().Contains("CMPANY^"))
            {
                return true;
            }

            if (fieldText.Length < 13)
            {
                return false;
            }

            // Text of exactly 13 characters skips the tab check. Longer text with a tab is judged
            // only by what follows the first tab, through the one-argument overload, so
            // excludeCodedReportType is not carried into that check.
            if (fieldText.Length != 13)
            {
                int tabIndex = fieldText.IndexOf("\t");

                if (tabIndex > -1)
                {
                    return IsCalcField(fieldText.Substring(tabIndex + 1));
                }
            }

            string markerPos = string.Empty;
            // Text of exactly 27 characters, or text containing "^[Select ", keeps its marker at
            // index 13, right after a 13-character prefix; all other text uses index 6.
            if (fieldText.Length == 27 || fieldText.Contains("^[Select "))
            {
                markerPos = fieldText.Substring(13, 1);
            }
            else
            {
                markerPos = fieldText.Substring(6, 1);
            }

            if (markerPos == "^" || markerPos == "`" || markerPos == "*")
            {
                if (excludeCodedReportType && markerPos == "*")
                {
                    return false;
                }
                
                return true;
            }
            return false;
        }
        /// <summary>
        /// A 13-character text with '*' at index 6 returns true at once; anything else goes to the
        /// one-argument IsCalcField.
        /// </summary>
        internal bool IsTextSpecialCalcField(string fieldText)
        {
            if (fieldText.Length == 13 && fieldText.Substring(6, 1) == "*")
            {
                return true;
            }
            return IsCalcField(fieldText);
        }


        /// <summary>
        /// Narrower than IsCalcField: only '^' at index 13 counts, and the text must have at least
        /// 27 characters. After a tab, the remainder is checked again by the same rule, so it too
        /// must reach 27 characters.
        /// </summary>
        internal bool IsRunTimeCalcField(string fieldText)
        {
            if (fieldText.Length < 27)
            {
                return false;
            }

            int tabIndex = fieldText.IndexOf("\t");
            
            if (tabIndex > -1)
            {
                return IsRunTimeCalcField(fieldText.Substring(tabIndex + 1));
            }

            string markerPos = fieldText.Substring(13, 1);
            if (markerPos == "^")
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// True only for exactly 13 characters with '.' at index 6 that DataDefs.IsValidField also
        /// accepts; the length and character tests run first and short-circuit the lookup.
        /// </summary>
        internal bool IsTableDotField(string fieldText)
        {
            if (fieldText.Length == 13 && fieldText.Substring(6,1) == "." && DataDefs.IsValidField(fieldText))
            {
                return true;
            }
            return false;
        }
        
        
        /// <summary>
        /// Tries sources in order. A case-insensitive code match in calcFields gives its Name. CP^
        /// codes, or any code containing '*', are returned unchanged. CMPANY^ codes are looked up
        /// in glbclc on a connection opened and disposed for this call. Anything unresolved,
        /// including a lookup whose second column is not 1, gives an empty string.
        /// </summary>
        internal string GetCalcDisplayText(List<CalcField> calcFields, string calcCode)
        {
            foreach (CalcField cf in calcFields)
            {
                if (cf.Code.ToLower() == calcCode.ToLower())
                {
                    return cf.Name;
                }
            }

            if (calcCode.ToUpper().Contains("CP^") || calcCode.Contains("*"))
            {
                return calcCode;
            }

            if (calcCode.ToUpper().Contains("CMPANY^"))
            {
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    string clc = MiddleMan.GetField(connection, "glbclc", "clcdsc,omwlck", calcCode.ToUpper(), "clcnme");
                    // clc is passed by ref, so the second call reads the column after the one the
                    // first call returned; that column must parse to 1 for the name to be used.
                    string name = MBString.Str_Nxt_Stx(ref clc, "\t");
                    int    exist = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref clc, "\t"));
                    if (exist == 1)
                    {
                        return name;
                    }
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// Unlike GetCalcDisplayText, the CP^ test is a case-insensitive prefix, and a match
        /// returns a predefined field before calcFields is searched. A CMPANY^ prefix not found in
        /// the list is looked up on the caller's connection. When the second column is 1, it comes
        /// back as a new CalcField with the code as its first two arguments. Returns null when
        /// nothing matches, so callers must handle null.
        /// </summary>
        internal CalcField GetCalcField(NorveTor.SQL.Connection connection, List<CalcField> calcFields, string calcCode)
        {
            CalcField calcField = null;

            if (calcCode.ToLower().StartsWith("cp^"))
            {
                return GetPredefinedCalcField(calcCode);
            }

            bool foundIt = false;
            foreach (CalcField cf in calcFields)
            {
                if (cf.Code.ToLower() == calcCode.ToLower())
                {
                    calcField = cf;
                    foundIt = true;
                    break;
                }
            }

            if (!foundIt && calcCode.ToLower().StartsWith("cmpany^"))
            {
                string clc = MiddleMan.GetField(connection, "glbclc", "clcdsc,omwlck", calcCode.ToUpper(), "clcnme");
                string name = MBString.Str_Nxt_Stx(ref clc, "\t");
                int exist = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref clc, "\t"));
                if (exist == 1)
                {
                    return new CalcField(calcCode, calcCode,  name, "Predefined Field");
                }
            }

            return calcField;
        }


        /// <summary>
        /// Matches the lowercased text against the known cp^ codes; an unknown code keeps the
        /// description "Predefined Field". A new CalcField is returned in every case, so this never
        /// yields null.
        /// </summary>
        internal CalcField GetPredefinedCalcField(string calcText)
        {
            string description = "Predefined Field";
            switch(calcText.ToLower())
            {
                case "cp^cmpnme":  description = " Company Name"; break;
                case "cp^cmpad1":  description = "Address 1"; break;
                case "cp^cmpad2":  description = "Address 2"; break;
                case "cp^ctyste":  description = "City & State"; break;
                case "cp^zipcde":  description = "Zip Code"; break;
                case "cp^cmplbl":  description = "Full Address"; break;
                case "cp^mallbl":  description = "Mail Label"; break;
                case "cp^licnum":  description = "License Number"; break;
                case "cp^ctynme":  description = "City Name"; break;
                case "cp^state" :  description = "State Name"; break;
                case "cp^phnnum":  description = "Phone Number"; break;
                case "cp^curdte":  description = "Current Date"; break;
                case "cp^curtme":  description = "Current Time"; break;
                case "cp^curusr":  description = "Current User"; break;
                case "cp^pagnum":  description = "Page Number"; break;
                case "cp^pagnxt":  description = "Next Page Number"; break;
                case "cp^stetax":  description = "State Tax ID#"; break;
                case "cp^fedtax":  description = "Federal Tax ID#"; break;
                
                // Addons   
                case "cp^memnte":  description = "Notes Entered"; break;
                case "cp^select":  description = "Selection Criteria"; break;
                case "cp^subttl":  description = "Report Subtitle"; break;
                case "cp^faxnum":  description = "Fax Number"; break;
                case "cp^rslnum":  description = "Resale Number"; break;
                case "cp^usrdf1":  description = "User Defined 1"; break;
                case "cp^usrdf2":  description = "User Defined 2"; break;
                case "cp^e_mail":  description = "Company Email"; break;
                case "cp^bnkact":  description = "Bank Account Number"; break;
                case "cp^rtnmbr":  description = "Routing Number"; break;
                case "cp^ntetxt":  description = "Company Note"; break;
                case "cp^rptttl":  description = "Report Title"; break;
                case "cp^rptopt":  description = "Report Option"; break;
                case "cp^stmdte":  description = "Statement Date"; break;
            }

            return new CalcField(calcText, calcText, description, "Predefined Field");
        }


        /// <summary>
        /// Separator placed between a calc field's code and its name in CreateCalcString; the
        /// class's only field.
        /// </summary>
        private string YEN = Convert.ToString('¥');

        /// <summary>
        /// Writes each field as code, ¥, name, tab, description, tab, expression, tab, with nothing
        /// else between entries. A field with code "rptclc^clc001" and name "Total" begins
        /// "rptclc^clc001¥Total". A null or empty list gives an empty string.
        /// </summary>
        internal string CreateCalcString(List<CalcField> calcFields)
        {
            StringBuilder calcString = new StringBuilder();
            if (calcFields != null)
            {
                foreach (CalcField calcField in calcFields)
                {
                    calcString.Append(calcField.Code + YEN);
                    calcString.Append(calcField.Name  + "\t");
                    calcString.Append(calcField.Description + "\t");
                    calcString.Append(calcField.Expression + "\t");
                }
            }
            return calcString.ToString();
        }


        /// <summary>
        /// True when the point falls inside any selected object's Rectangle; an empty list gives
        /// false.
        /// </summary>
        internal bool IsMouseOnGroupObject(List<PageObject> selectedObjects, Point mouse)
        {
            foreach (PageObject po in selectedObjects)
            {
                if (po.Rectangle.Contains(mouse))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Splits calcField at its first '^' into the table part and the rest, then builds a name,
        /// description and expression from field properties. A new CalcField is appended to the
        /// caller's list unless an identical one exists. Returns the name and code joined by a tab,
        /// and opens its own connection for the call.
        /// </summary>
        internal string AddRuntimeCalc(string calcField, List<CalcField> calcFields)
        {
            using (NorveTor.SQL.Connection _Connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string tmpCalc = string.Empty;
                bool noMarker = false;
                // get the field table name
                string table = MBString.Str_Nxt_Stx(ref calcField, "^");
                string myField = calcField;
                // A bracketed remainder skips 8 characters, the length of "[Select " as seen in
                // IsCalcField, and takes the next 13 as the field; the full bracketed text is kept
                // for the expression.
                if (calcField.StartsWith("["))
                {
                    myField = calcField.Substring(8, 13);
                    noMarker = true;
                }

                MiddleMan.FldPrp prop = new MiddleMan.FldPrp(); 
                MiddleMan.Dbs_Get_Prp(ref table, ref prop);
                string captionName = DBFunctions.GetUserDefOrLocalizedDataIfExists(prop.FldDsc, prop.UsrDsc, prop.CanDsc);

                // get the field description
                string tableName = string.Empty;
                // The first six characters of the field are taken as the table whose description
                // field supplies the description text.
                tableName        = myField.Substring(0, 6);
                string calcName  = DataDefs.GetDescriptionFieldName(tableName);
                MiddleMan.Dbs_Get_Prp(tableName + "." + calcName, ref prop);
                string description = DBFunctions.GetUserDefOrLocalizedDataIfExists(prop.FldDsc, prop.UsrDsc, prop.CanDsc);

                // create a unique code name
                string code = GenerateUniqueRunTimeCalcCodeName(calcFields);

                // Spaces are removed and the name is cut to 15 characters, so a caption "Customer
                // Code" gives "CustomerCode&Na".
                string name = captionName + "&Name";
                name = name.Replace(" ", "");
                name = name.Substring(0, Math.Min(name.Length, 15));
                string description2  = captionName + " with the " + description.ToLower();
                // The expression joins the table part and the field with two spaces.
                if (noMarker)
                {
                    tmpCalc  = table + "  " + calcField;
                }
                else
                {
                    tmpCalc  = table + "  " + myField;
                }
                bool foundIt = false;
                // A field matching description, expression and name exactly is reused: its code
                // replaces the freshly generated one and nothing is added.
                foreach (CalcField cf in calcFields)
                {
                    if (cf.Description == description2 && cf.Expression == tmpCalc && cf.Name == name)
                    {
                        // found a match so don't add it use the existing one
                        foundIt = true;
                        code = cf.Code;
                        break;
                    }
                }
                
                // add the run-time calc field
                if (!foundIt)
                {
                    CalcField tmpCF = new CalcField(code, name, description2, tmpCalc);
                    calcFields.Add(tmpCF);
                }
                return name + "\t" + code;
            }
        }


        /// <summary>
        /// Starts one past the list's count and counts up until the code matches no existing code
        /// exactly, comparing case-sensitively. With three fields where rptclc^clc004 is already
        /// used, it tries 4 and then returns rptclc^clc005.
        /// </summary>
        internal string GenerateUniqueRunTimeCalcCodeName(List<CalcField> calcFields)
        {
            string code = string.Empty;
            int counter = calcFields.Count;
            bool foundIt = false;
            do
            {
                foundIt = false;
                counter++;
                code = GenerateRuntimeCalcCodeName(counter);
                foreach (CalcField cf in calcFields)
                {
                    if (code == cf.Code)
                    {
                        foundIt = true;
                        break;
                    }
                }
            }
            while (foundIt);

            return code;
        }


        /// <summary>
        /// Pads the counter to at least three digits: 7 gives "rptclc^clc007", 42 gives
        /// "rptclc^clc042" and 1234 gives "rptclc^clc1234".
        /// </summary>
        internal string GenerateRuntimeCalcCodeName(int counter)
        {
            string code = "rptclc^";
            string c = counter.ToString();
            if (c.Length == 1)
            {
                code = code + "clc00" + c; 
            }
            else if (c.Length == 2)
            {
                code = code + "clc0" + c;    
            }
            else
            {
                code = code + "clc" + c; 
            }
            return code;
        }


        /// <summary>
        /// Only text objects qualify. They do when CharLength is positive or when Text equals
        /// DisplayText, so text shown differently from its stored value with no CharLength returns
        /// false.
        /// </summary>
        internal bool IsWidthFontDependant(PageObject po)
        {
            if (po.Type != PageObject.eElementType.Text)
            {
                return false;
            }
            if (po.CharLength > 0)
            {
                return true;
            }
            if (po.Text == po.DisplayText)
            {
                return true;
            }
            return false;
        }
    }
}
