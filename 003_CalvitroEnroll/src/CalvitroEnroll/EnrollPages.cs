/*
 * Builds the wizard pages as two-column tables: a caption label on the left and an input control
 * on the right, filled row by row as Add is called. Each control gets a Name, and each page's
 * behavior finds it by that name, so the names and the behaviors must agree. Each page creates its
 * own behavior through CreateBehavior, which the wizard calls once per page. A Label added with a
 * null caption becomes a hidden, full-width error line instead of a row with a caption.
 */
using System.Drawing;
using System.Windows.Forms;
using Bratalin.Calvitro.Cloud.Website;

namespace CalvitroEnroll
{
    /// <summary>
    /// A wizard page: a caption and rows of labelled controls, named as the page's behavior finds
    /// them.
    /// </summary>
    public abstract class EnrollPage : UserControl
    {
        /// <summary>
        /// With ColumnCount 2 and no fixed rows, the table places controls cell by cell, left to
        /// right, so every pair of Controls.Add calls makes one row.
        /// </summary>
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true, Padding = new Padding(10) };

        protected EnrollPage(string caption)
        {
            Dock = DockStyle.Fill;
            // The caption column is a fixed 150 pixels wide, and the control column takes the rest
            // of the width.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Controls.Add(table);
            var title = new Label { Text = caption, AutoSize = true, Font = new Font(Font.FontFamily, 11f, FontStyle.Bold), Margin = new Padding(3, 3, 3, 10) };
            table.Controls.Add(title);
            // The title label spans both columns, so it takes the whole first row and the first
            // field row starts in column 0.
            table.SetColumnSpan(title, 2);
        }

        public abstract BehaviorBase CreateBehavior();

        protected T Add<T>(string caption, string name, T control) where T : Control
        {
            control.Name = name;
            if (!(control is Label) || caption != null)
            {
                control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                table.Controls.Add(new Label { Text = caption ?? "", AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(control);
            }
            else
            {
                // Error labels start out hidden and red. Spanning both columns gives each one a
                // whole row under the field it belongs to, so the cell pairing of the rows that
                // follow is not shifted.
                control.AutoSize = true;
                control.ForeColor = Color.Firebrick;
                control.Visible = false;
                table.Controls.Add(control);
                table.SetColumnSpan(control, 2);
            }
            return control;
        }

        protected void AddCompanyFields()
        {
            Add("Company name", "companyNameTextBox", new TextBox());
            Add("Address", "address1TextBox", new TextBox());
            Add("", "address2TextBox", new TextBox());
            Add("City", "cityTextBox", new TextBox());
            // DropDownList lets the user pick only from the list, so the combo box's text is
            // always one of Validator.States or empty.
            var states = Add("State", "stateComboBox", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            states.Items.AddRange(Validator.States);
            Add("Zip code", "zipTextBox", new TextBox());
            Add("Contact name", "contactNameTextBox", new TextBox());
            Add("Phone number", "phoneNumberTextBox", new TextBox());
            Add("Email address", "emailTextBox", new TextBox());
            // The EIN is shown as a label, not a text box, so it cannot be edited on these pages.
            Add("EIN", "einLabel", new Label { AutoSize = true });
        }
    }

    /// <summary>
    /// The account to sign in with, and the preparer's company.
    /// </summary>
    public class LoginPage : EnrollPage
    {
        public LoginPage() : base("Create your account")
        {
            Add("Username", "usernameTextBox", new TextBox());
            Add(null, "usernameErrorLabel", new Label());
            Add("Password", "passwordTextBox", new TextBox { UseSystemPasswordChar = true });
            Add("Verify password", "passwordVerifyTextBox", new TextBox { UseSystemPasswordChar = true });
            Add(null, "passwordErrorLabel", new Label());
            AddCompanyFields();
        }

        /// <summary>
        /// Each page returns a new behavior of its own type, and the wizard attaches that behavior
        /// to this page instance.
        /// </summary>
        public override BehaviorBase CreateBehavior() { return new LoginPageBehavior(); }
    }

    /// <summary>
    /// The company whose forms are filed.
    /// </summary>
    public class CompanyPage : EnrollPage
    {
        public CompanyPage() : base("Your company")
        {
            AddCompanyFields();
            Add("", "makeAgencyPaymentsCheckBox", new CheckBox { Text = "Make agency payments", AutoSize = true });
        }

        public override BehaviorBase CreateBehavior() { return new CompanyPageBehavior(); }
    }
}
