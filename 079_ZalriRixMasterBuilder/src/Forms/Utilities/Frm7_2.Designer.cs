using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	partial class Frm7_2 : VbxForm
	{

		#region "Upgrade Support "
		private static Frm7_2 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		private int LstFcs;
        private int Changes;
        private int FrmSave;
		#endregion

		#region "Windows Form Designer generated code "
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_StateId;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;

        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_4;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_16;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_14;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_13;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox ActTyp;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_12;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_11;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_2;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_3;
        private System.Windows.Forms.Button _Qry_Btn_1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_9;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox Combo1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_10;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_8;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_6;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_18;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_7;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_39;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_38;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_37;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_27;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_15;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_4;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private System.Windows.Forms.Button _Btn_Sht_0;
        public System.Windows.Forms.GroupBox Shape5;
        public System.Windows.Forms.GroupBox Shape3;
        public System.Windows.Forms.GroupBox grpboxACHOptions;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.TabControl SSTab1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_21;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_22;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbIdCodeDesignator;
        private System.Windows.Forms.GroupBox grpboxCompanyBankInfo;
        private System.Windows.Forms.RadioButton radioOriginName2;
        private System.Windows.Forms.RadioButton radioOriginName1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_23;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStripMenuItem mnuSetAsCompanyArchive;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_5;
        private System.Windows.Forms.Panel pnlOptionButtons;


        public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem Mnu_Exit;
        private Panel panel7;
        private RadioButton radioDestinationRouting2;
        private RadioButton radioDestinationRouting1;
        private Panel panel6;
        private RadioButton radioOriginRouting2;
        private RadioButton radioOriginRouting1;
        private Label label8;
        private Label label7;
        private Panel panel5;
        private RadioButton radioDestinationName2;
        private RadioButton radioDestinationName1;
        private Panel panel11;
        private Panel panel12;
        private Panel panel13;
        private TabPage tabPage4;
        private Panel panel2;
        private GroupBox groupBox1;
        private VbxTextBox _Text1_25;
        private VbxTextBox _Text1_24;
        public VbxComboBox ActTypVnd;
        public GroupBox groupBox2;
        private Panel panel3;
        private RadioButton radioDestinationNameVendor2;
        private RadioButton radioDestinationNameVendor1;
        private Label label3;
        private Panel panel4;
        private RadioButton radioOriginRoutingVendor2;
        private RadioButton radioOriginRoutingVendor1;
        private Label label4;
        private Label label6;
        private Label label9;
        private Label label10;
        public VbxComboBox cmbIdCodeDesignatorVendor;
        private VbxCheckBox _Check1_7;
        private VbxCheckBox _Check1_6;
        private VbxCheckBox _Check1_8;
        private VbxTextBox _Text1_29;
        private VbxTextBox _Text1_28;
        private VbxTextBox _Text1_26;
        private Panel panel8;
        private RadioButton radioOriginNameVendor2;
        private RadioButton radioOriginNameVendor1;
        private Panel panel9;
        private RadioButton radioDestinationRoutingVendor1;
        private RadioButton radioDestinationRoutingVendor2;
        private VbxTextBox _Text1_30;
        private TabPage canadaVendorEFT;
        private Panel panel10;
        private GroupBox groupBox3;
        private VbxTextBox _Text1_43;
        public GroupBox groupBox4;
        private Label label11;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_9;
        private VbxCheckBox _Check1_10;
        private VbxTextBox _Text1_40;
        private VbxTextBox _Text1_44;
        private VbxTextBox _Text1_41;
        private VbxTextBox _Text1_42;
        private GroupBox groupBox5;
        private GroupBox groupBox6;
        private VbxTextBox _Text1_45;
        private VbxTextBox _Text1_46;
        private VbxTextBox _Text1_47;
        private VbxTextBox _Text1_48;
        private TabPage canadaPayroll;
        private Panel panel14;
        private GroupBox groupBox7;
        private VbxTextBox _Text1_50;
        private VbxTextBox _Text1_51;
        public GroupBox groupBox8;
        private GroupBox groupBox9;
        private VbxTextBox _Text1_55;
        private VbxTextBox _Text1_56;
        private VbxTextBox _Text1_57;
        private GroupBox groupBox10;
        private VbxTextBox _Text1_52;
        private VbxTextBox _Text1_53;
        private VbxTextBox _Text1_54;
        private Label label12;
        private VbxCheckBox _Check1_11;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_12;
        private TabPage creditCard;
        private Panel panel15;
        private GroupBox groupBox11;
        private VbxTextBox _Text1_58;
        private VbxTextBox _Text1_59;
        private Button btnValidateMerchant;
        private VbxCheckBox _Check1_13;
        private VbxTextBox _Text1_61;
        private LinkLabel lnkWhatIsVault;
        private ToolStripMenuItem Mnu_UseAlternateDateFormat;
        private ToolStripSeparator toolStripSeparator2;
        private VbxTextBox _Text1_62;
		private VbxTextBox _Text1_63;
        private VbxComboBox cmbPolicyOriginCode;

		#endregion

        private void ActTyp_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Changes = System.Convert.ToInt32(-1.0);
        }

        private void ActTyp_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            ActTyp_Click(eventSender, eventArgs);
        }

        private void ActTyp_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(this.ActTyp);
        }

        private void ActTyp_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            FormManager.Frm_Cmb_Dwn(this.ActTyp, ref KeyCode);
        }

        private void ActTyp_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void ConfigureToolBar()
        {
            mbToolBar1.RemoveAllCommandButtonsExcept("btnSave", "btnSaveSeparator", "btnNotes");

            //setup command button event handling
            foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is ToolStripButton)
                {
                    item.Click += Btn_Cmd_Click;
                }
            }
        }

        private void Btn_Cmd_Click(object eventSender, System.EventArgs eventArgs)
        {
            switch (((ToolStripButton)eventSender).Name)
            {
                case "btnSave":
                    Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    break;

                case "btnNotes":
                    Mnu_Notes_Click(this.Mnu_Notes, eventArgs);
                    break;

                default:
                    break;
            }

        }

        private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Sht_Clk(this.Text1[System.Array.IndexOf(this.Btn_Sht, eventSender)], ref this.Changes);
        }

        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Wnd_Clk(this.Text1[System.Array.IndexOf(this.Btn_Wnd, eventSender)], ref this.Changes);
        }

        private void Btn_Wnd_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.Check1[System.Array.IndexOf(this.Check1, eventSender)].DataChanged = true;
            Changes = System.Convert.ToInt32(-1.0);
        }

        private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            Check1_Click(eventSender, eventArgs);
        }

        private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(this.Check1[System.Array.IndexOf(this.Check1, eventSender)]);
        }

        private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            FormManager.Frm_Chk_Dwn(this.Check1[System.Array.IndexOf(this.Check1, eventSender)], KeyCode);
        }

        private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void combo1_Click(Object eventSender, EventArgs eventArgs)
        {
            Changes = Convert.ToInt32(-1.0);
        }

        private void combo1_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            combo1_Click(eventSender, eventArgs);
        }

        private void Combo1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(this.Combo1);
        }

        private void Combo1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
	}
}
