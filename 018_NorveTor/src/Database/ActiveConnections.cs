/*
 * A fixed-size modal dialog lists the users connected to a company and can end their connections.
 * The static Show method builds the form, runs it modally against the owner and disposes it.
 * FillList loads the database's active users into the list view when the form is built and again
 * after each terminate. The list therefore shows what GetActiveUsers reports after the last
 * action.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorveTor.Database
{
    /// <summary>
    /// Lists who is connected to a company and lets the user terminate their connections (the
    /// product's programs get 60 seconds to save their work) or close the list.
    /// </summary>
    public class ActiveConnections : Form
    {
        private readonly NorveTor.SQL.Database database;
        private readonly ListView list = new ListView();

        private ActiveConnections(NorveTor.SQL.Database database, string message, Icon icon, string caption, decimal dpiFactor)
        {
            this.database = database;
            // Every size and position goes through this helper, and the cast truncates: with
            // dpiFactor 1.5 the 620-wide client area becomes 930, and with 1.33 a width of 150
            // gives 199.5, which becomes 199.
            int scale(int value) => (int)(value * dpiFactor);

            Text = caption;
            if (icon != null)
                Icon = icon;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(scale(620), scale(420));

            Label label = new Label { Text = message, Location = new Point(scale(12), scale(12)), Size = new Size(scale(596), scale(110)) };
            list.Location = new Point(scale(12), scale(128));
            list.Size = new Size(scale(596), scale(240));
            list.View = View.Details;
            list.FullRowSelect = true;
            list.Columns.Add("User", scale(150));
            list.Columns.Add("Computer", scale(130));
            list.Columns.Add("Application", scale(180));
            list.Columns.Add("Since", scale(120));

            Button terminate = new Button { Text = "Terminate Connections", Location = new Point(scale(328), scale(380)), Size = new Size(scale(170), scale(28)) };
            terminate.Click += (s, e) =>
            {
                // The call blocks the UI thread, hence the wait cursor. The list is reloaded
                // afterwards so it shows whoever GetActiveUsers reports after termination.
                Cursor = Cursors.WaitCursor;
                Database_Extensions.TerminateUserConnections(this.database, 60);
                Cursor = Cursors.Default;
                FillList();
            };
            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(scale(508), scale(380)), Size = new Size(scale(100), scale(28)) };
            // Escape presses the Close button, and its DialogResult ends the modal loop.
            CancelButton = close;
            Controls.AddRange(new Control[] { label, list, terminate, close });
            FillList();
        }

        private void FillList()
        {
            // Clearing first makes each refill replace the rows instead of appending to them.
            list.Items.Clear();
            foreach (NorveTor.SQL.Database.ActiveUser user in database.GetActiveUsers())
                list.Items.Add(new ListViewItem(new[] { user.Name, user.Computer, user.Application, user.LastLogin.ToString("g") }));
        }

        /// <summary>
        /// Shows the connections to the database with the message above them.
        /// </summary>
        public static void Show(IWin32Window owner, NorveTor.SQL.Database database, string message, Icon icon, string caption, decimal dpiFactor)
        {
            // The using block disposes the form after ShowDialog returns, because a modal form is
            // hidden, not disposed, when it closes.
            using (ActiveConnections form = new ActiveConnections(database, message, icon, caption, dpiFactor))
                form.ShowDialog(owner);
        }
    }
}
