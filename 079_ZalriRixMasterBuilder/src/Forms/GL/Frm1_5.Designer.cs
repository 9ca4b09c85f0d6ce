namespace ZalriRix.MasterBuilder.Forms.GL
{
	partial class Frm1_5 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
	}
}
