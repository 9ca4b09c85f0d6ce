namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class EmailTimeAndMaterialsDocuments : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		#region Windows Form Designer generated code
		private static EmailTimeAndMaterialsDocuments m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		private System.Windows.Forms.Button _Btn_Cmd_1;
		private System.Windows.Forms.Button _Btn_Cmd_2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel pnlRecipients;
		private System.Windows.Forms.Panel pnl_EmailOptions;
		private System.Windows.Forms.RadioButton _optPriority_3;
		private System.Windows.Forms.RadioButton _optPriority_2;
		private System.Windows.Forms.RadioButton _optPriority_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_Receipt;
		public System.Windows.Forms.Label Label3;
		private ZalriRix.MasterBuilder.CodePort.Controls.MbListView lstEmailRecipients;
		private System.Windows.Forms.ColumnHeader jobName;
		private System.Windows.Forms.ColumnHeader amount;
		private System.Windows.Forms.ColumnHeader emailTo;
		private System.Windows.Forms.ColumnHeader emailCC;
		private System.Windows.Forms.ColumnHeader emailBCC;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_SaveAsAttachment;
		private System.Windows.Forms.Panel panel2;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtEmailAddress;
		public System.Windows.Forms.Button cmd_ChangeEmail;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ColumnHeader reportAttachmentName;
		private System.Windows.Forms.ColumnHeader jobRecord;
		private System.Windows.Forms.ColumnHeader clientRecord;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_SendCopy;
		private System.Windows.Forms.Button btnPreview;
		private System.Windows.Forms.ColumnHeader emailDefault;
		private System.Windows.Forms.ColumnHeader emailMessage;
		private System.Windows.Forms.ColumnHeader emailSubject;
		private System.Windows.Forms.ColumnHeader defaultSubject;
		private System.Windows.Forms.ColumnHeader defaultMessage;
		private System.Windows.Forms.ColumnHeader defaultFileName;
		private System.Windows.Forms.Panel pnlOptions;
		private System.Windows.Forms.Panel pnlSaveAsAttachment;
		private System.Windows.Forms.ColumnHeader sentDate;
		private System.Windows.Forms.ColumnHeader sentFrom;
		private System.Windows.Forms.ColumnHeader sentTo;
		public System.Windows.Forms.MenuStrip MainMenu1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		private System.Windows.Forms.ToolStripMenuItem Mnu_EditSelectedLine;
		private System.Windows.Forms.ToolStripMenuItem Mnu_EditRecipients;
		private System.Windows.Forms.ToolStripMenuItem Mnu_EditDetail;
		private System.Windows.Forms.ToolStripMenuItem Mnu_EditAttachments;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		private System.Windows.Forms.Button btnSelectAllEmail;
		public System.Windows.Forms.Button btnClearAll;
		private System.Windows.Forms.Button _Btn_Cmd_5;
		private System.Windows.Forms.Label lblEmailOptions;
		private System.Windows.Forms.ColumnHeader printDate;
		private System.Windows.Forms.Button _Btn_Cmd_3;
		private System.Windows.Forms.Button _Btn_Cmd_4;
		public System.Windows.Forms.Label label8;
		internal ZalriRix.MasterBuilder.CodePort.Controls.MBPrinterCombo PrinterList;
		public System.Windows.Forms.Button btnRefresh;
		public System.Windows.Forms.Button cmdDrillDown;
		private System.Windows.Forms.ColumnHeader invoiceDate;
		private System.Windows.Forms.ColumnHeader invoiceNumber;
		private System.Windows.Forms.ColumnHeader clientName;
		private System.Windows.Forms.ColumnHeader additionalAttachments;
		private System.Windows.Forms.ColumnHeader attachementRecords;
		#endregion
	}
}
