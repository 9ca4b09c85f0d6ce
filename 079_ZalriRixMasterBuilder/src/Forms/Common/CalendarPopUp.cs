using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// A small calendar shown beside a date box. It opens on DefaultDate (today when none is
	/// set); the chosen date comes back formatted in GlobalConstants.DlgTxt, which is empty when
	/// the calendar is closed without a choice.
	/// </summary>
	internal class CalendarPopUp : VbxForm
	{
		private static CalendarPopUp m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static CalendarPopUp DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new CalendarPopUp();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public static bool HasInstance()
		{
			return m_vb6FormDefInstance != null && m_vb6FormDefInstance.HasDefInstance;
		}


		private MonthCalendar calendar;

		/// <summary>
		/// The caption, e.g. "Select Work Date".
		/// </summary>
		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		/// <summary>
		/// The date the calendar opens on; used for one showing.
		/// </summary>
		public string DefaultDate { get; set; } = string.Empty;

		public CalendarPopUp()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.calendar = new MonthCalendar();
			this.SuspendLayout();

			this.calendar.Location = new Point(0, 0);
			this.calendar.MaxSelectionCount = 1;
			this.calendar.Name = "calendar";
			this.calendar.TabIndex = 0;
			this.calendar.DateSelected += new DateRangeEventHandler(this.calendar_DateSelected);
			this.calendar.KeyDown += new KeyEventHandler(this.calendar_KeyDown);

			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.calendar);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalendarPopUp";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Select Date";
			this.Load += new EventHandler(this.CalendarPopUp_Load);
			this.FormClosed += new FormClosedEventHandler(this.CalendarPopUp_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void CalendarPopUp_Load(object sender, EventArgs e)
		{
			GlobalConstants.DlgTxt = string.Empty;
			DateTime start = MBDate.MbIsDate(this.DefaultDate) ? MBDate.GetDateTime(this.DefaultDate) : DateTime.Today;
			this.calendar.SetDate(start);
			this.calendar.Focus();
		}

		private void CalendarPopUp_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.DefaultDate = string.Empty;
		}

		private void calendar_DateSelected(object sender, DateRangeEventArgs e)
		{
			this.Choose(e.Start);
		}

		private void calendar_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				this.Choose(this.calendar.SelectionStart);
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				this.Close();
				e.Handled = true;
			}
		}

		private void Choose(DateTime date)
		{
			GlobalConstants.DlgTxt = MBDate.FormatDate(date);
			this.Close();
		}
	}
}
