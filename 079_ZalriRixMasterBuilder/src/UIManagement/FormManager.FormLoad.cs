using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
	/// <summary>
	/// Showing and loading forms: Frm_Shw_Frm opens a window, Frm_Frm_Lod prepares a data entry
	/// form's controls, and the Frm_Frm_Dft family puts back the size and place Frm_Sve_Dft stored.
	/// </summary>
	internal partial class FormManager
	{
		/// <summary>
		/// Show style for Frm_Shw_Frm: 1 shows the window modal, 0 modeless.
		/// </summary>
		public const int SHOW_MODAL = 1;

		public enum ModalValues { Modeless = 0, Show = 1 }

		public static class FormNames
		{
			public const string GridForm = "GridForm";
		}

		/// <summary>
		/// Answers of the "save your changes" prompt (Frm_Ext_Msg).
		/// </summary>
		public static class eErrorType
		{
			public const int Cancel = 2, Yes = 6, No = 7;
		}

		public const int vbYes = 6;

		#region Frm_Shw_Frm

		public static void Frm_Shw_Frm(Form FormX)
		{
			Frm_Shw_Frm(FormX, 0, null);
		}

		public static void Frm_Shw_Frm(Form FormX, int Modal)
		{
			Frm_Shw_Frm(FormX, Modal, null);
		}

		public static void Frm_Shw_Frm(Form FormX, Enum Modal)
		{
			Frm_Shw_Frm(FormX, Convert.ToInt32(Modal), null);
		}

		public static void Frm_Shw_Frm(Form FormX, Enum Modal, string FormName)
		{
			Frm_Shw_Frm(FormX, Convert.ToInt32(Modal), FormName);
		}

		public static void Frm_Shw_Frm(Form FormX, int Modal, string FormName, int ownerHandle)
		{
			Frm_Shw_Frm(FormX, Modal, FormName);
		}

		/// <summary>
		/// Shows FormX, modal when Modal is 1 (the call returns when the window closes), otherwise
		/// modeless, bringing an open window to the front instead of opening it twice. With no form,
		/// a new window of the class named FormName (e.g. "GridForm") is made and shown.
		/// </summary>
		public static void Frm_Shw_Frm(Form FormX, int Modal, string FormName)
		{
			if (FormX == null)
			{
				FormX = CreateForm(FormName);
				if (FormX == null)
				{
					return;
				}
			}

			if (FormX.Visible)
			{
				if (FormX.WindowState == FormWindowState.Minimized)
				{
					FormX.WindowState = FormWindowState.Normal;
				}
				FormX.Activate();
				return;
			}

			if (Modal == SHOW_MODAL)
			{
				FormX.ShowDialog();
			}
			else
			{
				FormX.Show();
				FormX.Activate();
			}
		}

		private static Form CreateForm(string formName)
		{
			if (string.IsNullOrEmpty(formName))
			{
				return null;
			}

			Type formType = typeof(FormManager).Assembly.GetTypes()
				.FirstOrDefault(t => t.Name == formName && typeof(Form).IsAssignableFrom(t) && !t.IsAbstract);

			return formType == null ? null : (Form)Activator.CreateInstance(formType, true);
		}

		#endregion

		#region Frm_Frm_Lod

		/// <summary>
		/// Prepares a data entry form for table ThsFle: the standard look, then each control by its
		/// data field (gatekeeper locks, defaults, labels, find buttons on indexed fields), and the
		/// archive company warning. The form starts with no changes.
		/// </summary>
		public static void Frm_Frm_Lod(ref int Changes, string ThsFle, Form FormX)
		{
			Frm_Frm_Lod(ref Changes, ThsFle, FormX, false);
		}

		/// <summary>
		/// As above; isFormManagingFonts keeps the fonts the form set itself.
		/// </summary>
		public static void Frm_Frm_Lod(ref int Changes, string ThsFle, Form FormX, bool isFormManagingFonts)
		{
			Frm_Frm_Lod_Lite(FormX, isFormManagingFonts);

			List<string> indexes = new List<string>();
			if (!string.IsNullOrEmpty(ThsFle))
			{
				using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					indexes = DataDefs.GetIndexList(connection, ThsFle);
				}
			}

			List<Control> controlList = new List<Control>();
			ControlArrays.GetNestedChildControls(FormX, controlList);
			foreach (Control control in controlList)
			{
				LoadControl(control, FormX, indexes);
			}

			Frm_Set_BtnView_Locations(FormX);
			ArchiveWarning();

			Changes = 0;
		}

		private static void Frm_Lod_Chk(VbxCheckBox CheckX)
		{
			string dataField = CheckX.DataField;
			Form form = CheckX.FindForm();
			if (dataField.Length > 0 && form != null &&
				!GateKeeper.GK_Lod_Obj((int)GateKeeper.Gk_Objs.fField, dataField.Substring(dataField.Length - Math.Min(dataField.Length, 6)).ToUpper(), 0, form.Name))
			{
				CheckX.Visible = false;
				CheckX.TabStop = false;
			}
		}

		private static void Frm_Lod_Grd(MBGrid GridX)
		{
			Form form = GridX.FindForm();
			if (form != null && !GateKeeper.GK_Lod_Obj((int)GateKeeper.Gk_Objs.fGridCol, GridX.Name, 0, form.Name))
			{
				GridX.Visible = false;
			}

			// A grid whose Tag names only its table (the line grids' designers) shows that table's
			// fields in the field library's order, one column each, with the row id (_idnum) last:
			// the forms read the Tag as the grid's column list and the last column as the row id.
			string table = Convert.ToString(GridX.Tag);
			if (table.Length > 0 && table.IndexOf('.') < 0 && MiddleMan.fieldProps_ByTableAndFieldNum.ContainsKey(table + "¦0"))
			{
				List<string> columns = new List<string>();
				string field;
				for (int fieldNumber = 1; (field = DataDefs.GetFieldNameFromOrdinalPosition(table, fieldNumber)).Length > 0; fieldNumber++)
				{
					// The key fields are not columns; the forms put the line number before the list.
					if (!field.StartsWith("_") && field != "recnum" && field != "linnum")
					{
						columns.Add(table + "." + field);
					}
				}
				columns.Add(table + "._idnum");
				GridX.Tag = string.Join(",", columns);
				GridX.Cols = GridX.FixedCols + columns.Count;
				// The row id and the columns the user may not see are hidden, as Grd_Shw hides them.
				Frm_Grd_Scr(GridX, new MiddleMan.FldPrp(), (string)GridX.Tag);
			}
		}

		private static void Frm_Lod_Mnu(MenuStrip MenuX, Form FormX)
		{
			foreach (ToolStripItem item in MenuX.Items)
			{
				Frm_Lod_Mnu_Itm(item, FormX);
			}
		}

		private static void Frm_Lod_Mnu_Itm(ToolStripItem item, Form FormX)
		{
			if (!GateKeeper.GK_Lod_Obj((int)GateKeeper.Gk_Objs.fFormMenu, item.Name, 0, FormX.Name))
			{
				item.Visible = false;
			}
			AddIconToMenuItem(item);

			ToolStripMenuItem menuItem = item as ToolStripMenuItem;
			if (menuItem != null)
			{
				foreach (ToolStripItem child in menuItem.DropDownItems)
				{
					Frm_Lod_Mnu_Itm(child, FormX);
				}
			}
		}

		#endregion

		#region Keys

		/// <summary>
		/// Frm_Key_Dwn without the check and verify fields.
		/// </summary>
		public static void Frm_Key_Dwn(VbxTextBox TextX, int KeyDwn, int Shift, ref int Changes)
		{
			Frm_Key_Dwn(TextX, KeyDwn, Shift, ref Changes, string.Empty, string.Empty, string.Empty);
		}

		/// <summary>
		/// In a spell-checking text box, as in a plain one (Frm_Key_Dwn), Delete and Insert change
		/// an editable record; so does Backspace, which the plain box reports as a key press.
		/// </summary>
		public static void Frm_Key_Dwn_SpellChecker(WpfTextBox TextX, System.Windows.Input.Key key, ref int Changes)
		{
			Form form = TextX.FindForm();
			if (form != null && TextX.BackColor == form.BackColor)
			{
				return;
			}
			switch (key)
			{
				case System.Windows.Input.Key.Delete:
				case System.Windows.Input.Key.Insert:
				case System.Windows.Input.Key.Back:
					Changes = -1;
					break;
			}
		}

		#endregion

		#region Got focus

		/// <summary>
		/// On entering a text box its text is selected, so typing replaces it.
		/// </summary>
		public static void Frm_Txt_Gfc(ref int Changes, Control TextX)
		{
			TextBoxBase textBox = TextX as TextBoxBase;
			if (textBox != null)
			{
				textBox.SelectionStart = 0;
				textBox.SelectionLength = textBox.Text.Length;
			}
		}

		/// <summary>
		/// As above, on a window whose posted record may be edited in the exceptionFields only; the
		/// key handlers apply that rule, so entering a box selects its text all the same.
		/// </summary>
		public static void Frm_Txt_Gfc(ref int Changes, Control TextX, bool userCanEditPostedRecord)
		{
			Frm_Txt_Gfc(ref Changes, TextX, userCanEditPostedRecord, string.Empty);
		}

		public static void Frm_Txt_Gfc(ref int Changes, Control TextX, bool userCanEditPostedRecord, string exceptionFields)
		{
			Frm_Txt_Gfc(ref Changes, TextX);
		}

		public static void Frm_Cmb_Gfc(Control ComboX)
		{
			ComboBox comboBox = ComboX as ComboBox;
			if (comboBox != null && comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
			{
				comboBox.SelectionStart = 0;
				comboBox.SelectionLength = comboBox.Text.Length;
			}
		}

		public static void Frm_Cmb_Gfc(Control[] ComboX)
		{
			foreach (Control control in ComboX)
			{
				if (control != null && control.Focused)
				{
					Frm_Cmb_Gfc(control);
				}
			}
		}

		#endregion

		#region Form defaults (size and place)

		/// <summary>
		/// The window state stored for this form by Frm_Sve_Dft: maximized when it was closed
		/// maximized, otherwise normal.
		/// </summary>
		public static FormWindowState GetDefaultWindowState(Form FormX)
		{
			string[] layout = ReadFormDefaults(FormX, string.Empty);
			if (layout != null && layout[0] == ((int)FormWindowState.Maximized).ToString())
			{
				return FormWindowState.Maximized;
			}
			return FormWindowState.Normal;
		}

		public static void Frm_Frm_Dft(Form FormX)
		{
			string reportListboxWidth = string.Empty;
			Frm_Frm_Dft(FormX, ref reportListboxWidth);
		}

		/// <summary>
		/// Puts back the state, place and size stored for the form by its title, and hands back the
		/// stored report list width.
		/// </summary>
		public static void Frm_Frm_Dft(Form FormX, ref string ReportListboxWidth)
		{
			ApplyFormDefaults(FormX, ReadFormDefaults(FormX, string.Empty), ref ReportListboxWidth);
		}

		/// <summary>
		/// As Frm_Frm_Dft, for a layout stored under formName.
		/// </summary>
		public static void Frm_Frm_Dft_Lite(Form FormX, string formName)
		{
			string reportListboxWidth = string.Empty;
			ApplyFormDefaults(FormX, ReadFormDefaults(FormX, formName), ref reportListboxWidth);
		}

		/// <summary>
		/// The form cannot be made smaller than it is when it opens.
		/// </summary>
		public static void Frm_Set_MinimumFormSize(Form FormX)
		{
			FormX.MinimumSize = FormX.Size;
		}

		/// <summary>
		/// Whether the user docked the custom field entry screen of udfTable into its form (kept by
		/// UDFManager.SaveDocking).
		/// </summary>
		public static bool IsDockingCustomFieldEntryScreen(string udfTable)
		{
			string dtaNme = "BOLT_" + udfTable;
			dtaNme = (dtaNme.Substring(0, Math.Min(dtaNme.Length, 25)) + "-" + GlobalConstants.CurUsr);
			dtaNme = MBString.Str_Pad_Wrd(dtaNme.Substring(0, Math.Min(dtaNme.Length, 150)), 150, false);
			try
			{
				using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					return MiddleMan.GetField(connection, "MscTbl", "dtalin", dtaNme, "dtanme").Trim() == "True";
				}
			}
			catch (Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex);
				return false;
			}
		}

		/// <summary>
		/// Reads the layout Frm_Sve_Dft stored (same key: the form name, or the title without
		/// dashes and cut at "|", 25 characters, then "-" and the user). Null when none is stored.
		/// </summary>
		private static string[] ReadFormDefaults(Form FormX, string formName)
		{
			string keyWord = formName.Trim().Length == 0 ? FormX.Text.Replace("-", "") : formName;
			if (formName.Trim().Length == 0 && keyWord.Contains("|"))
			{
				keyWord = keyWord.Substring(0, keyWord.IndexOf("|")).TrimEnd();
			}
			string key = keyWord.Substring(0, Math.Min(keyWord.Length, 25)) + "-" + GlobalConstants.CurUsr;
			key = MBString.Str_Pad_Wrd(key.Substring(0, Math.Min(key.Length, 150)), 150);

			try
			{
				using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					string layout = MiddleMan.GetField(connection, "MscTbl", "dtalin", key, "dtanme");
					if (string.IsNullOrEmpty(layout))
					{
						return null;
					}
					string[] fields = layout.Split(new string[] { MBString.CHR165 }, StringSplitOptions.None);
					return fields.Length >= 6 ? fields : null;
				}
			}
			catch (Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex);
				return null;
			}
		}

		private static void ApplyFormDefaults(Form FormX, string[] layout, ref string reportListboxWidth)
		{
			if (layout == null)
			{
				return;
			}

			reportListboxWidth = layout[5];
			if (layout[0] == ((int)FormWindowState.Maximized).ToString())
			{
				FormX.WindowState = FormWindowState.Maximized;
				return;
			}

			int top, left, width, height;
			if (int.TryParse(layout[1], out top) && int.TryParse(layout[2], out left) &&
				int.TryParse(layout[3], out width) && int.TryParse(layout[4], out height) && width > 0 && height > 0)
			{
				Rectangle bounds = new Rectangle(left, top, width, height);
				// A place on a screen that is no longer there is not used.
				if (Screen.AllScreens.Any(screen => screen.WorkingArea.IntersectsWith(bounds)))
				{
					FormX.StartPosition = FormStartPosition.Manual;
					FormX.WindowState = FormWindowState.Normal;
					FormX.Bounds = bounds;
				}
			}
		}

		#endregion
	}
}
