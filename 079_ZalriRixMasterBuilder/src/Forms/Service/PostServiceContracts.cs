/*
 * Two dialogs share one layout and flow: PostServiceContracts asks for a bill date range, and
 * PostServiceRoutes extends it with route numbers and a completed-only check. Load fills both
 * dates with today, places the buttons from the current ClientSize, and writes the cancelled
 * answer through the virtual SetCancelled. Post validates through IsValidRange and then writes the
 * answer through the virtual SetRange. Because both writers are virtual, the routes dialog answers
 * in its own globals while reusing every handler of the base form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	/// <summary>
	/// Post Service Contracts (11-2 Post, Service Contracts): the bill date range of the contracts
	/// to invoice, handed to Pst_Ctc in CnPstFdt/CnPstLdt; "Cancel" in CnPstFdt when cancelled.
	/// </summary>
	internal class PostServiceContracts : VbxForm
	{
		private static PostServiceContracts m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		public static PostServiceContracts DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new PostServiceContracts();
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

		protected Label lblFrom;
		protected VbxTextBox txtFrom;
		protected Label lblTo;
		protected VbxTextBox txtTo;
		protected Button btnOK;
		protected Button btnCancel;

		public PostServiceContracts()
		{
			// Registration happens only when this class's getter is building. A PostServiceRoutes
			// built by its own getter leaves the flag false, so it never becomes this class's
			// DefInstance.
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			lblFrom = new Label();
			txtFrom = new VbxTextBox();
			lblTo = new Label();
			txtTo = new VbxTextBox();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			lblFrom.AutoSize = true;
			lblFrom.Location = new Point(12, 15);
			lblFrom.Text = "First bill date";
			txtFrom.Location = new Point(130, 12);
			txtFrom.Size = new Size(100, 23);
			txtFrom.Leave += new EventHandler(Date_Leave);
			lblTo.AutoSize = true;
			lblTo.Location = new Point(12, 44);
			lblTo.Text = "Last bill date";
			txtTo.Location = new Point(130, 41);
			txtTo.Size = new Size(100, 23);
			txtTo.Leave += new EventHandler(Date_Leave);
			btnOK.Size = new Size(80, 26);
			btnOK.Text = "&Post";
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.Size = new Size(80, 26);
			btnCancel.Text = "Cancel";
			btnCancel.Click += new EventHandler(btnCancel_Click);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(260, 112);
			Controls.AddRange(new Control[] { lblFrom, txtFrom, lblTo, txtTo, btnOK, btnCancel });
			Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "PostServiceContracts";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Post Service Contracts";
			Load += new EventHandler(PostServiceContracts_Load);
			ResumeLayout(false);
			PerformLayout();
		}

		private void PostServiceContracts_Load(object sender, EventArgs e)
		{
			txtFrom.Text = MBDate.CurDte();
			txtTo.Text = MBDate.CurDte();
			// The buttons are placed here rather than in InitializeComponent so they follow the
			// final ClientSize, which PostServiceRoutes enlarges in its constructor after the base
			// layout.
			btnCancel.Location = new Point(ClientSize.Width - btnCancel.Width - 12, ClientSize.Height - btnCancel.Height - 12);
			btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 8, btnCancel.Top);
			// Cancelled unless Post answers otherwise (closing the window cancels too).
			SetCancelled();
		}

		private void Date_Leave(object sender, EventArgs e)
		{
			// Shared by both date boxes; the cast assumes only VbxTextBox controls are wired to
			// this handler.
			FormManager.Frm_Txt_Lfc((VbxTextBox)sender);
		}

		/// <summary>
		/// Both dates must be valid and in order.
		/// </summary>
		protected bool IsValidRange()
		{
			if (!MBDate.MbIsDate(txtFrom.Text) || !MBDate.MbIsDate(txtTo.Text))
			{
				MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
				// Focus goes to the bad date: if the first date is valid, the failure must be in
				// the last.
				FormManager.Frm_Set_Fcs(MBDate.MbIsDate(txtFrom.Text) ? txtTo : txtFrom);
				return false;
			}
			// Dates are compared as numbers from Date2Num, so equal dates pass and a one-day range
			// is allowed.
			if (MBDate.Date2Num(txtFrom.Text) > MBDate.Date2Num(txtTo.Text))
			{
				MBMessageBox.mbMsgBox("The first date needs to be on or before the last date.");
				FormManager.Frm_Set_Fcs(txtFrom);
				return false;
			}
			return true;
		}

		protected virtual void SetCancelled()
		{
			GlobalConstants.CnPstFdt = "Cancel";
			GlobalConstants.CnPstLdt = "";
		}

		protected virtual void SetRange()
		{
			GlobalConstants.CnPstFdt = txtFrom.Text;
			GlobalConstants.CnPstLdt = txtTo.Text;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (!IsValidRange())
			{
				return;
			}
			SetRange();
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			SetCancelled();
			Close();
		}
	}

	/// <summary>
	/// Post Service Routes (11-2 Post, Service Routes): the bill date range, an optional route
	/// number range and whether only completed routes count, handed to Pst_Rut in RtPstFdt,
	/// RtPstLdt, RtPstFdc, RtPstLdc and CkVerifyComp (-1 complete date, 0 due to complete);
	/// "Cancel" in RtPstFdt when cancelled.
	/// </summary>
	internal class PostServiceRoutes : PostServiceContracts
	{
		/// <summary>
		/// Kept apart from the base's static, so the routes dialog and the contracts dialog are
		/// cached independently.
		/// </summary>
		private static PostServiceRoutes m_routesDefInstance;

		public static new PostServiceRoutes DefInstance
		{
			get
			{
				if (m_routesDefInstance == null || m_routesDefInstance.IsDisposed)
				{
					m_routesDefInstance = new PostServiceRoutes();
					m_routesDefInstance.mHasDefInstance = true;
				}
				return m_routesDefInstance;
			}
			set
			{
				m_routesDefInstance = value;
			}
		}

		private Label lblRoutes;
		private VbxTextBox txtFirstRoute;
		private VbxTextBox txtLastRoute;
		private CheckBox chkCompleted;

		/// <summary>
		/// The base constructor has already run InitializeComponent, so these controls are added to
		/// the finished base layout, and the client area is then made taller to hold them.
		/// </summary>
		public PostServiceRoutes()
		{
			lblRoutes = new Label();
			txtFirstRoute = new VbxTextBox();
			txtLastRoute = new VbxTextBox();
			chkCompleted = new CheckBox();
			lblRoutes.AutoSize = true;
			lblRoutes.Location = new Point(12, 73);
			lblRoutes.Text = "Routes# (optional)";
			txtFirstRoute.Location = new Point(130, 70);
			txtFirstRoute.Size = new Size(60, 23);
			txtLastRoute.Location = new Point(196, 70);
			txtLastRoute.Size = new Size(60, 23);
			chkCompleted.AutoSize = true;
			chkCompleted.Location = new Point(12, 100);
			chkCompleted.Text = "Post only routes with a complete date";
			Controls.AddRange(new Control[] { lblRoutes, txtFirstRoute, txtLastRoute, chkCompleted });
			ClientSize = new Size(290, 170);
			Name = "PostServiceRoutes";
			Text = "Post Service Routes";
		}

		protected override void SetCancelled()
		{
			GlobalConstants.RtPstFdt = "Cancel";
			GlobalConstants.RtPstLdt = "";
			// The route bounds and the completed flag are zeroed too, so a cancel leaves no values
			// behind from an earlier posting.
			GlobalConstants.RtPstFdc = 0;
			GlobalConstants.RtPstLdc = 0;
			GlobalConstants.CkVerifyComp = 0;
		}

		protected override void SetRange()
		{
			decimal firstRoute = MBString.Str_Num_Val(txtFirstRoute.Text);
			decimal lastRoute = MBString.Str_Num_Val(txtLastRoute.Text);
			// One route number given means that route only.
			if (lastRoute == 0)
			{
				lastRoute = firstRoute;
			}
			else if (firstRoute == 0)
			{
				firstRoute = lastRoute;
			}
			GlobalConstants.RtPstFdt = txtFrom.Text;
			GlobalConstants.RtPstLdt = txtTo.Text;
			// Min and Max put the bounds in order however they were typed. For example, 9 and 3
			// give 3 to 9, 7 with a last value of 0 gives 7 to 7, and both 0 give 0 to 0.
			GlobalConstants.RtPstFdc = Math.Min(firstRoute, lastRoute);
			GlobalConstants.RtPstLdc = Math.Max(firstRoute, lastRoute);
			// -1 stands for checked and 0 for unchecked.
			GlobalConstants.CkVerifyComp = chkCompleted.Checked ? -1 : 0;
		}
	}
}
