using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.Messaging
{
	/// <summary>
	/// The light form set-up that the messaging dialogs run on Load: the standard font, and scaling
	/// by the screen's dpi factor (the main program passes its own factor in).
	/// </summary>
	internal static class FormManager
	{
		public static void Frm_Frm_Lod_Lite(Form form, bool isFormManagingFonts, double dpiFactor)
		{
			if (!isFormManagingFonts)
			{
				form.Font = SystemInformation.MenuFont;
			}

			if (dpiFactor == 1.0 || dpiFactor <= 0)
			{
				return;
			}

			List<Control> controls = new List<Control>();
			GetNestedChildControls(form, controls);

			form.Size = new Size((int)(form.Width * dpiFactor), (int)(form.Height * dpiFactor));
			foreach (Control control in controls)
			{
				control.Bounds = new Rectangle((int)(control.Left * dpiFactor), (int)(control.Top * dpiFactor),
					(int)(control.Width * dpiFactor), (int)(control.Height * dpiFactor));
			}
		}

		private static void GetNestedChildControls(Control parent, List<Control> controls)
		{
			foreach (Control child in parent.Controls)
			{
				controls.Add(child);
				GetNestedChildControls(child, controls);
			}
		}
	}
}
