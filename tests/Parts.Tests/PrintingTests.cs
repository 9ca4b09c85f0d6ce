/*
 * Checks PageObject, a report element built from type, page, top, left, height and width plus
 * styling, text and number format. Its rectangle, containment and Trounces checks decide how
 * elements relate on a page. ConvertToString exports a tab-separated layout line, and Update
 * copies another element's values onto this one.
 */
using System.Drawing;
using System.Linq;
using System.Drawing.Drawing2D;
using Xunit;
using ZalriRix.ReportManager;

namespace Parts.Tests
{
    public class PageObjectLayoutTests
    {
        /// <summary>
        /// The size of 10 shows up in the exported line, third field from the end.
        /// </summary>
        static readonly Font font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);

        /// <summary>
        /// Arguments run top, left, height, width, while Rectangle takes left, top, width, height.
        /// Top 100, left 50, height 20, width 200 therefore becomes Rectangle(50, 100, 200, 20).
        /// </summary>
        static PageObject Element(PageObject.eElementType type, int top, int left, int height, int width, string text = "")
        {
            return new PageObject(type, 1, top, left, height, width, font, PageObject.eAlignment.Left,
                Color.Black, Color.White, text, 0, "#,##0.00", false, false, false, string.Empty, DashStyle.Solid, 1, 0);
        }

        [Fact]
        public void ElementsArePlacedAndExportedAsTabSeparatedLayoutLines()
        {
            PageObject title = Element(PageObject.eElementType.Text, 100, 50, 20, 200, "Job\r\nCost");
            PageObject box = Element(PageObject.eElementType.Box, 90, 40, 60, 300, "ignored");

            Assert.Equal(new Rectangle(50, 100, 200, 20), title.Rectangle);
            // Commas in the format are stored as pipes, so #,##0.00 becomes #|##0.00.
            Assert.Equal("#|##0.00", title.Format);
            // A box keeps no text; the text it was given is dropped.
            Assert.Equal(string.Empty, box.Text);
            // The box spans top 90 to 150 and left 40 to 340, enclosing the title's 100 to 120 and
            // 50 to 250; the reverse check is false.
            Assert.True(title.IsInsideBox(box));
            Assert.True(box.Contains(title));
            Assert.False(box.IsInsideBox(title));

            string[] fields = title.ConvertToString().Split('\t');
            Assert.Equal(new[] { "1", "Text", "100", "50", "200", "20" }, fields.Take(6));
            Assert.Equal("10", fields[fields.Length - 3]);
            // The CR-LF break in the text is exported as <-', keeping the text on one line.
            Assert.Equal("Job<-'Cost", fields[fields.Length - 2]);
        }

        [Fact]
        public void OnlyATextElementSpanningAnotherTextElementTrouncesIt()
        {
            PageObject wide = Element(PageObject.eElementType.Text, 100, 50, 20, 300, "Wide");
            PageObject narrow = Element(PageObject.eElementType.Text, 105, 60, 20, 100, "Narrow");
            PageObject line = Element(PageObject.eElementType.Line, 105, 60, 20, 100);

            // Wide spans left 50 to 350 and narrow spans 60 to 160, so wide covers narrow but not
            // the other way round. A line element neither trounces nor is trounced.
            Assert.True(wide.Trounces(narrow));
            Assert.False(narrow.Trounces(wide));
            Assert.False(wide.Trounces(line));
            Assert.False(line.Trounces(narrow));
        }

        [Fact]
        public void UpdatingFromATextElementWithoutAFormatCopiesTheWholeElement()
        {
            PageObject element = Element(PageObject.eElementType.Text, 100, 50, 20, 200, "Old");
            // A null format and PrintZero set to true make this element distinct, so the checks
            // show that Update takes position, size, format, print-zero and text from it.
            PageObject edited = new PageObject(PageObject.eElementType.Text, 1, 120, 60, 20, 150, font, PageObject.eAlignment.Left,
                Color.Black, Color.White, "New", 0, null, true, false, false, string.Empty, DashStyle.Solid, 1, 0);

            element.Update(edited);

            Assert.Equal(new Rectangle(60, 120, 150, 20), element.Rectangle);
            Assert.Null(element.Format);
            Assert.True(element.PrintZero);
            Assert.Equal("New", element.Text);
        }
    }
}
