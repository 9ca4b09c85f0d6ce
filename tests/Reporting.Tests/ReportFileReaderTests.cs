/*
 * Tests ReportFileReader and ReportUtilities against small form and report files written to disk,
 * checking return values and the static GlobalValues fields the reader fills. Each test gets its
 * own temporary folder from the constructor, and Dispose removes it with everything in it.
 * Element, WriteFile and CustomReport build the tab-separated, CRLF-terminated text the reader
 * expects. Because results land in shared static state, each assertion reads GlobalValues right
 * after the call that set it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;
using ZalriRix.ReportManager;

namespace Reporting.Tests
{
    /// <summary>
    /// Reading report form files (page size, page elements, page count) and report files
    /// (note, heading rows, report lines).
    /// </summary>
    public class ReportFileReaderTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form gives a name of 32 hex digits with no hyphens, so separate runs
        /// never share a folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ReportingTests_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with an empty folder of
        /// its own.
        /// </summary>
        public ReportFileReaderTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// One element of a version 2 form: page, type, top, left, width, height, font (name, size,
        /// bold, italic, underline), alignment, colours, dash style, line width, length, format,
        /// print-zero, no-print, no-total, rule space, path, repeat flag, then the text.
        /// </summary>
        private static string Element(int page, string type, int top, int left, string text)
        {
            // Joins 25 fields with tabs; only page, type, top, left and text vary, so every
            // element is 100 by 20 with the same font, colours and flags.
            return string.Join("\t", new[] { page.ToString(), type, top.ToString(), left.ToString(), "100", "20",
                "DejaVu Sans", "10", "False", "False", "False", "left", "0", "16777215", "solid", "1",
                "10", "", "False", "False", "False", "0", "", "0", text });
        }

        private string WriteFile(string name, params string[] lines)
        {
            string path = Path.Combine(folder, name);
            // The last line also ends in CRLF, so the reader sees every line, blank ones included,
            // as complete.
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", Encoding.Default);
            return path;
        }

        [Fact]
        public void ReadFormDesign_Version2_ReadsPageSizeElementsAndPageCount()
        {
            // After the version and a blank line come width and height, then four zeros; 816 and
            // 1056 are expected back as 8.5 and 11, each divided by 96.
            string form = WriteFile("invoice.frm",
                "Version: 2",
                "",
                "816",
                "1056",
                "0", "0", "0", "0",
                Element(1, "text", 10, 10, "Invoice"),
                Element(1, "detail", 40, 10, ""),
                Element(2, "text", 10, 10, "Remit to"));

            List<PageObject> objects = new List<PageObject>();
            new ReportFileReader().ReadFormDesign("user", form, ref objects);

            Assert.Equal(8.5f, GlobalValues.PgeWdt);
            Assert.Equal(11f, GlobalValues.PgeHgt);
            Assert.Equal(2, GlobalValues.NumPge);
            Assert.Equal(3, GlobalValues.RptObj);
            // The reader stores the very list it filled, not a copy.
            Assert.Same(objects, GlobalValues.ObjDta);
            // The detail element goes in front of the text element before it.
            Assert.Equal(PageObject.eElementType.Detail, objects[0].Type);
            Assert.Equal("Invoice", objects[1].Text);
            Assert.Equal("Remit to", objects[2].Text);
            Assert.Equal(2, objects[2].PageNumber);
        }

        [Fact]
        public void ReadFormDesign_DistinctPageNumbersMakeThePageCount()
        {
            string form = WriteFile("statement.frm",
                "Version: 2", "", "816", "1056", "0", "0", "0", "0",
                Element(1, "box", 0, 0, ""),
                Element(3, "line", 5, 0, ""),
                Element(1, "text", 10, 10, "Total"),
                Element(3, "text", 20, 10, "Page 3"));

            List<PageObject> objects = new List<PageObject>();
            new ReportFileReader().ReadFormDesign("user", form, ref objects);

            // Pages 1 and 3 give a count of 2, so it counts distinct page numbers, not the highest
            // one.
            Assert.Equal(2, GlobalValues.NumPge);
            Assert.Equal(4, GlobalValues.RptObj);
        }

        private static string Note(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", Encoding.Default);
            // The reader is disposed inside the try, so the file is closed before finally deletes
            // it.
            try
            {
                using (StreamReader reader = new StreamReader(path, Encoding.Default))
                {
                    return new ReportFileReader().GetCustomReportNote(reader);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void GetCustomReportNote_ReadsOneLineManyLinesAndNoNote()
        {
            // A note sits between two CHR165 marks; the line after the closing mark is not part of
            // it.
            string mark = GlobalValues.CHR165;

            Assert.Equal("Printed monthly", Note(mark + "Printed monthly" + mark, "next"));
            Assert.Equal(string.Empty, Note(mark + mark, "next"));
            // A note of several lines comes back with CRLF after each line, the last included,
            // while a one-line note has no line break.
            Assert.Equal("First line\r\nSecond line\r\nLast line\r\n",
                Note(mark + "First line", "Second line", "Last line" + mark, "next"));
        }

        [Fact]
        public void Read_Rpf_PutsHeadingRowsInTheHeaderAndTheOtherRowsInTheLines()
        {
            string mark = GlobalValues.CHR165;
            // An empty note, then the values expected in GrpFrm and GrpPge, a blank line, and rows
            // of name, type and height.
            string report = WriteFile("report.rpf",
                mark + mark,
                "2",
                "1",
                "",
                "Title\t1\t22",
                "Columns\t1\t44",
                "Body\t5\t22",
                "Total\t9\t22");

            // Presetting RptHdr shows the reader replaces the header rather than appending to it.
            GlobalValues.RptHdr = "left over";
            string[] lines = new string[10];
            StreamReader reader = new StreamReader(report, Encoding.Default);
            new ReportFileReader().Read_Rpf(ref reader, ref lines, 2);

            Assert.Equal(2, GlobalValues.GrpFrm);
            Assert.Equal(1, GlobalValues.GrpPge);
            // Row heights are stored at 22 per 16 pixels.
            Assert.Equal("Title\t1\t16\t\r\nColumns\t1\t32\t\r\n", GlobalValues.RptHdr);
            // The ten-slot array comes back resized to three, with index 0 left null and the
            // non-heading rows from index 1.
            Assert.Equal(3, lines.Length);
            Assert.Null(lines[0]);
            Assert.StartsWith("Body\t5\t16", lines[1]);
            Assert.StartsWith("Total\t9\t16", lines[2]);
        }

        /// <summary>
        /// A custom report file (version 2): the first line, 15 skipped lines, the calculations,
        /// then the report lines.
        /// </summary>
        private string CustomReport(string calcs, params string[] rows)
        {
            var lines = new List<string> { "Version: 2" };
            // string.Join writes the 15 null entries as empty lines.
            lines.AddRange(new string[15]);
            lines.Add(calcs);
            lines.AddRange(rows);
            return WriteFile("custom.rpf", lines.ToArray());
        }

        /// <summary>
        /// In both cases the calculation line holds two tab-separated calcs, the second using a
        /// braced variable, and the report line names one of them.
        /// </summary>
        [Fact]
        public void CanScheduleReport_RefusesACustomReportWhoseLinesUseACalcWithAVariable()
        {
            // The number variable's calc comes before a string variable's calc.
            Assert.False(ReportUtilities.CanScheduleReport(CustomReport(
                "jobcst^ratclc\tRate\t{rate[N]}*2\tjobcst^nteclc\tNote\t{note[S]}",
                "Detail\t5\t22\tjobcst^ratclc")));
            // The variable's calc is marked with ` after a calc marked with ^.
            Assert.False(ReportUtilities.CanScheduleReport(CustomReport(
                "jobcst^sumclc\tSum\t1+1\tjobcst`nteclc\tNote\t{note[S]}",
                "Detail\t5\t22\tjobcst`nteclc")));
        }
    }
}
