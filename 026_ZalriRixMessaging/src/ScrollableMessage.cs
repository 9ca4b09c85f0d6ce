using System;
using System.Drawing;
using System.Windows.Forms;

using NorveTor.SQL;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.HelpViewer;
using Sage.ExtensionMethods;

namespace ZalriRix.Messaging
{
	/// <summary>
	/// ScrollableMessage is an alternative to a MessageBox,
	/// adding the functionality to resize the message window, word wrap, and a scrollbar.
	/// This class was created because the Message window simply truncates messages that are too long.
	/// This adds a maximum size so that it never goes beyond the screen.
	/// </summary>
	public partial class ScrollableMessage : Form
	{
		//textbox width
		private const int MAX1TEXTBOXWIDTH = 375;
		private const int MAX2TEXTBOXWIDTH = 700;
		// Location of the icon.
		private const int ICONLOCATION = 25;
		// Location after moving text due to an icon.
		private const int ICONOFFSET = 50;
		// To give some additional space when overflow text contains only 1 <cr><lf>
		private const int SHIFTFORSINGLELINE = 8;
		// To compare the last 2 characters to indicate a line break
		private const string CARRIAGERETURN_LINEFEED = "\r\n";

		/// <summary>
		/// Specifies which buttons to display on the message box. OK, OK and Cancel, Abort, Retry, and Ignore button, Yes, No, and Cancel button, Yes and No button, or Retry and Cancel button. 
		/// </summary>
		public enum MsgBoxButtons { OK, OKCancel, AbortRetryIgnore, YesNoCancel, YesNo, RetryCancel, YES_NO = YesNo,
			// Names the screens use for the same buttons.
			Ok = OK, OKOnly = OK, OkOnly = OK, ButtonOK = OK, ButtonsOK = OK, MBOKOnly = OK, mbOK = OK, mbOKOnly = OK, mbOkOnly = OK,
			mrOK = OK, msOnlyOK = OK, msgbxBtn_Ok = OK, TM_OK = OK,
			MsgBoxYesNo = YesNo, mbxYesNo = YesNo, msgYesNo = YesNo, vbYesNo = YesNo };
		/// <summary>
		/// Specifies which button is the default. First, second, or third.
		/// </summary>
		public enum MsgBoxDefaultButton { Button1 = 0x0, Button2 = 0x100, Button3 = 0x200,
			// Names the screens use for the same buttons.
			DefaultButton1 = Button1, Default = Button1, First = Button1, One = Button1, OK = Button1, Ok = Button1, BTN1 = Button1,
			MsgBoxDefaultButton1 = Button1, mbDefaultButton1 = Button1, mbcDefaultFirstButton = Button1, msgButton1 = Button1,
			msgDefaultButton1 = Button1, msgbxDefBtn_Btn1 = Button1, vbDefaultButton1 = Button1, TM_DEFAULTBTN1 = Button1, ServerResponse = Button1,
			Two = Button2 };
		/// <summary>
		/// Specifies which icon to display on the message box. None, Error, Warning, or Information. 
		/// </summary>
		public enum MsgBoxIcon { None = 0x0, Error = 0x10, Warning = 0x30, Information = 0x40, Critical = Error, Exclamation = Warning, NONE = None, mbString = None, CRITICAL = Error, WARNING = Warning, INFORMATION = Information,
			Question = 0x20,
			// Names the screens use for the same icons.
			mbCritical = Error,
			mbExclamation = Warning, mbxExclamation = Warning, msgbxIco_Exc = Warning, IconWarn = Warning, TM_EXCLAMATIONPOINT = Warning,
			Info = Information, MsgBoxInformation = Information, mbInformation = Information, mbmsginformation = Information,
			msgInformation = Information, vbInformation = Information };

		/// <summary>
		/// Show stores its arguments here because Load, Paint and SetButtons run later, inside
		/// ShowDialog, and read them from these fields.
		/// </summary>
		private MsgBoxIcon msgBoxIcon;
		private MsgBoxButtons _buttons;
		private MsgBoxDefaultButton _defaultButton;
		private bool _showHelpButton;
		private int _helpTopicId;
		private bool _showDontDisplayAgain;
		private string _dontDisplayDatabaseFlag;

		private Database _database;
		private string _productName = string.Empty;
		private double _dpiFactor;

		/// <summary>
		/// Write-only; read only when Help is clicked or F1 is pressed, so it must be set before
		/// Show.
		/// </summary>
		private HelpSystem? _helpSystem;
		/// <summary>
		/// Set which help system is going to be used.  
		/// If no help system is set, the DII help will be shown or a general help window will display.
		/// </summary>
		public HelpSystem? SetHelpSystem
		{
			set
			{
				this._helpSystem = value;
			}
		}

		private HelpEdition? _helpEdition;
		/// <summary>
		/// Set which help edition is going to be used.  Only valid in C200.
		/// </summary>
		public Enum SetHelpEdition
		{
			set
			{
				// Callers pass the help edition or the product edition, whose numbers are those of HelpEdition.
				this._helpEdition = value == null ? null : (HelpEdition)Convert.ToInt32(value);
			}
		}

		/// <summary>
		/// Stays set on this instance, so every later Show call also uses the monospace font.
		/// </summary>
		private bool _useColumnarFormat;
		/// <summary>
		/// Set to use a columnar format.
		/// </summary>
		public bool UseColumnarFormat
		{
			set
			{
				this._useColumnarFormat = value;
			}
		}

		/// <summary>
		/// Creates a scrollable message object with the appropriate parameters.
		/// </summary>
		public ScrollableMessage(string productName, Database database, double dpiFactor)
		{
			this.InitializeComponent();
			this._productName = productName;
			this._database = database;
			this._dpiFactor = dpiFactor;

			this._helpSystem = null;
			this._helpEdition = null;
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and an okay button.
		/// </summary>
		public DialogResult Show(string message)
		{
			return Show(message, MsgBoxIcon.Information, MsgBoxButtons.OK, 0,
							false, false, 0,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and an okay button.  This also brings up the help viewer for the specified help topic.
		/// </summary>
		public DialogResult Show(string message, bool showHelpButton, int helpTopicId)
		{
			return Show(message, MsgBoxIcon.Information, MsgBoxButtons.OK, 0,
							false, showHelpButton, helpTopicId,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and an okay button.  This also brings up the help viewer for the specified help topic and allows the user to disable the message forever.
		/// </summary>
		public DialogResult Show(string message, bool showHelpButton, int helpTopicId, bool showDontDisplayAgain, string dontDisplayDatabaseFlag)
		{
			return Show(message, MsgBoxIcon.Information, MsgBoxButtons.OK, 0,
							false, showHelpButton, helpTopicId,
							showDontDisplayAgain, dontDisplayDatabaseFlag);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and an okay button.
		/// </summary>
		/// <param name="discourageLineWrapping">True sets maximum width to left-align lines before line wrapping.</param>
		public DialogResult Show(string message, bool discourageLineWrapping)
		{
			return Show(message, MsgBoxIcon.Information, MsgBoxButtons.OK, 0,
							discourageLineWrapping, false, 0,
							false, string.Empty);
		}


		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and an okay button.
		/// </summary>
		public DialogResult Show(string message, bool discourageLineWrapping, bool showHelpButton, int helpTopicId)
		{
			return Show(message, MsgBoxIcon.Information, MsgBoxButtons.OK, 0,
							discourageLineWrapping, showHelpButton, helpTopicId,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and an okay button.
		/// </summary>
		public DialogResult Show(string message, MsgBoxIcon msgIcon)
		{
			return Show(message, msgIcon, MsgBoxButtons.OK, 0,
							false, false, 0,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and an okay button.
		/// </summary>
		public DialogResult Show(string message, MsgBoxIcon msgIcon, bool discourageLineWrapping)
		{
			return Show(message, msgIcon, MsgBoxButtons.OK, 0,
							discourageLineWrapping, false, 0,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and an okay button.
		/// </summary>
		public DialogResult Show(string message, MsgBoxIcon msgIcon, bool discourageLineWrapping, bool showHelpButton, int helpTopicId)
		{
			return Show(message, msgIcon, MsgBoxButtons.OK, 0,
							discourageLineWrapping, showHelpButton, helpTopicId,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and one or more buttons.
		/// </summary>
		public DialogResult Show(string message, MsgBoxIcon msgIcon, MsgBoxButtons buttons)
		{
			return Show(message, msgIcon, buttons, 0,
							false, false, 0,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and an okay button.
		/// </summary>
		public DialogResult Show(string message, MsgBoxIcon msgIcon, bool showHelpButton, int helpTopicId)
		{
			return Show(message, msgIcon, MsgBoxButtons.OK, 0,
							false, showHelpButton, helpTopicId,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and one or more buttons.
		/// </summary>
		public DialogResult Show(string message, MsgBoxIcon msgIcon, MsgBoxButtons buttons, bool showHelpButton, int helpTopicId)
		{
			return Show(message, msgIcon, buttons, 0,
							false, showHelpButton, helpTopicId,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and one or more buttons.
		/// </summary>
		public DialogResult Show(string message, MsgBoxIcon msgIcon, MsgBoxButtons buttons, bool discourageLineWrapping)
		{
			return Show(message, msgIcon, buttons, 0,
							discourageLineWrapping, false, 0,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and one or more buttons.
		/// </summary>
		public DialogResult Show(string message, MsgBoxIcon msgIcon, MsgBoxButtons buttons, bool discourageLineWrapping, bool showHelpButton, int helpTopicId)
		{
			return Show(message, msgIcon, buttons, 0,
							discourageLineWrapping, showHelpButton, helpTopicId,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and one or more buttons.
		/// </summary>
		public DialogResult Show(string message, MsgBoxIcon msgIcon, MsgBoxButtons buttons, MsgBoxDefaultButton defaultButton)
		{
			return Show(message, msgIcon, buttons, defaultButton,
							false, false, 0,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and one or more buttons.
		/// </summary>
		public DialogResult Show(string message, MsgBoxIcon msgIcon, MsgBoxButtons buttons, MsgBoxDefaultButton defaultButton, bool showHelpButton, int helpTopicId)
		{
			return Show(message, msgIcon, buttons, defaultButton,
							false, showHelpButton, helpTopicId,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and one or more buttons.
		/// </summary>
		public DialogResult Show(string message, MsgBoxIcon msgIcon, MsgBoxButtons buttons, MsgBoxDefaultButton defaultButton, bool discourageLineWrapping)
		{
			return Show(message, msgIcon, buttons, defaultButton,
							discourageLineWrapping, false, 0,
							false, string.Empty);
		}

		/// <summary>
		/// Uses the ScrollableMessage window as a Modal window with only the message and one or more buttons.
		/// </summary>
		public DialogResult Show(string message, MsgBoxIcon msgIcon, MsgBoxButtons buttons, MsgBoxDefaultButton defaultButton, bool discourageLineWrapping, bool showHelpButton, int helpTopicId,
									bool showDontDisplayAgain, string dontDisplayDatabaseFlag)
		{
			//set the fields since they can't be passed in.
			this.msgBoxIcon = msgIcon;
			this._buttons = buttons;
			this._defaultButton = defaultButton;
			this._helpTopicId = helpTopicId;
			this._showHelpButton = showHelpButton;
			this._showDontDisplayAgain = showDontDisplayAgain;
			this._dontDisplayDatabaseFlag = dontDisplayDatabaseFlag;

			// Skipped before any layout when the user has already ticked "don't show again"; the
			// caller gets Abort, not OK. The flag must not be null, since its Length is read; the
			// short overloads pass an empty string, which skips the database lookup.
			if (this.HasUserSelectedDontShowMessage())
			{
				return DialogResult.Abort;
			}

			if (this._useColumnarFormat)
			{
				// A monospace font keeps space-padded columns lined up.
				this.txtMessage.Font = new Font(FontFamily.GenericMonospace, 9.0f);
			}
			else// set to default font size
			{
				this.txtMessage.Font = SystemInformation.MenuFont;
			}
			this.btnOK.Font = SystemInformation.MenuFont;
			this.btnYes.Font = SystemInformation.MenuFont;
			this.btnNo.Font = SystemInformation.MenuFont;
			this.btnCancel.Font = SystemInformation.MenuFont;
			this.btnHelp.Font = SystemInformation.MenuFont;

			// Only one trailing CRLF pair is removed. Otherwise the last character would sit on an
			// empty last line and the measured height would gain a blank row.
			if (message.EndsWith(CARRIAGERETURN_LINEFEED))
			{
				message = message.Remove(message.Length - 2);
			}
			txtMessage.Text = message;

			// With no icon the text moves into the icon area: with the designer's Left of 65 it
			// becomes 15 and gains 50 px of width.
			if (msgBoxIcon == MsgBoxIcon.None)
			{
				txtMessage.Left -= ICONOFFSET;
				txtMessage.Width += ICONOFFSET;
			}

			if (!_showDontDisplayAgain)
			{
				chkDontDisplayAgain.Visible = false;
			}
			else
			{
				chkDontDisplayAgain.Visible = true;
			}

			// Scroll bars stay off while measuring; SetWindowSize turns the vertical bar back on
			// only if the text is clipped.
			txtMessage.ScrollBars = ScrollBars.None;
			// Sizing runs before ShowDialog; Load then fits the textbox to the sized form.
			SetWindowSize(MAX1TEXTBOXWIDTH, discourageLineWrapping);

			return ShowDialog();
		} // Show()


		private void ScrollableMessage_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, true, _dpiFactor);

			// Centres the button vertically in the footer, plus 1. With a 50 px panel and a 25 px
			// button, Top is 13, so with the designer's 394 px width Left is 394 - 86 - 13 = 295.
			// The right margin equals the top offset.
			this.btnOK.Top = ((this.panel1.Height - this.btnOK.Height) / 2) + 1;
			this.btnOK.Left = this.panel1.Width - this.btnOK.Width - this.btnOK.Top;
			// No takes OK's slot as the rightmost button; Yes and Cancel step left from it with 8
			// px gaps scaled by the dpi factor.
			this.btnNo.Location = this.btnOK.Location;
			this.btnYes.Location = new Point(this.btnOK.Left - this.btnYes.Width - (int)(8d * this._dpiFactor), this.btnOK.Top);
			this.btnCancel.Location = new Point(this.btnYes.Left - this.btnCancel.Width - (int)(8d * this._dpiFactor), this.btnOK.Top);
			this.btnHelp.Location = new Point(this.btnHelp.Left, this.btnOK.Top);

			// Leaves the same gap below the text as above it, measured to the top of the footer.
			this.txtMessage.Height = this.panel1.Top - this.txtMessage.Top * 2;
			this.txtMessage.Width = this.btnOK.Right - this.txtMessage.Left - (int)(4d * this._dpiFactor);

			this.chkDontDisplayAgain.Font = this.txtMessage.Font;
			this.chkDontDisplayAgain.Location =
				new Point(this.btnHelp.Left, this.btnHelp.Top + (this.btnHelp.Height / 2) - (this.chkDontDisplayAgain.Height / 2));

			// Must run after the positions above, because SetButtons takes its right-hand slot
			// from btnNo.Left.
			SetButtons(_buttons, _defaultButton);

			this.Text = this._productName;
		}
		#region Buttons
		private void ScrollableMessage_Paint(object sender, PaintEventArgs e)
		{
			DrawIcon();
		}

		/// <summary>
		/// Sets the location for each of the primary buttons, adding blank spaces in place of hidden buttons.
		/// </summary>
		private void SetButtons(MsgBoxButtons buttons, MsgBoxDefaultButton defaultButton)
		{
			// Four slots counted leftwards from No's position, each one button width plus a scaled
			// 8 px gap apart; all slots use No's width. When Help is shown it takes the right slot
			// and the other buttons shift one slot left.
			int width = this.btnNo.Width;
			int buttonRight = this.btnNo.Left;
			int buttonMiddle = buttonRight - width - (int)(8d * this._dpiFactor);
			int buttonLeft = buttonMiddle - width - (int)(8d * this._dpiFactor);
			int buttonFarLeft = buttonLeft - width - (int)(8d * this._dpiFactor);

			if (this._showHelpButton)
			{
				this.btnHelp.Visible = true;
				this.btnHelp.Enabled = true;
			}

			switch (buttons)
			{
				case MsgBoxButtons.OK:
					this.btnOK.Visible = true;
					this.btnOK.Enabled = true;

					this.btnYes.Visible = false;
					this.btnYes.Enabled = false;

					this.btnNo.Visible = false;
					this.btnNo.Enabled = false;

					if (this._showHelpButton)
					{
						this.btnOK.Left = buttonMiddle;
						this.btnHelp.Left = buttonRight;
					}

					// OK ignores defaultButton.
					this.ActiveControl = this.btnOK;
					break;
				case MsgBoxButtons.YesNo:
					this.btnOK.Visible = false;
					this.btnOK.Enabled = false;

					this.btnYes.Visible = true;
					this.btnYes.Enabled = true;

					this.btnNo.Visible = true;
					this.btnNo.Enabled = true;

					if (this._showHelpButton)
					{
						this.btnYes.Left = buttonLeft;
						this.btnNo.Left = buttonMiddle;
						this.btnHelp.Left = buttonRight;
					}
					else
					{
						this.btnYes.Left = buttonMiddle;
						this.btnNo.Left = buttonRight;
					}

					// For YesNo, Button3 is treated like Button1.
					if (defaultButton == MsgBoxDefaultButton.Button2)
					{
						this.ActiveControl = this.btnNo;
					}
					else
					{
						this.ActiveControl = this.btnYes;
					}
					break;
				case MsgBoxButtons.YesNoCancel:
					this.btnOK.Visible = false;
					this.btnOK.Enabled = false;

					this.btnYes.Visible = true;
					this.btnYes.Enabled = true;

					this.btnNo.Visible = true;
					this.btnNo.Enabled = true;

					this.btnCancel.Visible = true;
					this.btnCancel.Enabled = true;

					if (this._showHelpButton)
					{
						this.btnYes.Left = buttonFarLeft;
						this.btnNo.Left = buttonLeft;
						this.btnCancel.Left = buttonMiddle;
						this.btnHelp.Left = buttonRight;
					}
					else
					{
						this.btnYes.Left = buttonLeft;
						this.btnNo.Left = buttonMiddle;
						this.btnCancel.Left = buttonRight;
					}

					switch (defaultButton)
					{
						case MsgBoxDefaultButton.Button1:
							this.ActiveControl = this.btnYes;
							break;
						case MsgBoxDefaultButton.Button2:
							this.ActiveControl = this.btnNo;
							break;
						case MsgBoxDefaultButton.Button3:
							this.ActiveControl = this.btnCancel;
							break;
					}
					break;
				case MsgBoxButtons.OKCancel:
					this.btnOK.Visible = true;
					this.btnOK.Enabled = true;

					this.btnYes.Visible = false;
					this.btnYes.Enabled = false;

					this.btnNo.Visible = false;
					this.btnNo.Enabled = false;

					this.btnCancel.Visible = true;
					this.btnCancel.Enabled = true;

					if (this._showHelpButton)
					{
						this.btnOK.Left = buttonLeft;
						this.btnCancel.Left = buttonMiddle;
						this.btnHelp.Left = buttonRight;
					}
					else
					{
						this.btnOK.Left = buttonMiddle;
						this.btnCancel.Left = buttonRight;
					}

					if (defaultButton == MsgBoxDefaultButton.Button2)
					{
						this.ActiveControl = this.btnCancel;
					}
					else
					{
						this.ActiveControl = this.btnOK;
					}
					break;
				case MsgBoxButtons.AbortRetryIgnore:
					// These button sets have no buttons on the form, so they throw instead.
					throw new ArgumentException("AbortRetryIgnore value not supported in ScrollableMessage.", "buttons");
				case MsgBoxButtons.RetryCancel:
					throw new ArgumentException("RetryCancel value not supported in ScrollableMessage.", "buttons");
				default:
					break;
			}
		} // SetButtons()

		#endregion // #region Buttons

		/// <summary>
		/// Sets the Width and Height for the ScrollableMessage Window.
		/// </summary>
		/// <param name="maxTextWidth">Maximum character width before line wrapping is allowed.</param>
		/// <param name="discourageLineWrapping">Indicates whether line wrapping should be permitted.</param>
		private void SetWindowSize(int maxTextWidth, bool discourageLineWrapping)
		{
			// The first width, 375, is scaled by the dpi factor. The discourageLineWrapping cap of
			// 700 below is compared unscaled.
			maxTextWidth = (int)(maxTextWidth * this._dpiFactor);

			//get the width to resize the textbox, setting a maximum size so that it doesn't go of the screen.
			int textWidth = 0;
			//get the height to resize the textbox.
			int textHeight = 0;
			using (Graphics gb = this.txtMessage.CreateGraphics())
			{
				gb.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				// Lines splits only on hard line breaks, so each entry is measured as one
				// unwrapped line; the widest one sets the width.
				foreach (string textBoxTextLine in this.txtMessage.Lines)
				{
					textWidth = Math.Max(textWidth, (int)gb.MeasureString(textBoxTextLine, this.txtMessage.Font).Width);
					if (textWidth > maxTextWidth)
					{
						if (discourageLineWrapping)
						{
							if (textWidth > MAX2TEXTBOXWIDTH)
							{
								textWidth = MAX2TEXTBOXWIDTH;
							}
						}
						else
						{
							textWidth = maxTextWidth;
							break; // once it passes the max width, no need to check the rest, it will still pass it.
						}
					}
				}
			}
			// Example at factor 1: 65 + 375 + 50 = 490. The footer height, scaled twice, is added
			// as the right-hand allowance.
			this.Width = txtMessage.Left + textWidth + (int)(this.panel1.Height * this._dpiFactor * this._dpiFactor);

			/// The property TextBox.Lines does not produce suitable results.
			/// See the following: TextBox.Lines Property Not Returning Extra Lines in a Multi-Line Text Box
			/// http://support.microsoft.com/kb/948810
			int lastTextLine = txtMessage.GetLineFromCharIndex(txtMessage.Text.Length - 1);

			// GetLineFromCharIndex counts wrapped display lines, while Lines counts only hard
			// breaks. A single hard line that shows as at most two rows is nudged down 8 px, and
			// its height shrinks by 16 so the bottom gap stays the same.
			if (lastTextLine <= 1 && txtMessage.Lines.Length == 1)
			{
				txtMessage.Top += SHIFTFORSINGLELINE;
				txtMessage.Height -= SHIFTFORSINGLELINE * 2;
			}

			Point pos = this.txtMessage.GetPositionFromCharIndex(this.txtMessage.Text.Length - 1);

			textHeight = Math.Abs(pos.Y) + (int)(txtMessage.PreferredHeight * this._dpiFactor); // Discovered overflow text issue after grate 3.10.1.
			int finalScrollableMessageTextBoxHeight = txtMessage.Top * 2 + textHeight + 4;

			if (txtMessage.Text.Contains("DBCC CHECKDB:")) // There seems to be a sizeing issue.  Adding some extra height seems to be a good fit.
			{
				// Messages containing this text get 4% extra height, for example 300 becomes 312.
				finalScrollableMessageTextBoxHeight = (int)(finalScrollableMessageTextBoxHeight * 1.04);// Emperically figured growth percentage based on observatios.
			}

			/// Determine the final height for the form by deriving the border height.
			/// This is done by subtracting the original client height from the original form height.
			/// Then consider any changes to the textbox dimensions and footer panel.
			int finalScrollableMessageHeight = (this.Height - this.ClientSize.Height) +
												finalScrollableMessageTextBoxHeight + (int)(this.panel1.Height * this._dpiFactor * this._dpiFactor);
			// The form height is capped at 75% of the primary screen's working area, for example
			// 1040 becomes 780.
			int finalScrollableMessageHeightAllowance =
				(int)(Screen.PrimaryScreen.WorkingArea.Height * .75); // setting a maximum size so that it doesn't go of the screen.

			int divRemainder = 0;
			// Moves the cap so that it ends 5/8 of a row past a row boundary, so the last visible
			// row is partly shown. Example: cap 780 and row height 16 give 780 - 10 = 770,
			// remainder 2, adding 14 gives 794. A remainder of 0 still adds a full row.
			Math.DivRem(finalScrollableMessageHeightAllowance - (txtMessage.PreferredHeight * 5 / 8), txtMessage.PreferredHeight, out divRemainder);
			finalScrollableMessageHeightAllowance += txtMessage.PreferredHeight - divRemainder; // Add a partial height to move us out of middle of row

			// When the text is too tall at the first width, the layout is redone once at 700 with
			// wrapping allowed. Wider lines then need fewer rows.
			if ((finalScrollableMessageHeight > finalScrollableMessageHeightAllowance) &&
				(maxTextWidth <= MAX1TEXTBOXWIDTH))
			{
				SetWindowSize(MAX2TEXTBOXWIDTH, false);
				return;
			}

			// not to exceed resolution height.
			this.Height = Math.Min(finalScrollableMessageHeight, finalScrollableMessageHeightAllowance);

			// Only show the textbox scroll bar if necessary.
			if (finalScrollableMessageHeight > this.Height)
			{
				txtMessage.ScrollBars = ScrollBars.Vertical;
			}


		} // SetWindowSize()

		/// <summary>
		/// Draws the icon for the window; nothing is drawn when no icon is set.
		/// </summary>
		private void DrawIcon()
		{
			Icon myIcon = null;
			// for certain icons, draw the icon
			switch (msgBoxIcon)
			{
				case MsgBoxIcon.None:
					myIcon = null;
					break;
				case MsgBoxIcon.Error:
					myIcon = SystemIcons.Error;
					break;
				case MsgBoxIcon.Warning:
					myIcon = SystemIcons.Warning;
					break;
				case MsgBoxIcon.Information:
					myIcon = SystemIcons.Information;
					break;
				case MsgBoxIcon.Question:
					myIcon = SystemIcons.Question;
					break;
				default:
					break;
			}

			if (myIcon != null)
			{
				/// Needed an adustment of Icon images when scaling. This avoids that issue.			
				int scaleCenteringAdjustment = 0;
				// Only a factor of exactly 1.25 gets the 4 px downward shift.
				if (this._dpiFactor == 1.25) { scaleCenteringAdjustment = 4; }

				// Example: at a factor of 1.5 the icon is drawn at (37, 37).
				int locationX = (int)(ICONLOCATION * this._dpiFactor);
				int locationY = (int)(ICONLOCATION * this._dpiFactor) + scaleCenteringAdjustment;

				using (Graphics panelMark = this.CreateGraphics())
				{
					panelMark.DrawIcon(myIcon, locationX + 0, locationY + 0);
				}
			}
		} // DrawIcon()

		private void btnHelp_Click(object sender, EventArgs e)
		{
			using (HelpManager hm = new HelpManager(this._helpSystem, this._helpEdition))
			{
				hm.ShowHelp(this._helpTopicId);
			}
		}

		private void ScrollableMessage_KeyDown(object sender, KeyEventArgs e)
		{
			if (btnHelp.Visible && e.KeyCode == Keys.F1)
			{
				using (HelpManager hm = new HelpManager(this._helpSystem, this._helpEdition))
				{
					hm.ShowHelp(this._helpTopicId);
				}
			}
		}


		private void ScrollableMessage_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Saved only when the box was shown, ticked and the flag key is non-empty. Any failure
			// is logged and swallowed so closing the dialog is never interrupted.
			if (this.chkDontDisplayAgain.Visible && chkDontDisplayAgain.Checked && this._dontDisplayDatabaseFlag.Length > 0)
			{
				/// save the user selection to a custom MscTbl entry.
				try
				{
					string paddedString = MBString.Str_Pad_Wrd(this._dontDisplayDatabaseFlag, 150, false);

					using (Connection connection = this._database.CreateConnection())
					{
						using (Transaction trans = connection.BeginTransaction())
						{
							// Stores bool.ToString(), which is "True";
							// HasUserSelectedDontShowMessage compares it in upper case.
							MiddleMan.IsUpdatedRecord(trans, @"MscTbl", @"dtalin", chkDontDisplayAgain.Checked.ToString(), paddedString, @"dtanme");
							trans.Commit();
						}
					}
				}
				catch (Exception ex)
				{
					Log.Exception(ex, string.Empty, string.Empty);
				}
			}
		}

		private bool HasUserSelectedDontShowMessage()
		{
			bool hasUserSelectedDontShow = false;
			// An empty key means no lookup and the message is shown. A database failure here is
			// not caught and comes out of Show.
			if (this._dontDisplayDatabaseFlag.Length > 0)
			{
				using (Connection connection = this._database.CreateConnection())
				{
					string paddedString = MBString.Str_Pad_Wrd(this._dontDisplayDatabaseFlag, 150, false).ToUpper();

					string userSelection = MiddleMan.GetField(connection, @"MscTbl", @"DtaLin", paddedString, @"dtanme"); // is true when checked by user

					// Any stored value other than "true" in any case counts as not suppressed.
					hasUserSelectedDontShow = userSelection.ToUpper() == "TRUE";
				}
			}

			return hasUserSelectedDontShow;
		}

		private void ScrollableMessage_Shown(object sender, EventArgs e)
		{
			this.EnsureVisible();
		}
	} // public class ScrollableMessage : Form
} // namespace ZalriRix.Messaging
