using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.LicensingHelper;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.QueryManagement;
using ZalriRix.MasterBuilder.ConfigValues;
using ZalriRix.MasterBuilder.Monitoring;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	partial class Frm6_11_3 :VbxForm
	{
		#region Windows Form Designer generated code

	private int formDesignWidth = (int)(975d * GlobalConstants.dpiFactor);

	private int textBoxDesignWidth = (int)(200d * GlobalConstants.dpiFactor);

	private int mediumTextBoxDesignWidth = (int)(170d * GlobalConstants.dpiFactor);

	private int zipTextBoxDesignWidth = (int)(90d * GlobalConstants.dpiFactor);

	private int spaceBeforeColumnTwo = (int)(116d * GlobalConstants.dpiFactor);

	private int spaceBeforeColumnThree = (int)(112d * GlobalConstants.dpiFactor);

	#region Operations

	private string ThsFle = string.Empty;
	private string LstRcd = string.Empty;
	private string QryFil = string.Empty;
	private string CpyTxt = string.Empty;
	private string RouGrd = string.Empty;
	private string formBasicCaption = string.Empty;

	private DropManager _dropMan = new DropManager();
	private ContextMenuStrip popup = new ContextMenuStrip();
	private List<FieldChange> headerHistories = new List<FieldChange>();
	private List<FieldChange> gridHistories = new List<FieldChange>();

	private UDFManager _udfMan = new UDFManager();
	private UDFManager _copyUDMan = new UDFManager();
	private ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields customFields = new ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields();
	#endregion
	#region Controls

	public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[2];
public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
public VbxCheckBox[] Check1 = new VbxCheckBox[3];
public System.Windows.Forms.Button[] Cmb_Lst = new System.Windows.Forms.Button[2];
public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
public VbxTextBox[] Text1 = new VbxTextBox[22];

		private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
		{
			DialogResult response = default(DialogResult);
			if (Mnu_ViewSecurity.Checked)
			{
				//toggle to show security information
				if (IsShowingFieldHistory)
				{
					//we are currently showing field history - too many indicators confuses users
					Mnu_ViewFieldHistory.PerformClick();
				}
				if (IsRecordChanged() != 0)
				{
					decimal recordNum = MBString.Str_Num_Val(Text1[0].Text);
					char bullet = (char) 8226;
					string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?" + "\n\n   " + bullet + " Click Yes to save your changes." + "\n   " + bullet + " Click No to discard your changes." + "\n   " + bullet + " Click Cancel to return to the record without viewing security.";
					response = (DialogResult) ZalriRix.Messaging.MBMessageBox.mbMsgBox(message, (int) MsgBoxStyle.YesNoCancel);
					if (response == DialogResult.Yes)
					{
						Mnu_Save.PerformClick();
						if (IsRecordChanged() != 0)
						{
							Mnu_ViewSecurity.Checked = false;
							return;
						}
						else
						{
							using (NorveTor.SQL.Connection dbCnn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
							{
								Dsp_Rcd(dbCnn, recordNum);
							}
						}
					}
					else if (response == DialogResult.No)
					{
						using (NorveTor.SQL.Connection dbCnn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							if (MiddleMan.RecordExists(dbCnn, ThsFle, recordNum.ToString(), "recnum"))
							{
								Dsp_Rcd(dbCnn, recordNum);
							}
							else
							{
								Changes = 0;
								Mnu_New.PerformClick();
							}
						}
					}
					else
					{
						//cancelled, NO show security information toggle
						Mnu_ViewSecurity.Checked = false;
						return;
					}
				}

				IsShowingSecurity = true;
				FormManager.SetSecurityIndicators(this, MainMenu1);
				_udfMan.IsShowingSecurity = true;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingSecurity = true;
					customFields.SetSecurityIndicators();
				}
			}
			else
			{
				//toggle to hide security information
				IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, MainMenu1);
				_udfMan.IsShowingSecurity = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingSecurity = false;
					customFields.ClearSecurityIndicators();
				}

				if (Text1[0].Enabled)
				{
					//nothing loaded - security for new record
					Mnu_New.PerformClick();
				}
				else
				{
					using (NorveTor.SQL.Connection dbCnn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						Dsp_Rcd(dbCnn, MBString.Str_Num_Val(Text1[0].Text));
					}
				}
			}
		}

		#endregion
		public static Frm6_11_3 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm6_11_3();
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

		public Frm6_11_3()
			: base()
		{
			//This call is required by the Windows Form Designer.

			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (System.Exception excep)
					{
						Sage.Diagnostics.Log.Exception(excep, "", "");
					}
				}
			}
			InitializeComponent();

			InitializeCmb_Lst();
			InitializeMnu_Pop();
			InitializeBtn_Find();
			InitializeBtn_View();
			InitializeBtn_Gtx();
			InitializeCheck1();
			InitializeBtn_Wnd();
			InitializeBtn_Sht();
			InitializeText1();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[DebuggerNonUserCode()] 
		protected override void Dispose( bool Disposing )
		{
			if( Disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		#endregion
    }

}
