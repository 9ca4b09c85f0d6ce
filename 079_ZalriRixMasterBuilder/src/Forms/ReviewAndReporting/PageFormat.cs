/*
 * Shows a page's size and margins as inches, with its grid and snap settings, for the user to
 * edit. PopulateSettings must run before the dialog is shown: it keeps the incoming page and fills
 * the six spinners in the order width, height, left, right, top and bottom. OK builds a new page
 * from those spinners and replaces Page only when the margins leave room on the page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	/// <summary>
	/// Page size, margins, grid and snap of a form design (13-5 Format > Page). The values are
	/// shown in inches; Page keeps them in the design's 96-per-inch units. OK gives the edited
	/// page, Cancel the page as it came in.
	/// </summary>
	internal class PageFormat : VbxForm
	{
		private const float PixelsPerInch = 96f;
		private readonly string[] _captions = { "Page width", "Page height", "Left margin", "Right margin", "Top margin", "Bottom margin" };
		private readonly NumericUpDown[] updValue = new NumericUpDown[6];
		private CheckBox chkGrid;
		private Label lblSnap;
		private ComboBox cmbSnap;
		private Button cmdOK;
		private Button cmdCancel;

		public Page Page { get; private set; } = new Page();

		public PageFormat()
		{
			InitializeComponent();
		}

		public void PopulateSettings(Page page)
		{
			Page = page;
			float[] values = { page.Width, page.Height, page.MarginLeft, page.MarginRight, page.MarginTop, page.MarginBottom };
			for (int index = 0; index < values.Length; index++)
			{
				// Each stored value is divided by 96 and then clamped to the spinner's range,
				// because setting Value outside Minimum and Maximum throws. For example, a width
				// of 816 shows as 8.5, and a margin of 1200 shows as 10.
				updValue[index].Value = Math.Max(updValue[index].Minimum, Math.Min(updValue[index].Maximum, (decimal)(values[index] / PixelsPerInch)));
			}
			chkGrid.Checked = page.IsGridOn;
			// A snap value missing from the fixed list is added so the drop-down list can select
			// it; a null or empty value is never added.
			if (!cmbSnap.Items.Contains(page.SnapPosition ?? string.Empty) && !string.IsNullOrEmpty(page.SnapPosition))
			{
				cmbSnap.Items.Add(page.SnapPosition);
			}
			cmbSnap.SelectedItem = page.SnapPosition;
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			Page edited = new Page((float)updValue[0].Value, (float)updValue[1].Value, (float)updValue[2].Value,
				(float)updValue[3].Value, (float)updValue[4].Value, (float)updValue[5].Value);
			// For example, a width of 8.5 with left and right margins of 4.25 each sums to 8.5 and
			// is refused, and Page stays as it came in.
			if (edited.MarginLeft + edited.MarginRight >= edited.Width || edited.MarginTop + edited.MarginBottom >= edited.Height)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to continue. The margins leave no room on the page.");
				return;
			}
			edited.IsGridOn = chkGrid.Checked;
			edited.SnapPosition = cmbSnap.Text;
			Page = edited;
			Close();
		}

		private void cmdCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			for (int index = 0; index < _captions.Length; index++)
			{
				Label label = new Label();
				label.AutoSize = true;
				label.Location = new Point(12, 15 + index * 26);
				label.Text = _captions[index] + " (inches)";
				updValue[index] = new NumericUpDown();
				updValue[index].DecimalPlaces = 2;
				updValue[index].Increment = 0.25m;
				updValue[index].Minimum = 0;
				updValue[index].Maximum = index < 2 ? 50 : 10;
				updValue[index].Location = new Point(160, 12 + index * 26);
				updValue[index].Size = new Size(80, 20);
				this.Controls.Add(label);
				this.Controls.Add(updValue[index]);
			}
			chkGrid = new CheckBox();
			chkGrid.AutoSize = true;
			chkGrid.Location = new Point(12, 170);
			chkGrid.Text = "Show grid";
			lblSnap = new Label();
			lblSnap.AutoSize = true;
			lblSnap.Location = new Point(12, 199);
			lblSnap.Text = "Snap to";
			cmbSnap = new ComboBox();
			cmbSnap.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbSnap.Items.AddRange(new object[] { "0/16", "1/16", "2/16", "4/16", "8/16" });
			cmbSnap.Location = new Point(160, 196);
			cmbSnap.Size = new Size(80, 21);
			cmdOK = new Button();
			cmdOK.Location = new Point(84, 232);
			cmdOK.Size = new Size(75, 25);
			cmdOK.Text = "OK";
			cmdOK.Click += new EventHandler(cmdOK_Click);
			cmdCancel = new Button();
			cmdCancel.Location = new Point(165, 232);
			cmdCancel.Size = new Size(75, 25);
			cmdCancel.Text = "Cancel";
			cmdCancel.Click += new EventHandler(cmdCancel_Click);
			this.Controls.AddRange(new Control[] { chkGrid, lblSnap, cmbSnap, cmdOK, cmdCancel });
			this.AcceptButton = cmdOK;
			this.CancelButton = cmdCancel;
			this.ClientSize = new Size(252, 269);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PageFormat";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Page Format";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
