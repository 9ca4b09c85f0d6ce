/*
 * Picks which property-editor form to build for a report page element. GetPropertyForm switches on
 * the element type. For text elements it asks GetFieldType to classify the raw text by its length,
 * its seventh character and a "CP^" prefix. It then maps that class to a data, calculated,
 * variable or plain text form.
 */
using System;
using ZalriRix.MasterBuilder.Forms.ReviewAndReporting;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.Reporting
{
    public class PropFormFactory
    {
        public static PropertyBase GetPropertyForm(PageObject pageObject, string parentName, int rowTop, CalcField calcField)
        {
            PageObject.eElementType elementType = pageObject.Type;
            // Line and Box share one form, and Picture and Detail each get their own. Any other
            // element type yields null, so callers must handle a missing form.
            switch (elementType)
            {
                case PageObject.eElementType.Line:
                case PageObject.eElementType.Box:
                    return new PropsLine(new PageObject(pageObject), parentName, rowTop);

                case PageObject.eElementType.Text:
                    // We need to determine what type of field this is
                    string sElementType = GetFieldType(pageObject.Text, pageObject.DisplayText);

                    switch (sElementType)
                    {
                        case "data":
                            // Must be data field
                            return new PropsField(new PageObject(pageObject), parentName, rowTop);

                        case "calc":
                            // A text classed as calc but given no CalcField falls back to a plain
                            // text form; otherwise the calculated form takes its name, description
                            // and expression from calcField.
                            if (calcField == null)
                            {
                                return new PropsText(new PageObject(pageObject), parentName, rowTop);
                            }
                            else
                            {
                                string sName = calcField.Name;
                                string sDescription = calcField.Description;
                                string sCalcExpr = calcField.Expression;

                                return new PropsCalc(new PageObject(pageObject), parentName, rowTop, sName, sDescription, sCalcExpr);
                            }

                        case "variable":
                            // Variables reuse the calculated form, with the element text as both
                            // name and description and an empty expression.
                            return new PropsCalc(new PageObject(pageObject), parentName, rowTop, pageObject.Text, pageObject.Text, string.Empty);

                        default:
                            return new PropsText(new PageObject(pageObject), parentName, rowTop);
                    }

                case PageObject.eElementType.Picture:
                    return new PropsImage(new PageObject(pageObject), parentName, rowTop);

                case PageObject.eElementType.Detail:
                    return new PropsDetail(new PageObject(pageObject), parentName, rowTop);

                default:
                    return null;
            }

        }

        // Determine type of field/record
        private static string GetFieldType(string text, string displayText)
        {
            // Only 13-character texts are checked, by their character at index 6. A "." means data
            // only when the display text differs, "^" or "`" means calc, and "*" means variable.
            // Any other 13-character text, including a "." field whose display text equals its
            // text, falls through to the prefix test.
            if (text.Length == 13)
            {
                string tmpChar = text.Substring(6, 1);
                if (tmpChar == ".")
                {
                    // Must be a data field
                    if (text != displayText)
                    {
                        return "data";
                    }
                }
                else if ((tmpChar == "^") || (tmpChar == "`"))
                {
                    // Must be Calculated Field
                    return "calc";
                }
                else if (tmpChar == "*")
                {
                    return "variable";
                }
            }

            // The "CP^" test ignores case; an empty result sends the caller to the plain text
            // form.
            if (text.ToUpper().StartsWith("CP^"))
            {
                return "calc";
            }

            return string.Empty;
        }
    }
}
