/*
 * Saves and restores a WinForms form's bounds under the form's Name. The values go into the
 * settings detail for RENBERENEntity.ActUserID, inside the cached header from
 * RENBERENSettingsIO.GetHeader.
 */
using System.Windows.Forms;

namespace NorveTor.ApiInterface
{
	public static class RENBERENSettingsHelper
	{
		public static void SaveFormPosition(Form form)
		{
			if (form == null)
				return;
			RENBERENSettingsHeader settings = RENBERENSettingsIO.GetHeader();
			RENBERENSettingsDetail detail = settings.GetSettingsDetailForUserName(RENBERENEntity.ActUserID);

			// Only the in-memory header is changed here; this method does not write the settings
			// file.
			detail.AddFormPosition(new RENBERENFormPosition(form.Name, form.Top, form.Left, form.Height, form.Width));
		}

		public static void RestoreFormPosition(Form form)
		{
			if (form == null)
				return;
			RENBERENSettingsHeader settings = RENBERENSettingsIO.GetHeader();
			RENBERENSettingsDetail detail = settings.GetSettingsDetailForUserName(RENBERENEntity.ActUserID);

			int top = -1;
			int left = -1;
			int height = -1;
			int width = -1;
			if (detail.TryGetFormPosition(form.Name, out top, out left, out height, out width))
			{
				form.Top = top;
				form.Left = left;
				// A saved size below the form's MinimumSize is ignored and the current size is
				// kept. For example, a saved height of 150 with a minimum of 200 leaves the height
				// unchanged. Top and Left are applied without any check.
				if (height >= form.MinimumSize.Height)
					form.Height = height;
				if (width >= form.MinimumSize.Width)
					form.Width = width;
			}

		}
	}
}
