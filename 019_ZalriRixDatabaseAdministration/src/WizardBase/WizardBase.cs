global using WizardButtons = ZalriRix.MasterBuilder.WizardBase.WizardButtons;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.DatabaseAdministration.WizardBase
{
	/// <summary>
	/// Passed to a page's WizardNext, WizardBack and WizardFinish handlers; setting Cancel keeps
	/// the wizard on the page.
	/// </summary>
	public class WizardBasePageEventArgs : CancelEventArgs
	{
		public delegate void WizardPageEventHandler(object sender, WizardBasePageEventArgs e);

		public WizardBasePageEventArgs(WizardBasePage page)
		{
			Page = page;
		}

		public WizardBasePage Page { get; private set; }
	}

	/// <summary>
	/// One page of a WizardBaseForm: its title and description show in the wizard's header, its
	/// help topic behind the Help button. SetActive is raised each time the page is shown (Cancel
	/// skips it); WizardNext, WizardBack, WizardFinish and WizardCancel when those buttons are
	/// clicked on it.
	/// </summary>
	public class WizardBasePage : UserControl
	{
		[Category("Wizard")]
		public string WizardPageTitle { get; set; } = string.Empty;

		[Category("Wizard")]
		public string WizardPageDescription { get; set; } = string.Empty;

		[Category("Wizard")]
		public int HelpTopicId { get; set; }

		public event CancelEventHandler SetActive;
		public event WizardBasePageEventArgs.WizardPageEventHandler WizardNext;
		public event WizardBasePageEventArgs.WizardPageEventHandler WizardBack;
		public event WizardBasePageEventArgs.WizardPageEventHandler WizardFinish;
		public event CancelEventHandler WizardCancel;

		protected void SetWizardButtons(WizardButtons buttons)
		{
			WizardBaseForm wizard = FindForm() as WizardBaseForm;
			if (wizard != null)
			{
				wizard.SetWizardButtons(buttons);
			}
		}

		internal bool RaiseSetActive()
		{
			CancelEventArgs e = new CancelEventArgs();
			SetActive?.Invoke(this, e);
			return !e.Cancel;
		}

		internal bool RaiseWizardNext()
		{
			return Raise(WizardNext);
		}

		internal bool RaiseWizardBack()
		{
			return Raise(WizardBack);
		}

		internal bool RaiseWizardFinish()
		{
			return Raise(WizardFinish);
		}

		internal bool RaiseWizardCancel()
		{
			CancelEventArgs e = new CancelEventArgs();
			WizardCancel?.Invoke(this, e);
			return !e.Cancel;
		}

		private bool Raise(WizardBasePageEventArgs.WizardPageEventHandler handler)
		{
			WizardBasePageEventArgs e = new WizardBasePageEventArgs(this);
			handler?.Invoke(this, e);
			return !e.Cancel;
		}
	}

	/// <summary>
	/// A wizard window: a header with the current page's title and description, an orientation
	/// panel listing the pages with the current one in bold, the page area, and the Back, Next,
	/// Finish, Cancel (or Close) and Help buttons, enabled as WizardButtons says. Pages are shown in the order they were added to Pages.
	/// </summary>
	public class WizardBaseForm : Form
	{
		protected Panel headerPanel;
		protected Panel buttonPanel;
		protected Panel orientationPanel;
		protected Panel pagePanel;
		private Label titleLabel;
		private Label descriptionLabel;
		private Button backButton;
		private Button nextButton;
		private Button finishButton;
		private Button cancelButton;
		private Button helpButton;
		private int currentPageIndex = -1;
		private int orientationPanelWidth = 150;
		private bool closing;

		public List<WizardBasePage> Pages { get; } = new List<WizardBasePage>();

		public bool RemoveBackButton { get; set; }
		public bool RemoveHelpButton { get; set; }
		public bool RemoveOrientationPanel { get; set; }

		public int OrientationPanelWidth
		{
			get { return orientationPanelWidth; }
			set
			{
				orientationPanelWidth = value;
				orientationPanel.Width = value;
			}
		}

		public WizardBasePage CurrentPage
		{
			get { return currentPageIndex >= 0 && currentPageIndex < Pages.Count ? Pages[currentPageIndex] : null; }
		}

		public WizardBaseForm()
		{
			headerPanel = new Panel { Dock = DockStyle.Top, Height = 65, BackColor = SystemColors.Window };
			titleLabel = new Label { Location = new Point(12, 10), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
			descriptionLabel = new Label { Location = new Point(24, 32), Size = new Size(600, 28), Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
			headerPanel.Controls.Add(titleLabel);
			headerPanel.Controls.Add(descriptionLabel);

			buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 55 };
			helpButton = NewButton("&Help", 12, AnchorStyles.Left | AnchorStyles.Bottom);
			backButton = NewButton("< &Back", 0, AnchorStyles.Right | AnchorStyles.Bottom);
			nextButton = NewButton("&Next >", 0, AnchorStyles.Right | AnchorStyles.Bottom);
			finishButton = NewButton("&Finish", 0, AnchorStyles.Right | AnchorStyles.Bottom);
			cancelButton = NewButton("Cancel", 0, AnchorStyles.Right | AnchorStyles.Bottom);
			helpButton.Click += (s, e) => ShowPageHelp();
			backButton.Click += (s, e) => MoveBack();
			nextButton.Click += (s, e) => MoveNext();
			finishButton.Click += (s, e) => Finish();
			cancelButton.Click += (s, e) => CancelWizard();

			orientationPanel = new Panel { Dock = DockStyle.Left, Width = orientationPanelWidth, BackColor = SystemColors.ControlLight };
			pagePanel = new Panel { Dock = DockStyle.Fill };

			// Fill first, then the edges, so the page area takes what the others leave.
			Controls.Add(pagePanel);
			Controls.Add(orientationPanel);
			Controls.Add(buttonPanel);
			Controls.Add(headerPanel);
			buttonPanel.Resize += (s, e) => LayoutButtons();
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		private Button NewButton(string text, int left, AnchorStyles anchor)
		{
			Button button = new Button { Text = text, Size = new Size(80, 25), Left = left, Top = 15, Anchor = anchor, UseVisualStyleBackColor = true };
			buttonPanel.Controls.Add(button);
			return button;
		}

		private void LayoutButtons()
		{
			int right = buttonPanel.ClientSize.Width - 12;
			cancelButton.Left = right - cancelButton.Width;
			nextButton.Left = cancelButton.Left - 12 - nextButton.Width;
			finishButton.Left = nextButton.Left;
			backButton.Left = nextButton.Left - backButton.Width;
		}

		protected override void OnLoad(EventArgs e)
		{
			backButton.Visible = !RemoveBackButton;
			helpButton.Visible = !RemoveHelpButton;
			orientationPanel.Visible = !RemoveOrientationPanel;
			orientationPanel.Width = orientationPanelWidth;
			LayoutButtons();
			base.OnLoad(e);
			ShowPage(0, 1);
		}

		/// <summary>
		/// Enables the buttons given and disables the rest; Finish replaces Next while it is asked
		/// for.
		/// </summary>
		public void SetWizardButtons(WizardButtons buttons)
		{
			backButton.Enabled = (buttons & WizardButtons.Back) != 0;
			nextButton.Enabled = (buttons & WizardButtons.Next) != 0;
			finishButton.Enabled = (buttons & WizardButtons.Finish) != 0;
			finishButton.Visible = finishButton.Enabled;
			nextButton.Visible = !finishButton.Visible;
			// Close (079's src/WizardBase/WizardButtons) stands in for Cancel once there is nothing left
			// to cancel.
			closing = (buttons & WizardButtons.Close) != 0 && (buttons & WizardButtons.Cancel) == 0;
			cancelButton.Text = closing ? "Close" : "Cancel";
			cancelButton.Enabled = (buttons & (WizardButtons.Cancel | WizardButtons.Close)) != 0;
			helpButton.Enabled = (buttons & WizardButtons.Help) != 0;
			AcceptButton = finishButton.Visible ? finishButton : nextButton;
		}

		/// <summary>
		/// Shows the page at index, or the next one in the given direction (1 or -1) when a page's
		/// SetActive cancels. Returns false when no page in that direction would show.
		/// </summary>
		private bool ShowPage(int index, int direction)
		{
			int startIndex = currentPageIndex;
			WizardBasePage start = CurrentPage;
			for (; index >= 0 && index < Pages.Count; index += direction)
			{
				WizardBasePage page = Pages[index];
				if (!pagePanel.Controls.Contains(page))
				{
					page.Dock = DockStyle.Fill;
					page.Visible = false;
					pagePanel.Controls.Add(page);
				}
				WizardBasePage previous = start;
				currentPageIndex = index;
				// The default buttons before the page sets its own in SetActive.
				SetWizardButtons((index > 0 ? WizardButtons.Back : WizardButtons.None) | (index < Pages.Count - 1 ? WizardButtons.Next : WizardButtons.Finish) | WizardButtons.Cancel | WizardButtons.Help);
				titleLabel.Text = page.WizardPageTitle;
				descriptionLabel.Text = page.WizardPageDescription;
				page.Visible = true;
				if (previous != null && previous != page)
				{
					previous.Visible = false;
				}
				if (page.RaiseSetActive())
				{
					ShowOrientation();
					return true;
				}
				page.Visible = false;
				if (previous != null)
				{
					previous.Visible = true;
				}
			}
			// No page in that direction would show: the page the move started from stays.
			currentPageIndex = startIndex;
			if (start != null)
			{
				titleLabel.Text = start.WizardPageTitle;
				descriptionLabel.Text = start.WizardPageDescription;
				start.RaiseSetActive();
			}
			return false;
		}

		private void ShowOrientation()
		{
			orientationPanel.SuspendLayout();
			orientationPanel.Controls.Clear();
			for (int i = 0; i < Pages.Count; i++)
			{
				Label step = new Label
				{
					Text = Pages[i].WizardPageTitle,
					Location = new Point(10, 12 + i * 24),
					Size = new Size(Math.Max(orientationPanel.Width - 20, 10), 20),
					Font = new Font(Font, i == currentPageIndex ? FontStyle.Bold : FontStyle.Regular)
				};
				orientationPanel.Controls.Add(step);
			}
			orientationPanel.ResumeLayout();
		}

		private void MoveNext()
		{
			WizardBasePage page = CurrentPage;
			if (page == null || !page.RaiseWizardNext())
			{
				return;
			}
			ShowPage(currentPageIndex + 1, 1);
		}

		private void MoveBack()
		{
			WizardBasePage page = CurrentPage;
			if (page == null || !page.RaiseWizardBack())
			{
				return;
			}
			ShowPage(currentPageIndex - 1, -1);
		}

		private void Finish()
		{
			WizardBasePage page = CurrentPage;
			if (page != null && !page.RaiseWizardFinish())
			{
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void CancelWizard()
		{
			if (closing)
			{
				DialogResult = DialogResult.OK;
				Close();
				return;
			}
			WizardBasePage page = CurrentPage;
			if (page != null && !page.RaiseWizardCancel())
			{
				return;
			}
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void ShowPageHelp()
		{
			WizardBasePage page = CurrentPage;
			if (page == null || page.HelpTopicId == 0)
			{
				return;
			}
			using (ZalriRix.HelpViewer.HelpManager help = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.DatabaseAdministration))
			{
				help.ShowHelp(page.HelpTopicId);
			}
		}
	}
}
