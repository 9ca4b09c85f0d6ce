/*
 * Runs a fixed dialog that edits the shared properties of several selected page objects at once.
 * Populate folds every object into a scratch PageObject that starts from sentinel values, and
 * fills a control only where all relevant objects agree; it then records each control's starting
 * value as a baseline. Control event handlers raise isVisualChange or isFontChange, and on OK the
 * dialog validates its inputs. It then writes only the values that differ from the baseline into
 * each object, pushing one undo entry per object under the same group number. ChangesMade is left
 * set for the caller after the form hides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;	
using Size = System.Drawing.Size;
using Sage.ExtensionMethods;
using ZalriRix.Messaging;
using Point = System.Drawing.Point;
using Font = System.Drawing.Font;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	public class PropsAll : Form
	{
		/// <summary>
		/// Live list supplied by the caller; UpdateSelectedObjects edits these objects in place.
		/// </summary>
		private List<PageObject> selectedObjects;
		/// <summary>
		/// Stamped on every undo entry pushed by this dialog, so all edits from one OK share a
		/// group.
		/// </summary>
		private int groupNumber;
		private Stack undoStack;
		/// <summary>
		/// Last font name reported by the font panel; empty until its FontChanged event fires,
		/// which ValidateValues and UpdateObjectFontValues both test.
		/// </summary>
		private string fontName = string.Empty;
		/// <summary>
		/// Change list from the font panel, searched for tab-delimited tokens such as "\tbold\t"
		/// when styles are applied.
		/// </summary>
		private string fontChanges = string.Empty;
		/// <summary>
		/// True only while the constructor runs Populate, so the combo SelectedIndexChanged
		/// handlers ignore selections made by code.
		/// </summary>
		private bool isPopulate;
		private bool isVisualChange;
		private bool isFontChange;
		private float fontSize;
		private bool isBold;
		private bool isItalic;
		private bool isUnderline;
		private bool isRegular;
		/// <summary>
		/// Baseline values captured at the end of Populate; edits are detected by comparing the
		/// controls against these.
		/// </summary>
		private int origAlingment;
		private Color origBackColor;
		private Color origForeColor;
		private string origLineWidth;
		private int origDashStlye;
		public bool ChangesMade { get; set; }
		/// <summary>
		/// Accumulator reused by Populate; InitDummyPageObject resets it to sentinel values that
		/// mean "no object seen yet".
		/// </summary>
		private PageObject dummyPO = new PageObject();
		private System.ComponentModel.IContainer components;
		private ZalriRix.MasterBuilder.CodePort.Controls.PropertyFonts propertyFonts1;
		public System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblDisplayBackcolor;
		private System.Windows.Forms.Label lblDisplayForecolor;
		private System.Windows.Forms.Label lblBackColor;
		private System.Windows.Forms.Button btnForeColor;
		private System.Windows.Forms.Button btnBackColor;
		private System.Windows.Forms.Label lblForeColor;
		private System.Windows.Forms.Label lblAlign;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbAlign;
		private ZalriRix.MasterBuilder.CodePort.Controls.PropertyTextbox txtLinewidth;
		private System.Windows.Forms.Label lblLineWidth;
		private System.Windows.Forms.Label lblLineType;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbDashStyle;
		private ZalriRix.MasterBuilder.CodePort.Controls.AutoSizeTextbox autoSizeTextbox1;

		public PropsAll(List<PageObject> objects, int group, ref Stack undo)
		{
			InitializeComponent();
			selectedObjects = objects;
			groupNumber = group; 
			undoStack = undo;
			// The flag must wrap Populate, because SetAlignment and SetLineType fire
			// SelectedIndexChanged, which would otherwise mark untouched fields as changed.
			isPopulate = true;
			Populate();
			isPopulate = false;
			ChangesMade = false;
			FormManager.Frm_Frm_Lod_Lite(this, false, false);

			// Offset of the font frame from the form edge, reused below as the margin on the right
			// and bottom.
			System.Int32 dyft = propertyFonts1.Left + propertyFonts1.frameFont.Left;

			btnForeColor.Top = lblDisplayForecolor.Top;
			// Makes the colour swatch a square as tall as the line width box.
			lblDisplayForecolor.Height = txtLinewidth.Height;
			lblDisplayForecolor.Width = lblDisplayForecolor.Height;
			btnForeColor.Left = lblDisplayForecolor.Right;

			btnBackColor.Top = lblDisplayBackcolor.Top;
			btnBackColor.Left = cmbAlign.Right - btnBackColor.Width;
			lblDisplayBackcolor.Left = btnBackColor.Left - lblDisplayBackcolor.Width;
			lblDisplayBackcolor.Height = lblDisplayForecolor.Height;
			lblDisplayBackcolor.Width = lblDisplayForecolor.Width;
			lblBackColor.Left = lblDisplayBackcolor.Left - lblBackColor.Width - 3;

			// Puts Cancel one margin below the bottom of the font frame, right-aligned with the
			// combos.
			btnCancel.Top = propertyFonts1.Top + propertyFonts1.frameFont.Top + propertyFonts1.frameFont.Height + dyft;
			btnCancel.Left = cmbAlign.Right - btnCancel.Width;
			// Anchors are reset from the designer's Bottom|Right so that resizing the form below
			// does not drag the buttons along.
			btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			btnOK.Top = btnCancel.Top;
			btnOK.Left = btnCancel.Left - btnOK.Width - 3;
			btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			// Width minus ClientRectangle.Width is the frame thickness, so the client area ends
			// one margin past Cancel; with Cancel at 435 and width 80, the client width becomes
			// 515 plus the margin.
			Width = Width - ClientRectangle.Width + btnCancel.Left + btnCancel.Width + dyft;
			Height = Height - ClientRectangle.Height + btnCancel.Top + btnCancel.Height + dyft;
		}

		private void btnOK_Click(System.Object sender, System.EventArgs e)
		{
			// A failed check keeps the dialog open with the focus where the check left it.
			if (!ValidateValues())
                return;

            // With no change flags raised, no objects are touched and no undo entries are pushed.
            if (isVisualChange || isFontChange)
				UpdateSelectedObjects();

			if (this.Owner != null)
                this.Owner.Activate();
			// The form is hidden rather than closed, so the caller can still read ChangesMade.
			this.Hide();
		}

		private void btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			if (this.Owner != null)
                this.Owner.Activate();
			this.Hide();
		}

		/// <summary>
		/// For each property, a "same" flag starts true; the first object seeds the accumulator and
		/// every later object only compares, so one mismatch clears the flag for good.
		/// </summary>
		private void Populate()
		{
			bool FCsame = true;
			bool BCsame = true;
			bool dashSame = true;
			bool widthSame = true;
			bool rowSame = true;
			bool pageSame = true;
			bool alignSame = true;
			bool ggSame = true;
			bool fontSizeSame = true;
			bool bold = true;
			bool italic = true;
			bool underline = true;
			bool boldCheck = false;
			bool italicCheck = false;
			bool underCheck = false;
			bool leftSame = true;
			bool topSame = true;
			bool widthAll = true;
			bool heightAll = true;

			PageObject po;

			//init the dummy page object
			InitDummyPageObject();
			//loop through the selected objects

			foreach (PageObject page in selectedObjects)
			{
				po = page;

				// Alignment and font settings are gathered only from text objects.
				if (po.Type == PageObject.eElementType.Text)
				{
					//Check the Alignment
					if (alignSame)
					{
						if (dummyPO.Alignment == PageObject.eAlignment.Unknown)
							dummyPO.Alignment = po.Alignment;
						else
							alignSame = (dummyPO.Alignment == po.Alignment);
					}
					if (ggSame)
					{
						if (dummyPO.FontName == null)
							dummyPO.FontName = po.Font.Name;
						else
							ggSame = dummyPO.FontName == po.Font.Name;
					}
					if (fontSizeSame)
					{
						if (dummyPO.FontSize == 0)
							dummyPO.FontSize = po.Font.Size;
						else
							fontSizeSame = dummyPO.FontSize == po.Font.Size;
					}
					//font style
					if (bold)
					{
						// The style flags have no sentinel, so the first text object's value is
						// recorded once, marked by boldCheck, italicCheck or underCheck.
						if (!boldCheck)
						{
							dummyPO.IsBold = po.IsBold;
							boldCheck = true;
						}
						else
							bold = dummyPO.IsBold == po.IsBold;
					}
					if (italic)
					{
						if (!italicCheck)
						{
							dummyPO.IsItalic = po.IsItalic;
							italicCheck = true;
						}
						else
							italic = dummyPO.IsItalic == po.IsItalic;
					}
					if (underline)
					{
						if (!underCheck)
						{
							dummyPO.IsUnderline = po.IsUnderline;
							underCheck = true;
						}
						else
							underline = dummyPO.IsUnderline == po.IsUnderline;
					}
				}

				// Dash style and line width are gathered only from boxes and lines.
				if (po.Type == PageObject.eElementType.Box || po.Type == PageObject.eElementType.Line)
				{
					//check the dash style
					if (dashSame)
					{
						if (dummyPO.DashStyle == DashStyle.Custom)
							dummyPO.DashStyle = po.DashStyle;
						else
							dashSame = dummyPO.DashStyle == po.DashStyle;
					}

					//check the line width
					if (widthSame)
					{
						if (dummyPO.LineWidth == -1)
							dummyPO.LineWidth = po.LineWidth;
						else
							widthSame = dummyPO.LineWidth == po.LineWidth;
					}
				}

				//check the foreground color
				if (FCsame)
				{
					if (dummyPO.ForeColor == Color.Empty)
						dummyPO.ForeColor = po.ForeColor;
					else
						FCsame = dummyPO.ForeColor == po.ForeColor;
				}

				//test the background color
				if (BCsame)
				{
					if (dummyPO.BackColor == Color.Empty)
						dummyPO.BackColor = po.BackColor;
					else
						BCsame = dummyPO.BackColor == po.BackColor;
				}

				//test the row
				if (rowSame)
				{
					if (dummyPO.Row == -1)
						dummyPO.Row = po.Row;
					else
						rowSame = dummyPO.Row == po.Row;
				}

				//test the page
				if (pageSame)
				{
					if (dummyPO.PageNumber == -1)
						dummyPO.PageNumber = po.PageNumber;
					else
						pageSame = dummyPO.PageNumber == po.PageNumber;
				}

				//test the top
				if (topSame)
				{
					// The -5000 and 5000 sentinels come from the rectangle set in
					// InitDummyPageObject.
					if (dummyPO.Top == -5000)
						dummyPO.Top = po.Top;
					else
						topSame = dummyPO.Top == po.Top;
				}

				//test the left
				if (leftSame)
				{
					if (dummyPO.Left == -5000)
						dummyPO.Left = po.Left;
					else
						leftSame = dummyPO.Left == po.Left;
				}
				//test the width
				if (widthAll)
				{
					if (dummyPO.Width == 5000)
						dummyPO.Width = po.Width;
					else
						widthAll = dummyPO.Width == po.Width;
				}

				//test the height
				if (heightAll)
				{
					if (dummyPO.Height == 5000)
						dummyPO.Height = po.Height;
					else
						heightAll = dummyPO.Height == po.Height;
				}
			}

			// A control is filled only if the values agreed and at least one object supplied one;
			// for example, one Left and one Right text object leave the alignment combo unset.
			if (alignSame && dummyPO.Alignment != PageObject.eAlignment.Unknown)
				SetAlignment(dummyPO.Alignment);
			if (FCsame && dummyPO.ForeColor != Color.Empty)
				lblDisplayForecolor.BackColor = dummyPO.ForeColor;
			if (BCsame && dummyPO.BackColor != Color.Empty)
				lblDisplayBackcolor.BackColor = dummyPO.BackColor;
			if (dashSame && dummyPO.DashStyle != DashStyle.Custom)
				SetLineType(dummyPO.DashStyle);
			// A line width of zero or less, including the -1 sentinel, leaves the box blank.
			if (widthSame && dummyPO.LineWidth > 0)
				txtLinewidth.Text = dummyPO.LineWidth.ToString();
			
			if (ggSame && dummyPO.FontName != null)
			{
				// The size-1 Font only carries the shared name into LoadFonts and is disposed when
				// the block ends.
				using (Font fnt = new Font(dummyPO.FontName, 1))
                {
                    dummyPO.Font = fnt;
                    propertyFonts1.LoadFonts(dummyPO, false);
                }
			}
			else
				propertyFonts1.LoadFonts();

			if (fontSizeSame && dummyPO.FontSize > 0)
				propertyFonts1.SetFontSize((int)dummyPO.FontSize);
			// Bold-italic is shown only when at least one text object was seen and every text
			// object is both bold and italic. Otherwise bold and italic are set separately, and
			// regular is set when all objects agree on neither.
			if (boldCheck && italicCheck && bold && italic && dummyPO.IsBold && dummyPO.IsItalic)
					propertyFonts1.SetBoldItalic(true);
			else
			{
				if (bold)
					propertyFonts1.SetBold(dummyPO.IsBold);
				if (italic)
					propertyFonts1.SetItalic(dummyPO.IsItalic);
				if (bold && italic && !dummyPO.IsBold && !dummyPO.IsItalic)
                    propertyFonts1.SetRegular(true);
			}
			if (underline)
				propertyFonts1.SetUnderline(dummyPO.IsUnderline);
			// The baseline is taken after the controls are filled, so it reflects what the user
			// first sees, blanks included.
			txtLinewidth.OriginalValue = txtLinewidth.Text;
			origAlingment = cmbAlign.SelectedIndex;
			origBackColor = lblDisplayBackcolor.BackColor;
			origForeColor = lblDisplayForecolor.BackColor;
			origLineWidth = txtLinewidth.Text;
			origDashStlye = cmbDashStyle.SelectedIndex;
		}

		private void InitDummyPageObject()
		{
			dummyPO.Alignment = PageObject.eAlignment.Unknown;
			dummyPO.BackColor = Color.Empty;
			dummyPO.ForeColor = Color.Empty;
			dummyPO.DashStyle = DashStyle.Custom;
			dummyPO.FontSize = 0;
			dummyPO.Row = -1;
			dummyPO.PageNumber = -1;
			dummyPO.LineWidth = -1;
			dummyPO.Rectangle = new Rectangle(-5000, -5000, 5000, 5000);
		}

		private bool ValidateValues()
		{
			// A failed font panel check blocks OK only after the panel has reported a font name.
			if (!propertyFonts1.ValidateValues())
				if (fontName != string.Empty)
					return false;
			
			if (!IsVisualDataValid())
				return false;
			return true;
		}

        private bool IsVisualDataValid()
        {
            // Only edited text is parsed; an unchanged value, even a blank one, passes. Entering
            // "abc" shows the message, refocuses the box and returns false.
            if (txtLinewidth.Text != txtLinewidth.OriginalValue)
                if (int.TryParse(txtLinewidth.Text, out int x) == false)
                {
                    MBMessageBox.mbMsgBox("The value for Line Width needs to be a number.");
                    txtLinewidth.Focus();
                    return false;
                }
            
            return true;
        }

		private void SetAlignment(PageObject.eAlignment alignment)
		{
			// Any alignment other than Left selects index 1, Right.
			if (alignment == PageObject.eAlignment.Left)
				cmbAlign.SelectedIndex = 0;
			else
				cmbAlign.SelectedIndex = 1;
		}

		private void SetLineType(DashStyle dashStyle)
		{
			// Dash styles outside these four leave the combo's selection as it was.
			switch (dashStyle)
			{
				case System.Drawing.Drawing2D.DashStyle.Solid:
					cmbDashStyle.SelectedIndex = 0;
					break;
				case System.Drawing.Drawing2D.DashStyle.Dash:
					cmbDashStyle.SelectedIndex = 1;
					break;
				case System.Drawing.Drawing2D.DashStyle.Dot:
					cmbDashStyle.SelectedIndex = 2;
					break;
				case System.Drawing.Drawing2D.DashStyle.DashDot:
					cmbDashStyle.SelectedIndex = 3;
					break;
			}
		}

		private void UpdateSelectedObjects()
		{
			PageObject po;

			foreach (PageObject page in selectedObjects)
			{
				po = page;
				// The snapshot is taken before either update, so the undo entry holds true before
				// and after states, each copied again.
				PageObject savePage = new PageObject(po);
				if (isFontChange)   
					UpdateObjectFontValues(po);
				if (isVisualChange)
					UpdateObjectVisualValues(po);
				
				undoStack.Push(new UndoObject(Canvas.eAction.Edit, new PageObject(savePage), new PageObject(po), groupNumber));
			}
			// ChangesMade is true whenever this runs, because it is only called when a flag is
			// set.
			ChangesMade = (isFontChange || isVisualChange);
		}

		//Add Font Properties
		private void UpdateObjectFontValues(PageObject po)
		{
			// Non-text objects in the selection are left alone here.
			if (po.Type != PageObject.eElementType.Text)
				return;

			// A font name or size not chosen in the panel falls back to the object's current font.
			if (fontName != string.Empty)
				po.FontName = fontName;
			else
				po.FontName = po.Font.Name;
			if (fontSize > 0)
				po.FontSize = fontSize;
			else
				po.FontSize = po.Font.Size;

			using (FontFamily fontFamily = new FontFamily(po.FontName))
            {
                // Only one branch of this chain runs. A style is applied only if the font family
                // offers it; otherwise that style flag is turned off.
                if (fontChanges.ToLower().Contains("regular") && isRegular)
                {
                    po.IsBold = false;
                    po.IsItalic = false;
                }
                else if (fontChanges.ToLower().Contains("\tbolditalic\t"))
                {
                    if ((isBold && isItalic))
                    {
                        if (fontFamily.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
                        {
                            po.IsBold = true;
                            po.IsItalic = true;
                        }
                    }
                    else
                    {
                        if (isBold)
                        {
                            if (fontFamily.IsStyleAvailable(FontStyle.Bold))
                                po.IsBold = true;
                            else
                                po.IsBold = false;
                        }
                        if (isItalic)
                        {
                            if (fontFamily.IsStyleAvailable(FontStyle.Italic))
                                po.IsItalic = true;
                            else
                                po.IsItalic = false;
                        }
                    }
                }
                else if (fontChanges.ToLower().Contains("\tbold\t"))
                {
                    if (isBold)
                    {
                        if (fontFamily.IsStyleAvailable(FontStyle.Bold))
                            po.IsBold = true;
                        else
                            po.IsBold = false;
                    }
                }
                else if (fontChanges.ToLower().Contains("\titalic\t"))
                {
                    if (isItalic)
                    {
                        if (fontFamily.IsStyleAvailable(FontStyle.Italic))
                            po.IsItalic = true;
                        else
                            po.IsItalic = false;
                    }
                }

                // Underline is handled outside the chain, so it can join any of the branches
                // above.
                if (fontChanges.ToLower().Contains("underline") && isUnderline)
                {
                    if (fontFamily.IsStyleAvailable(FontStyle.Underline))
                        po.IsUnderline = true;
                    else
                        po.IsUnderline = false;
                }
            }

            // If the font cannot be built, the exception is logged and the user warned, and the
            // object keeps its old Font while the name, size and style flags set above stay
            // changed.
            try
            {
                po.Font = new Font(po.FontName, po.FontSize,
                    POConvert.ToFontStyle(po.IsItalic, po.IsBold, po.IsUnderline));

                // The hidden textbox measures the text in the new font, so the object's width and
                // height fit the new size.
                autoSizeTextbox1.Font = po.Font;
                RectangleF rect = autoSizeTextbox1.GetRectangle(po.Text);
                po.Width = (int)rect.Width;
                po.Height = (int)rect.Height;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                MBMessageBox.mbMsgBox("The selected font (" + po.FontName + ") does not support the " +
                                      "style (regular, bold or italic) currently set on text \"" + po.Text + "\".\r\n" +
                                      "The font for this text will need to be set individually.");
            }
        }

		/// <summary>
		/// Only controls that differ from their baseline are written, so fields the user left alone
		/// keep each object's own value even where the objects disagreed.
		/// </summary>
		private void UpdateObjectVisualValues(PageObject newPO)
		{
			if (cmbDashStyle.SelectedIndex != origDashStlye)
				newPO.DashStyle = GetDashSTyle(cmbDashStyle.SelectedIndex);
			if(cmbAlign.SelectedIndex != origAlingment)
            {
				if (cmbAlign.Text == "Left")
					newPO.Alignment = PageObject.eAlignment.Left;
				else
					newPO.Alignment = PageObject.eAlignment.Right;
            }
			if (lblDisplayForecolor.BackColor != origForeColor)
                newPO.ForeColor = lblDisplayForecolor.BackColor;
			if (lblDisplayBackcolor.BackColor != origBackColor)
                newPO.BackColor = lblDisplayBackcolor.BackColor;
			if (txtLinewidth.Text != origLineWidth)
				newPO.LineWidth = int.Parse(txtLinewidth.Text);
		}

		/// <summary>
		/// The order matches the combo items and SetLineType: Solid, Dash, Dot, Dot-Dash; anything
		/// else gives Solid.
		/// </summary>
		private DashStyle GetDashSTyle(int index)
		{
			switch (cmbDashStyle.SelectedIndex)
			{
				case 0:
					return DashStyle.Solid;
				case 1:
					return DashStyle.Dash;
				case 2:
					return DashStyle.Dot;
				case 3:
					return DashStyle.DashDot;
				default:
					return DashStyle.Solid;
			}
		}

		/// <summary>
		/// Caches the panel's latest font state for UpdateObjectFontValues; any report counts as a
		/// font change.
		/// </summary>
		private void propertyFonts1_FontChanged(FontChangedEventArgs e)
		{
			isFontChange = true;
			fontName = e.FontProperties.Name;
			fontSize = e.FontProperties.Size;
			isBold = e.FontProperties.IsBold;
			isItalic = e.FontProperties.IsItalic;
			isUnderline = e.FontProperties.IsUnderline;
			fontChanges = e.FontProperties.FontChangeList;
			isRegular = e.FontProperties.IsRegular;
		}

		private void txtLinewidth_Enter(System.Object sender, System.EventArgs e)
		{
			txtLinewidth.SelectAll();
		}

		/// <summary>
		/// A line width edit is flagged only when the box loses focus with text different from the
		/// baseline.
		/// </summary>
		private void txtLinewidth_Leave(System.Object sender, System.EventArgs e)
		{
			if (txtLinewidth.Text != origLineWidth)
            {
				isVisualChange = true;
            }
		}

		private void OnColorSelectClick(object sender, EventArgs e)
		{
			// Both colour buttons share this handler and are told apart by control name; the
			// swatch label's BackColor holds the chosen colour.
			Button senderButton = (Button)sender;
			
			using (ColorPickerDialog dlg = new ColorPickerDialog())
            {
                if (senderButton.Name == "btnForeColor")
                    dlg.SelectedColor = lblDisplayForecolor.BackColor;
                else
                    dlg.SelectedColor = lblDisplayBackcolor.BackColor;
                dlg.ShowDialog(this);
                
                if (dlg.DialogResult == DialogResult.OK)
                {
                    if (senderButton.Name == "btnForeColor")
                    {
                        // Picking the colour already shown raises no change flag.
                        if (lblDisplayForecolor.BackColor != dlg.SelectedColor)
                        {
                            lblDisplayForecolor.BackColor = dlg.SelectedColor;
                            isVisualChange = true;
                        }
                    }
                    else
                    {
                        if (lblDisplayBackcolor.BackColor != dlg.SelectedColor)
                        {
                            lblDisplayBackcolor.BackColor = dlg.SelectedColor;
                            isVisualChange = true;
                        }
                    }
                }
            }
		}

		private void cmbAlign_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Selections made during Populate are not user edits.
			if (isPopulate)
				return;
			if (cmbAlign.SelectedIndex != origAlingment)
				isVisualChange = true;
		}

		private void cmbDashStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (isPopulate)
				return;
			if (cmbDashStyle.SelectedIndex != origDashStlye)
				isVisualChange = true;
		}

		private void PropsAll_Shown(object sender, EventArgs e)
		{
			this.EnsureVisible();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout; the constructor later moves the swatches, colour buttons and OK/Cancel
		/// and resizes the form. autoSizeTextbox1 is invisible and serves only to measure text.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropsAll));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblDisplayBackcolor = new System.Windows.Forms.Label();
			this.lblDisplayForecolor = new System.Windows.Forms.Label();
			this.lblBackColor = new System.Windows.Forms.Label();
			this.btnForeColor = new System.Windows.Forms.Button();
			this.btnBackColor = new System.Windows.Forms.Button();
			this.lblForeColor = new System.Windows.Forms.Label();
			this.lblAlign = new System.Windows.Forms.Label();
			this.lblLineWidth = new System.Windows.Forms.Label();
			this.lblLineType = new System.Windows.Forms.Label();
			this.autoSizeTextbox1 = new ZalriRix.MasterBuilder.CodePort.Controls.AutoSizeTextbox();
			this.txtLinewidth = new ZalriRix.MasterBuilder.CodePort.Controls.PropertyTextbox(this.components);
			this.cmbDashStyle = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.cmbAlign = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.propertyFonts1 = new ZalriRix.MasterBuilder.CodePort.Controls.PropertyFonts();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.Location = new System.Drawing.Point(435, 166);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.TabIndex = 14;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOK.Location = new System.Drawing.Point(351, 166);
			this.btnOK.Name = "btnOK";
			this.btnOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnOK.Size = new System.Drawing.Size(80, 25);
			this.btnOK.TabIndex = 13;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lblDisplayBackcolor
			// 
			this.lblDisplayBackcolor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDisplayBackcolor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblDisplayBackcolor.Location = new System.Drawing.Point(472, 21);
			this.lblDisplayBackcolor.Name = "lblDisplayBackcolor";
			this.lblDisplayBackcolor.Size = new System.Drawing.Size(23, 23);
			this.lblDisplayBackcolor.TabIndex = 5;
			// 
			// lblDisplayForecolor
			// 
			this.lblDisplayForecolor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDisplayForecolor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblDisplayForecolor.Location = new System.Drawing.Point(352, 21);
			this.lblDisplayForecolor.Name = "lblDisplayForecolor";
			this.lblDisplayForecolor.Size = new System.Drawing.Size(23, 23);
			this.lblDisplayForecolor.TabIndex = 2;
			// 
			// lblBackColor
			// 
			this.lblBackColor.BackColor = System.Drawing.SystemColors.Control;
			this.lblBackColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblBackColor.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblBackColor.Location = new System.Drawing.Point(401, 25);
			this.lblBackColor.Name = "lblBackColor";
			this.lblBackColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblBackColor.Size = new System.Drawing.Size(68, 18);
			this.lblBackColor.TabIndex = 4;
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
			this.btnForeColor.Image = ((System.Drawing.Image)(resources.GetObject("btnForeColor.Image")));
			this.btnForeColor.Location = new System.Drawing.Point(375, 21);
			this.btnForeColor.Name = "btnForeColor";
			this.btnForeColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnForeColor.Size = new System.Drawing.Size(20, 23);
			this.btnForeColor.TabIndex = 3;
			this.btnForeColor.Tag = "Select the forecolor for the object";
			this.btnForeColor.UseVisualStyleBackColor = false;
			this.btnForeColor.Click += new System.EventHandler(this.OnColorSelectClick);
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
			this.btnBackColor.Image = ((System.Drawing.Image)(resources.GetObject("btnBackColor.Image")));
			this.btnBackColor.Location = new System.Drawing.Point(495, 21);
			this.btnBackColor.Name = "btnBackColor";
			this.btnBackColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnBackColor.Size = new System.Drawing.Size(20, 23);
			this.btnBackColor.TabIndex = 6;
			this.btnBackColor.Tag = "Select the backcolor for the object";
			this.btnBackColor.UseVisualStyleBackColor = false;
			this.btnBackColor.Click += new System.EventHandler(this.OnColorSelectClick);
			// 
			// lblForeColor
			// 
			this.lblForeColor.BackColor = System.Drawing.SystemColors.Control;
			this.lblForeColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblForeColor.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblForeColor.Location = new System.Drawing.Point(276, 25);
			this.lblForeColor.Name = "lblForeColor";
			this.lblForeColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblForeColor.Size = new System.Drawing.Size(73, 18);
			this.lblForeColor.TabIndex = 1;
			this.lblForeColor.Text = "Forecolor";
			this.lblForeColor.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblAlign
			// 
			this.lblAlign.BackColor = System.Drawing.SystemColors.Control;
			this.lblAlign.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblAlign.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblAlign.Location = new System.Drawing.Point(276, 122);
			this.lblAlign.Name = "lblAlign";
			this.lblAlign.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblAlign.Size = new System.Drawing.Size(73, 18);
			this.lblAlign.TabIndex = 11;
			this.lblAlign.Text = "Alignment";
			this.lblAlign.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblLineWidth
			// 
			this.lblLineWidth.BackColor = System.Drawing.SystemColors.Control;
			this.lblLineWidth.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblLineWidth.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblLineWidth.Location = new System.Drawing.Point(276, 66);
			this.lblLineWidth.Name = "lblLineWidth";
			this.lblLineWidth.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblLineWidth.Size = new System.Drawing.Size(74, 18);
			this.lblLineWidth.TabIndex = 7;
			this.lblLineWidth.Text = "Line Width";
			this.lblLineWidth.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblLineType
			// 
			this.lblLineType.BackColor = System.Drawing.SystemColors.Control;
			this.lblLineType.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblLineType.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblLineType.Location = new System.Drawing.Point(276, 94);
			this.lblLineType.Name = "lblLineType";
			this.lblLineType.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblLineType.Size = new System.Drawing.Size(73, 18);
			this.lblLineType.TabIndex = 9;
			this.lblLineType.Text = "Line Type";
			this.lblLineType.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// autoSizeTextbox1
			// 
			this.autoSizeTextbox1.Changes = false;
			this.autoSizeTextbox1.FieldText = null;
			this.autoSizeTextbox1.FieldType = null;
			this.autoSizeTextbox1.FieldWidth = 0;
			this.autoSizeTextbox1.Location = new System.Drawing.Point(84, 169);
			this.autoSizeTextbox1.Multiline = true;
			this.autoSizeTextbox1.Name = "autoSizeTextbox1";
			this.autoSizeTextbox1.Size = new System.Drawing.Size(67, 22);
			this.autoSizeTextbox1.TabIndex = 15;
			this.autoSizeTextbox1.Text = "(invisible)";
			this.autoSizeTextbox1.UnderlineColor = System.Drawing.Color.Red;
			this.autoSizeTextbox1.Visible = false;
			// 
			// txtLinewidth
			// 
			this.txtLinewidth.Location = new System.Drawing.Point(352, 63);
			this.txtLinewidth.Name = "txtLinewidth";
			this.txtLinewidth.OriginalValue = null;
			this.txtLinewidth.PromptText = "Set the line width";
			this.txtLinewidth.PropertyName = "linewidth";
			this.txtLinewidth.Size = new System.Drawing.Size(164, 23);
			this.txtLinewidth.TabIndex = 8;
			this.txtLinewidth.Enter += new System.EventHandler(this.txtLinewidth_Enter);
			this.txtLinewidth.Leave += new System.EventHandler(this.txtLinewidth_Leave);
			// 
			// cmbDashStyle
			// 
			this.cmbDashStyle.BackColor = System.Drawing.SystemColors.Window;
			this.cmbDashStyle.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbDashStyle.DataChanged = false;
			this.cmbDashStyle.DataField = "";
			this.cmbDashStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDashStyle.DropDownStyleIsDropDown = false;
			this.cmbDashStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbDashStyle.HasChangeHistory = false;
			this.cmbDashStyle.HasSecurity = false;
			this.cmbDashStyle.Items.AddRange(new object[] {
            "Solid",
            "Dash",
            "Dot",
            "Dot-Dash"});
			this.cmbDashStyle.Location = new System.Drawing.Point(352, 90);
			this.cmbDashStyle.Name = "cmbDashStyle";
			this.cmbDashStyle.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbDashStyle.Size = new System.Drawing.Size(164, 23);
			this.cmbDashStyle.TabIndex = 10;
			this.cmbDashStyle.Tag = "Set the line style for lines or boxes";
			this.cmbDashStyle.SelectedIndexChanged += new System.EventHandler(this.cmbDashStyle_SelectedIndexChanged);
			// 
			// cmbAlign
			// 
			this.cmbAlign.BackColor = System.Drawing.SystemColors.Window;
			this.cmbAlign.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbAlign.DataChanged = false;
			this.cmbAlign.DataField = "";
			this.cmbAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAlign.DropDownStyleIsDropDown = false;
			this.cmbAlign.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbAlign.HasChangeHistory = false;
			this.cmbAlign.HasSecurity = false;
			this.cmbAlign.Items.AddRange(new object[] {
				"Left",
				"Right"});
			this.cmbAlign.Location = new System.Drawing.Point(352, 118);
			this.cmbAlign.Name = "cmbAlign";
			this.cmbAlign.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbAlign.Size = new System.Drawing.Size(164, 23);
			this.cmbAlign.TabIndex = 12;
			this.cmbAlign.Tag = "Set field to right or left justification";
			this.cmbAlign.SelectedIndexChanged += new System.EventHandler(this.cmbAlign_SelectedIndexChanged);
			// 
			// propertyFonts1
			// 
			this.propertyFonts1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.propertyFonts1.Location = new System.Drawing.Point(17, 12);
			this.propertyFonts1.Name = "propertyFonts1";
			this.propertyFonts1.Size = new System.Drawing.Size(253, 152);
			this.propertyFonts1.TabIndex = 0;
			this.propertyFonts1.FontChanged += new ZalriRix.MasterBuilder.CodePort.Controls.FontChangedEventHandler(this.propertyFonts1_FontChanged);
			// 
			// PropsAll
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(533, 203);
			this.Controls.Add(this.autoSizeTextbox1);
			this.Controls.Add(this.txtLinewidth);
			this.Controls.Add(this.cmbDashStyle);
			this.Controls.Add(this.lblDisplayBackcolor);
			this.Controls.Add(this.lblDisplayForecolor);
			this.Controls.Add(this.btnForeColor);
			this.Controls.Add(this.btnBackColor);
			this.Controls.Add(this.cmbAlign);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.propertyFonts1);
			this.Controls.Add(this.lblLineType);
			this.Controls.Add(this.lblBackColor);
			this.Controls.Add(this.lblForeColor);
			this.Controls.Add(this.lblAlign);
			this.Controls.Add(this.lblLineWidth);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PropsAll";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Set Properties for All Selected Objects";
			this.Shown += new System.EventHandler(this.PropsAll_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
