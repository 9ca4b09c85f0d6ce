using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	/// <summary>
	/// Options - Setup of 3-7 Progress Billing and 3-9 Unit Price Billing. The application's setup
	/// fields (architect, retention rates, tax district, income account ...) stand hidden on the
	/// screen; they are moved, with the screen's own handlers and lookups, into a small window
	/// beside their captions, and put back hidden where they were when it closes.
	/// </summary>
	internal static class BillingSetup
	{
		public static void Show(Form owner, string[] captions, Control[] fields)
		{
			Control[] parents = new Control[fields.Length];
			Point[] places = new Point[fields.Length];
			using (Form dialog = new Form { Text = owner.Text + " - Setup", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent })
			{
				TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
				for (int i = 0; i < fields.Length; i++)
				{
					parents[i] = fields[i].Parent;
					places[i] = fields[i].Location;
					table.Controls.Add(new Label { Text = captions[i], AutoSize = true, Anchor = AnchorStyles.Left });
					table.Controls.Add(fields[i]);
					fields[i].Visible = true;
				}
				table.Controls.Add(new Button { Text = "OK", DialogResult = DialogResult.OK }, 1, fields.Length);
				dialog.Controls.Add(table);
				dialog.ShowDialog(owner);
				// The fields go back before the window is disposed, which would dispose them too.
				for (int i = 0; i < fields.Length; i++)
				{
					fields[i].Visible = false;
					parents[i].Controls.Add(fields[i]);
					fields[i].Location = places[i];
				}
			}
		}
	}
}
