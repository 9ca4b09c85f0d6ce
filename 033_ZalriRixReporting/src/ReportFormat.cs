/*
 * Prints a plain-text description of a report definition through a PrintPage handler. Callers set
 * Header, CalcFields and RowData, then attach PrintReportFormat to a print document. The handler
 * takes sections off those strings in a fixed order and draws each as a labelled line, moving a
 * single cursor point down the page. Long sections are wrapped, and their continuation lines are
 * indented with a tab. The strings are used up as they print, so they must be set again before
 * each print run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZalriRix.FileUtilities;
using MBString = ZalriRix.StringUtilities.MBString;

namespace ZalriRix.Reporting
{
    public class ReportFormat
    {
        /// <summary>
        /// Holds CRLF-separated sections read in a fixed order: an unlabelled first line, then
        /// Title, Primary Table, Report Form, related tables, fields and the rest, down to New
        /// Page.
        /// </summary>
        private string _header = String.Empty;
        /// <summary>
        /// Holds a tab-separated name, description and expression for each calculation, which the
        /// print loop reads three at a time.
        /// </summary>
        private string _calcFields = String.Empty;
        /// <summary>
        /// Holds CRLF-separated rows, each printed as one entry that is wrapped when it is long.
        /// </summary>
        private string _rowData = string.Empty;

        public string Header
        {
            set { _header = value; }
        }

        public string CalcFields
        {
            set { _calcFields = value; }
        }

        public string RowData
        {
            set { _rowData = value; }
        }

        /// <summary>
        /// Draws every line at x = 0 in black Arial 10, stepping pt.Y by a fixed 16-unit line
        /// height; the brush and font are disposed once drawing ends. It never sets e.HasMorePages,
        /// so all output goes onto one page.
        /// </summary>
        public void PrintReportFormat(object sender, PrintPageEventArgs e)
        {
            string CrLf;
            string s;
            string str;
            Graphics g = e.Graphics;

            CrLf = "\r\n";
            using (SolidBrush br = new SolidBrush(Color.Black))
            using (Font f = new Font("Arial", 10))
            {
                PointF pt = new PointF(0, 0);
                float lineHt = 16.0f;

                s = String.Empty;
                str = String.Empty;

                // The first header section is drawn without a label.
                s = MBString.Str_Nxt_Str(1, ref _header, CrLf);
                g.DrawString(s, f, br, pt);
                pt.Y += lineHt;

                s = "Title: " + MBString.Str_Nxt_Str(1, ref _header, CrLf);
                g.DrawString(s, f, br, pt);
                pt.Y += lineHt;

                s = "Primary Table: " + MBString.Str_Nxt_Str(1, ref _header, CrLf);
                g.DrawString(s, f, br, pt);
                pt.Y += lineHt;

                s = "Report Form: " + MBString.Str_Nxt_Str(1, ref _header, CrLf);
                g.DrawString(s, f, br, pt);
                pt.Y += lineHt;

                // The supporting table list can be huge, therefore, wrap it.
                // Tho, the first Str_Nxt_Str is needed or the return value gets the next line. 
                s = MBString.Str_Nxt_Str(1, ref _header, CrLf);
                // Related tables arrive tab-separated and become a comma list before wrapping; for
                // example, "A\tB" prints as "A, B".
                s = s.Replace("\t", ", ");
                MBString.Str_Format_Wrap(ref s, 140);
                // The wrapped text is read back piece by piece on CRLF: the first piece carries
                // the label, and the rest follow below it with a tab in front.
                str = "Related Tables: " + MBString.Str_Nxt_Str(1, ref s, CrLf);
                g.DrawString(str, f, br, pt);
                // The loop ends only once s is empty, and each pass moves down one line before
                // drawing.
                while (s.Length > 0)
                {
                    pt.Y += lineHt;
                    str = "\t" + MBString.Str_Nxt_Str(1, ref s, CrLf);
                    g.DrawString(str, f, br, pt);
                }

                pt.Y += lineHt;

                // The field list can be huge, therefore, wrap it.
                // Tho, the first Str_Nxt_Str is needed or the return value gets the next line. 
                s = MBString.Str_Nxt_Str(1, ref _header, CrLf);
                MBString.Str_Format_Wrap(ref s, 140);
                str = "Field List: " + MBString.Str_Nxt_Str(1, ref s, CrLf);
                g.DrawString(str, f, br, pt);
                while (s.Length > 0)
                {
                    pt.Y += lineHt;
                    str = "\t" + MBString.Str_Nxt_Str(1, ref s, CrLf);
                    g.DrawString(str, f, br, pt);
                }

                pt.Y += lineHt;

                s = "Table List: " + MBString.Str_Nxt_Str(1, ref _header, CrLf);
                g.DrawString(s, f, br, pt);
                pt.Y += lineHt;

                s = "Selection Fields: " + MBString.Str_Nxt_Str(1, ref _header, CrLf);
                g.DrawString(s, f, br, pt);
                pt.Y += lineHt;

                s = "Group By: " + MBString.Str_Nxt_Str(1, ref _header, CrLf);
                g.DrawString(s, f, br, pt);
                pt.Y += lineHt;

                s = "Sort By: " + MBString.Str_Nxt_Str(1, ref _header, CrLf);
                g.DrawString(s, f, br, pt);
                pt.Y += lineHt;

                s = "Options: " + MBString.Str_Nxt_Str(1, ref _header, CrLf);
                g.DrawString(s, f, br, pt);
                pt.Y += lineHt;

                s = "Checks: " + MBString.Str_Nxt_Str(1, ref _header, CrLf);
                g.DrawString(s, f, br, pt);
                pt.Y += lineHt;

                s = "Criteria: " + MBString.Str_Nxt_Str(1, ref _header, CrLf);
                g.DrawString(s, f, br, pt);
                // Criteria and Note get a blank line after them; the note's "|" separators become
                // CRLFs, so DrawString spreads it over several lines and pt.Y advances past each.
                pt.Y += (lineHt * 2);

                s = "Note: " + MBString.Str_Nxt_Str(1, ref _header, CrLf);
                s = s.Replace("|", CrLf);
                g.DrawString(s, f, br, pt);
                // Moves down one line for each line of the note, plus one blank line. For example,
                // a note "a|b" becomes two lines, Split returns 2, and pt.Y moves 3 × 16 = 48.
                pt.Y += (lineHt * (s.Split(new string[] { CrLf }, StringSplitOptions.None).Length + 1));

                s = "New Form: " + MBString.Str_Nxt_Str(1, ref _header, CrLf);
                g.DrawString(s, f, br, pt);
                pt.Y += lineHt;

                s = "New Page: " + MBString.Str_Nxt_Str(1, ref _header, CrLf);
                g.DrawString(s, f, br, pt);
                // The double step leaves a blank line before the calculations heading.
                pt.Y += (lineHt * 2);

                g.DrawString("Calculations: (key: Name, Description, Expression)", f, br, pt);
                // Each pass joins name and description with "; " and then wraps the expression.
                // Because _calcFields is drained here, printing the same instance again shows no
                // calculations unless CalcFields is set again.
                while (_calcFields.Length > 0)
                {
                    pt.Y += lineHt;
                    str = MBString.Str_Nxt_Stx(ref _calcFields, "\t") + "; ";
                    str += MBString.Str_Nxt_Stx(ref _calcFields, "\t") + "; ";
                    s = MBString.Str_Nxt_Stx(ref _calcFields, "\t");
                    MBString.Str_Format_Wrap(ref s, 140);
                    str += MBString.Str_Nxt_Str(1, ref s, CrLf);
                    g.DrawString(str, f, br, pt);
                    while (s.Length > 0)
                    {
                        pt.Y += lineHt;
                        str = "\t" + MBString.Str_Nxt_Str(1, ref s, CrLf);
                        g.DrawString(str, f, br, pt);
                    }
                }

                pt.Y += (lineHt * 2);

                g.DrawString("Rows: (key: Number, Row Type, Row Height, Text, Characters, Format, Print Zero, No Print, No Total)", f, br, pt);
                // Each CRLF-separated row is taken off _rowData and wrapped on its own, so a long
                // row continues on tab-indented lines before the next row starts.
                while (_rowData.Length > 0)
                {
                    pt.Y += lineHt;
                    s = MBString.Str_Nxt_Str(1, ref _rowData, CrLf);
                    MBString.Str_Format_Wrap(ref s, 140);
                    str = MBString.Str_Nxt_Str(1, ref s, CrLf);
                    g.DrawString(str, f, br, pt);
                    while (s.Length > 0)
                    {
                        pt.Y += lineHt;
                        str = "\t" + MBString.Str_Nxt_Str(1, ref s, CrLf);
                        g.DrawString(str, f, br, pt);
                    }
                }
            }
        }
    }
}
