/*
 * Runs the enrollment as a modal wizard. All pages and their behaviors are built once in the
 * constructor and share one values dictionary. Next checks only the current page through its
 * behavior and moves on only when no errors come back. On the last page, Finish has every
 * behavior, in page order, copy its page's values into the dictionary, and then closes the form
 * with OK. Back moves to the previous page without checking it. Because pages are only swapped in
 * the content panel and never recreated, what the user typed stays in place when going back and
 * forth.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CalvitroEnroll
{
    /// <summary>
    /// The enrollment wizard: its pages in turn (WizardPageInfo), each checked by its behavior
    /// before the next is shown. Finish puts every page's values into EnrollmentValues.
    /// </summary>
    public class EnrollWizard : Form
    {
        /// <summary>
        /// The order of this list is the order of the pages. Each entry's type must be an
        /// EnrollPage with a public parameterless constructor, because the pages are created
        /// through Activator.
        /// </summary>
        private readonly List<WizardPageInfo> m_pages = new List<WizardPageInfo>
        {
            new WizardPageInfo { ControlType = typeof(LoginPage), IsBottomVisible = true },
            new WizardPageInfo { ControlType = typeof(CompanyPage), IsBottomVisible = true }
        };
        /// <summary>
        /// m_behaviors and m_pageControls are filled in parallel with m_pages, so one index selects
        /// the page info, the page control and its behavior together.
        /// </summary>
        private readonly List<BehaviorBase> m_behaviors = new List<BehaviorBase>();
        private readonly List<EnrollPage> m_pageControls = new List<EnrollPage>();
        private readonly Panel contentPanel = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel bottomPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
        private readonly Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        private readonly Button nextButton = new Button { Text = "Next >" };
        private readonly Button backButton = new Button { Text = "< Back" };
        private int m_current;

        public Dictionary<string, string> EnrollmentValues { get; private set; }

        public EnrollWizard(Dictionary<string, string> enrollmentValues, string vendorCode)
        {
            EnrollmentValues = enrollmentValues;
            Text = "Calvitro Enrollment";
            ClientSize = new Size(560, 520);
            StartPosition = FormStartPosition.CenterScreen;
            CancelButton = cancelButton;
            // The panel lays out right to left, so the buttons appear as Back, Next, Cancel from
            // left to right, with Cancel in the corner.
            bottomPanel.Controls.AddRange(new Control[] { cancelButton, nextButton, backButton });
            Controls.Add(contentPanel);
            Controls.Add(bottomPanel);
            nextButton.Click += (sender, e) => GoNext();
            // Back skips validation. On the first page the button is disabled, so the index never
            // drops below zero.
            backButton.Click += (sender, e) => ShowPage(m_current - 1);
            foreach (WizardPageInfo info in m_pages)
            {
                var page = (EnrollPage)Activator.CreateInstance(info.ControlType);
                var behavior = page.CreateBehavior();
                // Every behavior gets the same dictionary the caller passed in, which is also
                // EnrollmentValues, so the values collected at Finish land in the caller's
                // dictionary.
                behavior.Attach(page, enrollmentValues);
                m_pageControls.Add(page);
                m_behaviors.Add(behavior);
            }
            VendorBranding.SetIcon(this, vendorCode);
            ShowPage(0);
        }

        public int CurrentPage { get { return m_current; } }

        private void ShowPage(int index)
        {
            m_current = index;
            // Clear only removes the old page from the panel without disposing it, so its controls
            // keep their contents for when the user comes back.
            contentPanel.Controls.Clear();
            contentPanel.Controls.Add(m_pageControls[index]);
            bottomPanel.Visible = m_pages[index].IsBottomVisible;
            backButton.Enabled = index > 0;
            // With the two pages here, page 0 shows "Next >" and page 1 shows "Finish". The same
            // button then finishes instead of moving on.
            nextButton.Text = index == m_pages.Count - 1 ? "Finish" : "Next >";
        }

        /// <summary>
        /// Checks the page; its errors are listed, and the page stays until they are mended.
        /// </summary>
        public bool GoNext()
        {
            // Only the current page is checked. Earlier pages were checked when the user left
            // them, and a page the user goes back to is checked again on Next.
            List<ControlErrors> errors = m_behaviors[m_current].Validate();
            if (errors.Count > 0)
            {
                MessageBox.Show(this, string.Join("\r\n", errors.SelectMany(e => e.Errors)), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (m_current < m_pages.Count - 1)
            {
                ShowPage(m_current + 1);
                return true;
            }
            // Values are collected only after the last page has passed. Behaviors run in page
            // order, so if two pages write the same key, the later page's value is the one kept.
            foreach (BehaviorBase behavior in m_behaviors) behavior.CollectValues(EnrollmentValues);
            Logger.Output("Enrollment values collected.");
            // Setting DialogResult on a form shown modally closes it, and ShowDialog then returns
            // OK.
            DialogResult = DialogResult.OK;
            return true;
        }
    }
}
