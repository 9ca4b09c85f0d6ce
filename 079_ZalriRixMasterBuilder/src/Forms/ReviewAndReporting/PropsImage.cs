/*
 * Shows and edits a report page object's image path: the base class fills the shared fields, the
 * lookup button lets the user pick a bitmap and passes the chosen path to the base class as the
 * "path" property, and the Load handler lays out the controls under Frame3 and sizes the window to
 * fit them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Properties;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	public partial class PropsImage : PropertyBase
	{
		string _originalValue = string.Empty;

		public PropsImage( ReportManager.PageObject pageObject, string parentName, int rowTop )
		{
			InitializeComponent();

			base.Populate( pageObject, parentName, rowTop );
			txtPath.Text = pageObject.Path;
		}

		private void btnImage_Click( object sender, EventArgs e )
		{
			// OriginalValue holds the text from before the dialog while the dialog is open, and is
			// set back to that text at the end whether or not a file was picked.
			txtPath.OriginalValue = txtPath.Text;
			string prevValue = txtPath.Text;
			string newValue = string.Empty;

			newValue = FileIO.Fil_Fle_Nme_OpenFileDialog( "Bmp", " Bitmap (*.Bmp)|*.Bmp", string.Empty, "Assign Picture", txtPath.Text );
			// A null or empty result, as from cancelling, leaves both the text and the object
			// untouched.
			if ( newValue != null && newValue.Length > 0 )
			{
				txtPath.Text = newValue;
				base.SetNewValue( txtPath.Text, "path" );
				txtPath.Focus();
			}

			txtPath.OriginalValue = prevValue;
		}

		private void txtPath_Enter( object sender, EventArgs e )
		{
			base.OnPropertyTextEnter( sender, e );
		}

		private void txtPath_Leave( object sender, EventArgs e )
		{
			base.OnPropertyTextLeave( sender, e );
		}

		void OnNonTextControlEnter( object sender, EventArgs e )
		{
			Control ctrl = (Control)sender;
			SetPrompt( ctrl.Tag.ToString() );
		}

		private void PropsImage_Shown( object sender, EventArgs e )
		{
			txtPath.Focus();
		}

		private void PropsImage_Load( object sender, EventArgs e )
		{
			FormManager.Frm_Frm_Lod_Lite( this, false, false );
			// Margin used between rows and around the window; with Frame3 at top 12 it is 18
			// pixels.
			int iScaleWidth = (int)( Frame3.Top * 1.5 );

			lblImage.Top = Frame3.Bottom + iScaleWidth;
			lblImage.Left = Frame3.Left - 1;

			txtPath.Top = lblImage.Bottom + 2;
			txtPath.Left = Frame3.Left;
			// Leaves room for the button up to Frame3's right edge: 17 + 292 = 309, less 20 for
			// the button, gives a text box width of 272.
			txtPath.Width = Frame3.Right - txtPath.Left - btnImage.Width;
			btnImage.Top = txtPath.Top;
			btnImage.Left = txtPath.Right;
			btnImage.Height = txtPath.Height;

			btnCancel.Top = txtPath.Bottom + iScaleWidth;
			btnCancel.Left = Frame3.Right - btnCancel.Width;
			btnCancel.Anchor = ( AnchorStyles.Top | AnchorStyles.Left );
			btnOK.Top = btnCancel.Top;
			btnOK.Left = btnCancel.Left - btnOK.Width - 4;
			btnOK.Anchor = ( AnchorStyles.Top | AnchorStyles.Left );

			// Width minus client width is the border, so the client area ends one margin past
			// Frame3's right edge.
			this.Width = this.Width - this.ClientRectangle.Width + Frame3.Left + Frame3.Width + iScaleWidth;
			this.Height = this.Height - this.ClientRectangle.Height + btnCancel.Top + btnCancel.Height + iScaleWidth + StatusBar1.Height;
		}
	}
}
