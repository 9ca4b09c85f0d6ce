using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_9 : VbxForm
	{
		// Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			// Disposing is false when reached from the finalizer; managed components are released
			// only on an explicit Dispose call.
			if (Disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(Disposing);
		}

		string ThsFle = string.Empty;
		string LstRcd = string.Empty;
		string QryFil = string.Empty;
		string ChangePhs = string.Empty;
		string EntDta = string.Empty;

		ZalriRix.MasterBuilder.UIManagement.DropManager _dropMan = new ZalriRix.MasterBuilder.UIManagement.DropManager();
		ContextMenuStrip popup = new ContextMenuStrip();
		List<FieldChange> headerHistories = new List<FieldChange>();
		List<FieldChange> gridHistories = new List<FieldChange>();
		String formBasicCaption = String.Empty;

		UDFManager _udfMan = new UDFManager();
		UserDefinedFields customFields = new UserDefinedFields();

		public Button[] Btn_Gtx = new Button[2];
		public Button[] Btn_View = new Button[2];
		public VbxCheckBox[] Hotlist = new VbxCheckBox[4];
		public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
		public ToolStripItem[] Mnu_Round = new ToolStripItem[3];
		public RadioButton[] Option1 = new RadioButton[2];
		/// <summary>
		/// Array sizes must match the number of controls each initializer assigns, or indexing past
		/// the end throws.
		/// </summary>
		public VbxTextBox[] Text1 = new VbxTextBox[34];

		public Frm6_9()
		{
			// The default instance is claimed only once; a later construction leaves the existing
			// instance in place.
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
			m_vb6FormDefInstance = this;
			}
				else
			{
			// EntryPoint can be null when no managed entry assembly is running; the resulting
			// exception is logged and the form is still built.
			try
			{
					//'forms may implicitly reference their own default instance
					if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType() )
				m_vb6FormDefInstance = this;
			}
			catch (Exception exc)
			{
				//'The form is being created out of the context of Main, therefore there is no issue of implicitly referencing the default instance.
					Sage.Diagnostics.Log.Exception(exc, "", "");
			}
		}
			}

			// The flag stays true only while InitializeComponent runs, so handlers raised during
			// designer setup can check it and skip their work.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			//'This call is required by the Windows Form Designer.
			//'Add any initialization after the InitializeComponent() call

			InitializeMnu_Pop();
			// These run after InitializeComponent because they gather designer-created controls
			// into the fixed-size arrays declared above.
			InitializeBtn_View();
			InitializeHotlist();
			InitializeMnu_Round();
			InitializeBtn_Gtx();
			InitializeOption1();
			InitializeText1();
		}

	}
}
