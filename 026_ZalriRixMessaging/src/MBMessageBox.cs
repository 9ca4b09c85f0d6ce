/*
 * Every overload reduces its arguments to one style number and a title, then ends in the (string,
 * int, string) form. That form splits the number with the three masks and casts each part straight
 * to the WinForms enum, because the values coincide. The dialog's DialogResult is returned as its
 * number wrapped in MBMsgBoxResult. The long run of constants and small classes gives the same
 * style and result numbers under the many names callers use; they carry no behaviour.
 */
using System;
using System.Windows.Forms;

namespace ZalriRix.Messaging
{
	/// <summary>
	/// The product's message box. mbMsgBox takes the style the way the VB MsgBox did: one number
	/// holding the buttons (low nibble), the icon (0x10-0x40) and the default button (0x100,
	/// 0x200), and it answers with the VB/WinForms result numbers (OK 1, Cancel 2, Yes 6, No 7).
	/// </summary>
	public static class MBMessageBox
	{
		/// <summary>
		/// For example, style 0x124 splits into 4, 0x20 and 0x100, which are
		/// MessageBoxButtons.YesNo, MessageBoxIcon.Question and MessageBoxDefaultButton.Button2.
		/// </summary>
		private const int ButtonsMask = 0x0F;
		private const int IconMask = 0xF0;
		private const int DefaultButtonMask = 0xF00;

		/// <summary>
		/// Title used when the caller gives none.
		/// </summary>
		public static string DefaultTitle
		{
			// Application.ProductName comes from the running program's product attribute, so the
			// default title follows whichever program shows the box.
			get { return Application.ProductName; }
		}

		public static MBMsgBoxResult mbMsgBox(string prompt)
		{
			// Style 0 is an OK button with no icon, the first button being the default.
			return mbMsgBox(prompt, 0, null);
		}

		public static MBMsgBoxResult mbMsgBox(string prompt, int Buttons)
		{
			return mbMsgBox(prompt, Buttons, null);
		}

		public static MBMsgBoxResult mbMsgBox(string prompt, long Buttons)
		{
			// The long is cast to int without a check; the style numbers fit well within it.
			return mbMsgBox(prompt, (int)Buttons, null);
		}

		/// <summary>
		/// Takes the style as any enum (VB MsgBoxStyle, MessageBoxButtons, MessageBoxIcon ...): its
		/// number is the style.
		/// </summary>
		public static MBMsgBoxResult mbMsgBox(string prompt, Enum Buttons)
		{
			// Only the enum's number counts, so MessageBoxButtons.YesNo and VB's MsgBoxStyle.YesNo
			// both arrive as 4. A MessageBoxIcon passed alone gives an OK box with that icon.
			return mbMsgBox(prompt, Convert.ToInt32(Buttons), null);
		}

		public static MBMsgBoxResult mbMsgBox(string prompt, Enum Buttons, string title)
		{
			return mbMsgBox(prompt, Convert.ToInt32(Buttons), title);
		}

		public static MBMsgBoxResult mbMsgBox(string prompt, long Buttons, string title)
		{
			return mbMsgBox(prompt, (int)Buttons, title);
		}

		/// <summary>
		/// A question with the given icon, answered Yes or No (the buttons may be given as well).
		/// </summary>
		public static MBMsgBoxResult mbMsgBox(string prompt, int enmMessageIcon, int Buttons = mbYesNo)
		{
			// The two numbers are ORed; e.g. icon 32 with buttons 3 gives 35, a Yes/No/Cancel
			// question.
			return mbMsgBox(prompt, enmMessageIcon | Buttons, null);
		}

		public static MBMsgBoxResult mbMsgBox(string prompt, System.Windows.Forms.MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// The same combination built from the WinForms enums, e.g. YesNo (4) | Warning (48) =
			// 52.
			return mbMsgBox(prompt, (int)buttons | (int)icon, null);
		}

		public static MBMsgBoxResult mbMsgBox(string prompt, int Buttons, string title)
		{
			// Null and empty titles both fall back to DefaultTitle.
			if (string.IsNullOrEmpty(title))
			{
				title = DefaultTitle;
			}

			// The nested name classes below hide the WinForms enums, so these are written in full.
			System.Windows.Forms.DialogResult result = MessageBox.Show(prompt, title,
				(System.Windows.Forms.MessageBoxButtons)(Buttons & ButtonsMask),
				(MessageBoxIcon)(Buttons & IconMask),
				(MessageBoxDefaultButton)(Buttons & DefaultButtonMask));

			// The DialogResult's number is kept as it is, e.g. Yes is 6, the same as mbYes.
			return new MBMsgBoxResult((int)result);
		}

		// Style numbers.
		public const int mbOKOnly = 0, mbOKCancel = 1, mbAbortRetryIgnore = 2, mbYesNoCancel = 3, mbYesNo = 4, mbRetryCancel = 5;
		public const int mbCritical = 16, mbQuestion = 32, mbExclamation = 48, mbInformation = 64;
		public const int mbDefaultButton1 = 0, mbDefaultButton2 = 256, mbDefaultButton3 = 512;
		// Result numbers.
		public const int mbOK = 1, mbCancel = 2, mbAbort = 3, mbRetry = 4, mbIgnore = 5, mbYes = 6, mbNo = 7;

		// The same numbers under the other names callers use.
		public const int MbBtnYesNo = mbYesNo, MbResYes = mbYes, IDYES = mbYes, IDCANCEL = mbCancel, vbYes = mbYes, vbNo = mbNo;
		/// <summary>
		/// Each alias must keep its number, since MessageBox.Show sees only the number.
		/// </summary>
		public const int YES_NO = mbYesNo, YES_NO_CANCEL = mbYesNoCancel, MB_ICON_STOP = mbCritical;
		public const int MESSAGE_BOX_YES_NO = mbYesNo, MESSAGE_BOX_YES_NO_CANCEL = mbYesNoCancel, MESSAGE_BOX_YES = mbYes;
		/// <summary>
		/// Each nested class holds only the few numbers its callers read, always equal to those
		/// above: YesNo 4, YesNoCancel 3, Question 32, Information 64, Yes 6, No 7, Cancel 2.
		/// Inside MBMessageBox these names take precedence over same-named outer types, such as
		/// MessageBoxButtons and DialogResult.
		/// </summary>
		public static class _Buttons { public const int mbYesNo = 4, mbYesNoCancel = 3; }
		public static class _Icons { public const int mbInformation = 64; }
		public static class Buttons { public const int YesNo = 4; }
		public static class DialogButtons { public const int YesNo = 4; }
		public static class EMBMsgBox { public const int VYesNo = 4, VOkCancel_Yes = 1; }
		public static class EMsgBoxBtn { public const int vbYesNo = 4; }
		public static class enumMessageBoxStyle { public const int mbYesNo = 4; }
		public static class enumMessageType { public const int eOkCancel = 1, eYesNo = 4; }
		public static class enmMessageIcon { public const int miQue = 32; }
		public static class iconCode { public const int expMsgInfo = 64; }
		public static class MB_BUTTON_ids { public const int mYesNoCancel = 3, mYesNo = 4; }
		public static class MB_FLAGS { public const int mbYesNo = 4; }
		public static class MB_YESNO_Constants { public const int mbNo_Yes = 4; }
		public static class mb_enum_message_boxes_styles { public const int mbYesNo = 4; }
		public static class MbBtnConst { public const int mbYesNo = 4; }
		public static class MBButtons { public const int YesNo = 4, mbYesNo = 4; }
		public static class MessageBoxButtons { public const int YesNo = 4; }
		public static class MessageBoxIcons { public const int Question = 32; }
		public static class MsgBoxButton { public const int YesNo = 4; }
		public static class MsgBoxStyle { public const int YesNoCancel = 3, YesNo = 4; }
		public static class MsgBoxType { public const int MsgYesNo = 4; }
		public static class MSGBOX_MESSAGE_TYPES { public const int YesNoCancel = 3, YesNo = 4; }
		public static class mbMsgBoxButton { public const int mbYesNoCancel = 3, mbYesNo = 4; }
		public static class mbMsgBoxButtons { public const int vbYesNoCancel = 3, vbYesNo = 4; }
		public static class mbMsgBoxFlags { public const int mbInformation = 64; }
		public static class mbMsgBoxIcon { public const int mbQuestion = 32; }
		public static class mbMsgBoxStyle { public const int MB_YesNo = 4, MB_Info = 64; }
		public static class mbMsgStyle { public const int mbYesNo = 4; }
		public static class Answers { public const int Yes = 6; }
		public static class DialogResponses { public const int No = 7; }
		public static class DialogResult { public const int DialogNo = 7; }
		public static class EMsgBoxType { public const int vbYes = 6; }
		public static class enmButtonClick { public const int mbYes = 6; }
		public static class eRtnMsg { public const int MB_Yes = 6, MB_No = 7; }
		public static class MB_RESPONSES { public const int mbYes = 6; }
		public static class mb_enum_message_boxes_statuses { public const int mbCancel = 2, mbYes = 6; }
		public static class MBMessageBoxButtonReturnValues { public const int mbmrbCancel = 2, mbmrbYes = 6; }
		public static class MBResult { public const int Yes = 6; }
		public static class MbRtnConst { public const int mbNo = 7; }
		public static class MessageBoxReturn { public const int mbResultNo = 7; }
		public static class MessageFlags { public const int vbYes = 6, vbNo = 7; }
		public static class MsgBoxResult { public const int Yes = 6; }
		public static class mbMsgBoxResult { public const int mbYes = 6, mbNo = 7; }
		public static class VBMsgBoxResult { public const int vbCancel = 2, vbYes = 6, vbNo = 7; }
	}

	/// <summary>
	/// What mbMsgBox answers: the result number, which callers read as an int, a DialogResult or a
	/// VB MsgBoxResult (the numbers are the same in all three).
	/// </summary>
	public struct MBMsgBoxResult
	{
		/// <summary>
		/// The raw result number; a default-constructed value is 0, which reads as
		/// DialogResult.None.
		/// </summary>
		private readonly int value;

		public MBMsgBoxResult(int value)
		{
			this.value = value;
		}

		/// <summary>
		/// All three conversions reinterpret the same number, so a caller may compare with 6,
		/// DialogResult.Yes or MsgBoxResult.Yes alike.
		/// </summary>
		public static implicit operator int(MBMsgBoxResult result) { return result.value; }
		public static implicit operator System.Windows.Forms.DialogResult(MBMsgBoxResult result) { return (System.Windows.Forms.DialogResult)result.value; }
		public static implicit operator Microsoft.VisualBasic.MsgBoxResult(MBMsgBoxResult result) { return (Microsoft.VisualBasic.MsgBoxResult)result.value; }

		/// <summary>
		/// Shows the DialogResult name, e.g. 6 gives "Yes"; a number outside that enum prints as
		/// its digits.
		/// </summary>
		public override string ToString() { return ((System.Windows.Forms.DialogResult)this.value).ToString(); }
	}

	// Style and result numbers under the names callers in other parts use.
	public static class MBMessageBoxButtons { public const int OK = 0, OKCancel = 1, YesNoCancel = 3, YesNo = 4, vbYesNo = 4, vbDefaultButton2 = 256; }
	/// <summary>
	/// These top-level aliases stand outside MBMessageBox and match its numbers, e.g. Exclamation
	/// 48 and DefaultButton2 256.
	/// </summary>
	public static class MBMessageBoxStyle { public const int YesNo = 4, Question = 32, Exclamation = 48, DefaultButton2 = 256; }
	public static class MBMessageBoxStyles { public const int YesNo = 4, Question = 32, DefaultButton2 = 256; }
	public static class MBMessageBoxYesNo { public const int MB_YESNO = 4, MB_DEFBUTTON2 = 256, MB_NO = 7; }
	public static class MBMessageBoxArgs { public const int mbYesNoCancel = 3, mbYesNo = 4; }
	public static class MBMessageBoxType { public const int YesNo = 4; }
	public static class MessageBoxConstants { public const int mbYesNoCancel = 3, mbYesNo = 4, vbYesNo = 4, vbCancel = 2, vbYes = 6, vbNo = 7; }
	public static class MBMessageBoxResult { public const int Yes = 6, No = 7; }
	public static class MBMessageBoxResults { public const int Yes = 6; }
	public static class MBMessageBoxReturnCodes { public const int Yes = 6, No = 7; }
	/// <summary>
	/// A class of this name also exists nested in MBMessageBox with the same numbers; outside that
	/// class, the name means this one.
	/// </summary>
	public static class MBMessageBoxButtonReturnValues { public const int mbmrbCancel = 2, mbmrbYes = 6; }
	/// <summary>
	/// Save is 6, the Yes result number; No is 7 and Cancel is 2.
	/// </summary>
	public static class MBMessageBoxButton { public const int Cancel = 2, No = 7, Save = 6; }
	public static class MsgBoxFlags { public const int YesNo = 4, Critical = 16, DefaultButton2 = 256; }
}
