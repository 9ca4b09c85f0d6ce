using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	/// <summary>
	/// What the takeoff searcher asks for: the text, the scope (grid, bid item, phase or the whole
	/// takeoff) and whether only the current column is searched.
	/// </summary>
	public class TakeoffSearchEventArgs : EventArgs
	{
		public TakeoffSearchEventArgs(string text, TkfSearchType type, bool isColumnOnly)
		{
			Text = text;
			Type = type;
			IsColumnOnly = isColumnOnly;
		}

		public string Text { get; private set; }
		public TkfSearchType Type { get; private set; }
		public bool IsColumnOnly { get; private set; }
	}

	/// <summary>
	/// The find panel that 9-5 Takeoffs shows over its takeoff grid: Find Next, Find All and Cancel
	/// report the search to the form, which does the searching.
	/// </summary>
	public class TakeoffSearcher : UserControl
	{
		public delegate void FindNextEventHandler(TakeoffSearchEventArgs sre);
		public delegate void FindAllEventHandler(TakeoffSearchEventArgs sre);
		public delegate void FindCancelEventHandler();

		public event FindNextEventHandler OnFindNext;
		public event FindAllEventHandler OnSearchTakeoff;
		public event FindCancelEventHandler OnFindCancel;

		private readonly Label lblTitle = new Label();
		private readonly Label lblFind = new Label();
		private readonly TextBox txtFind = new TextBox();
		private readonly Label lblScope = new Label();
		private readonly ComboBox cmbScope = new ComboBox();
		private readonly CheckBox chkColumnOnly = new CheckBox();
		private readonly Button btnFindNext = new Button();
		private readonly Button btnFindAll = new Button();
		private readonly Button btnCancel = new Button();

		public TakeoffSearcher()
		{
			SuspendLayout();
			lblTitle.Text = "Find";
			lblTitle.Dock = DockStyle.Top;
			lblTitle.Height = 22;
			lblTitle.TextAlign = ContentAlignment.MiddleLeft;

			lblFind.Text = "Find what:";
			lblFind.Location = new Point(8, 34);
			lblFind.AutoSize = true;
			txtFind.Location = new Point(8, 54);
			txtFind.Width = 320;

			lblScope.Text = "Look in:";
			lblScope.Location = new Point(8, 86);
			lblScope.AutoSize = true;
			cmbScope.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbScope.Location = new Point(8, 106);
			cmbScope.Width = 320;

			chkColumnOnly.Location = new Point(8, 140);
			chkColumnOnly.Width = 320;

			btnFindNext.Text = "Find &Next";
			btnFindNext.Location = new Point(8, 180);
			btnFindNext.Click += (s, e) => OnFindNext?.Invoke(CurrentSearch());
			btnFindAll.Text = "Find &All";
			btnFindAll.Location = new Point(118, 180);
			btnFindAll.Click += (s, e) => OnSearchTakeoff?.Invoke(CurrentSearch());
			btnCancel.Text = "Cancel";
			btnCancel.Location = new Point(228, 180);
			btnCancel.Click += (s, e) =>
			{
				Visible = false;
				OnFindCancel?.Invoke();
			};

			Controls.AddRange(new Control[] { lblFind, txtFind, lblScope, cmbScope, chkColumnOnly, btnFindNext, btnFindAll, btnCancel, lblTitle });
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Colours the title bar like the form's own title bar.
		/// </summary>
		public void SetTitleBarColors(Color titleBarColor)
		{
			lblTitle.BackColor = titleBarColor;
			// Dark bars get light text and light bars dark text.
			lblTitle.ForeColor = titleBarColor.GetBrightness() < 0.5f ? Color.White : Color.Black;
		}

		/// <summary>
		/// Names the grid column the "column only" search is limited to, and the view the grid shows.
		/// </summary>
		public void SetColumnText(string columnHeader, string viewName)
		{
			chkColumnOnly.Text = "Search only the " + (columnHeader ?? string.Empty).Trim() + " column";
			SetScopeItem(TkfSearchType.Grid, string.IsNullOrEmpty(viewName) ? "Grid" : viewName);
		}

		/// <summary>
		/// The last scope is the whole takeoff, or the whole template when a template is open.
		/// </summary>
		public void SetComboText(bool isTemplate)
		{
			SetScopeItem(TkfSearchType.Takeoff, isTemplate ? "Template" : "Takeoff");
		}

		private void SetScopeItem(TkfSearchType type, string text)
		{
			if (cmbScope.Items.Count == 0)
			{
				cmbScope.Items.AddRange(new object[] { "Grid", "Bid Item", "Phase", "Takeoff" });
				cmbScope.SelectedIndex = 0;
			}
			int index = (int)type - (int)TkfSearchType.Grid;
			int selected = cmbScope.SelectedIndex;
			cmbScope.Items[index] = text;
			cmbScope.SelectedIndex = selected;
		}

		private TakeoffSearchEventArgs CurrentSearch()
		{
			TkfSearchType type = cmbScope.SelectedIndex < 0 ? TkfSearchType.Grid : (TkfSearchType)(cmbScope.SelectedIndex + (int)TkfSearchType.Grid);
			return new TakeoffSearchEventArgs(txtFind.Text, type, chkColumnOnly.Checked);
		}
	}
}
