/*
 * Shrinks and re-lays out Frm11_2's controls when the form is narrower than its design width, and
 * handles the form's own events and those of the Grid1 line-item grid. CompressTheForm narrows
 * text boxes by fixed fractions of the missing width. It then sets each column's Left from the
 * previous column's new right edge, and shares the footer's spare width among five field widths
 * and four column gaps, handing out the leftover pixels one at a time. Most grid handlers pass
 * Grid1, Text2 and Btn_Gtx[1] on to GridManager. The double-click and key-down handlers first try
 * to unlock a posted invoice for editing when that feature is on. Grid1_RowColChange fills empty
 * cells with defaults, using LstEmp and DftEqp as an equipment lookup cache.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	internal partial class Frm11_2 : VbxForm
	{
		#region Methods for form adjustments

		/// <summary>
		/// Sets widths first and positions second, section by section. Each column's Left comes
		/// from the Right or Width of a control already resized above, so moving a width assignment
		/// below the Left that reads it would place that column from a stale width.
		/// </summary>
		private void CompressTheForm()
		{
			int remainder = 0;
			// Positive when the form is narrower than its design width and negative when it is
			// wider, so the same formulas also widen the boxes. Example: a design width of 1000
			// and a Width of 880 give 120, so medium boxes lose 40 and price boxes lose 20.
			int extraWidthAvailable = (this.formDesignWidth - this.Width);
			int extraWidthMidTextBoxes = extraWidthAvailable / 3;
			int extraWidthPriceTextBoxes = extraWidthAvailable / 6;
			// Subtracts a DPI-scaled 96 pixels before halving, so the large boxes only start to
			// shrink once the form is more than that margin under design width. At dpiFactor 1,
			// design 1000 and Width 880: 1000 - 96 - 880 = 24, halved to 12. Within 96 pixels of
			// the design width the result is negative and the large boxes grow.
			int extraWidthLargeTextBoxes = this.formDesignWidth - ((int) (96*GlobalConstants.dpiFactor)) - this.Width;
			int extraLargeWidthForLabelFix = extraWidthLargeTextBoxes / 2;
			// Same calculation with a 72-pixel margin. For any given width, the boxes that use it
			// shrink about 12 × dpiFactor pixels less than those using the 96-pixel value.
			int extraWidthLargeTextBoxesCanada = this.formDesignWidth - ((int) (72*GlobalConstants.dpiFactor)) - this.Width;
			int extraLargeWidthForLabelFixCanada = extraWidthLargeTextBoxesCanada / 2;
			int maximumNumberOfFooterFieldsExpanded = 5;
			int maximumNumberOfFooterFieldsExpandedCanada = 4;
			int totalNumberOfFieldsExpanded = maximumNumberOfFooterFieldsExpanded +
				maximumNumberOfFooterFieldsExpandedCanada;
			// Footer growth is measured from formDesignMinimumWidth, not from the design width,
			// and is split into nine equal shares. The five footer field widths each take
			// extraWidthEachFooterField, and the four gaps before footer columns two to five each
			// take extraWidthEachFooterFieldCanada. Example: 95 spare pixels give 10 per share
			// with 5 left over.
			int extraWidthEachFooterField = (this.Width - this.formDesignMinimumWidth) / totalNumberOfFieldsExpanded;
			int extraWidthEachFooterFieldCanada = (this.Width - this.formDesignMinimumWidth) / totalNumberOfFieldsExpanded;

			// Caps the per-gap share at maximumLabelExpansionAmount and moves the excess into the
			// field widths. If the cap were 6 with a share of 10, the four gaps give up (10 - 6) ×
			// 4 = 16 pixels, and 16 / 5 adds 3 to each field width, making it 13.
			if (extraWidthEachFooterFieldCanada > maximumLabelExpansionAmount)
			{
				int leftOverWidth = (extraWidthEachFooterFieldCanada - maximumLabelExpansionAmount) * maximumNumberOfFooterFieldsExpandedCanada;

				extraWidthEachFooterFieldCanada = maximumLabelExpansionAmount;
				extraWidthEachFooterField += leftOverWidth / maximumNumberOfFooterFieldsExpanded;
				totalNumberOfFieldsExpanded = maximumNumberOfFooterFieldsExpanded;
			}
			else
			{
				// Only this branch fills remainder. After a capped share it stays 0, so the footer
				// below adds no extra single pixels.
				Math.DivRem(this.Width - this.formDesignMinimumWidth, totalNumberOfFieldsExpanded, out remainder);
			}

			// On the First Tab - Column One
			Text1[79].Width = this.mediumTextBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[1].Width = this.mediumTextBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[2].Width = this.mediumTextBoxDesignWidth - extraWidthMidTextBoxes;

			// On the First Tab - Column Two
			Text1[4].Width = this.textBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[3].Width = this.textBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[42].Width = this.textBoxDesignWidth - extraWidthMidTextBoxes;

			// On the First Tab - Column Three
            ServInvComb[1].Width = this.textBoxDesignWidth - extraWidthMidTextBoxes;
			ServInvComb[0].Width = this.textBoxDesignWidth - extraWidthMidTextBoxes;

			// Column two starts a fixed gap after column one's new right edge. This only works
			// because Text1[79].Width has already been reduced above.
			int localContractColumn = Text1[79].Left + Text1[79].Width + this.spaceBeforeColumnTwo;

			Text1[4].Left = localContractColumn;
			Text1[3].Left  = localContractColumn;
			Text1[42].Left = localContractColumn;

            int secondColumnThreeMin = Text1[4].Left + Text1[4].Width + this.spaceBeforeColumnThree;

            ServInvComb[1].Left = secondColumnThreeMin;
			ServInvComb[0].Left = secondColumnThreeMin;
			// Keeps the list button flush against the right edge of the combo it belongs to,
			// wherever that combo moved.
			Cmb_Lst[0].Left = ServInvComb[0].Right;

			Check1.Left = secondColumnThreeMin;

			// Runs after Text1[3].Left has been updated, so AlertNotes takes column two's
			// recomputed position rather than its designer position.
			this.AlertNotes.Location = this.Text1[3].Location;

			// On the Location Tab - Column One
			Text1[5].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFix;

			Text1[8].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFix;
			Text1[34].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFix;
			Text1[48].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFix;
            // The zip box starts from its own smaller design width but loses the same amount as
            // the large boxes around it.
            Text1[58].Width = zipTextBoxDesignWidth - extraLargeWidthForLabelFix;
			Text1[6].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFix;
			Text1[40].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFix;
			Text1[75].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFix;

			// On the Location Tab - Column Two
			Text1[10].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFix;
			Text1[9].Width  = largeTextBoxDesignWidth - extraLargeWidthForLabelFix;
			Text1[28].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFix;
			Text1[17].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFix;
			Text1[18].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFix;

            // Aligns the zip box's right edge with Text1[48]'s right edge. For this to be correct,
            // both widths must already be set (lines above).
            Text1[58].Left = Text1[48].Right - Text1[58].Width;
            // Called only after Text1[58] has its final width and position, so those are the
            // bounds the helper receives.
            ZalriRix.MasterBuilder.UIManagement.FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[56], Text1[58], isZipCodeRequired);

			// Location tab column two is placed from the resized Text1[5], the first box of column
			// one.
			int localBillToColumnTwoMin = Text1[5].Left + Text1[5].Width + this.spaceBeforeLocationTabColumnTwo;

			Text1[75].Left = localBillToColumnTwoMin;
			Text1[10].Left = localBillToColumnTwoMin;
			Text1[9].Left  = localBillToColumnTwoMin;
			Text1[28].Left = localBillToColumnTwoMin;
			Text1[17].Left = localBillToColumnTwoMin;
			Text1[18].Left = localBillToColumnTwoMin;

            // On the Dispatch Tab
            AlertNotes.Width = SSTab1.Left + tabPage0.Left + Picture1.Left + Text1[75].Right - AlertNotes.Left;
            // Stretches the priority combo to SSTab1's width less the left offset and a right
            // margin. The button then sits on its right edge, and Text1[15] copies its width so
            // the two line up.
            cmbPriority.Width = SSTab1.Width - cmbPriority.Left - rightMarginOnDispatchTab;
            btnPriority.Left = cmbPriority.Right;
            Text1[15].Width = cmbPriority.Width;

			// On the Invoice Detail Tab - Column One
			Text1[76].Width = this.mediumTextBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[11].Width = this.mediumTextBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[12].Width = this.mediumTextBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[36].Width = this.mediumTextBoxDesignWidth - extraWidthMidTextBoxes;

			// On the Invoices Detail Tab - Column Two
            ServInvComb[3].Width = this.textBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[7].Width  = this.textBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[77].Width = this.textBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[14].Width = this.textBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[74].Width = this.textBoxDesignWidth - extraWidthMidTextBoxes;

            // On the Invoices Detail Tab - Column Three
            ServInvComb[5].Width = this.textBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[38].Width = this.textBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[16].Width = this.textBoxDesignWidth - extraWidthMidTextBoxes;
			Text1[37].Width = this.textBoxDesignWidth - extraWidthMidTextBoxes;

			int marginBeforeSalesPersonCodeThree = Text1[76].Left + Text1[76].Width + spaceBeforeColumnTwo;

            ServInvComb[3].Left = marginBeforeSalesPersonCodeThree;
			// As on the first tab, the list button follows the right edge of its combo.
			Cmb_Lst[3].Left = ServInvComb[3].Right;

			Text1[7].Left  = marginBeforeSalesPersonCodeThree;
			Text1[77].Left = marginBeforeSalesPersonCodeThree;
			Text1[14].Left = marginBeforeSalesPersonCodeThree;
			Text1[74].Left = marginBeforeSalesPersonCodeThree;

			int buttonTwoDigitColumnCodes = Text1[7].Left + Text1[7].Width + spaceBeforeColumnThree;
            ServInvComb[5].Left = buttonTwoDigitColumnCodes;
			Text1[38].Left = buttonTwoDigitColumnCodes;
			Text1[16].Left = buttonTwoDigitColumnCodes;
			Text1[37].Left = buttonTwoDigitColumnCodes;

			// Override Area
			Text1[80].Width = markupOverrideTextBoxDesignWidth - extraWidthPriceTextBoxes;
            Text1[84].Width = markupOverrideTextBoxDesignWidth - extraWidthPriceTextBoxes;
            Text1[81].Width = markupOverrideTextBoxDesignWidth - extraWidthPriceTextBoxes;
            Text1[83].Width = markupOverrideTextBoxDesignWidth - extraWidthPriceTextBoxes;
            Text1[82].Width = markupOverrideTextBoxDesignWidth - extraWidthPriceTextBoxes;
            Text1[85].Width = markupOverrideTextBoxDesignWidth - extraWidthPriceTextBoxes;
            Text1[87].Width = markupOverrideTextBoxDesignWidth - extraWidthPriceTextBoxes;
            Text1[88].Width = markupOverrideTextBoxDesignWidth - extraWidthPriceTextBoxes;
            Text1[92].Width = markupOverrideTextBoxDesignWidth - extraWidthPriceTextBoxes;
            Text1[90].Width = markupOverrideTextBoxDesignWidth - extraWidthPriceTextBoxes;
            Text1[86].Width = markupOverrideTextBoxDesignWidth - extraWidthPriceTextBoxes;
            Text1[89].Width = markupOverrideTextBoxDesignWidth - extraWidthPriceTextBoxes;

            // Each caption label gets the same width as the box under it and sits 4 pixels to the
            // right of that box's left edge. The spacing alternates: large after columns one, four
            // and five, small after columns two and three.
            Label1[29].Width = Text1[80].Width;
			Label1[29].Left = Text1[80].Right - Label1[29].Width + 4;

			// Each override column takes its Left from the previous column's right edge, so these
			// blocks must run in this order.
			int secondColumnMinimumSpace = Text1[80].Left + Text1[80].Width + largeSpaceBetweenInvoiceDetailsColumns;

            Text1[81].Left = secondColumnMinimumSpace;
			Text1[83].Left = secondColumnMinimumSpace;

			Label1[6].Width = Text1[81].Width;
			Label1[6].Left = Text1[81].Right - Label1[6].Width + 4;

			int thirdColumnMinimumSpace = Text1[81].Left + Text1[81].Width + smallSpaceBetweenInvoiceDetailsColumns;

            Text1[82].Left = thirdColumnMinimumSpace;
			Text1[85].Left = thirdColumnMinimumSpace;

			Label1[11].Width = Text1[82].Width;
			Label1[11].Left = Text1[82].Right - Label1[11].Width + 4;

			int fourthColumnMinimumSpace = Text1[82].Left + Text1[82].Width + smallSpaceBetweenInvoiceDetailsColumns;

            Text1[87].Left = fourthColumnMinimumSpace;
			Text1[88].Left = fourthColumnMinimumSpace;

			Label1[14].Width = Text1[87].Width;
			Label1[14].Left = Text1[87].Right - Label1[14].Width + 4;

			int fifthColumnMinimumSpace = Text1[87].Left + Text1[87].Width + largeSpaceBetweenInvoiceDetailsColumns;

			Text1[92].Left = fifthColumnMinimumSpace;
			Text1[90].Left = fifthColumnMinimumSpace;

			Label1[26].Width = Text1[92].Width;
			Label1[26].Left = Text1[92].Right - Label1[26].Width + 4;

			int sixthColumnMinimumSpace = Text1[92].Left + Text1[92].Width + largeSpaceBetweenInvoiceDetailsColumns;

            Text1[86].Left = sixthColumnMinimumSpace;
			Text1[89].Left = sixthColumnMinimumSpace;

			Label1[33].Width = Text1[86].Width;
			Label1[33].Left = Text1[86].Right - Label1[33].Width + 4;

			chkOverride_Taxable.Left = Text1[86].Right + this.smallSpaceBetweenInvoiceDetailsColumns;
			chkOverride_NonTax.Left = chkOverride_Taxable.Left;
			// The lock icon sits one pixel left of the override check boxes, which line up to the
			// right of the last override column.
			img_LockIcon.Left = chkOverride_Taxable.Left - 1;

			// Bill To/Remit To
			Text1[66].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;
			// Bill To/Remit To boxes use the 72-pixel reduction, so they keep more width than the
			// Location tab boxes at the same form width.
			Text1[69].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;
			Text1[72].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;
			Text1[64].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;
			Text1[67].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;
			Text1[68].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;
			Text1[63].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;
			Text1[61].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;

			Text1[70].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;
			Text1[71].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;
			Text1[62].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;
			Text1[65].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;
			Text1[73].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;
			Text1[35].Width = largeTextBoxDesignWidth - extraLargeWidthForLabelFixCanada;

			int localBillToColumnTwoCanadaMin = Text1[66].Left + Text1[66].Width + spaceBeforeInsuranceTabColumnTwo;

			Text1[70].Left = localBillToColumnTwoCanadaMin;
			Text1[71].Left = localBillToColumnTwoCanadaMin;
			Text1[62].Left = localBillToColumnTwoCanadaMin;
			Text1[65].Left = localBillToColumnTwoCanadaMin;
			Text1[73].Left = localBillToColumnTwoCanadaMin;
			Text1[35].Left = localBillToColumnTwoCanadaMin;

			// Footer
			int anyRemainder = (remainder >= 1) ? 1 : 0;
			// Hands out the remainder pixels one at a time in a fixed order: widths of footer
			// columns one to five for remainders 1 to 5, then the column-two, column-three and
			// column-four positions for 6, 7 and 8. Example: remainder 5 adds 1 to all five widths
			// and moves no column. Remainder 7 also shifts columns two and three by one pixel
			// each.
			int initialWidth = footerFieldMininumSize + extraWidthEachFooterField + anyRemainder;
			Text1[39].Width = initialWidth;
			Text1[44].Width	= initialWidth;
			Text1[51].Width = initialWidth;
            Text1[100].Width = initialWidth;
            Text1[101].Width = initialWidth;
            Text1[102].Width = initialWidth;
            Text1[103].Width = initialWidth;

			anyRemainder = (remainder >= 2) ? 1 : 0;
			int secondWidth  = footerFieldMininumSize + extraWidthEachFooterField + anyRemainder;
			Text1[41].Width = secondWidth;
			Text1[45].Width = secondWidth;
			Text1[59].Width = secondWidth;
			Text1[104].Width = secondWidth;
			Text1[105].Width = secondWidth;
			Text1[106].Width = secondWidth;
			Text1[107].Width = secondWidth;

			anyRemainder = (remainder >= 3) ? 1 : 0;
            int thirdWidth  = footerFieldMininumSize + extraWidthEachFooterField + anyRemainder;
			Text1[53].Width = thirdWidth;
			Text1[52].Width = thirdWidth;
			Text1[99].Width = thirdWidth;
			Text1[108].Width = thirdWidth;
			Text1[109].Width = thirdWidth;
			Text1[110].Width = thirdWidth;
            Text1[111].Width = thirdWidth;

			anyRemainder = (remainder >= 4) ? 1 : 0;
			int fourthWidth = footerFieldMininumSize + extraWidthEachFooterField + anyRemainder;
            Text1[54].Width = fourthWidth;
            Text1[46].Width = fourthWidth;
			Text1[93].Width = fourthWidth;
			Text1[112].Width = fourthWidth;
			Text1[113].Width = fourthWidth;
			Text1[114].Width = fourthWidth;
			Text1[115].Width = fourthWidth;

			anyRemainder = (remainder >= 5) ? 1 : 0;
			int fifthWidth = footerFieldMininumSize + extraWidthEachFooterField + anyRemainder;
			Text1[43].Width = fifthWidth;
			Text1[50].Width = fifthWidth;
			Text1[49].Width = fifthWidth;
			Text1[60].Width = fifthWidth;
			Text1[116].Width = fifthWidth;
			Text1[117].Width = fifthWidth;
			Text1[118].Width = fifthWidth;
			Text1[119].Width = fifthWidth;

			// Text1[39].Right already includes the first column's new width. Adding the per-gap
			// share here widens the gap itself. The regular and Canada footer rows use the same
			// share, so both rows spread out alike.
			int localBillToColumnTwoCanMin = Text1[39].Right + this.spaceBeforeSecondFooterColumn + extraWidthEachFooterFieldCanada;
			localBillToColumnTwoCanMin += (remainder >= 6) ? 1 : 0;

			int secondCanadaFooterColumnMin = Text1[100].Right + this.spaceBeforeSecondCanadaFooterColumn + extraWidthEachFooterFieldCanada;
			secondCanadaFooterColumnMin += (remainder >= 6) ? 1 : 0;

			Text1[41].Left = localBillToColumnTwoCanMin;
			Text1[45].Left = localBillToColumnTwoCanMin;
			Text1[59].Left = localBillToColumnTwoCanMin;

			Text1[104].Left = secondCanadaFooterColumnMin;
			Text1[105].Left = secondCanadaFooterColumnMin;
			Text1[106].Left = secondCanadaFooterColumnMin;
			Text1[107].Left = secondCanadaFooterColumnMin;

			// Built from Text1[41].Right, which already includes the remainder-6 pixel, so later
			// pixel shifts add to the earlier ones.
			int thirdColumnMinimumSpaceCan = Text1[41].Right + this.spaceBeforeThirdFooterColumn + extraWidthEachFooterFieldCanada;
			thirdColumnMinimumSpaceCan += (remainder >= 7) ? 1 : 0;

			int thirdColumnMinimumSpaceCanada = Text1[104].Right + this.spaceBeforeThirdFooterColumn + extraWidthEachFooterFieldCanada;
			thirdColumnMinimumSpaceCanada += (remainder >= 7) ? 1 : 0;

			Text1[53].Left = thirdColumnMinimumSpaceCan;
			Text1[52].Left = thirdColumnMinimumSpaceCan;
			Text1[99].Left = thirdColumnMinimumSpaceCan;
			Text1[108].Left = thirdColumnMinimumSpaceCanada;
			Text1[109].Left = thirdColumnMinimumSpaceCanada;
			Text1[110].Left = thirdColumnMinimumSpaceCanada;
			Text1[111].Left = thirdColumnMinimumSpaceCanada;

			int fourthColumnMinimumSpaceCanada = Text1[53].Right + this.spaceBeforeFourthFooterColumn + extraWidthEachFooterFieldCanada;
			fourthColumnMinimumSpaceCanada += (remainder >= 8) ? 1 : 0;

			// This allows for the edit link that is just to the left of the can Fee textbox and the like.
			int fourthCanFooterColumnMin = Text1[108].Right + this.spaceBeforeFourthCanadaFooterColumn + extraWidthEachFooterFieldCanada;
			fourthCanFooterColumnMin += (remainder >= 8) ? 1 : 0;

			Text1[54].Left = fourthColumnMinimumSpaceCanada;
            Text1[46].Left = fourthColumnMinimumSpaceCanada;
            Text1[93].Left = fourthColumnMinimumSpaceCanada;
            this.lblEditLink.Left = (Text1[93].Left - this.lblEditLink.Width) - 4;

			Text1[112].Left = fourthCanFooterColumnMin;
			Text1[113].Left = fourthCanFooterColumnMin;
			Text1[114].Left = fourthCanFooterColumnMin;
			Text1[115].Left = fourthCanFooterColumnMin;
			this.lblEditLinkCanada.Left = (Text1[115].Left - this.lblEditLinkCanada.Width) - 4;

			int lastCanFooterColumnMin = Text1[54].Right + this.spaceBeforeLastFooterColumn + extraWidthEachFooterFieldCanada;

			// This prevents a wide textbox caption from going over the edge of the form.
			if (Text1[43].Width < Text1[43].MaximumSize.Width || (lastCanFooterColumnMin + Text1[43].Width > this.SSTab1.Right - 2))
			{
				// Also runs when Text1[43] is narrower than its MaximumSize width, not only on
				// overflow. In both cases the last column is right-aligned 2 pixels inside
				// SSTab1's right edge, and the gap from column four no longer applies.
				lastCanFooterColumnMin = SSTab1.Right - 2 - Text1[43].Width;
			}

			int lastcanColumnMin = Text1[112].Right + this.spaceBeforeLastCanadaFooterColumn + extraWidthEachFooterFieldCanada;

			// This prevents a wide textbox caption from going over the edge of the form.
			if (Text1[116].Width < Text1[116].MaximumSize.Width || (lastcanColumnMin + Text1[116].Width > this.SSTab1.Right - 2))
			{
				// Same right alignment for the Canada row, based on Text1[116].
				lastcanColumnMin = SSTab1.Right - 2 - Text1[116].Width;
			}

			// All four regular last-column boxes follow the position worked out from Text1[43].
			// The Canada boxes follow Text1[116]'s position below.
			Text1[43].Left = lastCanFooterColumnMin;
            Text1[50].Left = lastCanFooterColumnMin;
			Text1[49].Left = lastCanFooterColumnMin;
			Text1[60].Left = lastCanFooterColumnMin;

			Text1[116].Left = lastcanColumnMin;
			Text1[117].Left = lastcanColumnMin;
			Text1[118].Left = lastcanColumnMin;
			Text1[119].Left = lastcanColumnMin;
        }

		#endregion
		/// <summary>
		/// Runs on every activation, apart from one that another piece of code chose to skip.
		/// </summary>
		private void Frm11_2_Activated(Object eventSender, EventArgs eventArgs)
		{
            // A value of -1 skips a single activation. It is reset to 0 at once, so the next
            // activation runs the full handler.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }

            // The custom-fields screen is only shown again when the form is not maximized, there
            // is custom field data, and a redisplay was requested. The flag is cleared before the
            // call, so later activations do not reopen the screen.
            if (this.WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry == true)
            {
                _udfMan.RedisplayCustomFieldEntry = false;
                ShowCustomFieldsScreen(false,true);
            }

            // Refocus handling only applies when the active control is an MBGrid. Other controls
            // are left alone.
            Control ctrl = ActiveControl;
            MBGrid activeGrid = ctrl as MBGrid;
            if (activeGrid != null)
            {
                GridManager.Grd_Gfc(activeGrid);
            }
		}

		/// <summary>
		/// Tears down what the form holds: menu handlers, the popup and drop helpers, the form's
		/// global registration and the WndSql/WndSrc globals. The custom-fields window is closed
		/// too, if one was created.
		/// </summary>
		private void Frm11_2_Closed(Object eventSender, EventArgs eventArgs)
		{
            // Only the top-level items of MainMenu1 are walked here. RemoveMenuItemHandlers
            // receives each one.
            foreach (ToolStripMenuItem item in MainMenu1.Items) 
            {
                RemoveMenuItemHandlers(item);
            }

            popup.Dispose();
            _dropMan.Dispose();
            FormManager.Frm_Unl_Glb(this);
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;

            // customFields may never have been created, so it is closed and disposed only when
            // present.
            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
		}

        /// <summary>
        /// Events raised before loading has finished are ignored.
        /// </summary>
        private void Frm11_2_LocationChanged(Object eventSender, EventArgs eventArgs)
        {
            if (!this.HasLoaded)
            {
                return;
            }

            // Keeps a bolted custom-fields window docked to the right edge of the form, with
            // matching top edges, as the form moves.
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                customFields.Left = this.Left + this.Width;
                customFields.Top = this.Top;
            }
        }

		/// <summary>
		/// Passes the grid, its Btn_Gtx[1] button and the Text2 box to the shared column-resize
		/// handling.
		/// </summary>
		private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}

		/// <summary>
		/// Sorts by the clicked column and updates sortedEditableGridWithLineNum through ref. It
		/// then clears any multi-cell selection and repaints the current row and headers.
		/// </summary>
		private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
            Grid1.ClearMultiSelect();

            Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}

		/// <summary>
		/// The connection stays open for the whole handler so the unlock step can use it. It is
		/// disposed when the using block ends.
		/// </summary>
		private void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
		{
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (GlobalConstants.EditingPostedTransactionsEnabled)
                {
                    // The unlock attempt is made only when no void command is in progress (no void
                    // target, or one with RecordNumber 0), Text1[0] holds text, and the displayed
                    // invoice's Status is below 4.
                    if (_serviceInvoiceToVoid == null ||
                        _serviceInvoiceToVoid.RecordNumber == 0)  //Not doing 'void service invoice' command
                    {
                        if (Text1[0].Text.Length > 0)
                        {
                            if (_serviceInvoiceDisplayed.Status < 4 &&
                                LedgerProcessor.IsEditingVoidableRecord(eventSender, true, 0, 0, Text2.DataField, _userCanEditPostedRecord, _exceptionFields))
                            {
                                // Here the result of MessagedAndUnlockedForEdit is not checked:
                                // focus moves to the grid either way. The key-down handler below
                                // requires it to return true.
                                MessagedAndUnlockedForEdit(conn);
                                FormManager.Frm_Set_Fcs(Grid1);
                            }
                        }
                    }
                }

                // Runs whether or not an unlock was attempted, so every double-click reaches the
                // shared grid handling.
                GridManager.Grd_Dbc(Grid1, Text2);
            }
		}

		/// <summary>
		/// Unless a record is being shown or a new one created, entering the grid first switches
		/// SSTab1 to tab index 1.
		/// </summary>
		private void Grid1_Enter(Object eventSender, EventArgs eventArgs)
		{
			if(!blnDisplayingRcdNewRcd)
			{
				if(SSTab1.SelectedIndex != 1)
				{
					SSTab1.SelectedIndex = 1;
				}
			}

			GridManager.Grd_Gfc(Grid1);
		}

		private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
		{

            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                var tempZero = 0;
                int KeyCode = (int)eventArgs.KeyCode;
                // The modifier flags of Keys are in the upper 16 bits (Shift 0x10000, Control
                // 0x20000, Alt 0x40000). Dividing by 65536 turns them into 1, 2 and 4. Example:
                // Ctrl+Shift+A gives 0x30041, so Shift is 3.
                int Shift = (int)eventArgs.KeyData / 65536;

                if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
                {
                    // The row's record ID is kept in the last grid column. Histories are matched
                    // on that ID and on the current column's data field.
                    int rowIdColumnIndex = Grid1.Cols - 1;
                    string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                    List<FieldChange> historiesToDisplay = scheduleGridHistories.FindAll(x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumnIndex) && x.DataField == columnDataField);

                    if (historiesToDisplay.Count > 0)
                    {
                        RecordHistory.ShowFieldHistory(
                            historiesToDisplay,
                            historiesToDisplay[0].DataField,
                            "Row",
                            Grid1.get_TextMatrix(Grid1.Row, rowIdColumnIndex),
                            string.Empty,
                            this);
                    }

                    // F12 on a cell with history is always consumed here. No unlock, calendar,
                    // pick list or default key handling runs for it, even when no matching history
                    // is found.
                    eventArgs.Handled = true;
                    return;
                }

                if (GlobalConstants.EditingPostedTransactionsEnabled)
                {
                    if (_serviceInvoiceToVoid == null ||
                        _serviceInvoiceToVoid.RecordNumber == 0)  //Not doing 'void service invoice' command
                    {
                        if (Text1[0].Text.Length > 0)
                        {
                            // Unlike the double-click path, this also requires a single-column
                            // selection. The && chain means MessagedAndUnlockedForEdit runs only
                            // when all earlier tests pass, and focus and edit mode follow only if
                            // it returns true.
                            if (_serviceInvoiceDisplayed.Status < 4 &&
                                Grid1.Col == Grid1.ColSel && LedgerProcessor.IsEditingVoidableRecord(eventSender, false, KeyCode, Shift, Text2.DataField, _userCanEditPostedRecord) &&
                                MessagedAndUnlockedForEdit(conn))
                            {
                                FormManager.Frm_Set_Fcs(Grid1);
                                GridManager.Grd_Dbc(Grid1, Text2);
                            }
                        }
                    }
                }

                // Execution continues here after an unlock, so the same keystroke also goes
                // through the branches below.
                if (Grid1.Col == 5 && eventArgs.KeyCode == Keys.F2)
                {
                    // F2 in column 5 shows the calendar form. A non-empty CmpCal afterwards is
                    // taken as the chosen value for the current cell.
                    FormManager.Frm_Shw_Frm(Calendar.DefInstance, 1);

                    if (GlobalConstants.CmpCal.Length > 0)
                    {
                        Grid1.set_TextMatrix(Grid1.Row, Grid1.Col, GlobalConstants.CmpCal);
                        // Cleared after use so a later F2 that picks nothing does not write the
                        // old value again.
                        GlobalConstants.CmpCal = string.Empty;
                    }
                }
                else if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
                {
                    // F8 opens the pick list only for a single-cell selection.
                    Pck_Lst(conn);
                }
                else
                {
                    // Every other key goes to the default grid key handling, which can update
                    // Changes through ref. tempZero is a local that starts at 0 for each key.
                    GridManager.Grd_Dwn(ref tempZero, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);

                    if (IsShowingSecurity)
                    {
                        FormManager.UpdateSecurityIndicator(Grid1);
                    }
                }
            }
            }

		private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int args = eventArgs.KeyChar;
            // While the unlock message is in progress, key presses do not reach the grid, so a
            // typed character cannot change a cell during it.
            if (!_isMessagingToUnlock)
            {
                GridManager.Grd_Prs(ref args, Grid1, Text2, ref Changes, Btn_Gtx[1]);
            }
		}

		private void Grid1_LeaveCell(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid1);
		}

		private void Grid1_Leave(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}

		/// <summary>
		/// popup is passed by ref, so the instance disposed in Frm11_2_Closed is whatever this call
		/// last left in the field.
		/// </summary>
		private void Grid1_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}

        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            // Status bar panel 1 shows the sum of the selected cells whenever the selection
            // changes.
            this.StatusBar1.Items[1].Text = this.Grid1.GetTextForSumOfSelectedCells(true);
        }

		private void Grid1_RowColChange(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled, false, _userCanEditPostedRecord, _exceptionFields);

            // None of the sum or defaulting work below runs while the grid has Redraw turned off.
            if (Grid1.Redraw)
			{
				decimal lineItemHours = decimal.Zero;
				decimal timeCalculation = decimal.Zero;
				string equipmentName = string.Empty;
				decimal equipmentID = decimal.Zero;

                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);

				switch(Grid1.Col)
				{
                    case 1:
                        // On row 1 only, an empty employee cell defaults to Text1[15]. The
                        // employee's equipment is looked up at the same time and stored in LstEmp
                        // and DftEqp, ready for column 2.
                        if (Grid1.Row == 1 && Text1[15].Text.Trim().Length > 0 && Grid1.get_TextMatrix(Grid1.Row, 1).Trim().Length == 0)
                        {
                            GridManager.Grd_Dft(2, Text2, Grid1, Text1[15].Text);
                            LstEmp = Text1[15].Text;

                            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                // The employee's eqpnum field, taken as a number, decides the
                                // default. A value above 0 gives a default such as 12 - Truck,
                                // built from the ID and the eqpmnt name. Zero or a non-numeric
                                // value leaves it empty.
                                equipmentID = MBString.Str_Num_Val(MiddleMan.GetField(conn, "employ", "eqpnum", MBString.Str_Num_Val(Text1[15].Text).ToString(), "recnum"));
                                if (equipmentID > 0)
                                {
                                    equipmentName = MiddleMan.GetField(conn, "eqpmnt", "eqpnme", equipmentID.ToString(), "recnum");
                                    DftEqp = equipmentID.ToString().Trim() + " - " + equipmentName;
                                }
                                else
                                {
                                    DftEqp = string.Empty;
                                }
                            }
                        }
                        break;
					case 2:
						if(Grid1.get_TextMatrix(Grid1.Row, 2).Trim().Length == 0)
						{
							// The equipment lookup runs again only when the row's employee differs
							// from the last one looked up. Otherwise the cached DftEqp is reused.
							// An employee with no equipment leaves DftEqp empty.
							if (LstEmp != Grid1.get_TextMatrix(Grid1.Row, 1).Trim())
							{	
                                using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    equipmentID = MBString.Str_Num_Val(MiddleMan.GetField(conn, "employ", "eqpnum", MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)).ToString(), "recnum"));
                                    LstEmp = Grid1.get_TextMatrix(Grid1.Row, 1).Trim();
                                    if (equipmentID > 0)
                                    {
                                        equipmentName = MiddleMan.GetField(conn, "eqpmnt", "eqpnme", equipmentID.ToString(), "recnum");
                                        DftEqp = equipmentID.ToString().Trim() + " - " + equipmentName;
                                    }
                                    else
                                    {
                                        DftEqp = string.Empty;
                                    }
                                }
							}
                            // Applied even when DftEqp is empty, that is, when the row's employee
                            // has no equipment.
                            GridManager.Grd_Dft(2, Text2, Grid1, DftEqp);
						}
						break;
					case 4:
                        // On row 1, an empty column 4 defaults to ServInvComb[2]'s value taken as
                        // a number. This only happens when that value is above 0.
                        if (Grid1.Row == 1 && (MBString.Str_Num_Val(ServInvComb[2].Text) > 0) && Grid1.get_TextMatrix(Grid1.Row, 4).Trim().Length == 0)
						{
                            GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Num_Val(ServInvComb[2].Text).ToString().Trim());
						}
						break;
					case 5:
                        // Columns 5 and 6 default from Text1[21] and Text1[13] respectively, again
                        // only on row 1 and only into an empty cell.
                        if (Grid1.Row == 1 && Text1[21].Text.Length > 0 && Grid1.get_TextMatrix(Grid1.Row, 5).Trim().Length == 0)
                        {
                            GridManager.Grd_Dft(2, Text2, Grid1, Text1[21].Text.Trim());
                        }
						break;
					case 6:
                        if (Grid1.Row == 1 && Text1[13].Text.Length > 0 && Grid1.get_TextMatrix(Grid1.Row, 6).Trim().Length == 0)
                        {
                            GridManager.Grd_Dft(2, Text2, Grid1, Text1[13].Text.Trim());
                        }
						break;
					case 8: // Hours Column
						if(Grid1.get_TextMatrix(Grid1.Row, 8).Trim().Length == 0 && Grid1.get_TextMatrix(Grid1.Row, 6).Trim().Length > 0 && Grid1.get_TextMatrix(Grid1.Row, 7).Trim().Length > 0)
						{
							// The default is the Dte_Tim_Val difference between column 7 and
							// column 6, and it is filled only when both are present and column 8
							// is empty. A zero or negative result, for example an end before the
							// start, leaves the cell blank.
							lineItemHours = MBDate.Dte_Tim_Val(Grid1.get_TextMatrix(Grid1.Row, 7)) - MBDate.Dte_Tim_Val(Grid1.get_TextMatrix(Grid1.Row, 6), true);

							if(lineItemHours > 0)
							{
								GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(lineItemHours));
							}
						}
						break;
                    case 10:
                        // On row 1, columns 10, 11 and 12 copy columns 5, 6 and 7 of the same row
                        // when they are empty.
                        if (Grid1.Row == 1 && Grid1.get_TextMatrix(Grid1.Row, 10).Trim().Trim().Length == 0)
                        {
                            GridManager.Grd_Dft(2, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 5));
                        }
                        break;
                    case 11:
                        if (Grid1.Row == 1 && Grid1.get_TextMatrix(Grid1.Row, 11).Trim().Trim().Length == 0)
                        {
                            GridManager.Grd_Dft(2, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 6));
                        }
                        break;
                    case 12:
                        if (Grid1.Row == 1 && Grid1.get_TextMatrix(Grid1.Row, 12).Trim().Trim().Length == 0)
                        {
                            GridManager.Grd_Dft(2, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 7));
                        }
                        break;
                    case 13:
                        if (Grid1.get_TextMatrix(Grid1.Row, 13).Trim().Length == 0 && Grid1.get_TextMatrix(Grid1.Row, 11).Trim().Length > 0 && Grid1.get_TextMatrix(Grid1.Row, 12).Trim().Length > 0)
                        {
                            // Same calculation as column 8, using columns 11 and 12 and writing to
                            // column 13. Only a positive difference becomes the default.
                            timeCalculation = MBDate.Dte_Tim_Val(Grid1.get_TextMatrix(Grid1.Row, 12)) - MBDate.Dte_Tim_Val(Grid1.get_TextMatrix(Grid1.Row, 11), true);

                            if (timeCalculation > 0)
                            {
                                GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(timeCalculation));
                            }
                        }
                        break;
				}
			}
		}
	}
}
