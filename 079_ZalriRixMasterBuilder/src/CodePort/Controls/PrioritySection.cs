/*
 * Provides one editable priority row: a number label, a title box of up to 10 characters, a color
 * swatch with a picker button, and a Remove button. Title edits and color picks set the Changes
 * flag, and any color that is not a known color is stored as Color.Empty. SetValues loads a row
 * and records its original title and color, Restore returns to them, and GetValues hands back the
 * current pair for saving. Remove first counts srvinv records whose priort equals the row number,
 * and raises OnCanDelete only when that count is zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UIManagement.Drawing;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	public class PrioritySection : UserControl
	{
		private string originalEntry = string.Empty;
		private Color originalColor = Color.Empty;
		private System.ComponentModel.IContainer components;
		private Button btnColor;
		private TextBox txtTitle;
		private Button btnDelete;
		private ToolTip toolTip1;
		private VbxPanel pnlColor;
		private Label lblNumber;
		private TextBox txtColor;

		public event CanDeleteEventHandler OnCanDelete;

		public string OriginalTitle
		{
			get { return originalEntry; }
		}

		public string Title
		{
			get { return txtTitle.Text; }
		}

		public Color Color
		{
			get { return _myColor; }
		}

		public string ID { get; set; }

		private Color _myColor = Color.Empty;
		/// <summary>
		/// Only known colors are kept; any other value becomes Color.Empty, and in that case the
		/// panel is not repainted here.
		/// </summary>
		private Color MyColor
		{
			get { return _myColor; }
			set
			{
				_myColor = value;
				if (_myColor.IsKnownColor)
					pnlColor.Invalidate();
				else
				{
					_myColor = Color.Empty;
				}

			}
		}

		public string RGBColor
		{
			get { return MyColor.ToDatabaseString(); }
		}

		/// <summary>
		/// True when the row was loaded with a title and the user has since cleared it.
		/// </summary>
		public bool IsDeleteAttempt
		{
			get { return originalEntry != string.Empty && txtTitle.Text == string.Empty; }
		}

		public bool Changes { get; set; }

		/// <summary>
		/// Parses the label text, so a label that is not an integer makes the getter throw.
		/// </summary>
		public int Number
		{
			get { return int.Parse(lblNumber.Text); }
			set { lblNumber.Text = value.ToString(); }
		}

		public bool IsDeleteVisible
		{
			get { return btnDelete.Visible; }
			set
			{
				btnDelete.Visible = value;
				if(btnDelete.Visible)
				{
					// Shrinks the row to end at the Remove button, at 124 + 80 = 204 pixels, which
					// leaves the swatch at 127 and the picker at 293 partly or fully outside it.
					this.Width = this.btnDelete.Right;
				}
			}
		}

		public bool IsColorVisible
		{
			get { return btnColor.Visible; }
			set
			{
				btnColor.Visible = value;
				txtColor.Visible = value;
				pnlColor.Visible = value;
			}
		}

		public PrioritySection()
		{
			InitializeComponent();
		}

		private void btnColor_Click( object sender, EventArgs e )
		{
			using (ColorPickerDialog dlg = new ColorPickerDialog())
			{
				dlg.SelectedColor = this.MyColor;
				dlg.ShowDialog(this);

				// Cancelling leaves both the color and Changes untouched.
				if (dlg.DialogResult == DialogResult.OK)
				{
					this.MyColor = dlg.SelectedColor;
					Changes = true;
				}
			}
		}

		private void pnlColor_Paint(object sender, PaintEventArgs e)
		{
			DisplayColor(e.Graphics, this.MyColor);
		}

		private void DisplayColor(Graphics graphics, Color color)
		{
			using (SolidBrush brush = new SolidBrush(SystemColors.Window))
			{
				graphics.FillRectangle(brush, this.pnlColor.ClientRectangle);
			}

			// An empty title leaves the swatch blank, with only the window background.
			if (this.txtTitle.Text.Length > 0)
			{
				StringFormat format = new StringFormat(StringFormat.GenericTypographic);
				format.Trimming = StringTrimming.EllipsisCharacter;
				DrawingHelpers.DrawKnownColor(color, graphics, this.pnlColor.ClientRectangle, this.pnlColor.ForeColor, this.Font, format);
			}
		}

		private void txtTitle_TextChanged(object sender, EventArgs e)
		{
			Changes = true;
			this.btnColor.Enabled = this.txtTitle.Text.Length > 0;

			// A new title with no color defaults to black, and clearing the title also clears the
			// color.
			if (this.txtTitle.Text.Length > 0)
			{
				if (this.MyColor == Color.Empty)
					this.MyColor = Color.Black;
				this.pnlColor.Invalidate();
			}
			else
			{
				MyColor = Color.Empty;
				this.pnlColor.Invalidate();
			}
		}

		private void btnDelete_Click( object sender, EventArgs e )
		{
			using( NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
			{
				int recs = GetRecordsForThisNumber(connection);
				// Zero records means the number is free, so the listener is told; otherwise the
				// user sees the count.
				if (recs == 0)					
					CanDelete();
				else
					CannotDelete(recs);
			}
		}

		private void CanDelete()
		{
			if (OnCanDelete != null)
				OnCanDelete( this.Number );
		}

		private void CannotDelete(int recs)
		{
			string message = "Unable to continue. ";

			// For example, 3 records on row 2 titled "High" gives "Unable to continue. There are 3
			// records that are assigned to 2 - High."
			if (recs == 1)
				message += "There is a record that is assigned to ";
			else
				message += "There are " + recs.ToString() + " records that are assigned to ";

			message += this.lblNumber.Text + " - " + this.txtTitle.Text + ".";

			MBMessageBox.mbMsgBox(message);
		}

		private int GetRecordsForThisNumber(NorveTor.SQL.Connection connection)
		{
			string field = "srvinv.recnum";
			string cmd = "select " + field + " from srvinv where priort = " + this.Number.ToString();
			return MiddleMan.Dbs_Qry_Cnt(connection, cmd);
		}

		internal void SetValues(string title, string colorRGB, string id)
		{
			SetValues(title, colorRGB, id, false);
		}

		internal void SetValues(string title, string colorRGB, string id, bool changed)
		{
			// Setting the text fires TextChanged, which sets Changes to true, so Changes is
			// assigned last to override that.
			this.txtTitle.Text = title;
			this.originalEntry = title;
			this.MyColor = RestoreColorFromData(colorRGB);
			this.originalColor = this.MyColor;
			this.ID = id;
			this.Changes = changed;
		}

		internal string GetValues()
		{
			string title = this.txtTitle.Text;
			if (string.IsNullOrEmpty(title))
			{
				// Saving always writes a non-empty title, joined to the color string by a tab.
				title = "Undefined";
			}

			return title + "\t" + this.MyColor.ToDatabaseString();
		}

		private Color RestoreColorFromData(string colorRGB)
		{
			Color color = POConvert.ToColorFromARGB(colorRGB, '|');
			if (!color.IsKnownColor)
				color = Color.Empty;

			return color;
		}

		private void PrioritySection_Load( object sender, EventArgs e )
		{
			// Reduces to: the row is read-only when Remove is shown or when Tag reads "advanced"
			// in any letter case.
			if (this.IsDeleteVisible || (!this.IsDeleteVisible && this.Tag != null && this.Tag.ToString().ToLower() == "advanced"))
			{
				this.txtTitle.ReadOnly = true;
			}
		}

		internal void ClearTitle()
		{
			// ReadOnly is lifted for a moment so the text can be cleared, and TextChanged then
			// disables the picker and empties the color.
			this.txtTitle.ReadOnly = false;
			this.txtTitle.Text = "";
			this.txtTitle.ReadOnly = true;

			this.MyColor = Color.Empty;
			this.Changes = true;
		}

		internal void AllowEdit()
		{
			this.txtTitle.ReadOnly = false;
			// Clearing the text empties the color through TextChanged, so black is applied after
			// it.
			this.txtTitle.Text = string.Empty;
			this.txtTitle.Focus();

			this.MyColor = Color.Black;
		}

		internal void DisallowEdit()
		{
			this.txtTitle.ReadOnly = true;
		}

		internal void Restore()
		{
			// Returns to the values recorded by SetValues, but leaves Changes as it is.
			this.txtTitle.Text = originalEntry;
			this.MyColor = this.originalColor;
		}

		private void pnlColor_DoubleClick( object sender, EventArgs e )
		{
			// Opens the picker only when there is a title, matching the rule that enables the
			// picker button.
			if (this.txtTitle.Text.Length > 0)
			{
				this.btnColor.PerformClick();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnColor = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtColor = new System.Windows.Forms.TextBox();
            this.lblNumber = new System.Windows.Forms.Label();
            this.pnlColor = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.SuspendLayout();
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(20, 0);
            this.txtTitle.MaxLength = 10;
            this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(100, 23);
			this.txtTitle.TabIndex = 0;
            this.txtTitle.Tag = " ";
            this.toolTip1.SetToolTip(this.txtTitle, "Enter a description");
            this.txtTitle.TextChanged += new System.EventHandler(this.txtTitle_TextChanged);
            // 
            // btnDelete
            // 
            this.btnDelete.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.btnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.btnDelete.Location = new System.Drawing.Point(124, -1);
            this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(80, 25);
			this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "Remove";
            this.toolTip1.SetToolTip(this.btnDelete, "Remove this item");
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnColor
            // 
            this.btnColor.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnColor.BackColor = System.Drawing.SystemColors.Control;
            this.btnColor.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnColor.Enabled = false;
            this.btnColor.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnColor.FlatAppearance.BorderSize = 0;
            this.btnColor.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.btnColor.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.btnColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this.btnColor.Location = new System.Drawing.Point(293, 0);
            this.btnColor.Name = "btnColor";
            this.btnColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnColor.Size = new System.Drawing.Size(20, 23);
			this.btnColor.TabIndex = 2;
            this.btnColor.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnColor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip1.SetToolTip(this.btnColor, "Select a color");
            this.btnColor.UseVisualStyleBackColor = false;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // txtColor
            // 
            this.txtColor.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.txtColor.Location = new System.Drawing.Point(125, 0);
            this.txtColor.MaxLength = 10;
            this.txtColor.Name = "txtColor";
			this.txtColor.Size = new System.Drawing.Size(168, 23);
			this.txtColor.TabIndex = 143;
            this.txtColor.TabStop = false;
            this.txtColor.Tag = " ";
            this.toolTip1.SetToolTip(this.txtColor, "Enter a description");
            // 
            // lblNumber
            // 
            this.lblNumber.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblNumber.Location = new System.Drawing.Point(6, 3);
			this.lblNumber.Name = "lblNumber";
			this.lblNumber.Size = new System.Drawing.Size(12, 18);
			this.lblNumber.TabIndex = 141;
            this.lblNumber.Text = "8";
            this.lblNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlColor
            // 
            this.pnlColor.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.pnlColor.BackColor = System.Drawing.SystemColors.Window;
            this.pnlColor.CurrentX = 0;
            this.pnlColor.CurrentY = 0;
            this.pnlColor.DataField = "";
            this.pnlColor.DrawMode = 0;
            this.pnlColor.DrawStyle = 0;
            this.pnlColor.DrawWidth = 1;
            this.pnlColor.FillColor = System.Drawing.SystemColors.ControlText;
            this.pnlColor.FillStyle = 0;
			this.pnlColor.Location = new System.Drawing.Point(127, 1);
			this.pnlColor.MouseIcon = null;
			this.pnlColor.Name = "pnlColor";
			this.pnlColor.PaintBackground = true;
			this.pnlColor.Redraw = true;
			this.pnlColor.Size = new System.Drawing.Size(162, 19);
			this.pnlColor.TabIndex = 142;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = (System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip);
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this.pnlColor.TextWidthStringFormat = stringFormat1;
            this.pnlColor.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlColor_Paint);
            this.pnlColor.DoubleClick += new System.EventHandler(this.pnlColor_DoubleClick);
            // 
            // PrioritySection
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.lblNumber);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.pnlColor);
            this.Controls.Add(this.btnColor);
            this.Controls.Add(this.txtColor);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "PrioritySection";
			this.Size = new System.Drawing.Size(320, 25);
			this.Load += new System.EventHandler(this.PrioritySection_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#region Events
		/// <summary>
		/// Receives the row's Number, not its ID.
		/// </summary>
		public delegate void CanDeleteEventHandler( int id ); 
		#endregion
    }


    public class SectionDeleteEventArgs : EventArgs
    {
        public int ID { get; set; }

        public SectionDeleteEventArgs(int id)
        {
            this.ID = id;
        }
    }
}
