/*
 * Edits the text, colors, alignment and font of one PageObject in a dialog. The constructor builds
 * the controls, has the base class take the page object, then copies its values into the controls.
 * Each handler writes a change straight back to PageObject: the text when the box loses focus,
 * alignment when the selection changes, fonts through PropertyFonts events, and colors after the
 * picker closes. The Load handler rebuilds the layout around the fonts control and sizes the form
 * to fit it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{

#pragma warning disable 108,114
	public class PropsText : PropertyBase
	{

		#region Class Level variables and Event Handlers

		// Track backcolor and forecolor selection.
		private Color _originalColor = Color.Empty;

		/// <summary>
		/// True only while PopulateLocal fills the controls, so txtText_TextChanged skips
		/// SetTextWidth for the text set in code.
		/// </summary>
		private bool isPopulating;

		/// <summary>
		/// InitializeComponent must run first so the controls exist, and PopulateLocal reads
		/// base.PageObject, so it runs after Populate.
		/// </summary>
		public PropsText(PageObject pageObject, string parentName, int rowTop)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Populate the form controls with the values from the PageObject
			Populate(pageObject, parentName, rowTop);

			// Populate locally
			PopulateLocal();
		}

		private void PopulateLocal()
		{
			isPopulating = true;
			this.txtText.Text = base.PageObject.Text;
			this.lblDisplayForecolor.BackColor = base.PageObject.ForeColor;
			this.lblDisplayBackcolor.BackColor = base.PageObject.BackColor;
			SetAlignment(base.PageObject.Alignment);

			// Load the font properties
			this.propertyFonts1.LoadFonts(PageObject);
			isPopulating = false;

		}

		/// <summary>
		/// Index 0 is "Left" and index 1 is "Right" in cmbAlign. Any value other than Left selects
		/// index 1. Setting SelectedIndex raises cmbAlign_SelectedIndexChanged, which writes the
		/// alignment back to PageObject.
		/// </summary>
		private void SetAlignment(PageObject.eAlignment alignment)
		{
			if (alignment == PageObject.eAlignment.Left)
				cmbAlign.SelectedIndex = 0;
			else
				cmbAlign.SelectedIndex = 1;
		}

		private void PropsText_Load(object sender, EventArgs e)
		{
			// Using the FormManager load the form.
			FormManager.Frm_Frm_Lod_Lite(this, false, false);

			// RESIZE THE FORM BASED ON THE SIZE OF THE PROPERTY FONTS CONTROL
			// STEP 1: ROW BY ROW, HORIZONTALLY SPREAD OUT THE OTHER CONTROLS USING THE SAME OFFSET TO THE LEFT
			// SET PROPERTY FONTS TO SEND TO BACK AND PLACE ITS FRAME IN THE UPPER LEFT, USING THE OFFSET
			int LeftMarginOffset = propertyFonts1.Left + propertyFonts1.frameFont.Left;
			//
			propertyFonts1.SendToBack();
			//
			this.Frame3.Left = (LeftMarginOffset * 2) + (propertyFonts1.frameFont.Width);
			// Frame3 takes the fonts frame's top and height so the two panels line up side by
			// side.
			this.Frame3.Top = propertyFonts1.Top + propertyFonts1.frameFont.Top;
			this.Frame3.Height = propertyFonts1.frameFont.Height;
			// Row pitch: the combo height plus 4 pixels.
			int ControlHeight = cmbAlign.Height + 4;
			const int ControlVerticalOffsetSize = 4;
			const int ControlVerticalGapSize = 3;
			//
			int RowTopPos = (Frame3.Top + Frame3.Height) + LeftMarginOffset;
			//
			// TEXT TEXTBOX
			txtText.Top = RowTopPos;
			// The textbox's right edge lines up with the fonts frame's right edge.
			txtText.Left = (propertyFonts1.Left + propertyFonts1.frameFont.Left + propertyFonts1.frameFont.Width) - txtText.Width;
			// TEXT LABEL
			lblText_Type.Top = RowTopPos + ControlVerticalGapSize;
			lblText_Type.Left = txtText.Left - lblText_Type.Width - ControlVerticalGapSize;
			// ALIGNMENT COMBO
			cmbAlign.Left = Frame3.Right - cmbAlign.Width;
			// ROW1
			lblDisplayForecolor.Top = RowTopPos;
			// cmbAlign.Left was set just above from Frame3.Right, so the combo must be placed
			// horizontally before row 1 is laid out against it.
			lblDisplayForecolor.Left = cmbAlign.Left;
			lblDisplayForecolor.Height = txtText.Height;
			// Width equals height, which makes the color swatch square.
			lblDisplayForecolor.Width = lblDisplayForecolor.Height;
			//
			// FORECOLOR LABEL
			lblForeColor.Top = RowTopPos + ControlVerticalOffsetSize;
			lblForeColor.Left = lblDisplayForecolor.Left - lblForeColor.Width - ControlVerticalGapSize;
			// BTN FORECOLOR
			btnForeColor.Top = RowTopPos;
			btnForeColor.Left = lblDisplayForecolor.Right;
			btnForeColor.Height = lblDisplayForecolor.Height;
			//
			// BTN BACKCOLOR
			btnBackColor.Top = RowTopPos;
			// The backcolor button ends where the combo ends, so the right column lines up with
			// Frame3's right edge.
			btnBackColor.Left = cmbAlign.Right - btnBackColor.Width;
			btnBackColor.Height = btnForeColor.Height;
			// LBL DISLAY BACKGROUND
			lblDisplayBackcolor.Top = RowTopPos;
			lblDisplayBackcolor.Height = lblDisplayForecolor.Height;
			lblDisplayBackcolor.Width = lblDisplayForecolor.Width;
			lblDisplayBackcolor.Left = btnBackColor.Left - lblDisplayBackcolor.Width;
			// LBL BACKCOLOR
			lblBackColor.Top = RowTopPos + ControlVerticalOffsetSize;
			lblBackColor.Left = lblDisplayBackcolor.Left - lblBackColor.Width - ControlVerticalGapSize;
			// ROW2
			// CMB ALIGN
			cmbAlign.Top = RowTopPos + ControlHeight + LeftMarginOffset;
			// cmbAlign.Left is Frame3.Right minus its width, so this keeps the combo ending at
			// Frame3's right edge.
			cmbAlign.Width = Frame3.Left + Frame3.Width - cmbAlign.Left;
			// LBL ALIGN
			lblAlign.Top = cmbAlign.Top + ControlVerticalOffsetSize;
			lblAlign.Left = cmbAlign.Left - lblAlign.Width - ControlVerticalGapSize;
			//
			// BTN CANCEL RE-POSITION
			btnCancel.Top = cmbAlign.Top + (2 * cmbAlign.Height);
			btnCancel.Left = Frame3.Left + Frame3.Width - btnCancel.Width;
			// Anchors are set to Top and Left so the form resize below does not move the buttons
			// from the spots just computed.
			btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			// BTN OK RE-POSITION
			btnOK.Top = btnCancel.Top;
			btnOK.Left = btnCancel.Left - btnOK.Width - 4;
			btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			//
			// RE-SIZE FORM WIDTH AND HEIGHT BASED ON CHANGES TO CONTROLS ABOVE
			Width = Width - ClientRectangle.Width + Frame3.Left + Frame3.Width + LeftMarginOffset;
			// Width minus ClientRectangle.Width is the border size. For example, with Width 565
			// and client width 549 the border is 16, so the new Width is 16 + Frame3.Right +
			// offset. The height adds room for the status bar.
			Height = Height - ClientRectangle.Height + btnCancel.Top + btnCancel.Height + LeftMarginOffset + StatusBar1.Height;
		}

		private void txtText_Enter(object sender, EventArgs e)
		{
			base.OnPropertyTextEnter(sender, e);
		}

		private void txtText_Leave(object sender, EventArgs e)
		{
			// Text is written only when the box loses focus. The name "text" matches
			// txtText.PropertyName.
			SetNewValue(txtText.Text, "text");
		}


		private void OnNonTextControlEnter(object sender, EventArgs e)
		{
			Control ctrl = (Control)sender;
			// Every control wired to this handler (cmbAlign, btnForeColor, btnBackColor) sets a
			// Tag in InitializeComponent; ToString is called on it directly.
			SetPrompt(ctrl.Tag.ToString());
		}

		private void PropsText_Shown(object sender, EventArgs e)
		{
			// Focus is set on Shown so the text is ready to edit when the form first appears.
			this.txtText.Focus();
		}

		#endregion Class Level variables and Event Handlers

		#region Set alignments

		private void cmbAlign_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Compares the item text rather than the index, so any text other than "Left" sets
			// Right.
			if (cmbAlign.Text == "Left")
			{
				PageObject.Alignment = PageObject.eAlignment.Left;
				return;
			}
			PageObject.Alignment = PageObject.eAlignment.Right;
		}

		#endregion Set alignments

		#region Set font properties

		/// <summary>
		/// Copies each font property to PageObject, builds a Font from those values with POConvert
		/// combining the three style flags, then calls SetTextWidth to re-fit the text box to the
		/// new font.
		/// </summary>
		private void propertyFonts1_FontChanged(FontChangedEventArgs e)
		{
			PageObject.FontName = e.FontProperties.Name;
			PageObject.FontSize = e.FontProperties.Size;
			PageObject.IsBold = e.FontProperties.IsBold;
			PageObject.IsItalic = e.FontProperties.IsItalic;
			PageObject.IsUnderline = e.FontProperties.IsUnderline;
			PageObject.Font = new Font(e.FontProperties.Name, e.FontProperties.Size, POConvert.ToFontStyle(e.FontProperties.IsItalic, e.FontProperties.IsBold, e.FontProperties.IsUnderline));

			// Adjust text based upon the selected font and size.
			SetTextWidth(txtText.Text);
		}


		private void propertyFonts1_FontPromptChanged(FontPromptChangedEventArgs e)
		{
			SetPrompt(e.PromptText);
		}

		#endregion Set font properties

		#region Color Processing

		private void btnForeColor_Click(object sender, EventArgs e)
		{
			SelectObjectColor(this.lblDisplayForecolor);
			// _originalColor is the swatch color saved by SelectObjectColor before the dialog
			// opened. PageObject changes only if OK was pressed with a different color; Cancel
			// leaves the swatch as it was, so nothing is written.
			if (this.lblDisplayForecolor.BackColor != _originalColor)
			{
				base.PageObject.ForeColor = this.lblDisplayForecolor.BackColor;
			}
		}

		private void btnBackColor_Click(object sender, EventArgs e)
		{
			SelectObjectColor(this.lblDisplayBackcolor);
			if (this.lblDisplayBackcolor.BackColor != _originalColor)
			{
				base.PageObject.BackColor = this.lblDisplayBackcolor.BackColor;
			}
		}

		/// <summary>
		/// The swatch label's BackColor stores the chosen color. It is set only when the picker
		/// returns OK, and the using block disposes the dialog.
		/// </summary>
		private void SelectObjectColor(Label displayColorLabel)
		{
			_originalColor = displayColorLabel.BackColor;

			using (var colorPicker = new ColorPickerDialog())
			{
				colorPicker.SelectedColor = displayColorLabel.BackColor;
				colorPicker.ShowDialog(this);
				if (colorPicker.DialogResult == DialogResult.OK)
				{
					displayColorLabel.BackColor = colorPicker.SelectedColor;
				}
			}
		}

		#endregion Color Processing

		#region Text Enhancement

		private void txtText_TextChanged(object sender, EventArgs e)
		{
			// After loading, every keystroke re-fits the text box width.
			if (!this.isPopulating) SetTextWidth(txtText.Text);
		}

		#endregion Text Enhancement

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion Dispose

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblAlign;
		private System.Windows.Forms.Label lblText_Type;
		private VbxComboBox cmbAlign;
		private PropertyTextbox txtText;
		private Label lblDisplayBackcolor;
		private Label lblDisplayForecolor;
		private Label lblBackColor;
		private Button btnForeColor;
		private Button btnBackColor;
		private Label lblForeColor;
		/// <summary>
		/// FontChanged and FontPromptChanged on this control are wired in InitializeComponent to
		/// keep PageObject and the prompt in step.
		/// </summary>
		private PropertyFonts propertyFonts1;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropsText));
			this.lblAlign = new System.Windows.Forms.Label();
			this.lblText_Type = new System.Windows.Forms.Label();
			this.cmbAlign = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.txtText = new ZalriRix.MasterBuilder.CodePort.Controls.PropertyTextbox(this.components);
			this.lblDisplayBackcolor = new System.Windows.Forms.Label();
			this.lblDisplayForecolor = new System.Windows.Forms.Label();
			this.lblBackColor = new System.Windows.Forms.Label();
			this.btnForeColor = new System.Windows.Forms.Button();
			this.btnBackColor = new System.Windows.Forms.Button();
			this.lblForeColor = new System.Windows.Forms.Label();
			this.propertyFonts1 = new ZalriRix.MasterBuilder.CodePort.Controls.PropertyFonts();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point( 453, 261 );
			this.btnCancel.TabIndex = 12;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point( 369, 261 );
			this.btnOK.TabIndex = 11;
			// 
			// Frame3
			// 
			this.Frame3.Location = new System.Drawing.Point( 282, 12 );
			this.Frame3.TabIndex = 2;
			// 
			// lblAlign
			// 
			this.lblAlign.BackColor = System.Drawing.SystemColors.Control;
			this.lblAlign.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblAlign.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblAlign.Location = new System.Drawing.Point( 276, 217 );
			this.lblAlign.Name = "lblAlign";
			this.lblAlign.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblAlign.Size = new System.Drawing.Size( 90, 18 );
			this.lblAlign.TabIndex = 9;
			this.lblAlign.Text = "Alignment";
			this.lblAlign.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblText_Type
			// 
			this.lblText_Type.BackColor = System.Drawing.SystemColors.Control;
			this.lblText_Type.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblText_Type.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblText_Type.Location = new System.Drawing.Point( 1, 211 );
			this.lblText_Type.Name = "lblText_Type";
			this.lblText_Type.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblText_Type.Size = new System.Drawing.Size( 44, 18 );
			this.lblText_Type.TabIndex = 0;
			this.lblText_Type.Text = "Text";
			this.lblText_Type.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cmbAlign
			// 
			this.cmbAlign.BackColor = System.Drawing.SystemColors.Window;
			this.cmbAlign.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbAlign.DataChanged = false;
			this.cmbAlign.DataField = "";
			this.cmbAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAlign.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbAlign.HasChangeHistory = false;
			this.cmbAlign.Items.AddRange( new object[] {
            "Left",
            "Right"} );
			this.cmbAlign.Location = new System.Drawing.Point( 369, 213 );
			this.cmbAlign.Name = "cmbAlign";
			this.cmbAlign.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbAlign.Size = new System.Drawing.Size( 163, 23 );
			this.cmbAlign.TabIndex = 10;
			this.cmbAlign.Tag = "Set field to right or left justification";
			this.cmbAlign.SelectedIndexChanged += new System.EventHandler( this.cmbAlign_SelectedIndexChanged );
			this.cmbAlign.Enter += new System.EventHandler( this.OnNonTextControlEnter );
			// 
			// txtText
			// 
			this.txtText.Location = new System.Drawing.Point( 47, 208 );
			this.txtText.Name = "txtText";
			this.txtText.OriginalValue = null;
			this.txtText.PromptText = "Edit the text to be displayed";
			this.txtText.PropertyName = "text";
			this.txtText.Size = new System.Drawing.Size( 220, 23 );
			this.txtText.TabIndex = 1;
			this.txtText.TextChanged += new System.EventHandler( this.txtText_TextChanged );
			this.txtText.Enter += new System.EventHandler( this.txtText_Enter );
			this.txtText.Leave += new System.EventHandler( this.txtText_Leave );
			// 
			// lblDisplayBackcolor
			// 
			this.lblDisplayBackcolor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDisplayBackcolor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblDisplayBackcolor.Location = new System.Drawing.Point( 486, 170 );
			this.lblDisplayBackcolor.Name = "lblDisplayBackcolor";
			this.lblDisplayBackcolor.Size = new System.Drawing.Size( 23, 23 );
			this.lblDisplayBackcolor.TabIndex = 7;
			// 
			// lblDisplayForecolor
			// 
			this.lblDisplayForecolor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDisplayForecolor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblDisplayForecolor.Location = new System.Drawing.Point( 369, 170 );
			this.lblDisplayForecolor.Name = "lblDisplayForecolor";
			this.lblDisplayForecolor.Size = new System.Drawing.Size( 23, 23 );
			this.lblDisplayForecolor.TabIndex = 4;
			// 
			// lblBackColor
			// 
			this.lblBackColor.BackColor = System.Drawing.SystemColors.Control;
			this.lblBackColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblBackColor.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblBackColor.Location = new System.Drawing.Point( 416, 174 );
			this.lblBackColor.Name = "lblBackColor";
			this.lblBackColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblBackColor.Size = new System.Drawing.Size( 68, 18 );
			this.lblBackColor.TabIndex = 6;
			this.lblBackColor.Text = "Backcolor";
			this.lblBackColor.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// btnForeColor
			// 
			this.btnForeColor.BackColor = System.Drawing.SystemColors.Control;
			this.btnForeColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnForeColor.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnForeColor.FlatAppearance.BorderSize = 0;
			this.btnForeColor.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnForeColor.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnForeColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnForeColor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnForeColor.Image = ( (System.Drawing.Image)( resources.GetObject( "btnForeColor.Image" ) ) );
			this.btnForeColor.Location = new System.Drawing.Point( 393, 170 );
			this.btnForeColor.Name = "btnForeColor";
			this.btnForeColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnForeColor.Size = new System.Drawing.Size( 20, 23 );
			this.btnForeColor.TabIndex = 5;
			this.btnForeColor.Tag = "Select the forecolor for the object";
			this.btnForeColor.UseVisualStyleBackColor = false;
			this.btnForeColor.Click += new System.EventHandler( this.btnForeColor_Click );
			this.btnForeColor.Enter += new System.EventHandler( this.OnNonTextControlEnter );
			// 
			// btnBackColor
			// 
			this.btnBackColor.BackColor = System.Drawing.SystemColors.Control;
			this.btnBackColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnBackColor.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnBackColor.FlatAppearance.BorderSize = 0;
			this.btnBackColor.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnBackColor.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnBackColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBackColor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnBackColor.Image = ( (System.Drawing.Image)( resources.GetObject( "btnBackColor.Image" ) ) );
			this.btnBackColor.Location = new System.Drawing.Point( 510, 170 );
			this.btnBackColor.Name = "btnBackColor";
			this.btnBackColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnBackColor.Size = new System.Drawing.Size( 20, 23 );
			this.btnBackColor.TabIndex = 8;
			this.btnBackColor.Tag = "Select the backcolor for the object";
			this.btnBackColor.UseVisualStyleBackColor = false;
			this.btnBackColor.Click += new System.EventHandler( this.btnBackColor_Click );
			this.btnBackColor.Enter += new System.EventHandler( this.OnNonTextControlEnter );
			// 
			// lblForeColor
			// 
			this.lblForeColor.BackColor = System.Drawing.SystemColors.Control;
			this.lblForeColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblForeColor.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblForeColor.Location = new System.Drawing.Point( 296, 174 );
			this.lblForeColor.Name = "lblForeColor";
			this.lblForeColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblForeColor.Size = new System.Drawing.Size( 71, 18 );
			this.lblForeColor.TabIndex = 3;
			this.lblForeColor.Text = "Forecolor";
			this.lblForeColor.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// propertyFonts1
			// 
			this.propertyFonts1.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.propertyFonts1.Location = new System.Drawing.Point( 17, 12 );
			this.propertyFonts1.Name = "propertyFonts1";
			this.propertyFonts1.Size = new System.Drawing.Size( 254, 152 );
			this.propertyFonts1.TabIndex = 13;
			this.propertyFonts1.FontChanged += new ZalriRix.MasterBuilder.CodePort.Controls.FontChangedEventHandler( this.propertyFonts1_FontChanged );
			this.propertyFonts1.FontPromptChanged += new ZalriRix.MasterBuilder.CodePort.Controls.FontPromptChangedEventHandler( this.propertyFonts1_FontPromptChanged );
			// 
			// PropsText
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 15F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 549, 323 );
			this.Controls.Add( this.propertyFonts1 );
			this.Controls.Add( this.lblDisplayBackcolor );
			this.Controls.Add( this.lblDisplayForecolor );
			this.Controls.Add( this.btnForeColor );
			this.Controls.Add( this.btnBackColor );
			this.Controls.Add( this.txtText );
			this.Controls.Add( this.lblText_Type );
			this.Controls.Add( this.cmbAlign );
			this.Controls.Add( this.lblBackColor );
			this.Controls.Add( this.lblForeColor );
			this.Controls.Add( this.lblAlign );
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Name = "PropsText";
			this.Text = "Object Properties";
			this.Load += new System.EventHandler( this.PropsText_Load );
			this.Shown += new System.EventHandler( this.PropsText_Shown );
			this.Controls.SetChildIndex( this.lblAlign, 0 );
			this.Controls.SetChildIndex( this.lblForeColor, 0 );
			this.Controls.SetChildIndex( this.lblBackColor, 0 );
			this.Controls.SetChildIndex( this.btnOK, 0 );
			this.Controls.SetChildIndex( this.btnCancel, 0 );
			this.Controls.SetChildIndex( this.Frame3, 0 );
			this.Controls.SetChildIndex( this.cmbAlign, 0 );
			this.Controls.SetChildIndex( this.lblText_Type, 0 );
			this.Controls.SetChildIndex( this.txtText, 0 );
			this.Controls.SetChildIndex( this.btnBackColor, 0 );
			this.Controls.SetChildIndex( this.btnForeColor, 0 );
			this.Controls.SetChildIndex( this.lblDisplayForecolor, 0 );
			this.Controls.SetChildIndex( this.lblDisplayBackcolor, 0 );
			this.Controls.SetChildIndex( this.propertyFonts1, 0 );
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion Windows Form Designer generated code

	}
}
