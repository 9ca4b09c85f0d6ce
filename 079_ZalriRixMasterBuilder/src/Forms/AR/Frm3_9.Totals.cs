/*
 * Recalculates and lays out the footer of the Frm3_9 entry form and handles its window and grid
 * events. Clc_Ttl sums grid columns, applies rules that differ between the Contractor and Canada
 * editions, and writes every figure into the Text1 boxes as formatted text. Later steps read those
 * boxes back, so the displayed value is what feeds the next sum. Resize runs CompressTheForm,
 * which sizes and positions the header and footer boxes from the current width, and keeps the
 * custom fields window attached. The grid handlers pass most work to GridManager and share state
 * through bidItem, EntDta, Changes and the GlobalConstants window fields.
 */
using System;
using  System.Collections.Generic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.Messaging;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.CodePort;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	partial class Frm3_9
	{
		/// <summary>
		/// Fills the footer boxes from the grid and the override check box, then sets Changes to -1
		/// and clears RequiresCalculation. Both flags change only after every box has been written,
		/// so an exception partway through leaves them as they were.
		/// </summary>
		private void Clc_Ttl(NorveTor.SQL.Connection connection)
		{
			decimal Cst_Ttl = 0;
			decimal Tax = 0;
			// These three values stay zero and are passed by value to Lgr_Clc_Stx.
			int Stx_PrcOpn = 0;
			decimal Stx_Prc = 0;
			decimal Stx_Bse = 0;
			decimal Lbr_Ttl = 0;
			decimal Tot_Ttl = 0;
            decimal Spc_Ttl = 0;
            decimal Pct_Ttl = 0;
            decimal Pst_Base_Ttl = 0;
            decimal Non_Retainage_Total = 0;
            decimal Retainage_Total = 0;
            
			// Each pair sums one grid column with Grd_Ttl, formats it with no decimals argument,
			// and copies it to a second box. The mirrors are what the Canada branch reads, for
			// example Text1[60] for the column 17 sum and Text1[55] for the column 15 sum.
			Text1[8].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 7), 0);
			Text1[49].Text = Text1[8].Text;
			
			Text1[19].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 9), 0);
			Text1[54].Text = Text1[19].Text;
			
			Text1[20].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 11), 0);
			Text1[59].Text = Text1[20].Text;
			
			Text1[21].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 13), 0);
			Text1[50].Text = Text1[21].Text;
			
			Text1[22].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 15), 0);
			Text1[55].Text = Text1[22].Text;
			
			Text1[24].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 17), 0);
			Text1[60].Text = Text1[24].Text;
			
			Text1[25].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 19), 0);
			Text1[53].Text = Text1[25].Text;
			
			// Without an override, retention comes from the column 21 sum. With an override, the
			// typed value is kept, and Canada treats Text1[46] as the source while other editions
			// treat Text1[27] as the source.
			if(!this.chkRetentionTotalOverridden.Checked)
			{
				Text1[27].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 21), 0);
				Text1[46].Text = Text1[27].Text;
			}
			else
			{
				if(GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Text1[27].Text = Text1[46].Text;
				}
				else
				{
					Text1[46].Text = Text1[27].Text;
				}
			}

			// A blank override box is shown as "0.00", so the retention box is never empty when
			// later steps read it.
			if(this.chkRetentionTotalOverridden.Checked)
			{
				if(Text1[27].Text.Length == 0)
				{
					Text1[27].Text = "0.00";
				}
				if(Text1[46].Text.Length == 0)
				{
					Text1[46].Text = "0.00";
				}
			}

			// Row 0 is skipped; rows 1 through Rows-1 are summed.
			for(int Ctr = 1; Ctr <= Grid1.Rows - 1; Ctr++)
			{
				if(GateKeeper.GetProductEdition() == ProductEdition.Contractor)
				{
					// The first character of column 23 decides the bucket. Substring with Min
					// avoids an exception on empty text, and an empty cell gives "", so the row
					// goes to Spc_Ttl.
					if(Grid1.get_TextMatrix(Ctr, 23).Substring(0, System.Math.Min(Grid1.get_TextMatrix(Ctr, 23).Length, 1)) == "Y")
					{
						Lbr_Ttl += ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Ctr, 15));
					}
					else
					{
						Spc_Ttl += ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Ctr, 15));
					}
				}
				else if(GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					// The row's tax is recalculated first, so columns 21 and 22 are current before
					// they are read below.
					CalculateCanadaSalesTaxForGridRow(Ctr);
					decimal Amt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Ctr, 15));
					// Rows with a zero amount in column 15 add nothing to any Canada total.
					if(Amt != 0)
					{
						decimal prevHSTAndPSTAmount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Ctr, 21));
						decimal prevRetainageAmount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Ctr, 22));
						// Example: Amt 1000, column 21 = 130, column 22 = 50 gives 1000 - (130 -
						// 50) = 920.
						decimal Non_Retainage_Value = Amt - (prevHSTAndPSTAmount - prevRetainageAmount);

						decimal value;
						// Only rows flagged Y in column 24 count toward Non_Retainage_Total.
						// Otherwise value is 0, so the row can still reach Pst_Base_Ttl through
						// column 26 without adding to Retainage_Total.
						if(Grid1.get_TextMatrix(Ctr, 24).StartsWith("Y"))
						{
							Non_Retainage_Total += Non_Retainage_Value;
							value = Non_Retainage_Value;
						}
						else
						{
							value = 0;
						}
						// Pst_Base_Ttl takes the full row value. Retainage_Total takes value,
						// which is non-zero only when column 24 is also Y.
						if(Grid1.get_TextMatrix(Ctr, 26).StartsWith("Y"))
						{
							Pst_Base_Ttl += Non_Retainage_Value;
							Retainage_Total += value;
						}
						if(Grid1.get_TextMatrix(Ctr, 28).StartsWith("Y"))
						{
							Spc_Ttl += Non_Retainage_Value;
						}
					}
				}
			}

			if(GateKeeper.GetProductEdition() == ProductEdition.Contractor)
			{
				Text1[31].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Lbr_Ttl, 0);
				Text1[32].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Spc_Ttl, 0);
				// Example: column 17 total 5000, retention 250, Text1[40] = 1000 gives Pct_Ttl
				// 4750 and Tot_Ttl 3750.
				Pct_Ttl = (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[24].Text) - ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[27].Text));

                Tot_Ttl = Pct_Ttl - ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[40].Text);
				Text1[28].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Tot_Ttl, 0);
				Text1[58].Text = Text1[28].Text;
			}
			else if(GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				// Text1[64] holds retention minus Text1[1], and it is read back further down as
				// compoundedTax. Both footer total boxes then copy the column 15 sum.
				Text1[64].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[46].Text) - ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text), 0);
				Pct_Ttl = (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[60].Text) - ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[46].Text));
				Text1[58].Text = Text1[55].Text;
				Text1[28].Text = Text1[58].Text;
			}

			// Pct_Ttl stays 0 for editions other than Contractor and Canada.
			Text1[36].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Pct_Ttl, 0);

			if(GateKeeper.GetProductEdition() == ProductEdition.Contractor)
			{
				// Tax is only computed when there is labor. Otherwise Tax stays 0 and the tax
				// boxes show zero.
				if(Lbr_Ttl != 0)
				{
					Tax = ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Clc_Stx(connection, Lbr_Ttl, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[14].Text), "3-2", Stx_PrcOpn, Stx_Bse, Stx_Prc, mbToolBar1.GetPeriodNumberFromButton(), mbToolBar1.GetPostingYearNumberFromButton());
				}
				Text1[29].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Tax, 0);
				Text1[62].Text = Text1[29].Text;

				// Sums the formatted box contents rather than the raw decimals, so the total
				// matches what is displayed.
				Cst_Ttl = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[31].Text) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[32].Text) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[29].Text);
				Text1[34].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Cst_Ttl, 0);
				Text1[63].Text = Text1[34].Text;
			}
			else if(GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				Text1[51].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Non_Retainage_Total);

				// Rounded to 2 places away from zero. Example: 1234.50 × 5 / 100 = 61.725 becomes
				// 61.73.
				decimal hstAmount = System.Math.Round(Non_Retainage_Total * this.gstRate / 100, 2, System.MidpointRounding.AwayFromZero);
				Text1[52].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(hstAmount);
				decimal gstAmount;
				// Example: Pst_Base_Ttl 1000, Retainage_Total 1000, gstRate 5, pstRate 7.
				// Compounded, this gives gst 50, a base of 1050 and PST 73.50. Otherwise the base
				// is 1000 and PST is 70. Unlike hstAmount, these products are not rounded before
				// formatting.
				if(this.isPstCompounded && Retainage_Total != 0)
				{
					gstAmount = Retainage_Total * this.gstRate / 100;
					Text1[47].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Pst_Base_Ttl + gstAmount);
					Text1[48].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur((Pst_Base_Ttl + gstAmount) * this.pstRate / 100);
				}
				else
				{
					Text1[47].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Pst_Base_Ttl);
					Text1[48].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Pst_Base_Ttl * this.pstRate / 100);
				}
				Text1[56].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Spc_Ttl);
				Text1[57].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Spc_Ttl * this.hstRate / 100);
				// Total tax is the sum of the displayed PST, HST and Spc_Ttl tax boxes, copied
				// into Text1[29].
				Text1[62].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[48].Text) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[52].Text) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[57].Text));
				Text1[29].Text = Text1[62].Text;

				decimal compoundedTax = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[64].Text);

				// Cost total is the column 15 sum minus Text1[64] plus the total tax.
				Cst_Ttl = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[55].Text) - compoundedTax + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[62].Text);
				Text1[63].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Cst_Ttl);
				Text1[34].Text = Text1[63].Text;
			}

			Changes = -1;
            this.RequiresCalculation = false;
        }

		private void Frm3_9_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			// Cancel is a local copy, so each cancelling path also writes it back to eventArgs.
			var Cancel = eventArgs.Cancel;
			var UnloadMode = eventArgs.CloseReason;

			int Status = 0;
			// Only these three close reasons prompt; any other reason closes without asking.
			if(UnloadMode == System.Windows.Forms.CloseReason.WindowsShutDown || UnloadMode == System.Windows.Forms.CloseReason.TaskManagerClosing
				 || UnloadMode == System.Windows.Forms.CloseReason.UserClosing)
			{
				// Frm_Ext_Msg receives the IsRecordChanged result. Status 2 stops the close.
				// Status 6 saves first and stops the close only if IsRecordChanged still reports
				// changes. Any other status lets the close go ahead.
				Status = FormManager.Frm_Ext_Msg(IsRecordChanged());
				if(Status == 2)
				{
					Cancel = true;
                    eventArgs.Cancel = Cancel;
					return;
				}
				else if(Status == 6)
				{
					// The FormClosingEventArgs is passed on as the save handler's event argument.
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if(IsRecordChanged() != 0)
					{
						Cancel = true;
                        eventArgs.Cancel = Cancel;
						return;
					}
				}
			}
		}

		private void Frm3_9_Resize(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Layout is skipped while the designer code is still building the controls.
			if (isInitializingComponent)
			{
				return;
			}
			
			// Drawing is off while Grd_Scrl repositions the grid's edit text box and button, so
			// the grid repaints once afterwards.
			Grid1.Redraw = false;
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			Grid1.Redraw = true;

            // The maximized state is recorded before the docked custom fields window is handled.
            _udfMan.IsParentMaximized = this.WindowState == FormWindowState.Maximized;
            if (_udfMan.IsBoltedEntryScreen)
            {
                //The parent form window is being maximized, so close the custom fields screen
                if (WindowState == FormWindowState.Maximized)
                {
                    if (customFields != null)
                    {
                        // The window is closed, its reference cleared, and SaveDocking is called
                        // with false, so a later restore does not move a closed window.
                        customFields.Close();
                        customFields = null;
                        _udfMan.SaveDocking(false);
                    }
                }
                else
                {
                    //The parent form window is being minimized, re-position the custom fields screen
                    if (customFields != null)
                    {
                        // The custom fields window is placed against the form's right edge with
                        // matching tops. Its height is capped to the form's height.
                        customFields.Left = this.Left + this.Width;
                        customFields.Top = this.Top;

                        if (customFields.Height > this.Height)
                        {
                            customFields.Height = this.Height;
                        }
                    }
                }
            }
			
			
			//fluid form code
			CompressTheForm();
			
			//	Let the form manager adjust the form's caption based
			//  upon the form window width (factoring in the presence or absence
			//  of the control box and maximize/minimize buttons.
			this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}
		
		private void Frm3_9_LocationChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Both checks are needed because LocationChanged can fire before the form has finished
			// loading.
			if (isInitializingComponent || (!this.HasLoaded))
			{
				return;
			}
            
			if (_udfMan.IsBoltedEntryScreen)
			{
				// Only a visible window is moved. Unlike Resize, the height is left alone here.
				if (customFields != null && customFields.Visible)
				{
					customFields.Left = this.Left + this.Width;
					customFields.Top = this.Top;
				}
			}
		}
		
		/// <summary>
		/// Sizes the three header columns and the four footer columns from the current form width,
		/// then positions each column from the right edge of the one before it. Widths must be set
		/// before the Left values that depend on them.
		/// </summary>
		private void CompressTheForm()
		{
			int vcExtra = 0;
			int extraTarget = 3;
			
			int defaultWidthDifference =  formDesignWidth - this.Width;
			// Example: design width 1000 and current width 940 give a difference of 60, so each
			// header box loses 20. A width above the design width makes the difference negative
			// and the boxes grow. Integer division drops the remainder.
			int shrinkTextBoxesBy = defaultWidthDifference / extraTarget; //divided evenly to all three columns to make it tidier
			
			int labelExpansionMinimum = 4; //this add a margin to the left of the text boxes
			int labelExpansionExtra = 3; //this fills up the remaining amount in the footer area
			int labelExpansionTotal = labelExpansionMinimum + labelExpansionExtra; //if I didn't do this, then the gap between the first three columns would keep widening as the labels expanded
			
			// Example: width 945 and minimum width 800 give 145 / 7 = 20 per box. The remainder of
			// 5 becomes vcExtra, which below adds one pixel to each of the four footer column
			// widths and to s4Left, but not to s5Left. A width below the minimum gives a negative
			// share, and the footer boxes become narrower than footerFieldMininumSize.
			int labelExpansionDivisible = (this.Width - formDesignMinimumWidth) / labelExpansionTotal;
			int footerAmountLeft = (this.Width - formDesignMinimumWidth) / labelExpansionTotal;
			
			// Once the gap share passes its cap, the excess is moved into the box widths. Example:
			// 350 / 7 = 50 with a cap of 30 gives temp = 20 × 3 = 60. The gap becomes 30 and each
			// box grows by 50 + 60 / 4 = 65. vcExtra stays 0 on this path.
			if (footerAmountLeft > this.maximumLabelExpansionAmount)
			{
				int temp = (footerAmountLeft - this.maximumLabelExpansionAmount) * labelExpansionExtra;
				
				footerAmountLeft = this.maximumLabelExpansionAmount;
				
				labelExpansionDivisible += temp / labelExpansionMinimum;
				labelExpansionTotal = labelExpansionMinimum;
			}
			else
			{
				vcExtra = (this.Width - formDesignMinimumWidth) % labelExpansionTotal;
			}
			
			//update the columns to the right of column one
			//let the text boxes in the first column shrink) so all of the textboxes are narrower than they were in the designer
			Text1[6].Width = textBoxDesignWidth - shrinkTextBoxesBy;
			Text1[12].Width = textBoxDesignWidth - shrinkTextBoxesBy;
			Text1[7].Width = textBoxDesignWidth - shrinkTextBoxesBy;
			Text1[4].Width = mediumTextBoxDesignWidth - shrinkTextBoxesBy;
			Text1[11].Width = mediumTextBoxDesignWidth - shrinkTextBoxesBy;
			Text1[10].Width = mediumTextBoxDesignWidth - shrinkTextBoxesBy;
			Text1[35].Width = mediumTextBoxDesignWidth - shrinkTextBoxesBy;
			Text1[30].Width = mediumTextBoxDesignWidth - shrinkTextBoxesBy;
			Text1[13].Width = mediumTextBoxDesignWidth - shrinkTextBoxesBy;
		
			// Column two starts after column one's new right edge, and column three after column
			// two. The check box sits one pixel to the right of column three.
			int s2Left = Text1[6].Left + Text1[6].Width + spaceBeforeColumnTwo;
			Text1[4].Left = s2Left;
			Text1[11].Left = s2Left;
			Text1[10].Left = s2Left;
			
			//do the same for the third column
			int s3Left = (Text1[4].Left + Text1[4].Width + spaceBeforeColumnThree);
			Text1[35].Left = s3Left;
			Text1[30].Left = s3Left;
			Text1[13].Left = s3Left;
			Check1[0].Left = s3Left + 1;

            //Add 1 pixel to column 1 to ensure that the rightmost-alighned column(s) do not get clipped at ~1% zoom.
            int columnExtra = (vcExtra >= 1 ? 1 : 0);

			// First / Left column
			Text1[38].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[29].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[45].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[50].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[46].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[58].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);

            columnExtra = (vcExtra >= 2 ? 1 : 0);
			
			// Second / Middle column
			Text1[8].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[21].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[25].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[31].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[49].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[55].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[51].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[52].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[64].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);

            columnExtra = (vcExtra >= 3 ? 1 : 0);
			
			// Third / Right column
			Text1[19].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[22].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[27].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[32].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[54].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[60].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[47].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[48].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[62].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);

            columnExtra = (vcExtra >= 4 ? 1 : 0);
			
			Text1[20].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[24].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[28].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[34].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[59].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[53].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[56].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[57].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			Text1[63].Width = footerFieldMininumSize + labelExpansionDivisible + (columnExtra);
			
			//get the position of the text boxes
			int s4Left = (Text1[38].Left + Text1[38].Width + spaceBetweenFooterColumns + footerAmountLeft);
            s4Left += (vcExtra >= 5 ? 1 : 0);

			Text1[8].Left = s4Left;
			Text1[21].Left = s4Left;
			Text1[25].Left = s4Left;
			Text1[31].Left = s4Left;
			Text1[49].Left = s4Left;
			Text1[55].Left = s4Left;
			Text1[51].Left = s4Left;
			Text1[52].Left = s4Left;
			Text1[64].Left = s4Left;
			
			int s5Left = (Text1[8].Left + Text1[8].Width + spaceBetweenFooterColumns + footerAmountLeft);
            s5Left += (vcExtra >= 6 ? 1 : 0);

			Text1[19].Left = s5Left;
			Text1[22].Left = s5Left;
			Text1[27].Left = s5Left;
			Text1[32].Left = s5Left;
			Text1[54].Left = s5Left;
			Text1[60].Left = s5Left;
			Text1[47].Left = s5Left;
			Text1[48].Left = s5Left;
			Text1[62].Left = s5Left;
			
			int s6Left = (Text1[19].Left + Text1[19].Width + spaceBetweenFooterColumns + footerAmountLeft + 6); //extra 6 pixels put the last column over a bit

			// When the last column is narrower than its MaximumSize width, or would run past the
			// grid's right edge less a 12-pixel DPI-scaled margin, it is right-aligned to that
			// margin instead.
			if (Text1[20].Width < Text1[20].MaximumSize.Width || s6Left + Text1[20].Width > Grid1.Right - (int)(12 * GlobalConstants.dpiFactor))
			{
				s6Left = Grid1.Right - (int)(12 * GlobalConstants.dpiFactor) - Text1[20].Width;
			}
			
			Text1[20].Left = s6Left;
			Text1[24].Left = s6Left;
			Text1[28].Left = s6Left;
			Text1[34].Left = s6Left;
			Text1[59].Left = s6Left;
			Text1[53].Left = s6Left;
			Text1[56].Left = s6Left;
			Text1[57].Left = s6Left;
			Text1[63].Left = s6Left;
		}
		
		private void Frm3_9_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Handlers are removed from every top-level menu item before the form is unregistered
            // through Frm_Unl_Glb.
            foreach (ToolStripMenuItem item in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(item);
			}
            this.popup.Dispose();
            this._dropMan.Dispose();
			FormManager.Frm_Unl_Glb(this);
			// The shared window filter and source set by the grid handlers are reset so they do
			// not carry over to the next lookup.
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;

            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
		}

        private void Grid1_ColResize(object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }		
		
		private void Grid1_ColumnHeaderDblClick(object eventSender, System.EventArgs eventArgs)
		{	
			// Sorting may update sortedEditableGridWithLineNum through the ref argument. The
			// multi-selection is then cleared and the current row and headers are repainted.
			GridManager.Grd_Srt(Grid1, false, ref this.sortedEditableGridWithLineNum);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}
		
		private void Grid1_DblClick(object eventSender, System.EventArgs eventArgs)
		{
			// Column 1 needs a job. Its record number becomes the shared filter "recnum = n", and
			// WndSrc is set to 1 before Grd_Dbc runs.
			if (Grid1.Col == 1)
			{
				if (Text1[6].Text == "")
				{
					MBMessageBox.mbMsgBox("You need to first enter a job!");
					return;
				}
				GlobalConstants.WndSql = "recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString();
				GlobalConstants.WndSrc = 1;
			}
			GridManager.Grd_Dbc(Grid1, Text2);
		}
		
		private void Grid1_EnterCell(object eventSender, System.EventArgs eventArgs)
		{
			// The entered text is saved twice: bidItem is compared in LeaveCell for column 1, and
			// EntDta in LeaveCellSpecial for column 21.
			bidItem = Grid1.CtlText;
			EntDta = Grid1.CtlText;
		}
		
		private void Grid1_Enter(object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Gfc(Grid1);
		}

        private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {
            int rowIdColumn;
            int lbVal = 0;
            int prevSelCol;
            int endSelCol;
            int prevSelRow;
            int endSelRow;
            bool previousEntryWasModified;
            string clmFld;
            Keys KeyCode = eventArgs.KeyCode;
            int Shift = EventArgsTranslator.GetVB6ModifierValueFromKey(eventArgs.Modifiers);

            // KeyDownEvent handler for Grid that prevents users from deleting the Unit Price for Lines with previous QTY amounts.
            // Cases: 19018 and 22346 
            if (KeyCode == Keys.F12)
            {
                // F12 on a cell with change history shows that history. The row's record id is in
                // the last grid column, and entries are matched on both that id and the column's
                // field name. The key is consumed even when nothing matches.
                if (this.Grid1.CurrentCellHasChangeHistory)
                {
                    rowIdColumn = Grid1.Cols - 1;
                    clmFld = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                    List<FieldChange> histories = this.gridHistories.FindAll(delegate(FieldChange x) { return x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == clmFld; });
                    if (histories.Count > 0)
                    {
                        RecordHistory.ShowFieldHistory(histories, histories[0].DataField, "Row", Grid1.Row.ToString(), this);
                    }
                    eventArgs.Handled = true;
                    return;
                }
            }

            if (Grid1.Col == 1)
            {
                switch (KeyCode)
                {
                    case Keys.MButton:
                    case Keys.XButton1:
                    case Keys.XButton2:
                    case Keys.F4:
                    case Keys.F5:
                    case Keys.F6:
                    case Keys.F8:
                    case Keys.F9:
                        {
                            // Str_Num_Val turns the job text into a number, so "0" here covers a
                            // blank, zero or non-numeric job. The handler then stops before any
                            // other key processing.
                            GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString();
                            if (GlobalConstants.JobAct == "0")
                            {
                                MBMessageBox.mbMsgBox("You need to first enter a job!");
                                return;
                            }
                            GlobalConstants.WndSql = "recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString();
                            GlobalConstants.WndSrc = 1;
                            break;
                        }
                }
            }

			// F8 with a single cell selected opens the pick list on its own connection, which is
			// disposed afterwards. Every other key goes through the editing path.
			if (KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pck_Lst(connection);
				}
			}
			else
			{
				// The selection bounds are swapped when needed, so the loops below always run from
				// the lower index to the higher one.
				prevSelCol = Grid1.Col;
				endSelCol = Grid1.ColSel;
				if (prevSelCol > endSelCol)
				{
					ZalriRix.NumberUtilities.MBNumber.Swp_Num_Int(ref prevSelCol, ref endSelCol);
				}
				
				prevSelRow = Grid1.Row;
				endSelRow = Grid1.RowSel;
				if (prevSelRow > endSelRow)
				{
					ZalriRix.NumberUtilities.MBNumber.Swp_Num_Int(ref prevSelRow, ref endSelRow);
				}
				
				// Delete, and V or X with a modifier value of 2 (the cut and paste keys named in
				// the message), are refused when the range includes column 5 and Chk_Prv_Qty
				// returns -1.
				if (KeyCode == Keys.Delete || ((KeyCode == Keys.V || KeyCode == Keys.X) && Shift == 2))
				{
					//if any of the cells in the selected range of the grid are the unit price column then throw the error message
					for (int col = prevSelCol; col <= endSelCol; col++)
					{
						if (col == 5 && Chk_Prv_Qty() == -1)
						{
                            MBMessageBox.mbMsgBox("Delete, cut and paste are not allowed on the Unit Price column for lines with amounts in the Previous Quantity column.");
                            return;
						}
					}
				}
				
				previousEntryWasModified = false;
				// Clearing retention in column 21 by Delete or cut marks the cells as overridden
				// with true. The flag defers the tidy-up until Grd_Dwn has applied the key.
				if (GridManager.Grd_Edt(Grid1, false))
				{
					if (KeyCode == Keys.Delete || (KeyCode == Keys.X && Shift == 2))
					{
						if (Grid1.Col == 21)
						{
						     // any amount deleted in this column indicates an override:
                            SetOverriddenGridCells(true);

							previousEntryWasModified = true;
						}
					}
				}
				
				// Grd_Dwn does the actual key handling and may update Changes through the ref
				// argument.
				GridManager.Grd_Dwn(ref lbVal, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
				
				if (previousEntryWasModified)
				{
					// after entry, tidy up the data .. it shouldn't have a null value.
					for (int line = prevSelRow; line <= endSelRow; line++)
					{
						// Overridden rows, flagged Y in column 32, that were left blank in column
						// 21 get "0.00". Retention is then recalculated for the whole selected row
						// range.
						if (Grid1.Col == 21 && Grid1.get_TextMatrix(line, 32).StartsWith("Y") && Grid1.get_TextMatrix(line, Grid1.Col).Length == 0)
						{
                            Grid1.set_TextMatrix(line, Grid1.Col, "0.00");
						}
					}

                    RecalculateRetention(prevSelRow, endSelRow);
				}
				
                if (this.IsShowingSecurity)
                {
					FormManager.UpdateSecurityIndicator(Grid1);
				}
			}
		}
		
		private void Grid1_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
		}
		
		private void Grid1_LeaveCell(object eventSender, System.EventArgs eventArgs)
		{
            string prvTxt = string.Empty;
            string untDsc = string.Empty;
            string prv = string.Empty;
            string condition = string.Empty;

			if (Grid1.Col == 1)
			{
				// The item lookup runs only while the grid is redrawing and the item number in
				// column 1 differs from the one saved on entry.
				if (Grid1.Redraw)
				{
					if (bidItem != Grid1.get_TextMatrix(Grid1.Row, 1))
					{
						using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
                            condition = ZalriRix.StringUtilities.MBString.Str_Pad_Str(ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)).ToString(), " ", 10) + ZalriRix.StringUtilities.MBString.Str_Pad_Str(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString().Trim(), " ", 10);
							
							System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
							parameters.Add("itmnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)).ToString());
							parameters.Add("recnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString());
							// GetField looks up the bid item by item number and job record number
							// and returns tab-separated fields.
							prv = ZalriRix.DataAccess.MiddleMan.GetField(connection, "biditm", "itmcde,untdsc", parameters);

                            // Each pass takes two fields, so when several pairs are returned the
                            // last pair wins. With no match, both strings stay empty and columns 2
                            // and 4 are cleared.
                            while (prv.Length > 0)
							{
								untDsc = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref prv, "\t");
								prvTxt = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref prv, "\t");
							}
							
							Grid1.set_TextMatrix(Grid1.Row, 2, untDsc);
							Grid1.set_TextMatrix(Grid1.Row, 4, prvTxt);
						}
					}
					// bidItem is refreshed so leaving the same cell again without a change does
					// not query again.
					bidItem = Grid1.CtlText;
				}
			}
			GridManager.Grd_Lvc(Grid1);

		}
		
		private void Grid1_LeaveCellSpecial(object eventSender, System.EventArgs eventArgs)
		{
			if (Grid1.Redraw)
			{
                if (Grid1.Col == 21)
                {
                    // Changes to column 21 are validated over Row to RowSel. A failed validation
                    // returns before the blank-to-"0.00" step below.
                    if (EntDta != Grid1.CtlText)
                    {
                        if (!this.ValidateRetentionAmount(Grid1.Row, Grid1.RowSel))
                        {
                            return;
                        }
					    
                        //any amount keyed in this column indicates an override:
                        SetOverriddenGridCells(false);

                        RecalculateRetention(Grid1.Row, Grid1.RowSel);
						
                        //once you change the retention amount (for good or bad) you can't remove the overridden status
                    }
					
                    //if you leave the override ret. amount column with nothing in it, then the value should be zero
                    if (Grid1.CtlText == "" && Grid1.get_TextMatrix(Grid1.Row, 32).StartsWith("Y"))
                    {
                        Grid1.set_TextMatrix(Grid1.Row, Grid1.Col, "0.00");
                    }
                }
			}
		}
		
		private void Grid1_Leave(object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}
		
		private void Grid1_MouseDownEvent(object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
            float X = eventArgs.X; //Cast to match VB6
            float Y = eventArgs.Y;
            string skp_Txt = string.Empty;
			
			// When Chk_Prv_Qty returns -1, the skip text "4,6" is passed to Grd_Mse_Dwn; otherwise
			// it gets an empty string. The float coordinates are truncated back to int for the
			// Point.
			if (Chk_Prv_Qty() == -1)
			{
				skp_Txt = "4,6";
			}
			
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, skp_Txt, ref this.TextPop, new Point((int)X, (int)Y),ref this.popup);
		}
		
		private void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
		{
            // Status bar item 1 shows the sum of the selected cells and is refreshed on every
            // selection change.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}
    }
}
