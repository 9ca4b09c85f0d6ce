/*
 * Saves and restores a WinForms form's bounds under the form's Name, in the per-user detail of the
 * cached header from S100CSQLSettingsIO.GetHeader. The user key is RENBERENEntity.ActUserID, the
 * same key RENBERENSettingsHelper uses for its own header.
 */
using System.Windows.Forms;

namespace NorveTor.ApiInterface
{
    public static class S100CSQLSettingsHelper
    {
        public static void SaveFormPosition(Form form)
        {
            if (form == null)
            {
                return;
            }

            S100CSQLSettingsHeader settings = S100CSQLSettingsIO.GetHeader();
            S100CSQLSettingsDetail detail = settings.GetSettingsDetailForUserName(RENBERENEntity.ActUserID);

            // Creates or overwrites the entry for this form name in memory only; nothing here
            // writes the settings out.
            detail.AddFormPosition(new S100CSQLFormPosition(form.Name, form.Top, form.Left, form.Height, form.Width));
        }

        public static void RestoreFormPosition(Form form)
        {
            if (form == null)
            {
                return;
            }

            S100CSQLSettingsHeader settings = S100CSQLSettingsIO.GetHeader();
            S100CSQLSettingsDetail detail = settings.GetSettingsDetailForUserName(RENBERENEntity.ActUserID);

            int top = -1;
            int left = -1;
            int height = -1;
            int width = -1;
            if (detail.TryGetFormPosition(form.Name, out top, out left, out height, out width))
            {
                form.Top = top;
                form.Left = left;
                // Location is restored as saved. Height and width are applied only when they reach
                // the form's MinimumSize, so a saved width of 300 against a minimum of 400 keeps
                // the current width.
                if (height >= form.MinimumSize.Height)
                {
                    form.Height = height;
                }

                if (width >= form.MinimumSize.Width)
                {
                    form.Width = width;
                }
            }

        }
    }
}
