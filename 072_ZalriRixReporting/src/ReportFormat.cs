using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting {

/// <summary>
/// Prints out a pretty report description.
/// Takes a line delim'ed string, "_header."
/// Each line of _header holds one part of the description, in a fixed order.
/// Takes care of wrapping output lines.
/// </summary>
public class ReportFormat {

    private	string	_header		=	string.Empty;
    private	string	_calcFields	=	string.Empty;
    private	string	_rowData	=	string.Empty;
	/// <summary>
	/// The values are write-only and are consumed while printing, so they have to be set again
	/// before each print.
	/// </summary>
	public string 	Header		{	set		{ _header		=	value; }	}
	public string 	CalcFields	{	set		{ _calcFields	=	value; }	}
	public string 	RowData		{	set		{ _rowData		=	value; }	}

    /// <summary>
    /// Every Str_Nxt_Str call on _header takes the next line off the front by ref, so the draw
    /// order below must match the line order of the header string. Reordering, adding or removing a
    /// section shifts every later label onto the wrong value.
    /// </summary>
    public void PrintReportFormat (object sender, PrintPageEventArgs e) {
        // Page layout:
        //
        // (heading line)
        // Title: _
        // Primary Table: _
        // Report Form: _
        // Related Tables: _s ,can be multiple
        // Field List: _s
        // Table List:
        // Selection Fields:
        // Group By:
        // Sort By:
        // Options:
        // Checks:
        // Criteria:
        //
        // Note: _
        //
        // New Form: _
        // New Page: _
        //
        // Calculations: (key: Name, Description, Expression)
        //
        // Rows: (key: Number, Row Type, Row Height, Text, Characters, Format, Print Zero, No Print, No Total)

        //setup the output location, etc
        string lineSep = "\r\n";
        
        Graphics objGraphics = e.Graphics;
        SolidBrush drawBrush = new SolidBrush (System.Drawing.Color.Black);
        Font drawFont = new Font ("Arial", 10);
        PointF drawPoint = new PointF (0, 0);
        
        // Line spacing is fixed at 16 units rather than being measured from the 10-point font.
        // Nothing checks the page height, so a long report runs off the bottom of the single page.
        float lineHeight = 16;

        //temp storage
        string _string = string.Empty;
        string _wrappedString = string.Empty;

        //Heading line
        _string = MBString.Str_Nxt_Str (1, ref _header, lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        drawPoint.Y += lineHeight;

        //Title
        _string = "Title: " + MBString.Str_Nxt_Str (1, ref _header, lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        drawPoint.Y += lineHeight;

        //Primary Table
        _string = "Primary Table: " + MBString.Str_Nxt_Str (1, ref _header, lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        drawPoint.Y += lineHeight;

        //Report Form
        _string = "Report Form: " + MBString.Str_Nxt_Str (1, ref _header, lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        drawPoint.Y += lineHeight;

        //Related Tables (tab is a list delimator)
        _string = MBString.Str_Nxt_Str (1, ref _header, lineSep);
        // Tabs separate the related tables in the stored line; they are turned into ", " before
        // wrapping so the list reads as text.
        _string = _string.Replace ("\t", ", ");
        // Wrapping at 140 characters splits the value into line-delimited pieces; the first piece
        // shares the line with the label and the rest follow.
        MBString.Str_Format_Wrap (ref _string, 140);
        _wrappedString = "Related Tables: " + MBString.Str_Nxt_Str (1, ref _string, lineSep);
        objGraphics.DrawString (_wrappedString, drawFont, drawBrush, drawPoint);
        // Each pass removes one wrapped line from the front of _string, so the loop ends once
        // nothing is left; continuation lines are drawn with a leading tab.
        while (_string.Length > 0) {
            drawPoint.Y += lineHeight;
            _wrappedString = "\t" + MBString.Str_Nxt_Str (1, ref _string, lineSep);
            objGraphics.DrawString (_wrappedString, drawFont, drawBrush, drawPoint);
        }
        drawPoint.Y += lineHeight; //extra line after list

        //Field list (tab as a list delim)
        _string = MBString.Str_Nxt_Str (1, ref _header, lineSep);
        // Unlike the related tables, tabs here are left as they are before wrapping.
        MBString.Str_Format_Wrap (ref _string, 140);
        _wrappedString = "Field List: " + MBString.Str_Nxt_Str (1, ref _string, lineSep);
        objGraphics.DrawString (_wrappedString, drawFont, drawBrush, drawPoint);
        while (_string.Length > 0) {
            drawPoint.Y += lineHeight;
            _wrappedString = "\t" + MBString.Str_Nxt_Str (1, ref _string, lineSep);
            objGraphics.DrawString (_wrappedString, drawFont, drawBrush, drawPoint);
        }
        drawPoint.Y += lineHeight; //extra line after list

        //Table List
        _string = "Table List: " + MBString.Str_Nxt_Str (1, ref _header, lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        drawPoint.Y += lineHeight;

        //Selection Fields
        _string = "Selection Fields: " + MBString.Str_Nxt_Str (1, ref _header, lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        drawPoint.Y += lineHeight;

        //Group By
        _string = "Group By: " + MBString.Str_Nxt_Str (1, ref _header, lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        drawPoint.Y += lineHeight;
        
        //Sort By
        _string = "Sort By: " + MBString.Str_Nxt_Str (1, ref _header, lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        drawPoint.Y += lineHeight;
        
        //Options
        _string = "Options: " + MBString.Str_Nxt_Str (1, ref _header, lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        drawPoint.Y += lineHeight;
        
        //Checks
        _string = "Checks: " + MBString.Str_Nxt_Str (1, ref _header, lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        drawPoint.Y += lineHeight;

        //Criteria
        _string = "Criteria: " + MBString.Str_Nxt_Str (1, ref _header, lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        // Two line heights leave a blank line between the criteria and the note.
        drawPoint.Y += 2 * lineHeight;

        //mguide
        _string = "Note: " + MBString.Str_Nxt_Str (1, ref _header, lineSep);
        // A "|" in the stored note stands for a line break; the position moves past each of the
        // note's lines and one blank line.
        _string = _string.Replace ("|", lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        drawPoint.Y += (_string.Split (new string[] { lineSep }, StringSplitOptions.None).Length + 1) * lineHeight;

        //mguide newForm
        _string = "New Form: " + MBString.Str_Nxt_Str (1, ref _header, lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        drawPoint.Y += lineHeight;

        //mguide newPage
        _string = "New Page: " + MBString.Str_Nxt_Str (1, ref _header, lineSep);
        objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
        drawPoint.Y += 2 * lineHeight;

        //Calculations
        objGraphics.DrawString ("Calculations: (key: Name, Description, Expression)", drawFont, drawBrush, drawPoint);
        // Each pass takes three tab-separated items (name, description, expression) off the front
        // of _calcFields, so the field must hold them in that order. The printed text is consumed:
        // a second print of the same object finds _calcFields empty.
        while (_calcFields.Length > 0) {
            drawPoint.Y += lineHeight;

            //output Name
            _string = MBString.Str_Nxt_Stx (ref _calcFields, "\t") + "; ";
            //output Desc
            _string += MBString.Str_Nxt_Stx (ref _calcFields, "\t") + "; ";
            //output Expression
            _wrappedString = MBString.Str_Nxt_Stx (ref _calcFields, "\t");
            MBString.Str_Format_Wrap (ref _wrappedString, 140);
            // Only the expression is wrapped; the name and description go on the first line ahead
            // of the first expression piece, so that line can be longer than 140 characters.
            _string += MBString.Str_Nxt_Str (1, ref _wrappedString, lineSep);
            objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
            while (_wrappedString.Length > 0) {
                drawPoint.Y += lineHeight;
                _string = "\t" + MBString.Str_Nxt_Str (1, ref _wrappedString, lineSep);
                objGraphics.DrawString (_string, drawFont, drawBrush, drawPoint);
            }
        }
        drawPoint.Y += 2 * lineHeight;

        //Rows
        objGraphics.DrawString ("Rows: (key: Number, Row Type, Row Height, Text, Characters, Format, Print Zero, No Print, No Total)", drawFont, drawBrush, drawPoint);
        // Each pass takes one line-delimited row off the front of _rowData and wraps it to 140
        // characters. As with the calculations, the field is empty after one print.
        while (_rowData.Length > 0) {
            drawPoint.Y += lineHeight;

            //output the row, wrapped
            _string = MBString.Str_Nxt_Str (1, ref _rowData, lineSep);
            MBString.Str_Format_Wrap (ref _string, 140);
            _wrappedString = MBString.Str_Nxt_Str (1, ref _string, lineSep);
            objGraphics.DrawString (_wrappedString, drawFont, drawBrush, drawPoint);
            while (_string.Length > 0) {
                drawPoint.Y += lineHeight;
                _wrappedString = "\t" + MBString.Str_Nxt_Str (1, ref _string, lineSep);
                objGraphics.DrawString (_wrappedString, drawFont, drawBrush, drawPoint);
            }
        }
    }
}
}
