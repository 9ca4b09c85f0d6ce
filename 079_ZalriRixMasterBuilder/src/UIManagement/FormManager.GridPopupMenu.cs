/*
 * Builds and configures the right-click popup menu for an MBGrid, and also holds other form
 * helpers. Frm_Mak_Pop rebuilds the form's Mnu_Pop item array into a fixed layout of 31 entries.
 * It sorts the grid selection into one of three kinds: a single cell, a full single column, or a
 * full range of several columns. Each entry is then shown, captioned or hidden from that kind, the
 * grid flags, the clipboard, the sort state and form-specific checks; the caller's disable list
 * and separator cleanup come last. The other methods find, count or close open forms by name or
 * handle, check and set screen and option security, apply gatekeeper and DPI rules as controls
 * load, and work out the next request number for a job and phase.
 */
namespace ZalriRix.MasterBuilder.UIManagement
{
	internal partial class FormManager
	{

		/// <summary>
		/// Index layout: 0 lookup/calendar/quick list, 1 detail, 2 pick list, 4-6 cut/copy/paste,
		/// 8-10 insert, cut and clear rows, 12-14 column show/hide and save view, 16-19 autofit,
		/// sorts and find, 21-22 Enter direction, 24 Outlook, 26 row tag, 28-30 eTakeoff. Indices
		/// 3, 7, 11, 15, 20, 23, 25 and 27 are separators. Each one is hidden when the group it
		/// leads ends up with nothing visible.
		/// </summary>
		public static void Frm_Mak_Pop(System.Windows.Forms.Form FormX, MBGrid GridX, string DisableList, bool hasEmailColumn, string tableDotField)
		{
			// The first four flags record whether a separator-led group still has an available
			// item after the disable list is applied. They decide whether separators 7, 11, 15 and
			// 20 stay.
			bool BtnIsAvailable = false, CopyIsAvailable = false, EnterIsAvailable = false, CursorIsAvailable = false, EtakeoffIsAvailable = false;
			string ClipString = "";
			int EndRow = 0, EndCol = 0, StartRow = 0, StartCol = 0;
			string GridColumnName = "";
			// At most one of these three is set; a partial range such as rows 2 to 5 in one column
			// sets none of them.
			bool GridRowSelectionOnly = false, SingleColSelected = false, WholeGridSelected = false;
			// Wrapping the list in commas lets the IndexOf test below match whole indices only,
			// e.g. "1,12" becomes ",1,12," so ",2," is not found inside 12. Inner entries must not
			// have spaces around their commas, or they will not match.
			DisableList = "," + DisableList.Trim() + ",";
			// Item 0 is the design-time entry whose Click handler is copied to every other menu
			// item.
			System.Windows.Forms.ToolStripItem[] _Popup = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<System.Windows.Forms.ToolStripItem[]>(FormX, "Mnu_Pop");
			if (_Popup != null && _Popup.Length > 0)
			{
				// A previous popup may have hidden item 0, so it is made available again before
				// its state is decided afresh.
				_Popup[0].Available = true;
			}
			// Everything past item 0 is unloaded so each call rebuilds from scratch and no Text,
			// Checked or Available state leaks from the previous popup.
			while (_Popup.Length > 1)
			{
				ZalriRix.MasterBuilder.CodePort.ControlArrays.Unload(ref _Popup, _Popup.Length - 1);
			}
			// Loads items 1 to 30 in index order, so each index in the layout lines up with its
			// Load call. Separators get no handler; every menu item gets item 0's Click handler,
			// so all entries reach the same form handler.
			for (int i = 1; i <= 30; i++)
			{
				if (i == 3 || i == 7 || i == 11 || i == 15 || i == 20 || i == 23 || i == 25 || i == 27)
				{
					ZalriRix.MasterBuilder.CodePort.ControlArrays.Load<System.Windows.Forms.ToolStripItem, System.Windows.Forms.ToolStripSeparator>(ref _Popup, i);
				}
				else
				{
					ZalriRix.MasterBuilder.CodePort.ControlArrays.Load<System.Windows.Forms.ToolStripItem, System.Windows.Forms.ToolStripMenuItem>(ref _Popup, i);
					ZalriRix.MasterBuilder.CodePort.ControlArrays.CopyToolStripItemEventHandler<System.EventHandler>(_Popup[i], _Popup[0], FormX, "Click");
				}
			}

			// Stores the rebuilt array back in the form's Mnu_Pop field, so the form's click
			// handling sees the same items configured below.
			ZalriRix.MasterBuilder.CodePort.TypeResolver.SetReflectedFieldOnForm<System.Windows.Forms.ToolStripItem[]>(FormX, "Mnu_Pop", _Popup);

			// The row 0 header text is used in the sort captions; a leading "* " is stripped, so
			// "* Cost" becomes "Cost".
			GridColumnName = GridX.get_TextMatrix(0, GridX.Col);
			if (GridColumnName.StartsWith("* "))
			{
				GridColumnName = GridColumnName.Substring(2);
			}

			// Row and RowSel follow the direction of the drag, so they are swapped when needed.
			// For example, dragging from row 9 up to row 3 gives StartRow 3 and EndRow 9; columns
			// are handled the same way below.
			StartRow = GridX.Row;
			EndRow = GridX.RowSel;
			if (EndRow < StartRow)
			{
				ZalriRix.NumberUtilities.MBNumber.Swp_Num_Lng(ref StartRow, ref EndRow);
			}

			StartCol = GridX.Col;
			EndCol = GridX.ColSel;
			if (EndCol < StartCol)
			{
				ZalriRix.NumberUtilities.MBNumber.Swp_Num_Lng(ref StartCol, ref EndCol);
			}

			// A selection running from the first non-fixed row to the last row covers whole
			// columns. With FixedRows 1 and Rows 20, rows 1 to 19 across columns 2 to 4 set
			// WholeGridSelected. Rows 1 to 19 in column 2 alone set GridRowSelectionOnly, whatever
			// that flag's name suggests.
			if (StartRow == GridX.FixedRows && EndRow == GridX.Rows - 1)
			{
				if (StartCol != EndCol)
				{
					WholeGridSelected = true;
				}
				else
				{
					GridRowSelectionOnly = true;
				}
			}
			else if (StartCol == EndCol && StartRow == EndRow)
			{
				SingleColSelected = true;
			}

			bool findIsAvailable = false;

			// Items 0 to 2 all need a non-empty grid Tag; without one, item 0 is hidden here and
			// items 1 and 2 are hidden by the Tag checks further down.
			if (GridX.Tag.ToString().Length > 0)
			{
				// The caption priority is quick list, then calendar, then lookup window, all on
				// F5, and the item needs the selection to stay within one column.
				if ((GridX.Lookup || GridX.Calendar) && StartCol == EndCol)
				{
					if (GridX.Quicklist)
					{
						((System.Windows.Forms.ToolStripMenuItem) _Popup[0]).ShortcutKeyDisplayString = "F5";
						_Popup[0].Text = "Display Quick List";
					}
					else
					{
						((System.Windows.Forms.ToolStripMenuItem) _Popup[0]).ShortcutKeyDisplayString = "F5";
						if (GridX.Calendar)
						{
							_Popup[0].Text = "Display Calendar";
						}
						else
						{
							_Popup[0].Text = "Display Lookup Window";
						}
					}
					_Popup[0].Enabled = true;
					// findIsAvailable becomes true when any of items 0 to 2 is shown, and it alone
					// decides separator 3.
					findIsAvailable = true;
				}
				else
				{
					_Popup[0].Available = false;
				}
			}
			else
			{
				_Popup[0].Available = false;
			}

			if (SingleColSelected)
			{
				if (GridX.Tag.ToString().Length > 0 && GridX.Shortcut)
				{
					_Popup[1].Text = "Display Detail/Add Record";
					((System.Windows.Forms.ToolStripMenuItem) _Popup[1]).ShortcutKeyDisplayString = "F6";
					_Popup[1].Enabled = true;
					findIsAvailable = true;
				}
				else
				{
					_Popup[1].Available = false;
				}
				if (GridX.Tag.ToString().Length > 0 && GridX.Picklist)
				{
					_Popup[2].Text = "Display Pick List Window";
					((System.Windows.Forms.ToolStripMenuItem) _Popup[2]).ShortcutKeyDisplayString = "F8";
					_Popup[2].Enabled = true;
					findIsAvailable = true;
				}
				else
				{
					_Popup[2].Available = false;
				}
			}
			else
			{
				_Popup[1].Available = false;
				_Popup[2].Available = false;
			}

			_Popup[3].Visible = findIsAvailable;

			_Popup[4].Text = "Cut";
			((System.Windows.Forms.ToolStripMenuItem) _Popup[4]).ShortcutKeyDisplayString = "Ctrl-X";
			_Popup[4].Enabled = true;
			_Popup[4].Available = true;
			_Popup[5].Text = "Copy";
			((System.Windows.Forms.ToolStripMenuItem) _Popup[5]).ShortcutKeyDisplayString = "Ctrl-C";
			_Popup[5].Enabled = true;
			_Popup[5].Available = true;
			_Popup[6].Text = "Paste";
			((System.Windows.Forms.ToolStripMenuItem) _Popup[6]).ShortcutKeyDisplayString = "Ctrl-V";
			_Popup[6].Enabled = true;
			_Popup[6].Available = true;

			// Clipboard access can throw when another process holds the clipboard; swallowing the
			// error leaves ClipString empty, which disables Paste below.
			try
			{
				ClipString = System.Windows.Forms.Clipboard.GetText();
			}
			catch
			{
				//do nothing
			}

			// Paste is enabled only when the grid is editable and the clipboard holds
			// non-whitespace text; Cut and Copy stay enabled in every case.
			if (!GridX.NoEditFlag && ClipString.Trim().Length > 0)
			{
				_Popup[6].Enabled = true;
			}
			else
			{
				_Popup[6].Enabled = false;
			}

			_Popup[7].Enabled = true;
			_Popup[7].Available = true;

			// Row operations are offered for a cell or a partial range, but not for whole-column
			// selections. The caption becomes plural when the range spans more than one row, e.g.
			// rows 4 to 6 give "Insert Rows".
			if (!GridRowSelectionOnly && !WholeGridSelected)
			{
				if (StartRow != EndRow)
				{
					_Popup[8].Text = "Insert Rows";
				}
				else
				{
					_Popup[8].Text = "Insert Row";
				}

				_Popup[8].Enabled = true;
				_Popup[8].Available = true;

				if (StartRow != EndRow)
				{
					_Popup[9].Text = "Cut Rows";
				}
				else
				{
					_Popup[9].Text = "Cut Row";
				}

				_Popup[9].Enabled = true;
				_Popup[9].Available = true;
			}
			else
			{
				_Popup[8].Available = false;
				_Popup[9].Available = false;
			}

			// Clear All Rows needs a single cell in an editable grid.
			if (SingleColSelected && !GridX.NoEditFlag)
			{
				_Popup[10].Text = "Clear All Rows";
				_Popup[10].Enabled = true;
				_Popup[10].Available = true;
			}
			else
			{
				_Popup[10].Available = false;
			}

			_Popup[11].Enabled = true;
			_Popup[11].Available = true;

			if (SingleColSelected)
			{
				_Popup[12].Text = "Show/Hide Columns...";
				_Popup[12].Available = true;
				_Popup[12].Enabled = true;
			}
			else
			{
				_Popup[12].Available = false;
			}

			// Hiding columns needs a whole-column selection and the mouse over a column past
			// column 0. The caption is singular for one column and plural for several.
			if ((WholeGridSelected | GridRowSelectionOnly) && GridX.MouseCol > 0)
			{
				_Popup[13].Available = true;
				if (GridRowSelectionOnly)
				{
					_Popup[13].Text = "Hide Selected Column";
				}
				else
				{
					_Popup[13].Text = "Hide Selected Columns";
				}
				_Popup[13].Enabled = true;
			}
			else
			{
				_Popup[13].Available = false;
			}

			if (SingleColSelected)
			{
				_Popup[14].Text = "Save Current Grid View";
				_Popup[14].Available = true;
				_Popup[14].Enabled = true;
			}
			else
			{
				_Popup[14].Available = false;
			}

			_Popup[15].Enabled = true;
			_Popup[15].Available = true;

			if (SingleColSelected)
			{
				_Popup[16].Text = "Autofit All Columns";
				_Popup[16].Available = true;
				_Popup[16].Enabled = true;
			}
			else
			{
				_Popup[16].Available = false;
			}

			// Both sort entries are offered only when exactly one whole column is selected.
			if (GridRowSelectionOnly)
			{
				//this condition just checks that either the current column is numeric, or that we have a related name in an associated column to the right
				bool SortByOtherFieldAvailable = false;

				// "Sort by ... Name" needs two things. The column's field must have a relation
				// field, and at least one data cell in rows 1 to Fnd_Lst must pass the Str_Not_Ins
				// test against the digits. The scan stops at the first such cell.
				if (!string.IsNullOrEmpty(tableDotField))
				{
					ZalriRix.DataAccess.MiddleMan.FldPrp FP;
					FP = new ZalriRix.DataAccess.MiddleMan.FldPrp();
					ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp(tableDotField, ref FP);
					//1270: If the field in the current column is a relation field
					if (FP.RelFld.Length > 0)
					{
						int max = GridManager.Fnd_Lst(GridX);
						for (int curRow = 1; curRow <= max; curRow++)
						{
							//if the current row current column data is not a number then assume it is a text field that we can sort by
							if (ZalriRix.StringUtilities.MBString.Str_Not_Ins(0, GridX.get_TextMatrix(curRow, StartCol), "1234567890"))
							{
								SortByOtherFieldAvailable = true;
								break;
							}
						}
					}
				}

				// When the grid is already sorted ascending on this column, the caption offers the
				// reverse. For example, a column "Cost" sorted ascending shows "Reverse Sort by
				// Cost"; any other state shows "Sort by Cost".
				if (GridX.SortColumn == GridX.Col && GridX.SortOrder == System.Windows.Forms.SortOrder.Ascending)
				{
					_Popup[17].Text = "Reverse Sort by " + GridColumnName;
				}
				else
				{
					_Popup[17].Text = "Sort by " + GridColumnName;
				}

				_Popup[17].Available = true;
				_Popup[17].Enabled = true;
				if (SortByOtherFieldAvailable)
				{
					if (GridX.SortColumn == GridX.Col && GridX.SortOrder == System.Windows.Forms.SortOrder.Ascending)
					{
						_Popup[18].Text = "Reverse Sort by " + GridColumnName + " Name";
					}
					else
					{
						_Popup[18].Text = "Sort by " + GridColumnName + " Name";
					}
					_Popup[18].Available = true;
					_Popup[18].Enabled = true;
				}
				else
				{
					_Popup[18].Available = false;
				}
			}
			else
			{
				_Popup[17].Available = false;
				_Popup[18].Available = false;
			}

			if (SingleColSelected)
			{
				_Popup[19].Text = "Find...";
				_Popup[19].Available = true;
				_Popup[19].Enabled = true;
			}
			else
			{
				_Popup[19].Available = false;
			}

			// The Enter-direction entries need an editable grid and a single cell; the Enter items
			// are freshly loaded each call, so only the one matching CursorDirection is checked.
			if (!GridX.NoEditFlag & SingleColSelected)
			{
				_Popup[20].Enabled = true;
				_Popup[20].Available = true;
				_Popup[21].Text = "Enter Key Moves Right";
				_Popup[21].Enabled = true;
				_Popup[21].Available = true;
				if (GridX.CursorDirection == ZalriRix.MasterBuilder.CodePort.Controls.VbxGrid.CursorMovementDirection.VbxDirectionRight)
				{
					((System.Windows.Forms.ToolStripMenuItem) _Popup[21]).Checked = true;
				}
				_Popup[22].Text = "Enter Key Moves Down";
				_Popup[22].Enabled = true;
				_Popup[22].Available = true;
				if (GridX.CursorDirection == ZalriRix.MasterBuilder.CodePort.Controls.VbxGrid.CursorMovementDirection.VbxDirectionDown)
				{
					((System.Windows.Forms.ToolStripMenuItem) _Popup[22]).Checked = true;
				}
			}
			else
			{
				_Popup[20].Available = false;
				_Popup[21].Available = false;
				_Popup[22].Available = false;
			}

			// The Outlook entry needs the global flag, an email column from the caller, an
			// editable grid, and no whole-column selection. Separator 23 is hidden together with
			// it and otherwise keeps the state it was loaded with.
			if (GlobalConstants.gblnOutlookEnabled & hasEmailColumn && !GridX.NoEditFlag && !GridRowSelectionOnly && !WholeGridSelected)
			{
				_Popup[24].Text = "Create email in Outlook";
				((System.Windows.Forms.ToolStripMenuItem) _Popup[24]).Image = ZalriRix.MasterBuilder.Properties.Resources.Outlook;
				_Popup[24].Enabled = true;
				_Popup[24].Available = true;
			}
			else
			{
				_Popup[23].Available = false;
				_Popup[24].Available = false;
			}

			// Row tags need a single row and the Frm9_5/Grid6 checks in IsValid9_5RowToTag;
			// separator 25 is hidden with item 26.
			if (EndRow == StartRow && IsValid9_5RowToTag(FormX, GridX))
			{
				_Popup[26].Text = "Add/Edit Row Tag";
				_Popup[26].Enabled = true;
				_Popup[26].Available = true;
			}
			else
			{
				_Popup[25].Available = false;
				_Popup[26].Available = false;
			}

			// The eTakeoff group is considered only for the "tkflin.linqty" field within one
			// column and when LinkedToEtakeoff holds. Grab and View need a single cell. Update
			// needs only that the value came from eTakeoff. Separator 27 shows if either branch
			// adds an item.
			if (tableDotField == "tkflin.linqty" && EndCol == StartCol)
			{
				EtakeoffIsAvailable = LinkedToEtakeoff(FormX, GridX);

				if (EtakeoffIsAvailable)
				{
					if (SingleColSelected)
					{
						_Popup[27].Available = true;
						_Popup[28].Text = "Grab eTakeoff Quantity";
						_Popup[28].Enabled = true;
						_Popup[28].Available = true;
					}
					else
					{
						_Popup[27].Available = false;
						_Popup[28].Available = false;
					}

					if (CellValueCameFromEtaKeoff(FormX, GridX))
					{
						_Popup[27].Available = true;
						if (SingleColSelected)
						{
							_Popup[29].Text = "View eTakeoff Source";
							_Popup[29].Enabled = true;
							_Popup[29].Available = true;
						}
						else
						{
							_Popup[29].Available = false;
						}
						_Popup[30].Text = "Update Value from eTakeoff";
						_Popup[30].Enabled = true;
						_Popup[30].Available = true;
					}
					else
					{
						_Popup[29].Available = false;
						_Popup[30].Available = false;
					}
				}
				else
				{
					_Popup[27].Available = false;
					_Popup[28].Available = false;
					_Popup[29].Available = false;
					_Popup[30].Available = false;
				}
			}
			else
			{
				_Popup[27].Available = false;
				_Popup[28].Available = false;
				_Popup[29].Available = false;
				_Popup[30].Available = false;
			}

			// Only indices 0 to 22 can be switched off through DisableList; the Outlook, row tag
			// and eTakeoff entries ignore it. The same pass checks groups 8-10, 12-14, 16-19 and
			// 21-22. Because the loop ends at 22, "i > 20" covers only items 21 and 22.
			for (int i = 0; i <= 22; i++)
			{
				// For example, DisableList "4,5,6" is searched as ",4,5,6," and hides Cut, Copy
				// and Paste.
				if (DisableList.IndexOf("," + i.ToString() + ",") >= 0)
				{
					_Popup[i].Available = false;
				}

				if (i > 7 && i < 11 && _Popup[i].Available == true)
				{
					BtnIsAvailable = true;
				}
				if (i > 11 && i < 15 && _Popup[i].Available == true)
				{
					CopyIsAvailable = true;
				}
				if (i > 15 && i < 20 && _Popup[i].Available == true)
				{
					EnterIsAvailable = true;
				}
				if (i > 20 && _Popup[i].Available == true)
				{
					CursorIsAvailable = true;
				}
			}

			// A separator whose following group has no available item is hidden, so the menu never
			// shows a separator with nothing after it in that group.
			if (!BtnIsAvailable)
			{
				_Popup[7].Available = false;
			}

			if (!CopyIsAvailable)
			{
				_Popup[11].Available = false;
			}

			if (!EnterIsAvailable)
			{
				_Popup[15].Available = false;
			}

			if (!CursorIsAvailable)
			{
				_Popup[20].Available = false;
			}
		}

		/// <summary>
		/// The names are checked first, so Frm9_5's shared instance is queried only for that form's
		/// Grid6.
		/// </summary>
		private static bool LinkedToEtakeoff(System.Windows.Forms.Form formX, MBGrid GridX)
		{
			return formX.Name == "Frm9_5" && GridX.Name == "Grid6" && ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance.LinkedToEtakeoff();
		}

		private static bool CellValueCameFromEtaKeoff(System.Windows.Forms.Form formX, MBGrid GridX)
		{
			return formX.Name == "Frm9_5" && GridX.Name == "Grid6" && ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance.QuantityCameFromEtakeoff();
		}

		/// <summary>
		/// Excludes forms whose caption contains "Template" and rows for which GridManager reports
		/// no user content.
		/// </summary>
		private static bool IsValid9_5RowToTag(System.Windows.Forms.Form formX, MBGrid GridX)
		{
			return formX.Name == "Frm9_5" && GridX.Name == "Grid6"
				&& !formX.Text.Contains("Template")
				&& GridManager.CurrentRowHasUserContent(GridX);
		}

		/// <summary>
		/// Passing false for the email column keeps the Outlook entry hidden for callers using this
		/// overload.
		/// </summary>
		public static void Frm_Mak_Pop(System.Windows.Forms.Form FormX, MBGrid GridX, string DisableList, string tableDotField)
		{
			Frm_Mak_Pop(FormX, GridX, DisableList, false, tableDotField);
		}

		/// <summary>
		/// Saves the form defaults first, then closes any open CalculatedFields window and clears
		/// its shared DefInstance reference.
		/// </summary>
		public static void Frm_Unl_Glb(System.Windows.Forms.Form FormX, string formName, string ReportListboxWidth)
		{
			Frm_Sve_Dft(FormX, formName, ReportListboxWidth);

			if (ZalriRix.MasterBuilder.Forms.ReviewAndReporting.CalculatedFields.HasInstance())
			{
				ZalriRix.MasterBuilder.Forms.ReviewAndReporting.CalculatedFields.DefInstance.Close();
				ZalriRix.MasterBuilder.Forms.ReviewAndReporting.CalculatedFields.DefInstance = null;
			}
		}

		public static void Frm_Unl_Glb(System.Windows.Forms.Form FormX, string formName)
		{
			Frm_Unl_Glb(FormX, formName, "");
		}

		public static void Frm_Unl_Glb(System.Windows.Forms.Form FormX)
		{
			Frm_Unl_Glb(FormX, "", "");
		}

		//Will Return True If Record Exists
		private static bool Frm_Ext_Rcd(System.Windows.Forms.Form FormX)
		{
			// Walks every nested control, stopping at the first TEXT1 control-array textbox at
			// index 0; FoundDataControl sets result through the ref parameter.
			bool result = false;
			System.Collections.Generic.List<System.Windows.Forms.Control> controlList = new System.Collections.Generic.List<System.Windows.Forms.Control>();
			ZalriRix.MasterBuilder.CodePort.ControlArrays.GetNestedChildControls(FormX, controlList);
			foreach (System.Windows.Forms.Control child in controlList)
			{
				if (FoundDataControl(child, ref result))
				{
					break;
				}
			}
			controlList.Clear();
			return result;
		}

		/// <summary>
		/// The return value only says the TEXT1(0) box was found, so scanning can stop. result
		/// becomes true only when all four hold: a non-blank DataField, a DataField that does not
		/// start with "MSCFLD" in any case, an editable box, and non-blank text.
		/// </summary>
		private static bool FoundDataControl(System.Windows.Forms.Control currentControl, ref bool result)
		{
			int index = 0;
			string Y = "";
			bool control = false;
			if (currentControl is ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox && ZalriRix.MasterBuilder.CodePort.ControlArrays.GetControlArrayName(currentControl).ToUpper() == "TEXT1")
			{
				index = ZalriRix.MasterBuilder.CodePort.ControlArrays.GetControlIndex(currentControl);
				if (index == 0)
				{
					string X = ((ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox) currentControl).DataField;
					if (X.Trim().Length > 0)
					{
						// Min keeps Substring in range for short fields, e.g. DataField "abc"
						// gives "abc" rather than throwing.
						Y = X.Substring(0, System.Math.Min(X.Length, 6));
						if (Y.ToUpper() != "MSCFLD" && !((ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox) currentControl).ReadOnly && currentControl.Text.Trim().Length > 0)
						{
							result = true;
						}
					}
					control = true;
				}
			}
			return control;
		}

		public static bool Frm_Lst_Rcd_Ext(ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox TextX)
		{
			bool result = false;
			// A record counts as existing when the text's numeric value is above zero and the box
			// is editable; "0" or blank text gives false.
			if (ZalriRix.StringUtilities.MBString.Str_Num_Val(TextX.Text) > 0 && !TextX.ReadOnly)
			{
				result = true;
			}
			return result;
		}

		public static void DispFormsCollection()
		{
			string S = "";
			// Lists the Name of every open form, one per line, in a message box.
			foreach (System.Windows.Forms.Form X in System.Windows.Forms.Application.OpenForms)
			{
				S += X.Name + "\r\n";
			}
			System.Windows.Forms.MessageBox.Show(S, System.Windows.Forms.Application.ProductName);
		}

		public static int CountFormsInCollection(string strFormName)
		{
			int count = 0;
			foreach (System.Windows.Forms.Form X in System.Windows.Forms.Application.OpenForms)
			{
				// Names are compared case-insensitively, so "dispatchboard" counts a form named
				// DispatchBoard.
				if (X.Name.ToLower() == strFormName.ToLower())
				{
					count++;
				}
			}
			return count;
		}

		public static System.Windows.Forms.Form GetFormRefByHandle(int lngHandle, string strParent, string strChild)
		{
			foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
			{
				// IsDisposed is tested before Handle, because reading Handle on a disposed form
				// throws.
				if (!form.IsDisposed && form.Handle == (System.IntPtr) lngHandle)
				{
					return form;
				}
			}

			// When no form matches, the error log gets the user, the time, the parent and child
			// labels, the database name and the version. The version is file major.minor plus the
			// assembly revision. Null is returned afterwards.
			ZalriRix.PathUtilities.PathHelper.WriteLineToErrorLog(ZalriRix.MasterBuilder.GlobalConstants.CurUsr, ZalriRix.DateUtilities.MBDate.CurDateTimeNow(), "Failed to find form by handle", "Parent: " + strParent, "Child: " + strChild, ZalriRix.DataAccess.DatabaseConnection.singleton.Database.Name, System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMajorPart + "." + System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMinorPart + "." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision);
			return null;
		}



		public static System.Windows.Forms.Form GetFormRefByHandle(int lngHandle)
		{
			System.Windows.Forms.Form value = null;
			// Same search as the three-argument overload, but a miss returns null without logging.
			foreach (System.Windows.Forms.Form X in System.Windows.Forms.Application.OpenForms)
			{
				if (!X.IsDisposed && X.Handle == (System.IntPtr) lngHandle)
				{
					value = X;
					break;
				}
			}
			return value;
		}

		//Returns security status for the designated screen and user
		//True = No Access
		public static bool Frm_Fld_Restricted_Security(string strSchFld, string ScrLst)
		{
			return Frm_Fld_Restricted_Security(strSchFld, ScrLst, false);
		}

		public static bool FormActionRestrictedSecurity(string strSchFld)
		{
			// Empty, NOTSECURE and ADMINONLY keys are never restricted; other keys are checked
			// against the global screen list with the message shown.
			if (string.IsNullOrEmpty(strSchFld) || strSchFld.ToUpper() == "NOTSECURE" || strSchFld.ToUpper() == "ADMINONLY")
			{
				return false;
			}

			return Frm_Fld_Restricted_Security(strSchFld, GlobalConstants.ScrLst, true);
		}

		public static bool Frm_Fld_Restricted_Security(string strSchFld, string ScrLst, bool showMessage)
		{
			bool result = false;
			// Supervisors are never restricted. For others, the key is looked for
			// case-insensitively as a substring of ScrLst, so "DEF" in "abc,def" restricts, and so
			// does any key found inside a longer entry.
			if (!ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor && ScrLst.ToLower().IndexOf(strSchFld.ToLower()) >= 0)
			{
				result = true;
				if (showMessage)
				{
					//1473: Show error messaging
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("You do not have the security rights for this option.");
				}
			}
			return result;
		}

		public static void SetOptionSecurity(System.Windows.Forms.ToolStripDropDownMenu menuItem)
		{
			string strSchFld = string.Empty;
			// The loop does not stop at the first match, so the Tag of the last selected
			// non-separator item becomes the key.
			for (int i = 0; i < menuItem.Items.Count; i++)
			{
				if (!(menuItem.Items[i] is System.Windows.Forms.ToolStripSeparator) && menuItem.Items[i].Selected && menuItem.Items[i].Tag != null)
				{
					strSchFld = menuItem.Items[i].Tag.ToString();
				}
			}

			if (strSchFld.Length == 0)
			{
				return;
			}

			// The supervisor check comes before the NOTSECURE and ADMINONLY checks, so
			// non-supervisors always get the access-denied message.
			if (!ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Access Denied. Company administrator rights are required to set security.");
				return;
			}

			if (strSchFld.ToUpper() == "NOTSECURE")
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Security is not available for this option.");
				return;
			}

			if (strSchFld.ToUpper() == "ADMINONLY")
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Additional security is not available for this option. Only company administrators can use the option, so command-level security is not required.");
				return;
			}

			ZalriRix.DataAccess.MiddleMan.FldPrp losformx = new ZalriRix.DataAccess.MiddleMan.FldPrp();
			// The key is also placed in GlobalConstants.DlgTxt, and strSchFld is reloaded from
			// DlgTxt after the property read, so its final value is whatever DlgTxt holds at that
			// point.
			GlobalConstants.DlgTxt = strSchFld;
			ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(ref strSchFld, ref losformx);
			strSchFld = GlobalConstants.DlgTxt;

			// The dialog is flagged for option-level security before it is shown, and DlgRtn is
			// cleared after it returns.
			ZalriRix.MasterBuilder.Forms.Common.FieldProperties.DefInstance.IsOptionLevelSecurity = true;
			Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.FieldProperties.DefInstance);

			GlobalConstants.DlgRtn = "";

			// Substring(0, 6) requires a key of at least six characters; the cache for that prefix
			// is cleared before the properties are read again.
			ZalriRix.DataAccess.MiddleMan.ClearFieldLibraryCache(strSchFld.Substring(0, 6), false);
			ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(strSchFld, ref losformx);
		}

		public static string Frm_Get_Field_Description(string strTableField)
		{
			ZalriRix.DataAccess.MiddleMan.FldPrp fp = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(strTableField);

			// The description is chosen from the field's FldDsc, UsrDsc and CanDsc values by
			// GetUserDefOrLocalizedDataIfExists.
			return ZalriRix.MasterBuilder.Data.DBFunctions.GetUserDefOrLocalizedDataIfExists(fp.FldDsc, fp.UsrDsc, fp.CanDsc);
		}

		public static System.Windows.Forms.Form ReportPrinting_Ref()
		{

			System.Windows.Forms.Form ReportPrinting_Reff = null;
			for (int i = 0; i <= System.Windows.Forms.Application.OpenForms.Count - 1; i++)
			{
				if (System.Windows.Forms.Application.OpenForms[i].Name == "ReportPrinting")
				{
					// A hidden ReportPrinting form is still returned while a dashboard drill-down
					// or dashboard print is in effect; otherwise only a visible one counts.
					if (System.Windows.Forms.Application.OpenForms[i].Visible ||
						//for DD from Launch or DD Printing
						(ZalriRix.DrillDown.DDManager.IsDashboardDrillDownInEffect() || ZalriRix.DrillDown.DDManager.IsPrintingDashboard()))
					{
						ReportPrinting_Reff = System.Windows.Forms.Application.OpenForms[i];
						break;
					}
				}
			}

			return ReportPrinting_Reff;
		}

		public static System.Windows.Forms.Form Frm_Get_Dispatch()
		{
			ZalriRix.MasterBuilder.Forms.Service.DispatchBoard Dispatch_Referencex = null;
			// A new DispatchBoard is created only when none is open. If one is open but hidden,
			// Frm_Find_Ref finds nothing and null is returned.
			if (CountFormsInCollection("DispatchBoard") == 0)
			{
				Dispatch_Referencex = new ZalriRix.MasterBuilder.Forms.Service.DispatchBoard();
			}
			else
			{
				Dispatch_Referencex = (ZalriRix.MasterBuilder.Forms.Service.DispatchBoard) Frm_Find_Ref("DispatchBoard");
			}
			return Dispatch_Referencex;
		}


		private static System.Windows.Forms.Form Frm_Find_Ref(string formName)
		{
			System.Windows.Forms.Form Frm_Find_Refx = null;
			for (int i = 0; i <= System.Windows.Forms.Application.OpenForms.Count - 1; i++)
			{
				// Only visible forms match, and the first one in OpenForms order wins.
				if (System.Windows.Forms.Application.OpenForms[i].Name == formName && System.Windows.Forms.Application.OpenForms[i].Visible)
				{
					Frm_Find_Refx = System.Windows.Forms.Application.OpenForms[i];
					break;
				}
			}
			return Frm_Find_Refx;
		}

		public static void Form_Unload_Form(string formName)
		{
			for (int i = 0; i <= System.Windows.Forms.Application.OpenForms.Count - 1; i++)
			{
				if (System.Windows.Forms.Application.OpenForms[i].Name == formName)
				{
					// VbxForm instances are cast so that their own Close is called. The loop
					// breaks at once, since closing can remove the form from OpenForms and shift
					// the indices.
					if (System.Windows.Forms.Application.OpenForms[i] is ZalriRix.MasterBuilder.CodePort.Controls.VbxForm)
					{
						((ZalriRix.MasterBuilder.CodePort.Controls.VbxForm) System.Windows.Forms.Application.OpenForms[i]).Close();
					}
					else
					{
						System.Windows.Forms.Application.OpenForms[i].Close();
					}
					break;
				}
			}
		}

		public static MBGrid GetMBGridFromForm(System.Windows.Forms.Form form)
		{
			// Only direct children of the form are searched; a grid inside a panel or tab page is
			// not found.
			foreach (System.Windows.Forms.Control child in form.Controls)
			{
				if (child is MBGrid gridControl)
				{
					return gridControl;
				}
			}
			return null;
		}

		//when a form is initially loaded this procedure is called for each control on that form
		private static void LoadControl(System.Windows.Forms.Control currentControl, System.Windows.Forms.Form FormX, System.Collections.Generic.List<string> indexes)
		{
			int index = 0;
			// Each control type goes to its own loader. Group boxes and labels are hidden, and tab
			// pages moved aside, when GateKeeper denies them for this form.
			if (currentControl is System.Windows.Forms.Button)
			{
				Frm_Lod_Btn((System.Windows.Forms.Button) currentControl, FormX);
			}
			else if (currentControl is ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox)
			{
				Frm_Lod_Cmb((ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox) currentControl, FormX);
			}
			else if (currentControl is ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox)
			{
				Frm_Lod_Txt((ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox) currentControl, indexes, FormX);
			}
			else if (currentControl is ZalriRix.MasterBuilder.CodePort.Controls.WpfTextBox)
			{
				Frm_Lod_Txt_SpellChecker((ZalriRix.MasterBuilder.CodePort.Controls.WpfTextBox) currentControl, FormX);
			}
			else if (currentControl is ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox)
			{
				Frm_Lod_Chk((ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox) currentControl);
			}
			else if (currentControl is MBGrid)
			{
				Frm_Lod_Grd((MBGrid) currentControl);
			}
			else if (currentControl is System.Windows.Forms.MenuStrip)
			{
				Frm_Lod_Mnu((System.Windows.Forms.MenuStrip) currentControl, FormX);
			}
			else if (currentControl is System.Windows.Forms.GroupBox || currentControl is System.Windows.Forms.Label)
			{
				// The control-array index is passed so that each element of an array can be
				// allowed or denied on its own.
				index = ZalriRix.MasterBuilder.CodePort.ControlArrays.GetControlIndex(currentControl);
				if (!ZalriRix.MasterBuilder.AppInit.GateKeeper.GK_Lod_Obj((short) 6, currentControl.Name, index, FormX.Name))
				{
					currentControl.Visible = false;
				}
			}
			else if (currentControl is System.Windows.Forms.TabControl)
			{
				System.Windows.Forms.TabControl tab = (System.Windows.Forms.TabControl) currentControl;

				System.Collections.Generic.List<System.Windows.Forms.TabPage> tabsToRemove = new System.Collections.Generic.List<System.Windows.Forms.TabPage>();
				// Denied pages are collected first, because removing pages while walking TabPages
				// by index would skip the page that follows each removal.
				for (index = 0; index < tab.TabCount; index++)
				{
					if (!ZalriRix.MasterBuilder.AppInit.GateKeeper.GK_Lod_Obj((short) 7, currentControl.Name, index, FormX.Name))
					{
						tabsToRemove.Add(tab.TabPages[index]);
					}
				}
				if (tabsToRemove.Count > 0)
				{
					// Denied pages are moved to an invisible TabControl parented to the form
					// instead of being discarded, so the pages and their controls stay owned by
					// the form.
					System.Windows.Forms.TabControl hiddenTabs = new System.Windows.Forms.TabControl();
					hiddenTabs.Parent = FormX;
					hiddenTabs.Visible = false;
					foreach (System.Windows.Forms.TabPage tp in tabsToRemove)
					{
						tab.Controls.Remove(tp);
						hiddenTabs.Controls.Add(tp);
					}
				}
			}
			else if (currentControl is ZalriRix.MasterBuilder.CodePort.Controls.MbListView)
			{
				ZalriRix.MasterBuilder.CodePort.Controls.MbListView list = (ZalriRix.MasterBuilder.CodePort.Controls.MbListView) currentControl;

				foreach (System.Windows.Forms.ColumnHeader column in list.Columns)
				{
					// Column widths are scaled for DPI, e.g. 100 with a dpiFactor of 1.5 becomes
					// 150.
					column.Width = (int) (column.Width * GlobalConstants.dpiFactor);
				}
			}
		}

		public static string RfpRfiNumberDefault(string dataField, string job, string jobPhase)
		{
			string assignedValue = string.Empty;
			string dbColumn = string.Empty;
			string sql = string.Empty;
			string str = string.Empty;
			string[] SubString;
			SubString = new string[2];
			int i = 0;
			var fp = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(dataField);


			// A number is generated only when the field's default is "NEXT BY JOB"; any other
			// default returns an empty string.
			if (fp.Defalt.ToUpper() == "NEXT BY JOB")
			{
				// The first six characters of the field pick the table: "reqprp" reads reqnum from
				// reqprp, and anything else reads rfinum from reqinf, both filtered by the numeric
				// job and phase.
				if (dataField.Substring(0, 6).ToLower() == "reqprp")
				{
					dbColumn = "reqnum";
					sql = "Select " + dbColumn + " From reqprp Where jobnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(job).ToString() + " And phsnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(jobPhase).ToString() + " Order by reqprp.reqnum";
				}
				else
				{
					dbColumn = "rfinum";
					sql = "Select " + dbColumn + " From reqinf Where jobnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(job).ToString() + " And phsnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(jobPhase).ToString() + " Order by reqinf.rfinum";
				}
				var rd = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(ZalriRix.DataAccess.DatabaseConnection.singleton.Database, sql);

				System.Collections.Generic.List<string> rawData = rd.GetFieldData();
				// With no existing rows for the job and phase, numbering starts at "1".
				if (rawData.Count == 0)
				{
					assignedValue = "1";
				}
				else
				{
					string[] strPadded = new string[0];
					string[] strOrig = new string[0];

					foreach (string val in rawData)
					{
						SubString = ZalriRix.StringUtilities.MBString.ConvertToStringArray(val);

						// The arrays are 1-based and grown by one for each row, leaving element 0
						// unused, as Frm_Nxt_Char_Fld expects.
						i++;

						System.Array.Resize(ref strOrig, i + 1);
						System.Array.Resize(ref strPadded, i + 1);

						strOrig[i] = SubString[1];
						// Element 1 of each converted row is the stored number. The padded copy
						// has zeros added and dashes turned to zeros, so dashed values can still
						// be compared numerically.
						strPadded[i] = ZalriRix.StringUtilities.MBString.Str_Pad_Str(SubString[1], "0", 20);
						strPadded[i] = strPadded[i].Replace("-", "0");
					}

					// The field length from the field properties is passed along with both arrays.
					assignedValue = Frm_Nxt_Char_Fld(strOrig, strPadded, fp.FldLen);
				}
			}

			return assignedValue;
		}

		public static string Frm_Nxt_Char_Fld(string[] original, string[] padded, int fieldLength)
		{
			string retValue = string.Empty;
			int i = 0;
			string tmpMatch = string.Empty;
			int Sdash = 0;
			decimal Snumber = 0;
			string ofSegment = string.Empty;

			//Sort String Array Determined By The Padded Array
			i = 2;
			// Gnome sort on the numeric value of the padded strings, keeping original in step from
			// index 1 up. For example, padded values 5,3,4 become 3,5,4 after the first swap; 5
			// and 4 then swap to give 3,4,5, and the loop ends.
			while (i < (padded.GetUpperBound(0) + 1))
			{
				if (ZalriRix.StringUtilities.MBString.Str_Num_Val(padded[i]) < ZalriRix.StringUtilities.MBString.Str_Num_Val(padded[i - 1]))
				{
					ZalriRix.StringUtilities.MBString.Str_Swp_Str(ref padded[i], ref padded[i - 1]);
					ZalriRix.StringUtilities.MBString.Str_Swp_Str(ref original[i], ref original[i - 1]);
					if (i > 2)
					{
						i--;
					}
				}
				else
				{
					i++;
				}
			}

			// After sorting, the last element holds the largest existing number.
			tmpMatch = original[original.GetUpperBound(0)];
			//'Increment If '-' Or Numeric
			if (ZalriRix.StringUtilities.MBString.Str_Not_Ins(0, tmpMatch, "1234567890,."))
			{
				// When the Str_Not_Ins test is true, only the part after the last dash is
				// incremented. For example, "A-7" gives Sdash 1 and Snumber 8, so the result is
				// "A-8". Without a dash the result stays empty.
				if (tmpMatch.IndexOf("-") > -1)
				{
					Sdash = tmpMatch.LastIndexOf("-");
					Snumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(tmpMatch.Substring(System.Math.Min(tmpMatch.Length - 1, Sdash + 1))) + 1;
					retValue = tmpMatch.Substring(0, Sdash + 1) + Snumber.ToString();
				}
			}
			else
			{
				// Otherwise the whole value is treated as a number and incremented, e.g. "41"
				// gives "42".
				var number = ZalriRix.StringUtilities.MBString.Str_Num_Val(tmpMatch) + 1;
				retValue = number.ToString();
			}

			if (ofSegment.Length > fieldLength)
			{
				retValue= "";
			}

			return retValue;
		}
	}
}
