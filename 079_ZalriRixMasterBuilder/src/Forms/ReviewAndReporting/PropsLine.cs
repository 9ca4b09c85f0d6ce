/*
 * Edits a line page object's dash style, width and colours. The constructor lets the base class
 * fill the shared fields, then PopulateLocal loads the width, the dash style and the two colour
 * swatches. After that, each control writes straight back to PageObject: the combo box on index
 * change, the colour buttons through a colour picker, and the width box through the base class
 * handlers. The Load handler positions every control relative to the combo box and Frame3, then
 * sizes the window.
 */
using System;
using System.Windows.Forms;

using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	public partial class PropsLine : PropertyBase
	{
		/// <summary>
		/// Colour of the swatch being edited as it was just before the picker opened; the click
		/// handlers compare against it to decide whether to store a new colour.
		/// </summary>
		System.Drawing.Color _originalColor = System.Drawing.Color.Empty;

		#region Load Screen and Initial Setup Properties

		public PropsLine( PageObject pageObject, string parentName, int rowTop )
		{
			InitializeComponent();

			base.Populate( pageObject, parentName, rowTop );
			PopulateLocal();
		}

		private void PopulateLocal()
		{
			txtLinewidth.Text = PageObject.LineWidth.ToString();
			// Setting the combo index here also raises SelectedIndexChanged, which writes the same
			// dash style back to PageObject.
			SetLineType( PageObject.DashStyle );

			lblDisplayForecolor.BackColor = PageObject.ForeColor;
			lblDisplayBackcolor.BackColor = PageObject.BackColor;
		}

		/// <summary>
		/// Index order must match the designer's item list Solid, Dash, Dot, Dot-Dash; any other
		/// dash style leaves the selection as it is.
		/// </summary>
		private void SetLineType( System.Drawing.Drawing2D.DashStyle dashStyle )
		{
			switch ( dashStyle )
			{
				case System.Drawing.Drawing2D.DashStyle.Solid:
					{
						cmbDashStyle.SelectedIndex = 0;
						break;
					}
				case System.Drawing.Drawing2D.DashStyle.Dash:
					{
						cmbDashStyle.SelectedIndex = 1;
						break;
					}
				case System.Drawing.Drawing2D.DashStyle.Dot:
					{
						cmbDashStyle.SelectedIndex = 2;
						break;
					}
				case System.Drawing.Drawing2D.DashStyle.DashDot:
					{
						cmbDashStyle.SelectedIndex = 3;
						break;
					}
			}
		}

		#endregion

		private void btnForeColor_Click( object sender, EventArgs e )
		{
			SelectObjectColor( lblDisplayForecolor );

			// Cancelling or picking the same colour leaves the swatch equal to _originalColor, so
			// PageObject is not touched.
			if ( lblDisplayForecolor.BackColor != _originalColor )
			{
				PageObject.ForeColor = lblDisplayForecolor.BackColor;
			}
		}

		private void btnBackColor_Click( object sender, EventArgs e )
		{
			SelectObjectColor( lblDisplayBackcolor );

			if ( lblDisplayBackcolor.BackColor != _originalColor )
			{
				PageObject.BackColor = lblDisplayBackcolor.BackColor;
			}
		}

		void SelectObjectColor( System.Windows.Forms.Label displayColorLabel )
		{
			_originalColor = displayColorLabel.BackColor;

			using ( ColorPickerDialog colorPickerDialog = new ColorPickerDialog() )
			{
				colorPickerDialog.SelectedColor = displayColorLabel.BackColor;
				colorPickerDialog.ShowDialog( this );

				// Only an OK result updates the swatch; the caller then reads the outcome from the
				// swatch's BackColor.
				if ( colorPickerDialog.DialogResult == System.Windows.Forms.DialogResult.OK )
				{
					displayColorLabel.BackColor = colorPickerDialog.SelectedColor;
				}
			}
		}

		private void cmbDashStyle_SelectedIndexChanged( object sender, EventArgs e )
		{
			// Inverse of SetLineType; an index outside 0 to 3, such as -1 with nothing selected,
			// changes nothing.
			switch ( cmbDashStyle.SelectedIndex )
			{
				case 0:
					{
						PageObject.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
						break;
					}
				case 1:
					{
						PageObject.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
						break;
					}
				case 2:
					{
						PageObject.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
						break;
					}
				case 3:
					{
						PageObject.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
						break;
					}
			}
		}

		private void txtLinewidth_Enter( object sender, EventArgs e )
		{
			base.OnPropertyTextEnter( sender, e );
		}

		private void txtLinewidth_Leave( object sender, EventArgs e )
		{
			base.OnPropertyTextLeave( sender, e );
		}

		void OnNonTextControlEnter( object sender, EventArgs e )
		{
			System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)sender;
			// Every control wired to this handler needs a Tag, since its text becomes the prompt.
			SetPrompt( ctrl.Tag.ToString() );
		}

		private void PropsLine_Load( object sender, EventArgs e )
		{
			FormManager.Frm_Frm_Lod_Lite( this, false, false );
			int iScaleWidth = (int)( Frame3.Top * 1.5 );

			// Rows start from the combo box, placed at 20 pixels scaled by the DPI factor; each
			// label sits 3 pixels lower than its control and ends 3 pixels left of it.
			cmbDashStyle.Top = (int)( 20 * GlobalConstants.dpiFactor );
			lblLineType.Top = cmbDashStyle.Top + 3;
			lblLineType.Left = cmbDashStyle.Left - lblLineType.Width - 3;

			txtLinewidth.Top = cmbDashStyle.Bottom + 5;
			txtLinewidth.Left = cmbDashStyle.Left;
			txtLinewidth.Width = cmbDashStyle.Width;
			lblLineWidth.Top = txtLinewidth.Top + 3;
			lblLineWidth.Left = txtLinewidth.Left - lblLineWidth.Width - 3;

			// Colour swatches are squares as tall as the width box, stacked upward from 2 pixels
			// above Frame3's bottom with a 5 pixel gap, each with its picker button flush to its
			// right.
			lblDisplayBackcolor.Height = txtLinewidth.Height;
			lblDisplayBackcolor.Width = lblDisplayBackcolor.Height;
			lblDisplayBackcolor.Left = txtLinewidth.Left;
			lblDisplayBackcolor.Top = Frame3.Bottom - lblDisplayBackcolor.Height - 2;
			btnBackColor.Top = lblDisplayBackcolor.Top;
			btnBackColor.Left = lblDisplayBackcolor.Right;
			btnBackColor.Height = lblDisplayBackcolor.Height;
			lblBackColor.Top = lblDisplayBackcolor.Top + 3;
			lblBackColor.Left = lblDisplayBackcolor.Left - lblBackColor.Width - 3;

			lblDisplayForecolor.Height = lblDisplayBackcolor.Height;
			lblDisplayForecolor.Width = lblDisplayBackcolor.Width;
			lblDisplayForecolor.Left = lblDisplayBackcolor.Left;
			lblDisplayForecolor.Top = lblDisplayBackcolor.Top - lblDisplayForecolor.Height - 5;
			btnForeColor.Top = lblDisplayForecolor.Top;
			btnForeColor.Left = lblDisplayForecolor.Right;
			btnForeColor.Height = lblDisplayForecolor.Height;
			lblForeColor.Top = lblDisplayForecolor.Top + 3;
			lblForeColor.Left = lblDisplayForecolor.Left - lblForeColor.Width - 3;

			btnCancel.Top = Frame3.Top + Frame3.Height + iScaleWidth;
			btnCancel.Left = Frame3.Left + Frame3.Width - btnCancel.Width;
			// Top and Left anchors keep the positions just computed when the window is resized at
			// the end.
			btnCancel.Anchor = ( AnchorStyles.Top | AnchorStyles.Left );
			btnOK.Top = btnCancel.Top;
			btnOK.Left = btnCancel.Left - btnOK.Width - 4;
			btnOK.Anchor = ( AnchorStyles.Top | AnchorStyles.Left );

			this.Width = this.Width - this.ClientRectangle.Width + Frame3.Left + Frame3.Width + iScaleWidth;
			// Height minus client height is the border and caption, so the client area reaches one
			// margin below the buttons plus room for the status bar.
			this.Height = this.Height - this.ClientRectangle.Height + btnCancel.Top + btnCancel.Height + iScaleWidth + StatusBar1.Height;
		}

		private void PropsLine_Shown( object sender, EventArgs e )
		{
			txtLinewidth.Focus();
		}
	}
}
