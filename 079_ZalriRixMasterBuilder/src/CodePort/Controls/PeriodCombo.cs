using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	/// <summary>
	/// This is a standard combo box with additional characteristics that will help it to fit into MasterBuilder.
	/// Misc:
	/// This control object is a COPY of the standard PeriodCombo in MasterBuilder, ported to C#;
	/// see projects\contractor\common\controls\generalcontrols.
	/// THERE MUST NO REFERENCES TO ANYTHING BUT EXTERNAL CONTROLS USED BY THE CONTRACTOR APP
	/// IN THIS FILE! - the app is what includes it, not visa versa
	/// </summary>
	public class PeriodCombo : ComboBox
	{
		// Member variable for keeping track of changes made to the data on the screen.
		private bool mDataChanged = false;
		private Label mDynamicLabel;
		private string mDataField = string.Empty;


		/// <summary>
		/// This is a list of the period, year, and other data associated with those elements in the drop down
		/// </summary>
		private SortedList<int, int> mItemData = new SortedList<int, int>();

		#region Methods for processing events, screen and resizing

		/// <summary>
		/// constructor
		/// </summary>
		public PeriodCombo()
		{
			// Tag is given a non-null value so that the Tag.ToString() checks in the label code
			// are safe.
			if (Tag == null)
			{
				Tag = string.Empty;
			}

			// The list shows 13 rows plus a small border scaled for screen DPI.
			DropDownHeight = ItemHeight * 13 + (int)(4 * GlobalConstants.dpiFactor);

			// Attach event
			SelectedValueChanged += OnSelectedValueChanged;

			//Empty ContextMenu - we don't need a right-click menu.
			ContextMenu = new ContextMenu();
		} // end constructor


		/// <summary>
		/// This routine is called whenever the value of the control is changed.  Once this is called
		/// the control knows that the data on the screen has been modified and the DataChanged flag is set.
		/// </summary>
		/// <param name="sender">The object that was selected.</param>
		/// <param name="e">The event of the object selection.</param>
		void OnSelectedValueChanged(object sender, EventArgs e)
		{
			DataChanged = true;
		} // end OnSelectedValueChanged


		private int GetTopOffset()
		{
			// Keep this value for future formatting adjustments.
			return 4;
		}


		/// <summary>
		/// Get the offset to use for the dynamic label.
		/// </summary>
		/// <returns>The left offset as an integer.</returns>
		private int GetLeftPadding()
		{
			// Keep this value for future formatting adjustments.
			return 4;
		}

		protected override void OnMove(EventArgs e)
		{
			base.OnMove(e);
			MoveDynamicLabel();
		}

		/// <summary>
		/// Move the dynamic label, if it exists, to the left-hand side of the control and keep it
		/// aligned with the control if the control is moved.
		/// </summary>
		protected void MoveDynamicLabel()
		{
			// While the tag holds "SuppressLabelMove", a move of the combo does not reposition the
			// label. && binds tighter than ||, so this is null label OR suppressed tag.
			if (mDynamicLabel == null || Tag != null && Tag.ToString() == "SuppressLabelMove")
			{
				return;
			}

			// The label is placed to the left of the combo, ending 4 pixels before it, and lowered
			// 4 pixels so its text lines up with the combo's text.
			mDynamicLabel.Location = new System.Drawing.Point((Location.X - mDynamicLabel.Width) - GetLeftPadding(), Top + GetTopOffset());
		}

		/// <summary>
		/// This function will update/create the dynamic label for a control. This should be the only place
		/// where mDynamicLabel is ever referenced/created anywhere.
		/// </summary>
		/// <param name="text">The text that needs to be there.</param>
		/// <param name="color">The color of the test. It it's blue then OLS still needs to report so prefix with *.</param>
		public void UpdateDynamicLabel(string text, System.Drawing.Color color)
		{
			// Check to see if the label is actually present.
			if (mDynamicLabel == null)
			{
				mDynamicLabel = new Label();
			}

			// Blue is used only as a signal to add the "* " prefix. The label itself is drawn in
			// the normal control text colour.
			if (color == System.Drawing.Color.Blue)
			{
				text = "* " + text;
				color = System.Drawing.SystemColors.ControlText;
			}

			mDynamicLabel.AutoSize = true;
			mDynamicLabel.Text = text;
			mDynamicLabel.ForeColor = color;
			// The label joins the combo's current parent. If this is called before the combo has a
			// parent, Parent is null and the label is not shown.
			mDynamicLabel.Parent = Parent;
			// The suppress tag is cleared first so this call repositions the label. It is set
			// again below if the parent auto-scrolls.
			if (Tag != null && Tag.ToString() == "SuppressLabelMove")
			{
				Tag = string.Empty;
			}
			MoveDynamicLabel();

			// if we are sitting on top of a scrollable control (our parent) then
			// set this isolate label so that it does not dynamically move as the 
			// scrollable control scrolls.
			if (Parent is ScrollableControl && ((ScrollableControl)Parent).AutoScroll)
			{
				Tag = "SuppressLabelMove";
			}
		}
		#endregion

		#region Public properties

		/// <summary>
		/// This will emulate the old Index Property used for control arrays for cases
		/// in the ported code that need this.
		/// </summary>
		public int Index
		{
			get
			{
				return ControlArrays.GetControlIndex(this);
			}
		} // end Property Index


		#region Control Array and DataChanged methods

		/// <summary>
		/// This routine finds out if the current control is a control array element.  If it is
		/// a control array element, it will be true; otherwise it will be false.
		/// </summary>
		/// <returns>Yes if part of a control array; no otherwise.</returns>
		public bool IsControlArray 
		{
			get
			{
				return ControlArrays.IsControlArray(this);
			}
		}


		/// <summary>
		/// DataChanged property.
		/// </summary>
		public bool DataChanged
		{
			get
			{
				return mDataChanged;
			}
			set
			{
				mDataChanged = value;
			}
		}

		public string DataField { get { return mDataField; } set { mDataField = value; } }
		#endregion
		#endregion

		/// <summary>
		/// Replicates the functionality of DefaultCombo for PeriodCombo. Also ensures the selection
		/// cannot be changed if is required
		/// </summary>
		/// <param name="text">Text to look for in list</param>
		public void SetSelectionToFixedText(string text)
		{
			// Without the enable argument, the control ends up disabled after a match.
			SetSelectionToFixedText(text, false); // By default the control stays locked, if you actually want it to be free, there is an overload
		}

		/// <summary>
		/// Replicates the functionality of DefaultCombo for PeriodCombo. Also ensures the selection
		/// cannot be changed if is required
		/// </summary>
		/// <param name="text">Text to look for in list</param>
		/// <param name="enable">Whether to enable or disable the control afterwards</param>
		public void SetSelectionToFixedText(string text, bool enable)
		{
			for (int k = 0; k < Items.Count; k++)
			{
				// Every match is applied, so if there are duplicate texts the last one wins. If no
				// text matches, the selection and Enabled are left unchanged.
				if (Items[k].ToString().Equals(text, StringComparison.OrdinalIgnoreCase))
				{
					SelectedIndex = k;
					Enabled = enable;
				}
			}
		}

		/// <summary>
		/// Sets specific additional int data for a specific item in the list
		/// </summary>
		/// <param name="index">This is the index of the list item you want to access</param>
		/// <param name="data">This is the additional information to store</param>
		public void SetItemData(int index, int data)
		{
			// Assigning to an index that already has data replaces it rather than adding a
			// duplicate.
			mItemData[index] = data;
		}

		/// <summary>
		/// Retrieves the specific item data from a specific location
		/// </summary>
		/// <param name="index">This is the index of the list item you want to access</param>
		/// <returns>Actual index value if one is found, 0 otherwise</returns>
		public int GetItemData(int index)
		{
			int ret = 0;
			if (mItemData.TryGetValue(index, out ret))
			{
				return ret;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// This populates the combo box with the accounting periods.
		/// </summary>
		/// <param name="connection">This is a reference to the connection being used.</param>
		/// <param name="requirePeriodEntry">This parameter indicates whether a standard
		/// empty item will be added to the combo box.</param>
		public void PopulateCombo(Connection connection, bool requirePeriodEntry)
		{
			PopulateCombo(connection, requirePeriodEntry, false);
		} // end PopulateCombo


		/// <summary>
		/// This populates the combo box with the accounting periods.
		/// </summary>
		/// <param name="connection">This is a reference to the connection being used.</param>
		/// <param name="requirePeriodEntry">This parameter indicates whether a standard
		/// empty item will be added to the combo box.</param>
		/// <param name="skipDefault">If true, setting the default period will be ignored, even if it
		/// happens to be corrected after being ignored. Only set this to true if you intentionally know
		/// that the default period is somewhere else.</param>
		public void PopulateCombo(Connection connection, bool requirePeriodEntry, bool skipDefault)
		{
			// Clearing the items leaves any SetItemData values in place. They are keyed by index
			// and are not cleared here.
			Items.Clear();
			List<PeriodStatus> periodStatuses = PeriodHelper.GetPeriodStatuses(connection, false);

			// The blank entry is added only when the ledger has periods and an entry is not
			// required, so a required combo always shows a real period.
			if (periodStatuses.Count > 0 && !requirePeriodEntry)
			{
				Items.Add(string.Empty);
			}
			foreach (PeriodStatus ps in periodStatuses)
			{
				//
				// Determine the calendar month and year and then create the string for display
				string calendarMonthAndYear = PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, ps.Year, ps.Period, true);
				string period = string.Empty;
				// The period is padded to two digits so every item has the same width and the year
				// always starts at the same character offset, e.g. period 3 shows as "03".
				if (ps.Period < 10)
				{
					period = "0" + ps.Period.ToString();
				}
				else
				{
					period = ps.Period.ToString();
				}
				// Period and year are separated by exactly three spaces, and the calendar text
				// must stay last, inside parentheses. SelectedItemYear and DefaultCombo parse this
				// layout, so change them together with it.
				Items.Add(period + "   " + ps.Year.ToString() + "   (" + calendarMonthAndYear + ")");
			}
			// DefaultCombo runs after all items are added. Setting SelectedIndex fires
			// SelectedValueChanged, which sets DataChanged to true, so callers must reset the flag
			// after populating if they track user edits.
			if (!skipDefault)
			{
				// Default combo selection.
				DefaultCombo(this, LedgerProps.DefaultPeriod.ToString());
			}
		} // end PopulateCombo

		/// <summary>
		/// Returns the selected period from the combo box.
		/// </summary>
		/// <returns>Period portion of period combo selected item.</returns>
		public int SelectedItemPeriod()
		{
			// The text starts with the two-digit period, so reading the leading number returns the
			// period. The blank item gives 0.
			return (int)MBString.Str_Num_Val(this.Text);
		} // end SelectedItemPeriod

		/// <summary>
		/// Returns the selected year from the period combo.
		/// </summary>
		/// <returns>Year portion of period combo selected item.</returns>
		public int SelectedItemYear()
		{
			// Relies on the fixed item layout "PP   YYYY   (...)": the year starts after the
			// 2-digit period and 3 spaces, and the length counts up to the space before "(". For
			// "03   2024   (Mar 2024)" this gives "  2024  ". It throws on the blank item or any
			// text without "(".
			string yearStripped = this.Text.Substring(3, this.Text.IndexOf("(") - 4);
			return (int)MBString.Str_Num_Val(yearStripped);
		} // end SelectedItemYear()

		/// <summary>
		/// This routine is used to select the item in a combo box that has the same value as defined
		/// within the variable dft.
		/// </summary>
		/// <param name="comboX">The combo box on which a default selection should be made.</param>
		/// <param name="dft">The default selection value to indicate what item in the combo box will 
		/// become "selected" once this routine finishes.</param>
		public static void DefaultCombo(PeriodCombo comboX, string dft)
		{
			int done = 0;
			int reqPeriod = 0;

			if (comboX.Items.Count > 0)
			{
				string specText = string.Empty;
				int reqYear = 0;

				// A default that contains "(" is taken as a full item text and compared
				// case-insensitively. Anything else is read as a period number in the current
				// fiscal year.
				if (dft.Contains("("))
				{
					specText = dft;
				}
				else
				{
					// What is the period that we are looking for?
					if (dft.Length > 0)
					{
						reqPeriod = (int)MBString.Str_Num_Val(dft);
					}
					else
					{
						reqPeriod = LedgerProps.DefaultPeriod;
					}

					// The fiscal year is read on a short-lived connection of its own, not the one
					// passed to PopulateCombo.
					using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
					{
						reqYear = PeriodHelper.GetCurrentFiscalYear(con);
					}
				}

				for (int i = 0; i <= comboX.Items.Count - 1; i++)	
				{ // Loop thru the entire list.
					if (specText.Length > 0)
					{ // This path selects a specific string.
						if (!Convert.ToString(comboX.Items[i]).ToUpper().Equals(specText.ToUpper()))
						{
							continue;
						}
						comboX.SelectedIndex = i;
						done = -1;
						break;
					}
					else
					{ // This path selects based on a period number.
						string temp = Convert.ToString(comboX.Items[i]);
						// Str_Nxt_Stx removes the period and the first space from temp, leaving "
						// 2024   (...)". The leading spaces are trimmed next, so the year parses
						// from the front.
						string tempYear = MBString.Str_Nxt_Stx(ref temp, " "); // Strip the period from the front of the string - it is before the first space
						temp = temp.TrimStart();
						int year = (int)MBString.Str_Num_Val(temp); // Extract the year from the string - it should be after the first space
						// The period is read from the whole item text, so the blank item gives 0
						// and only matches a requested period of 0 in a year that also matches,
						// which its parsed year of 0 normally prevents.
						if (MBString.Str_Num_Val(Convert.ToString(comboX.Items[i])) == reqPeriod && year == reqYear)
						{
							comboX.SelectedIndex = i;
							done = -1;
							break;
						}
					}
				}
				// When nothing matches, the first item is selected. This is the blank entry when
				// PopulateCombo added one, otherwise the earliest period listed.
				if (done == 0)
				{
					comboX.SelectedIndex = 0;
				}
			}
			else
			{
				comboX.SelectedIndex = -1;
			}
		} // end method DefaultCombo
	}
}
