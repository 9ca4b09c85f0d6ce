/*
 * Draws a part number as a Code 39 barcode in a picture box, optionally followed by a mod 43 check
 * character, and prints it. On load the form reads the stored default format from MscTbl and
 * selects it, and every format change redraws through ShowBarcode. BarcodeText is the only source
 * of the encoded text for both the screen and the printout. DefInstance keeps one shared instance
 * and builds a new one once the old one is disposed. Supervisors can store the selected index as
 * the new default.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	/// <summary>
	/// 9-2's View Barcode and Default Barcode Format: the part number drawn as a Code 39 barcode,
	/// with or without its mod 43 check character; the format chosen can be kept as the
	/// company's default (MscTbl) and the barcode printed.
	/// </summary>
	internal class BarcodeFormat : VbxForm
	{
		/// <summary>
		/// Shared instance handed out by DefInstance; a disposed one is replaced on the next
		/// request.
		/// </summary>
		private static BarcodeFormat m_vb6FormDefInstance;
		/// <summary>
		/// True only while DefInstance is building the form, so a form created directly with new
		/// does not become the shared instance.
		/// </summary>
		private static bool m_InitializingDefInstance;
		/// <summary>
		/// Record name of the default format in MscTbl; it is padded to 150 characters and
		/// upper-cased on both load and save, so both look up the same row.
		/// </summary>
		private const string DefaultFormatKey = "M9M2BARFMT";
		/// <summary>
		/// A character's position in this string is what it adds to the mod 43 check sum, so '0'
		/// counts 0 and 'A' counts 10. Every character BarcodeText keeps is in it; the start and
		/// stop '*' is not.
		/// </summary>
		private const string Code39Characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

		/// <summary>
		/// Code 39 bars and spaces, alternating from a bar: n narrow, w wide.
		/// </summary>
		private static readonly Dictionary<char, string> Code39 = new Dictionary<char, string>
		{
			{ '0', "nnnwwnwnn" }, { '1', "wnnwnnnnw" }, { '2', "nnwwnnnnw" }, { '3', "wnwwnnnnn" }, { '4', "nnnwwnnnw" },
			{ '5', "wnnwwnnnn" }, { '6', "nnwwwnnnn" }, { '7', "nnnwnnwnw" }, { '8', "wnnwnnwnn" }, { '9', "nnwwnnwnn" },
			{ 'A', "wnnnnwnnw" }, { 'B', "nnwnnwnnw" }, { 'C', "wnwnnwnnn" }, { 'D', "nnnnwwnnw" }, { 'E', "wnnnwwnnn" },
			{ 'F', "nnwnwwnnn" }, { 'G', "nnnnnwwnw" }, { 'H', "wnnnnwwnn" }, { 'I', "nnwnnwwnn" }, { 'J', "nnnnwwwnn" },
			{ 'K', "wnnnnnnww" }, { 'L', "nnwnnnnww" }, { 'M', "wnwnnnnwn" }, { 'N', "nnnnwnnww" }, { 'O', "wnnnwnnwn" },
			{ 'P', "nnwnwnnwn" }, { 'Q', "nnnnnnwww" }, { 'R', "wnnnnnwwn" }, { 'S', "nnwnnnwwn" }, { 'T', "nnnnwnwwn" },
			{ 'U', "wwnnnnnnw" }, { 'V', "nwwnnnnnw" }, { 'W', "wwwnnnnnn" }, { 'X', "nwnnwnnnw" }, { 'Y', "wwnnwnnnn" },
			{ 'Z', "nwwnwnnnn" }, { '-', "nwnnnnwnw" }, { '.', "wwnnnnwnn" }, { ' ', "nwwnnnwnn" }, { '$', "nwnwnwnnn" },
			{ '/', "nwnwnnnwn" }, { '+', "nwnnnwnwn" }, { '%', "nnnwnwnwn" }, { '*', "nwnnwnwnn" }
		};

		/// <summary>
		/// Part number to encode; it is read on every redraw and print, and null is taken as empty.
		/// </summary>
		public string mstrPartRecNum = string.Empty;

		private Label lblFormat;
		private ComboBox cmbFormat;
		private PictureBox picBarcode;
		private Label lblText;
		private Button btnDefault;
		private Button btnPrint;
		private Button btnClose;

		public BarcodeFormat()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			InitializeComponent();
		}

		public static BarcodeFormat DefInstance
		{
			get
			{
				// A disposed instance is replaced, so callers always get a form that can be shown.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new BarcodeFormat();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		private void BarcodeFormat_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this);
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Reads DtaLin of the MscTbl row whose dtanme matches the padded key;
				// btnDefault_Click writes to the same row.
				string stored = MiddleMan.GetField(connection, "MscTbl", "DtaLin", MBString.Str_Pad_Wrd(DefaultFormatKey, 150, false).ToUpper(), "dtanme");
				int index = (int)MBString.Str_Num_Val(stored);
				// A missing or out-of-range stored value falls back to index 0, plain Code 39.
				// Setting the index raises SelectedIndexChanged, which redraws as well.
				cmbFormat.SelectedIndex = index >= 0 && index < cmbFormat.Items.Count ? index : 0;
			}
			// Only supervisors may change the company default.
			btnDefault.Enabled = ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor;
			ShowBarcode();
		}

		/// <summary>
		/// The text encoded: the part number, upper-cased, with the check character when that
		/// format is chosen. Characters Code 39 cannot hold are left out.
		/// </summary>
		private string BarcodeText()
		{
			string text = string.Empty;
			foreach (char c in (mstrPartRecNum ?? string.Empty).Trim().ToUpper())
			{
				if (Code39Characters.IndexOf(c) >= 0)
				{
					text += c;
				}
			}
			// The check character is the sum of the characters' positions, mod 43. For "A1", 10 +
			// 1 = 11, and position 11 is 'B', giving "A1B". Empty text gets no check character.
			if (text.Length > 0 && cmbFormat.SelectedIndex == 1)
			{
				int sum = 0;
				foreach (char c in text)
				{
					sum += Code39Characters.IndexOf(c);
				}
				text += Code39Characters[sum % 43];
			}
			return text;
		}

		private void ShowBarcode()
		{
			string text = BarcodeText();
			// The label shows the text between the '*' start and stop characters, exactly as the
			// barcode encodes it.
			lblText.Text = text.Length > 0 ? "*" + text + "*" : "There is no part number to show.";
			Bitmap old = picBarcode.Image as Bitmap;
			picBarcode.Image = text.Length > 0 ? DrawBarcode(text, picBarcode.Width, picBarcode.Height) : null;
			// The old bitmap is disposed only after the picture box holds the new one, so the box
			// never shows a disposed image.
			if (old != null)
			{
				old.Dispose();
			}
		}

		/// <summary>
		/// Draws start and stop characters around the text, a narrow gap between characters and
		/// wide elements three times narrow, scaled to the width given.
		/// </summary>
		private static Bitmap DrawBarcode(string text, int width, int height)
		{
			string encoded = "*" + text + "*";
			// Each character has 6 narrow and 3 wide elements (3 narrow each), plus a one-narrow
			// gap: 6 + 9 + 1 = 16 units. "*A1B*" has 5 characters, so 80 units; at width 400,
			// narrow = (400 − 20) / 80 = 4.75 pixels.
			int modules = encoded.Length * 16;
			// 10 pixels are kept clear at each side, and narrow is never below 1 pixel.
			float narrow = Math.Max(1f, (float)(width - 20) / modules);
			Bitmap bitmap = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				float x = 10;
				foreach (char c in encoded)
				{
					// Every character that reaches this lookup is in Code39: BarcodeText keeps
					// only Code39Characters, the check character is taken from them, and '*' is
					// added here.
					string pattern = Code39[c];
					for (int i = 0; i < pattern.Length; i++)
					{
						float element = pattern[i] == 'w' ? narrow * 3 : narrow;
						// Even positions are bars and odd ones spaces; only bars are painted, but
						// both move x forward.
						if (i % 2 == 0)
						{
							// Bars leave 5 pixels clear at the top and bottom.
							g.FillRectangle(Brushes.Black, x, 5, element, height - 10);
						}
						x += element;
					}
					// Gap between characters, also added after the stop character.
					x += narrow;
				}
			}
			return bitmap;
		}

		private void cmbFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowBarcode();
		}

		private void btnDefault_Click(object sender, EventArgs e)
		{
			string recordName = MBString.Str_Pad_Wrd(DefaultFormatKey, 150, false).ToUpper();
			List<RecordDataInfo> fields = new List<RecordDataInfo>();
			fields.Add(new RecordDataInfo("dtanme", recordName));
			// The combo index is stored as text: 0 for Code 39, 1 for Code 39 with check
			// character.
			fields.Add(new RecordDataInfo("dtalin", cmbFormat.SelectedIndex.ToString()));
			Dictionary<string, string> key = new Dictionary<string, string>();
			key.Add("dtanme", recordName);
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						// Update keyed on dtanme; it is committed only if no SQL error is thrown.
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", fields, key);
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					// On failure the error is shown and no confirmation follows.
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}
			MBMessageBox.mbMsgBox(cmbFormat.Text + " is now the default barcode format.");
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			string text = BarcodeText();
			// Nothing is printed when there is no part number.
			if (text.Length == 0)
			{
				return;
			}
			using (PrintDocument document = new PrintDocument())
			using (Font font = new Font("Segoe UI", 10f))
			{
				document.DocumentName = "Barcode " + text;
				document.PrintPage += (s, args) =>
				{
					// The printed barcode is at most 400 wide and 80 high, placed at the page's
					// top-left margin, and is drawn again at that size rather than taken from the
					// screen.
					Rectangle area = new Rectangle(args.MarginBounds.Left, args.MarginBounds.Top, Math.Min(args.MarginBounds.Width, 400), 80);
					using (Bitmap barcode = DrawBarcode(text, area.Width, area.Height))
					{
						args.Graphics.DrawImage(barcode, area);
					}
					// Readable text is drawn 4 units under the bars.
					args.Graphics.DrawString("*" + text + "*", font, Brushes.Black, area.Left, area.Bottom + 4);
				};
				using (PrintDialog dialog = new PrintDialog())
				{
					dialog.Document = document;
					if (dialog.ShowDialog(this) == DialogResult.OK)
					{
						// Print runs inside the using blocks, so the font the handler draws with
						// is still alive.
						document.Print();
					}
				}
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			lblFormat = new Label();
			cmbFormat = new ComboBox();
			picBarcode = new PictureBox();
			lblText = new Label();
			btnDefault = new Button();
			btnPrint = new Button();
			btnClose = new Button();
			SuspendLayout();

			lblFormat.AutoSize = true;
			lblFormat.Location = new Point(12, 16);
			lblFormat.Text = "Format";
			cmbFormat.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbFormat.Items.AddRange(new object[] { "Code 39", "Code 39 with check character" });
			cmbFormat.Location = new Point(80, 12);
			cmbFormat.Size = new Size(230, 23);
			cmbFormat.TabIndex = 0;
			cmbFormat.SelectedIndexChanged += new EventHandler(cmbFormat_SelectedIndexChanged);
			picBarcode.BackColor = Color.White;
			picBarcode.BorderStyle = BorderStyle.FixedSingle;
			picBarcode.Location = new Point(12, 46);
			picBarcode.Size = new Size(400, 90);
			lblText.Location = new Point(12, 142);
			lblText.Size = new Size(400, 20);
			lblText.TextAlign = ContentAlignment.MiddleCenter;
			btnDefault.Location = new Point(12, 172);
			btnDefault.Size = new Size(120, 25);
			btnDefault.TabIndex = 1;
			btnDefault.Text = "Set as Default";
			btnDefault.UseVisualStyleBackColor = true;
			btnDefault.Click += new EventHandler(btnDefault_Click);
			btnPrint.Location = new Point(246, 172);
			btnPrint.Size = new Size(80, 25);
			btnPrint.TabIndex = 2;
			btnPrint.Text = "Print";
			btnPrint.UseVisualStyleBackColor = true;
			btnPrint.Click += new EventHandler(btnPrint_Click);
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new Point(332, 172);
			btnClose.Size = new Size(80, 25);
			btnClose.TabIndex = 3;
			btnClose.Text = "Close";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += new EventHandler(btnClose_Click);

			CancelButton = btnClose;
			ClientSize = new Size(424, 209);
			Controls.Add(lblFormat);
			Controls.Add(cmbFormat);
			Controls.Add(picBarcode);
			Controls.Add(lblText);
			Controls.Add(btnDefault);
			Controls.Add(btnPrint);
			Controls.Add(btnClose);
			Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "BarcodeFormat";
			Text = "Barcode";
			Load += new EventHandler(BarcodeFormat_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
