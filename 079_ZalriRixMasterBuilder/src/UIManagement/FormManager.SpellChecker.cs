namespace ZalriRix.MasterBuilder.UIManagement
{
	using ZalriRix.MasterBuilder.CodePort.Controls;

	internal partial class FormManager
	{
		/// <summary>
		/// The spell-checking box's got-focus handler, as Frm_Txt_Gfc is the plain box's: its text
		/// is selected, so typing replaces it.
		/// </summary>
		public static void Frm_Txt_Gfc_SpellChecker(ref int Changes, WpfTextBox TextX)
		{
			if (TextX == null)
			{
				return;
			}
			TextX.SelectionStart = 0;
			TextX.SelectionLength = TextX.Text.Length;
		}
	}
}
