namespace ZalriRix.MasterBuilder.Forms.GL
{
    partial class Frm1_5 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        private System.Windows.Forms.Button withEventsField__Btn_Gtx_1;
        public System.Windows.Forms.Button _Btn_Gtx_1
        {
            get { return withEventsField__Btn_Gtx_1; }
            set
            {
                if (withEventsField__Btn_Gtx_1 != null)
                {
                    withEventsField__Btn_Gtx_1.Click -= Btn_Gtx_Click;
                    withEventsField__Btn_Gtx_1.MouseEnter -= Btn_Gtx_MouseEnter;
                    withEventsField__Btn_Gtx_1.MouseLeave -= Btn_Gtx_MouseLeave;
                }

                withEventsField__Btn_Gtx_1 = value;
                if (withEventsField__Btn_Gtx_1 != null)
                {
                    withEventsField__Btn_Gtx_1.Click += Btn_Gtx_Click;
                    withEventsField__Btn_Gtx_1.MouseEnter += Btn_Gtx_MouseEnter;
                    withEventsField__Btn_Gtx_1.MouseLeave += Btn_Gtx_MouseLeave;
                }
            }
        }
        private System.Windows.Forms.Button withEventsField_Btn_Display;
        public System.Windows.Forms.Button Btn_Display
        {
            get { return withEventsField_Btn_Display; }
            set
            {
                if (withEventsField_Btn_Display != null)
                    withEventsField_Btn_Display.Click -= Btn_Display_Click;
                withEventsField_Btn_Display = value;
                if (withEventsField_Btn_Display != null)
                    withEventsField_Btn_Display.Click += Btn_Display_Click;
            }
        }
        private System.Windows.Forms.Button withEventsField__Btn_View_1;
        public System.Windows.Forms.Button _Btn_View_1
        {
            get { return withEventsField__Btn_View_1; }
            set
            {
                if (withEventsField__Btn_View_1 != null)
                    withEventsField__Btn_View_1.Click -= Btn_View_Click;
                withEventsField__Btn_View_1 = value;
                if (withEventsField__Btn_View_1 != null)
                    withEventsField__Btn_View_1.Click += Btn_View_Click;
            }
        }
        private System.Windows.Forms.Button withEventsField__Btn_Sht_0;
        public System.Windows.Forms.Button _Btn_Sht_0
        {
            get { return withEventsField__Btn_Sht_0; }
            set
            {
                if (withEventsField__Btn_Sht_0 != null)
                {
                    withEventsField__Btn_Sht_0.Click -= Btn_Sht_Click;
                    withEventsField__Btn_Sht_0.MouseEnter -= Btn_Sht_MouseEnter;
                    withEventsField__Btn_Sht_0.MouseLeave -= Btn_Sht_MouseLeave;
                }

                withEventsField__Btn_Sht_0 = value;
                if (withEventsField__Btn_Sht_0 != null)
                {
                    withEventsField__Btn_Sht_0.Click += Btn_Sht_Click;
                    withEventsField__Btn_Sht_0.MouseEnter += Btn_Sht_MouseEnter;
                    withEventsField__Btn_Sht_0.MouseLeave += Btn_Sht_MouseLeave;
                }
            }
        }
        private System.Windows.Forms.Button withEventsField__Btn_Wnd_0;
        public System.Windows.Forms.Button _Btn_Wnd_0
        {
            get { return withEventsField__Btn_Wnd_0; }
            set
            {
                if (withEventsField__Btn_Wnd_0 != null)
                {
                    withEventsField__Btn_Wnd_0.Click -= Btn_Wnd_Click;
                    withEventsField__Btn_Wnd_0.MouseEnter -= Btn_Wnd_MouseEnter;
                    withEventsField__Btn_Wnd_0.MouseLeave -= Btn_Wnd_MouseLeave;
                }

                withEventsField__Btn_Wnd_0 = value;
                if (withEventsField__Btn_Wnd_0 != null)
                {
                    withEventsField__Btn_Wnd_0.Click += Btn_Wnd_Click;
                    withEventsField__Btn_Wnd_0.MouseEnter += Btn_Wnd_MouseEnter;
                    withEventsField__Btn_Wnd_0.MouseLeave += Btn_Wnd_MouseLeave;
                }
            }
        }
        private System.Windows.Forms.Button withEventsField__Btn_Grd_13;
        public System.Windows.Forms.Button _Btn_Grd_13
        {
            get { return withEventsField__Btn_Grd_13; }
            set
            {
                if (withEventsField__Btn_Grd_13 != null)
                    withEventsField__Btn_Grd_13.Click -= Btn_Grd_Click;
                withEventsField__Btn_Grd_13 = value;
                if (withEventsField__Btn_Grd_13 != null)
                    withEventsField__Btn_Grd_13.Click += Btn_Grd_Click;
            }
        }
        private System.Windows.Forms.Button withEventsField__Btn_Grd_12;
        public System.Windows.Forms.Button _Btn_Grd_12
        {
            get { return withEventsField__Btn_Grd_12; }
            set
            {
                if (withEventsField__Btn_Grd_12 != null)
                    withEventsField__Btn_Grd_12.Click -= Btn_Grd_Click;
                withEventsField__Btn_Grd_12 = value;
                if (withEventsField__Btn_Grd_12 != null)
                    withEventsField__Btn_Grd_12.Click += Btn_Grd_Click;
            }
        }
        private System.Windows.Forms.Button withEventsField__Btn_View_2;
        public System.Windows.Forms.Button _Btn_View_2
        {
            get { return withEventsField__Btn_View_2; }
            set
            {
                if (withEventsField__Btn_View_2 != null)
                    withEventsField__Btn_View_2.Click -= Btn_View_Click;
                withEventsField__Btn_View_2 = value;
                if (withEventsField__Btn_View_2 != null)
                    withEventsField__Btn_View_2.Click += Btn_View_Click;
            }
        }
        private System.Windows.Forms.Button withEventsField__Btn_View_3;
        public System.Windows.Forms.Button _Btn_View_3
        {
            get { return withEventsField__Btn_View_3; }
            set
            {
                if (withEventsField__Btn_View_3 != null)
                    withEventsField__Btn_View_3.Click -= Btn_View_Click;
                withEventsField__Btn_View_3 = value;
                if (withEventsField__Btn_View_3 != null)
                    withEventsField__Btn_View_3.Click += Btn_View_Click;
            }
        }
        private System.Windows.Forms.Button withEventsField_Btn_Reverse;
        public System.Windows.Forms.Button Btn_Reverse
        {
            get { return withEventsField_Btn_Reverse; }
            set
            {
                if (withEventsField_Btn_Reverse != null)
                    withEventsField_Btn_Reverse.Click -= Btn_Reverse_Click;
                withEventsField_Btn_Reverse = value;
                if (withEventsField_Btn_Reverse != null)
                    withEventsField_Btn_Reverse.Click += Btn_Reverse_Click;
            }
        }
        public System.Windows.Forms.MenuStrip MainMenu1;
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File
        {
            get { return withEventsField_Mnu_File; }
            set
            {
                if (withEventsField_Mnu_File != null)
                {
                    withEventsField_Mnu_File.Click -= MenuItem_Enter;
                    withEventsField_Mnu_File.MouseLeave -= MenuItem_MouseLeave;
                }

                withEventsField_Mnu_File = value;
                if (withEventsField_Mnu_File != null)
                {
                    withEventsField_Mnu_File.Click += MenuItem_Enter;
                    withEventsField_Mnu_File.MouseLeave += MenuItem_MouseLeave;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New
        {
            get { return withEventsField_Mnu_New; }
            set
            {
                if (withEventsField_Mnu_New != null)
                    withEventsField_Mnu_New.Click -= Mnu_New_Click;
                withEventsField_Mnu_New = value;
                if (withEventsField_Mnu_New != null)
                    withEventsField_Mnu_New.Click += Mnu_New_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save
        {
            get { return withEventsField_Mnu_Save; }
            set
            {
                if (withEventsField_Mnu_Save != null)
                    withEventsField_Mnu_Save.Click -= Mnu_Save_Click;
                withEventsField_Mnu_Save = value;
                if (withEventsField_Mnu_Save != null)
                    withEventsField_Mnu_Save.Click += Mnu_Save_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_Print;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print
        {
            get { return withEventsField_Mnu_Print; }
            set
            {
                if (withEventsField_Mnu_Print != null)
                    withEventsField_Mnu_Print.Click -= Mnu_Print_Click;
                withEventsField_Mnu_Print = value;
                if (withEventsField_Mnu_Print != null)
                    withEventsField_Mnu_Print.Click += Mnu_Print_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_Exit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit
        {
            get { return withEventsField_Mnu_Exit; }
            set
            {
                if (withEventsField_Mnu_Exit != null)
                    withEventsField_Mnu_Exit.Click -= Mnu_Exit_Click;
                withEventsField_Mnu_Exit = value;
                if (withEventsField_Mnu_Exit != null)
                    withEventsField_Mnu_Exit.Click += Mnu_Exit_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_PreviousReconciliations;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PreviousReconciliations
        {
            get { return withEventsField_Mnu_PreviousReconciliations; }
            set
            {
                if (withEventsField_Mnu_PreviousReconciliations != null)
                {
                    withEventsField_Mnu_PreviousReconciliations.Click -= MenuItem_Enter;
                    withEventsField_Mnu_PreviousReconciliations.MouseLeave -= MenuItem_MouseLeave;
                }

                withEventsField_Mnu_PreviousReconciliations = value;
                if (withEventsField_Mnu_PreviousReconciliations != null)
                {
                    withEventsField_Mnu_PreviousReconciliations.Click += MenuItem_Enter;
                    withEventsField_Mnu_PreviousReconciliations.MouseLeave += MenuItem_MouseLeave;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_SavedReconciliations;
        public System.Windows.Forms.ToolStripMenuItem Mnu_SavedReconciliations
        {
            get { return withEventsField_Mnu_SavedReconciliations; }
            set
            {
                if (withEventsField_Mnu_SavedReconciliations != null)
                    withEventsField_Mnu_SavedReconciliations.Click -= Mnu_SavedReconciliations_Click;
                withEventsField_Mnu_SavedReconciliations = value;
                if (withEventsField_Mnu_SavedReconciliations != null)
                    withEventsField_Mnu_SavedReconciliations.Click += Mnu_SavedReconciliations_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_View;
        public System.Windows.Forms.ToolStripMenuItem Mnu_View
        {
            get { return withEventsField_Mnu_View; }
            set
            {
                if (withEventsField_Mnu_View != null)
                {
                    withEventsField_Mnu_View.Click -= MenuItem_Enter;
                    withEventsField_Mnu_View.MouseLeave -= MenuItem_MouseLeave;
                }

                withEventsField_Mnu_View = value;
                if (withEventsField_Mnu_View != null)
                {
                    withEventsField_Mnu_View.Click += MenuItem_Enter;
                    withEventsField_Mnu_View.MouseLeave += MenuItem_MouseLeave;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_ViewSecurity;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity
        {
            get { return withEventsField_Mnu_ViewSecurity; }
            set
            {
                if (withEventsField_Mnu_ViewSecurity != null)
                    withEventsField_Mnu_ViewSecurity.Click -= Mnu_ViewSecurity_Click;
                withEventsField_Mnu_ViewSecurity = value;
                if (withEventsField_Mnu_ViewSecurity != null)
                    withEventsField_Mnu_ViewSecurity.Click += Mnu_ViewSecurity_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options
        {
            get { return withEventsField_Mnu_Options; }
            set
            {
                if (withEventsField_Mnu_Options != null)
                {
                    withEventsField_Mnu_Options.Click -= MenuItem_Enter;
                    withEventsField_Mnu_Options.MouseLeave -= MenuItem_MouseLeave;
                }

                withEventsField_Mnu_Options = value;
                if (withEventsField_Mnu_Options != null)
                {
                    withEventsField_Mnu_Options.Click += MenuItem_Enter;
                    withEventsField_Mnu_Options.MouseLeave += MenuItem_MouseLeave;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_GoToTrans;
        public System.Windows.Forms.ToolStripMenuItem Mnu_GoToTrans
        {
            get { return withEventsField_Mnu_GoToTrans; }
            set
            {
                if (withEventsField_Mnu_GoToTrans != null)
                    withEventsField_Mnu_GoToTrans.Click -= Mnu_GoToTrans_Click;
                withEventsField_Mnu_GoToTrans = value;
                if (withEventsField_Mnu_GoToTrans != null)
                    withEventsField_Mnu_GoToTrans.Click += Mnu_GoToTrans_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_AddCheck;
        public System.Windows.Forms.ToolStripMenuItem Mnu_AddCheck
        {
            get { return withEventsField_Mnu_AddCheck; }
            set
            {
                if (withEventsField_Mnu_AddCheck != null)
                    withEventsField_Mnu_AddCheck.Click -= Mnu_AddCheck_Click;
                withEventsField_Mnu_AddCheck = value;
                if (withEventsField_Mnu_AddCheck != null)
                    withEventsField_Mnu_AddCheck.Click += Mnu_AddCheck_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_AddDeposit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_AddDeposit
        {
            get { return withEventsField_Mnu_AddDeposit; }
            set
            {
                if (withEventsField_Mnu_AddDeposit != null)
                    withEventsField_Mnu_AddDeposit.Click -= Mnu_AddDeposit_Click;
                withEventsField_Mnu_AddDeposit = value;
                if (withEventsField_Mnu_AddDeposit != null)
                    withEventsField_Mnu_AddDeposit.Click += Mnu_AddDeposit_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_RefreshGrid;
        public System.Windows.Forms.ToolStripMenuItem Mnu_RefreshGrid
        {
            get { return withEventsField_Mnu_RefreshGrid; }
            set
            {
                if (withEventsField_Mnu_RefreshGrid != null)
                    withEventsField_Mnu_RefreshGrid.Click -= Mnu_RefreshGrid_Click;
                withEventsField_Mnu_RefreshGrid = value;
                if (withEventsField_Mnu_RefreshGrid != null)
                    withEventsField_Mnu_RefreshGrid.Click += Mnu_RefreshGrid_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_UndoFinal;
        public System.Windows.Forms.ToolStripMenuItem Mnu_UndoFinal
        {
            get { return withEventsField_Mnu_UndoFinal; }
            set
            {
                if (withEventsField_Mnu_UndoFinal != null)
                    withEventsField_Mnu_UndoFinal.Click -= Mnu_UndoFinal_Click;
                withEventsField_Mnu_UndoFinal = value;
                if (withEventsField_Mnu_UndoFinal != null)
                    withEventsField_Mnu_UndoFinal.Click += Mnu_UndoFinal_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_BankFeeds;
        public System.Windows.Forms.ToolStripMenuItem Mnu_BankFeeds
        {
            get { return withEventsField_Mnu_BankFeeds; }
            set
            {
                if (withEventsField_Mnu_BankFeeds != null)
                {
                    withEventsField_Mnu_BankFeeds.Click -= MenuItem_Enter;
                    withEventsField_Mnu_BankFeeds.MouseLeave -= MenuItem_MouseLeave;
                }

                withEventsField_Mnu_BankFeeds = value;
                if (withEventsField_Mnu_BankFeeds != null)
                {
                    withEventsField_Mnu_BankFeeds.Click += MenuItem_Enter;
                    withEventsField_Mnu_BankFeeds.MouseLeave += MenuItem_MouseLeave;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_ShowBankFeedsTransactions;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ShowBankFeedsTransactions
        {
            get { return withEventsField_Mnu_ShowBankFeedsTransactions; }
            set
            {
                if (withEventsField_Mnu_ShowBankFeedsTransactions != null)
                    withEventsField_Mnu_ShowBankFeedsTransactions.Click -= Mnu_ShowBankFeedsTransactions_Click;
                withEventsField_Mnu_ShowBankFeedsTransactions = value;
                if (withEventsField_Mnu_ShowBankFeedsTransactions != null)
                    withEventsField_Mnu_ShowBankFeedsTransactions.Click += Mnu_ShowBankFeedsTransactions_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_ConnectToBankFeeds;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ConnectToBankFeeds
        {
            get { return withEventsField_Mnu_ConnectToBankFeeds; }
            set
            {
                if (withEventsField_Mnu_ConnectToBankFeeds != null)
                    withEventsField_Mnu_ConnectToBankFeeds.Click -= Mnu_ConnectToBankFeeds_Click;
                withEventsField_Mnu_ConnectToBankFeeds = value;
                if (withEventsField_Mnu_ConnectToBankFeeds != null)
                    withEventsField_Mnu_ConnectToBankFeeds.Click += Mnu_ConnectToBankFeeds_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_DisconnectBankFeeds;
        public System.Windows.Forms.ToolStripMenuItem Mnu_DisconnectBankFeeds
        {
            get { return withEventsField_Mnu_DisconnectBankFeeds; }
            set
            {
                if (withEventsField_Mnu_DisconnectBankFeeds != null)
                    withEventsField_Mnu_DisconnectBankFeeds.Click -= Mnu_DisconnectBankFeeds_Click;
                withEventsField_Mnu_DisconnectBankFeeds = value;
                if (withEventsField_Mnu_DisconnectBankFeeds != null)
                    withEventsField_Mnu_DisconnectBankFeeds.Click += Mnu_DisconnectBankFeeds_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_Help;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help
        {
            get { return withEventsField_Mnu_Help; }
            set
            {
                if (withEventsField_Mnu_Help != null)
                {
                    withEventsField_Mnu_Help.Click -= MenuItem_Enter;
                    withEventsField_Mnu_Help.MouseLeave -= MenuItem_MouseLeave;
                    withEventsField_Mnu_Help.Click -= mnu_Help_Click;
                }

                withEventsField_Mnu_Help = value;
                if (withEventsField_Mnu_Help != null)
                {
                    withEventsField_Mnu_Help.Click += MenuItem_Enter;
                    withEventsField_Mnu_Help.MouseLeave += MenuItem_MouseLeave;
                    withEventsField_Mnu_Help.Click += mnu_Help_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField_Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context
        {
            get { return withEventsField_Mnu_Context; }
            set
            {
                if (withEventsField_Mnu_Context != null)
                    withEventsField_Mnu_Context.Click -= mnu_Context_Click;
                withEventsField_Mnu_Context = value;
                if (withEventsField_Mnu_Context != null)
                    withEventsField_Mnu_Context.Click += mnu_Context_Click;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem withEventsField__Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0
        {
            get { return withEventsField__Mnu_Pop_0; }
            set
            {
                if (withEventsField__Mnu_Pop_0 != null)
                    withEventsField__Mnu_Pop_0.Click -= Mnu_Pop_Click;
                withEventsField__Mnu_Pop_0 = value;
                if (withEventsField__Mnu_Pop_0 != null)
                    withEventsField__Mnu_Pop_0.Click += Mnu_Pop_Click;
            }
        }
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField_Text6;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text6
        {
            get { return withEventsField_Text6; }
            set
            {
                if (withEventsField_Text6 != null)
                {
                    withEventsField_Text6.Enter -= Text6_Enter;
                    withEventsField_Text6.KeyDown -= Text6_KeyDown;
                    withEventsField_Text6.KeyPress -= Text6_KeyPress;
                    withEventsField_Text6.Leave -= Text6_Leave;
                    withEventsField_Text6.TextChanged -= Text6_TextChanged;
                }

                withEventsField_Text6 = value;
                if (withEventsField_Text6 != null)
                {
                    withEventsField_Text6.Enter += Text6_Enter;
                    withEventsField_Text6.KeyDown += Text6_KeyDown;
                    withEventsField_Text6.KeyPress += Text6_KeyPress;
                    withEventsField_Text6.Leave += Text6_Leave;
                    withEventsField_Text6.TextChanged += Text6_TextChanged;
                }
            }
        }
        private ZalriRix.MasterBuilder.UIManagement.MBGrid withEventsField_Grid1;
        public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1
        {
            get { return withEventsField_Grid1; }
            set
            {
                if (withEventsField_Grid1 != null)
                {
                    withEventsField_Grid1.ColResize -= Grid1_ColResize;
                    withEventsField_Grid1.DblClick -= Grid1_DblClick;
                    withEventsField_Grid1.KeyDown -= Grid1_KeyDownEvent;
                    withEventsField_Grid1.KeyPress -= Grid1_KeyPressEvent;
                    withEventsField_Grid1.Leave -= Grid1_Leave;
                    withEventsField_Grid1.Enter -= Grid1_Enter;
                    withEventsField_Grid1.MouseDown -= Grid1_MouseDownEvent;
                    withEventsField_Grid1.LeaveCell -= Grid1_LeaveCell;
                    withEventsField_Grid1.RowColChange -= Grid1_RowColChange;
                    withEventsField_Grid1.MultiCellSelectionChanged -= Grid1_MultiCellSelectionChanged;
                }

                withEventsField_Grid1 = value;
                if (withEventsField_Grid1 != null)
                {
                    withEventsField_Grid1.ColResize += Grid1_ColResize;
                    withEventsField_Grid1.DblClick += Grid1_DblClick;
                    withEventsField_Grid1.KeyDown += Grid1_KeyDownEvent;
                    withEventsField_Grid1.KeyPress += Grid1_KeyPressEvent;
                    withEventsField_Grid1.Leave += Grid1_Leave;
                    withEventsField_Grid1.Enter += Grid1_Enter;
                    withEventsField_Grid1.MouseDown += Grid1_MouseDownEvent;
                    withEventsField_Grid1.LeaveCell += Grid1_LeaveCell;
                    withEventsField_Grid1.RowColChange += Grid1_RowColChange;
                    withEventsField_Grid1.MultiCellSelectionChanged += Grid1_MultiCellSelectionChanged;
                }
            }
        }
        private System.Windows.Forms.Label withEventsField__Label5_0;
        public System.Windows.Forms.Label _Label5_0
        {
            get { return withEventsField__Label5_0; }
            set
            {
                if (withEventsField__Label5_0 != null)
                {
                    withEventsField__Label5_0.Click -= Label_Enter;
                    withEventsField__Label5_0.MouseLeave -= Label_MouseLeave;
                }

                withEventsField__Label5_0 = value;
                if (withEventsField__Label5_0 != null)
                {
                    withEventsField__Label5_0.Click += Label_Enter;
                    withEventsField__Label5_0.MouseLeave += Label_MouseLeave;
                }
            }
        }
        private System.Windows.Forms.Label withEventsField__Label3_1;
        public System.Windows.Forms.Label _Label3_1
        {
            get { return withEventsField__Label3_1; }
            set
            {
                if (withEventsField__Label3_1 != null)
                {
                    withEventsField__Label3_1.Click -= Label_Enter;
                    withEventsField__Label3_1.MouseLeave -= Label_MouseLeave;
                }

                withEventsField__Label3_1 = value;
                if (withEventsField__Label3_1 != null)
                {
                    withEventsField__Label3_1.Click += Label_Enter;
                    withEventsField__Label3_1.MouseLeave += Label_MouseLeave;
                }
            }
        }
        private System.Windows.Forms.Label withEventsField__Label4_1;
        public System.Windows.Forms.Label _Label4_1
        {
            get { return withEventsField__Label4_1; }
            set
            {
                if (withEventsField__Label4_1 != null)
                {
                    withEventsField__Label4_1.Click -= Label_Enter;
                    withEventsField__Label4_1.MouseLeave -= Label_MouseLeave;
                }

                withEventsField__Label4_1 = value;
                if (withEventsField__Label4_1 != null)
                {
                    withEventsField__Label4_1.Click += Label_Enter;
                    withEventsField__Label4_1.MouseLeave += Label_MouseLeave;
                }
            }
        }
        private System.Windows.Forms.Label withEventsField__Label4_0;
        public System.Windows.Forms.Label _Label4_0
        {
            get { return withEventsField__Label4_0; }
            set
            {
                if (withEventsField__Label4_0 != null)
                {
                    withEventsField__Label4_0.Click -= Label_Enter;
                    withEventsField__Label4_0.MouseLeave -= Label_MouseLeave;
                }

                withEventsField__Label4_0 = value;
                if (withEventsField__Label4_0 != null)
                {
                    withEventsField__Label4_0.Click += Label_Enter;
                    withEventsField__Label4_0.MouseLeave += Label_MouseLeave;
                }
            }
        }
        private System.Windows.Forms.Label withEventsField__Label3_0;
        public System.Windows.Forms.Label _Label3_0
        {
            get { return withEventsField__Label3_0; }
            set
            {
                if (withEventsField__Label3_0 != null)
                {
                    withEventsField__Label3_0.Click -= Label_Enter;
                    withEventsField__Label3_0.MouseLeave -= Label_MouseLeave;
                }

                withEventsField__Label3_0 = value;
                if (withEventsField__Label3_0 != null)
                {
                    withEventsField__Label3_0.Click += Label_Enter;
                    withEventsField__Label3_0.MouseLeave += Label_MouseLeave;
                }
            }
        }
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField_Text11;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text11
        {
            get { return withEventsField_Text11; }
            set
            {
                if (withEventsField_Text11 != null)
                {
                    withEventsField_Text11.Enter -= Text2_Enter;
                    withEventsField_Text11.KeyDown -= Text2_KeyDown;
                    withEventsField_Text11.KeyPress -= Text2_KeyPress;
                    withEventsField_Text11.Leave -= Text2_Leave;
                    withEventsField_Text11.TextChanged -= Text2_TextChanged;
                }

                withEventsField_Text11 = value;
                if (withEventsField_Text11 != null)
                {
                    withEventsField_Text11.Enter += Text2_Enter;
                    withEventsField_Text11.KeyDown += Text2_KeyDown;
                    withEventsField_Text11.KeyPress += Text2_KeyPress;
                    withEventsField_Text11.Leave += Text2_Leave;
                    withEventsField_Text11.TextChanged += Text2_TextChanged;
                }
            }
        }
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField_Text8;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text8
        {
            get { return withEventsField_Text8; }
            set
            {
                if (withEventsField_Text8 != null)
                {
                    withEventsField_Text8.Enter -= Text8_Enter;
                    withEventsField_Text8.KeyDown -= Text8_KeyDown;
                    withEventsField_Text8.KeyPress -= Text8_KeyPress;
                    withEventsField_Text8.Leave -= Text8_Leave;
                    withEventsField_Text8.TextChanged -= Text8_TextChanged;
                }

                withEventsField_Text8 = value;
                if (withEventsField_Text8 != null)
                {
                    withEventsField_Text8.Enter += Text8_Enter;
                    withEventsField_Text8.KeyDown += Text8_KeyDown;
                    withEventsField_Text8.KeyPress += Text8_KeyPress;
                    withEventsField_Text8.Leave += Text8_Leave;
                    withEventsField_Text8.TextChanged += Text8_TextChanged;
                }
            }
        }
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField_Text3;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text3
        {
            get { return withEventsField_Text3; }
            set
            {
                if (withEventsField_Text3 != null)
                {
                    withEventsField_Text3.Enter -= Text2_Enter;
                    withEventsField_Text3.KeyDown -= Text2_KeyDown;
                    withEventsField_Text3.KeyPress -= Text2_KeyPress;
                    withEventsField_Text3.Leave -= Text2_Leave;
                    withEventsField_Text3.TextChanged -= Text2_TextChanged;
                }

                withEventsField_Text3 = value;
                if (withEventsField_Text3 != null)
                {
                    withEventsField_Text3.Enter += Text2_Enter;
                    withEventsField_Text3.KeyDown += Text2_KeyDown;
                    withEventsField_Text3.KeyPress += Text2_KeyPress;
                    withEventsField_Text3.Leave += Text2_Leave;
                    withEventsField_Text3.TextChanged += Text2_TextChanged;
                }
            }
        }
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField_Text12;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text12
        {
            get { return withEventsField_Text12; }
            set
            {
                if (withEventsField_Text12 != null)
                {
                    withEventsField_Text12.Enter -= Text2_Enter;
                    withEventsField_Text12.KeyDown -= Text2_KeyDown;
                    withEventsField_Text12.KeyPress -= Text2_KeyPress;
                    withEventsField_Text12.Leave -= Text2_Leave;
                    withEventsField_Text12.TextChanged -= Text2_TextChanged;
                }

                withEventsField_Text12 = value;
                if (withEventsField_Text12 != null)
                {
                    withEventsField_Text12.Enter += Text2_Enter;
                    withEventsField_Text12.KeyDown += Text2_KeyDown;
                    withEventsField_Text12.KeyPress += Text2_KeyPress;
                    withEventsField_Text12.Leave += Text2_Leave;
                    withEventsField_Text12.TextChanged += Text2_TextChanged;
                }
            }
        }
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField_Text10;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text10
        {
            get { return withEventsField_Text10; }
            set
            {
                if (withEventsField_Text10 != null)
                {
                    withEventsField_Text10.Enter -= Text8_Enter;
                    withEventsField_Text10.KeyDown -= Text8_KeyDown;
                    withEventsField_Text10.KeyPress -= Text8_KeyPress;
                    withEventsField_Text10.Leave -= Text8_Leave;
                    withEventsField_Text10.TextChanged -= Text8_TextChanged;
                }

                withEventsField_Text10 = value;
                if (withEventsField_Text10 != null)
                {
                    withEventsField_Text10.Enter += Text8_Enter;
                    withEventsField_Text10.KeyDown += Text8_KeyDown;
                    withEventsField_Text10.KeyPress += Text8_KeyPress;
                    withEventsField_Text10.Leave += Text8_Leave;
                    withEventsField_Text10.TextChanged += Text8_TextChanged;
                }
            }
        }
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField_Text5;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text5
        {
            get { return withEventsField_Text5; }
            set
            {
                if (withEventsField_Text5 != null)
                {
                    withEventsField_Text5.Enter -= Text8_Enter;
                    withEventsField_Text5.KeyDown -= Text8_KeyDown;
                    withEventsField_Text5.KeyPress -= Text8_KeyPress;
                    withEventsField_Text5.Leave -= Text8_Leave;
                    withEventsField_Text5.TextChanged -= Text8_TextChanged;
                }

                withEventsField_Text5 = value;
                if (withEventsField_Text5 != null)
                {
                    withEventsField_Text5.Enter += Text8_Enter;
                    withEventsField_Text5.KeyDown += Text8_KeyDown;
                    withEventsField_Text5.KeyPress += Text8_KeyPress;
                    withEventsField_Text5.Leave += Text8_Leave;
                    withEventsField_Text5.TextChanged += Text8_TextChanged;
                }
            }
        }
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField_Text9;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text9
        {
            get { return withEventsField_Text9; }
            set
            {
                if (withEventsField_Text9 != null)
                {
                    withEventsField_Text9.Enter -= Text8_Enter;
                    withEventsField_Text9.KeyDown -= Text8_KeyDown;
                    withEventsField_Text9.KeyPress -= Text8_KeyPress;
                    withEventsField_Text9.Leave -= Text8_Leave;
                    withEventsField_Text9.TextChanged -= Text8_TextChanged;
                }

                withEventsField_Text9 = value;
                if (withEventsField_Text9 != null)
                {
                    withEventsField_Text9.Enter += Text8_Enter;
                    withEventsField_Text9.KeyDown += Text8_KeyDown;
                    withEventsField_Text9.KeyPress += Text8_KeyPress;
                    withEventsField_Text9.Leave += Text8_Leave;
                    withEventsField_Text9.TextChanged += Text8_TextChanged;
                }
            }
        }
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField_Text4;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text4
        {
            get { return withEventsField_Text4; }
            set
            {
                if (withEventsField_Text4 != null)
                {
                    withEventsField_Text4.Enter -= Text8_Enter;
                    withEventsField_Text4.KeyDown -= Text8_KeyDown;
                    withEventsField_Text4.KeyPress -= Text8_KeyPress;
                    withEventsField_Text4.Leave -= Text8_Leave;
                    withEventsField_Text4.TextChanged -= Text8_TextChanged;
                }

                withEventsField_Text4 = value;
                if (withEventsField_Text4 != null)
                {
                    withEventsField_Text4.Enter += Text8_Enter;
                    withEventsField_Text4.KeyDown += Text8_KeyDown;
                    withEventsField_Text4.KeyPress += Text8_KeyPress;
                    withEventsField_Text4.Leave += Text8_Leave;
                    withEventsField_Text4.TextChanged += Text8_TextChanged;
                }
            }
        }
        private System.Windows.Forms.Label withEventsField__Label5_1;
        public System.Windows.Forms.Label _Label5_1
        {
            get { return withEventsField__Label5_1; }
            set
            {
                if (withEventsField__Label5_1 != null)
                {
                    withEventsField__Label5_1.Click -= Label_Enter;
                    withEventsField__Label5_1.MouseLeave -= Label_MouseLeave;
                }

                withEventsField__Label5_1 = value;
                if (withEventsField__Label5_1 != null)
                {
                    withEventsField__Label5_1.Click += Label_Enter;
                    withEventsField__Label5_1.MouseLeave += Label_MouseLeave;
                }
            }
        }
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField_Text7;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text7
        {
            get { return withEventsField_Text7; }
            set
            {
                if (withEventsField_Text7 != null)
                {
                    withEventsField_Text7.Enter -= Text8_Enter;
                    withEventsField_Text7.KeyDown -= Text8_KeyDown;
                    withEventsField_Text7.KeyPress -= Text8_KeyPress;
                    withEventsField_Text7.Leave -= Text8_Leave;
                    withEventsField_Text7.TextChanged -= Text8_TextChanged;
                }

                withEventsField_Text7 = value;
                if (withEventsField_Text7 != null)
                {
                    withEventsField_Text7.Enter += Text8_Enter;
                    withEventsField_Text7.KeyDown += Text8_KeyDown;
                    withEventsField_Text7.KeyPress += Text8_KeyPress;
                    withEventsField_Text7.Leave += Text8_Leave;
                    withEventsField_Text7.TextChanged += Text8_TextChanged;
                }
            }
        }
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField_Text2;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2
        {
            get { return withEventsField_Text2; }
            set
            {
                if (withEventsField_Text2 != null)
                {
                    withEventsField_Text2.Enter -= Text8_Enter;
                    withEventsField_Text2.KeyDown -= Text8_KeyDown;
                    withEventsField_Text2.KeyPress -= Text8_KeyPress;
                    withEventsField_Text2.Leave -= Text8_Leave;
                    withEventsField_Text2.TextChanged -= Text8_TextChanged;
                }

                withEventsField_Text2 = value;
                if (withEventsField_Text2 != null)
                {
                    withEventsField_Text2.Enter += Text8_Enter;
                    withEventsField_Text2.KeyDown += Text8_KeyDown;
                    withEventsField_Text2.KeyPress += Text8_KeyPress;
                    withEventsField_Text2.Leave += Text8_Leave;
                    withEventsField_Text2.TextChanged += Text8_TextChanged;
                }
            }
        }
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField__Text1_4;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_4
        {
            get { return withEventsField__Text1_4; }
            set
            {
                if (withEventsField__Text1_4 != null)
                {
                    withEventsField__Text1_4.Enter -= Text1_Enter;
                    withEventsField__Text1_4.KeyDown -= Text1_KeyDown;
                    withEventsField__Text1_4.KeyPress -= Text1_KeyPress;
                    withEventsField__Text1_4.Leave -= Text1_Leave;
                    withEventsField__Text1_4.TextChanged -= Text1_TextChanged;
                }

                withEventsField__Text1_4 = value;
                if (withEventsField__Text1_4 != null)
                {
                    withEventsField__Text1_4.Enter += Text1_Enter;
                    withEventsField__Text1_4.KeyDown += Text1_KeyDown;
                    withEventsField__Text1_4.KeyPress += Text1_KeyPress;
                    withEventsField__Text1_4.Leave += Text1_Leave;
                    withEventsField__Text1_4.TextChanged += Text1_TextChanged;
                }
            }
        }
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField__Text1_1;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1
        {
            get { return withEventsField__Text1_1; }
            set
            {
                if (withEventsField__Text1_1 != null)
                {
                    withEventsField__Text1_1.Enter -= Text1_Enter;
                    withEventsField__Text1_1.KeyDown -= Text1_KeyDown;
                    withEventsField__Text1_1.KeyPress -= Text1_KeyPress;
                    withEventsField__Text1_1.Leave -= Text1_Leave;
                    withEventsField__Text1_1.TextChanged -= Text1_TextChanged;
                }

                withEventsField__Text1_1 = value;
                if (withEventsField__Text1_1 != null)
                {
                    withEventsField__Text1_1.Enter += Text1_Enter;
                    withEventsField__Text1_1.KeyDown += Text1_KeyDown;
                    withEventsField__Text1_1.KeyPress += Text1_KeyPress;
                    withEventsField__Text1_1.Leave += Text1_Leave;
                    withEventsField__Text1_1.TextChanged += Text1_TextChanged;
                }
            }
        }
        public System.Windows.Forms.StatusStrip StatusBar1;
        public System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel withEventsField_Frame_GridBtn;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_GridBtn
        {
            get { return withEventsField_Frame_GridBtn; }
            set
            {
                if (withEventsField_Frame_GridBtn != null)
                {
                    withEventsField_Frame_GridBtn.Enter -= Frame_Enter;
                    withEventsField_Frame_GridBtn.Leave -= Frame_Leave;
                }

                withEventsField_Frame_GridBtn = value;
                if (withEventsField_Frame_GridBtn != null)
                {
                    withEventsField_Frame_GridBtn.Enter += Frame_Enter;
                    withEventsField_Frame_GridBtn.Leave += Frame_Leave;
                }
            }
        }
        private System.Windows.Forms.Label withEventsField_Label6;
        public System.Windows.Forms.Label Label6
        {
            get { return withEventsField_Label6; }
            set
            {
                if (withEventsField_Label6 != null)
                {
                    withEventsField_Label6.Click -= Label_Enter;
                    withEventsField_Label6.MouseLeave -= Label_MouseLeave;
                }

                withEventsField_Label6 = value;
                if (withEventsField_Label6 != null)
                {
                    withEventsField_Label6.Click += Label_Enter;
                    withEventsField_Label6.MouseLeave += Label_MouseLeave;
                }
            }
        }
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox withEventsField__Text1_2;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2
        {
            get { return withEventsField__Text1_2; }
            set
            {
                if (withEventsField__Text1_2 != null)
                {
                    withEventsField__Text1_2.Enter -= Text1_Enter;
                    withEventsField__Text1_2.KeyDown -= Text1_KeyDown;
                    withEventsField__Text1_2.KeyPress -= Text1_KeyPress;
                    withEventsField__Text1_2.Leave -= Text1_Leave;
                    withEventsField__Text1_2.TextChanged -= Text1_TextChanged;
                }

                withEventsField__Text1_2 = value;
                if (withEventsField__Text1_2 != null)
                {
                    withEventsField__Text1_2.Enter += Text1_Enter;
                    withEventsField__Text1_2.KeyDown += Text1_KeyDown;
                    withEventsField__Text1_2.KeyPress += Text1_KeyPress;
                    withEventsField__Text1_2.Leave += Text1_Leave;
                    withEventsField__Text1_2.TextChanged += Text1_TextChanged;
                }
            }
        }
        public System.Windows.Forms.RadioButton sortByTranNum;
        public System.Windows.Forms.RadioButton sortByTranDate;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel vbxPanel1;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
        public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
        public System.Windows.Forms.RadioButton sortByAmount;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm1_5));
            System.Drawing.StringFormat StringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat StringFormat2 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this.Btn_Display = new System.Windows.Forms.Button();
            this._Btn_View_1 = new System.Windows.Forms.Button();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Btn_Grd_13 = new System.Windows.Forms.Button();
            this._Btn_Grd_12 = new System.Windows.Forms.Button();
            this._Btn_View_2 = new System.Windows.Forms.Button();
            this._Btn_View_3 = new System.Windows.Forms.Button();
            this.Btn_Reverse = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PreviousReconciliations = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_SavedReconciliations = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_GoToTrans = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_AddCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_AddDeposit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_RefreshGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_UndoFinal = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_BankFeeds = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ShowBankFeedsTransactions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ConnectToBankFeeds = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_DisconnectBankFeeds = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Text6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this._Label5_0 = new System.Windows.Forms.Label();
            this._Label3_1 = new System.Windows.Forms.Label();
            this._Label4_1 = new System.Windows.Forms.Label();
            this._Label4_0 = new System.Windows.Forms.Label();
            this._Label3_0 = new System.Windows.Forms.Label();
            this.Text11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Label5_1 = new System.Windows.Forms.Label();
            this.Text7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Frame_GridBtn = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.Label6 = new System.Windows.Forms.Label();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.sortByTranNum = new System.Windows.Forms.RadioButton();
            this.sortByTranDate = new System.Windows.Forms.RadioButton();
            this.vbxPanel1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.sortByAmount = new System.Windows.Forms.RadioButton();
            this.MainMenu1.SuspendLayout();
            this.Frame_GridBtn.SuspendLayout();
            this.vbxPanel1.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Gtx_1
            // 
            this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_1.Image = (System.Drawing.Image)ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Gtx_1.Location = new System.Drawing.Point(376, 343);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 35;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Visible = false;
            // 
            // Btn_Display
            // 
            this.Btn_Display.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Display.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Display.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Display.Location = new System.Drawing.Point(412, 142);
            this.Btn_Display.Name = "Btn_Display";
            this.Btn_Display.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Display.Size = new System.Drawing.Size(109, 25);
            this.Btn_Display.TabIndex = 6;
            this.Btn_Display.Text = "Display Items";
            this.ToolTip1.SetToolTip(this.Btn_Display, "Displays unreconciled bank transactions");
            this.Btn_Display.UseVisualStyleBackColor = true;
            // 
            // _Btn_View_1
            // 
            this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_1.Location = new System.Drawing.Point(4, 4);
            this._Btn_View_1.Name = "_Btn_View_1";
            this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_1.Size = new System.Drawing.Size(144, 25);
            this._Btn_View_1.TabIndex = 33;
            this._Btn_View_1.TabStop = false;
            this._Btn_View_1.Text = "Go to Transaction";
            this.ToolTip1.SetToolTip(this._Btn_View_1, "Displays the journal transactions");
            this._Btn_View_1.UseVisualStyleBackColor = true;
            // 
            // _Btn_Sht_0
            // 
            this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
            this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Sht_0.Image = (System.Drawing.Image)resources.GetObject("_Btn_Sht_0.Image");
            this._Btn_Sht_0.Location = new System.Drawing.Point(38, 86);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 10;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = (System.Drawing.Image)ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Wnd_0.Location = new System.Drawing.Point(12, 84);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 9;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            // 
            // _Btn_Grd_13
            // 
            this._Btn_Grd_13.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Grd_13.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Grd_13.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Grd_13.Location = new System.Drawing.Point(84, 0);
            this._Btn_Grd_13.Name = "_Btn_Grd_13";
            this._Btn_Grd_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Grd_13.Size = new System.Drawing.Size(80, 25);
            this._Btn_Grd_13.TabIndex = 32;
            this._Btn_Grd_13.TabStop = false;
            this._Btn_Grd_13.Text = "Clear";
            this.ToolTip1.SetToolTip(this._Btn_Grd_13, "Set Status to Cleared for selected items");
            this._Btn_Grd_13.UseVisualStyleBackColor = true;
            // 
            // _Btn_Grd_12
            // 
            this._Btn_Grd_12.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Grd_12.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Grd_12.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Grd_12.Location = new System.Drawing.Point(0, 0);
            this._Btn_Grd_12.Name = "_Btn_Grd_12";
            this._Btn_Grd_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Grd_12.Size = new System.Drawing.Size(80, 25);
            this._Btn_Grd_12.TabIndex = 12;
            this._Btn_Grd_12.TabStop = false;
            this._Btn_Grd_12.Text = "Open";
            this.ToolTip1.SetToolTip(this._Btn_Grd_12, "Set Status to Open for selected items");
            this._Btn_Grd_12.UseVisualStyleBackColor = true;
            // 
            // _Btn_View_2
            // 
            this._Btn_View_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_2.Location = new System.Drawing.Point(4, 31);
            this._Btn_View_2.Name = "_Btn_View_2";
            this._Btn_View_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_2.Size = new System.Drawing.Size(144, 25);
            this._Btn_View_2.TabIndex = 45;
            this._Btn_View_2.TabStop = false;
            this._Btn_View_2.Tag = "mscfld.15000a";
            this._Btn_View_2.Text = "Add Checks/Charges";
            this.ToolTip1.SetToolTip(this._Btn_View_2, "Adds checks/bank charges and refreshes the reconciliation grid");
            this._Btn_View_2.UseVisualStyleBackColor = true;
            // 
            // _Btn_View_3
            // 
            this._Btn_View_3.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_3.Location = new System.Drawing.Point(4, 58);
            this._Btn_View_3.Name = "_Btn_View_3";
            this._Btn_View_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_3.Size = new System.Drawing.Size(144, 25);
            this._Btn_View_3.TabIndex = 46;
            this._Btn_View_3.TabStop = false;
            this._Btn_View_3.Tag = "mscfld.15000b";
            this._Btn_View_3.Text = "Add Deposits/Interest";
            this.ToolTip1.SetToolTip(this._Btn_View_3, "Adds deposits/interest and refreshes the reconciliation grid");
            this._Btn_View_3.UseVisualStyleBackColor = true;
            // 
            // Btn_Reverse
            // 
            this.Btn_Reverse.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Reverse.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Reverse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Reverse.Location = new System.Drawing.Point(150, 143);
            this.Btn_Reverse.Name = "Btn_Reverse";
            this.Btn_Reverse.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Reverse.Size = new System.Drawing.Size(109, 25);
            this.Btn_Reverse.TabIndex = 61;
            this.Btn_Reverse.TabStop = false;
            this.Btn_Reverse.Tag = "mscfld.15000c";
            this.Btn_Reverse.Text = "Undo Final";
            this.ToolTip1.SetToolTip(this.Btn_Reverse, "Reverts final bank transactions to a trial state");
            this.Btn_Reverse.UseVisualStyleBackColor = true;
            this.Btn_Reverse.Visible = false;
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.Control;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_PreviousReconciliations,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_BankFeeds,
            this.Mnu_Help,
            this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(781, 24);
            this.MainMenu1.TabIndex = 36;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_FileSep,
            this.Mnu_Print,
            this.toolStripSeparator1,
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_New
            // 
            this.Mnu_New.Name = "Mnu_New";
            this.Mnu_New.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.Mnu_New.Size = new System.Drawing.Size(141, 22);
            this.Mnu_New.Text = "&New";
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.Mnu_Save.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Save.Text = "&Save";
            // 
            // Mnu_FileSep
            // 
            this.Mnu_FileSep.Name = "Mnu_FileSep";
            this.Mnu_FileSep.Size = new System.Drawing.Size(138, 6);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.Mnu_Print.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Print.Text = "&Print";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(138, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Exit.Text = "E&xit";
            // 
            // Mnu_PreviousReconciliations
            // 
            this.Mnu_PreviousReconciliations.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_SavedReconciliations});
            this.Mnu_PreviousReconciliations.Name = "Mnu_PreviousReconciliations";
            this.Mnu_PreviousReconciliations.Size = new System.Drawing.Size(147, 20);
            this.Mnu_PreviousReconciliations.Text = "&Previous Reconciliations";
            // 
            // Mnu_SavedReconciliations
            // 
            this.Mnu_SavedReconciliations.Name = "Mnu_SavedReconciliations";
            this.Mnu_SavedReconciliations.Size = new System.Drawing.Size(188, 22);
            this.Mnu_SavedReconciliations.Text = "&Saved Reconciliations";
            // 
            // Mnu_View
            // 
            this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewSecurity});
            this.Mnu_View.Name = "Mnu_View";
            this.Mnu_View.Size = new System.Drawing.Size(44, 20);
            this.Mnu_View.Text = "&View";
            // 
            // Mnu_ViewSecurity
            // 
            this.Mnu_ViewSecurity.CheckOnClick = true;
            this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            this.Mnu_ViewSecurity.Size = new System.Drawing.Size(116, 22);
            this.Mnu_ViewSecurity.Text = "&Security";
            // 
            // Mnu_Options
            // 
            this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_GoToTrans,
            this.Mnu_AddCheck,
            this.Mnu_AddDeposit,
            this.Mnu_RefreshGrid,
            this.toolStripSeparator3,
            this.Mnu_UndoFinal});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_GoToTrans
            // 
            this.Mnu_GoToTrans.Name = "Mnu_GoToTrans";
            this.Mnu_GoToTrans.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
            this.Mnu_GoToTrans.Size = new System.Drawing.Size(260, 22);
            this.Mnu_GoToTrans.Tag = "NOTSECURE";
            this.Mnu_GoToTrans.Text = "&Go to Transaction";
            // 
            // Mnu_AddCheck
            // 
            this.Mnu_AddCheck.Name = "Mnu_AddCheck";
            this.Mnu_AddCheck.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2)));
            this.Mnu_AddCheck.Size = new System.Drawing.Size(260, 22);
            this.Mnu_AddCheck.Tag = "mscfld.15000a";
            this.Mnu_AddCheck.Text = "&Add Checks/Bank Charges";
            // 
            // Mnu_AddDeposit
            // 
            this.Mnu_AddDeposit.Name = "Mnu_AddDeposit";
            this.Mnu_AddDeposit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3)));
            this.Mnu_AddDeposit.Size = new System.Drawing.Size(260, 22);
            this.Mnu_AddDeposit.Tag = "mscfld.15000b";
            this.Mnu_AddDeposit.Text = "Add &Deposits/Interest";
            // 
            // Mnu_RefreshGrid
            // 
            this.Mnu_RefreshGrid.Name = "Mnu_RefreshGrid";
            this.Mnu_RefreshGrid.Size = new System.Drawing.Size(260, 22);
            this.Mnu_RefreshGrid.Tag = "NOTSECURE";
            this.Mnu_RefreshGrid.Text = "&Refresh Grid";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(257, 6);
            this.toolStripSeparator3.Visible = false;
            // 
            // Mnu_UndoFinal
            // 
            this.Mnu_UndoFinal.Name = "Mnu_UndoFinal";
            this.Mnu_UndoFinal.Size = new System.Drawing.Size(260, 22);
            this.Mnu_UndoFinal.Tag = "mscfld.15000c";
            this.Mnu_UndoFinal.Text = "&Undo Final";
            this.Mnu_UndoFinal.Visible = false;
            // 
            // Mnu_BankFeeds
            // 
            this.Mnu_BankFeeds.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ShowBankFeedsTransactions,
            this.toolStripSeparator2,
            this.Mnu_ConnectToBankFeeds,
            this.Mnu_DisconnectBankFeeds});
            this.Mnu_BankFeeds.Name = "Mnu_BankFeeds";
            this.Mnu_BankFeeds.Size = new System.Drawing.Size(78, 20);
            this.Mnu_BankFeeds.Text = "&Bank Feeds";
            // 
            // Mnu_ShowBankFeedsTransactions
            // 
            this.Mnu_ShowBankFeedsTransactions.Enabled = false;
            this.Mnu_ShowBankFeedsTransactions.Name = "Mnu_ShowBankFeedsTransactions";
            this.Mnu_ShowBankFeedsTransactions.Size = new System.Drawing.Size(224, 22);
            this.Mnu_ShowBankFeedsTransactions.Text = "&Match Banking Transactions";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(221, 6);
            // 
            // Mnu_ConnectToBankFeeds
            // 
            this.Mnu_ConnectToBankFeeds.Enabled = false;
            this.Mnu_ConnectToBankFeeds.Name = "Mnu_ConnectToBankFeeds";
            this.Mnu_ConnectToBankFeeds.Size = new System.Drawing.Size(224, 22);
            this.Mnu_ConnectToBankFeeds.Text = "&Connect to Bank Feeds";
            // 
            // Mnu_DisconnectBankFeeds
            // 
            this.Mnu_DisconnectBankFeeds.Enabled = false;
            this.Mnu_DisconnectBankFeeds.Name = "Mnu_DisconnectBankFeeds";
            this.Mnu_DisconnectBankFeeds.Size = new System.Drawing.Size(224, 22);
            this.Mnu_DisconnectBankFeeds.Text = "&Disconnect from Bank Feeds";
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            // 
            // Mnu_Context
            // 
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            // 
            // Mnu_PopUp
            // 
            this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Pop_0});
            this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_PopUp.Name = "Mnu_PopUp";
            this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
            this.Mnu_PopUp.Text = "Mnu_PopUp";
            this.Mnu_PopUp.Visible = false;
            // 
            // _Mnu_Pop_0
            // 
            this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
            this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
            this._Mnu_Pop_0.Text = "Display Window Lookup";
            // 
            // Text6
            // 
            this.Text6.AcceptsReturn = true;
            this.Text6.BackColor = System.Drawing.SystemColors.Window;
            this.Text6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Text6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text6.DataChanged = true;
            this.Text6.DataField = "";
            this.Text6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text6.HasChangeHistory = false;
            this.Text6.HasSecurity = false;
            this.Text6.HideCaret = false;
            this.Text6.IsGridTextBox = false;
            this.Text6.KillF7Default = false;
            this.Text6.Location = new System.Drawing.Point(132, 344);
            this.Text6.MaxLength = 0;
            this.Text6.Name = "Text6";
            this.Text6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text6.SelectTextOnEnter = true;
            this.Text6.Size = new System.Drawing.Size(99, 16);
            this.Text6.SuppressMessages = false;
            this.Text6.SuppressSelectOnFocus = false;
            this.Text6.TabIndex = 34;
            this.Text6.TabStop = false;
            this.Text6.Text = "Grid Textbox";
            this.Text6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text6.UnderlineColor = System.Drawing.Color.Red;
            this.Text6.Visible = false;
            // 
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Grid1.Calendar = false;
            this.Grid1.CellAlignment = 0;
            this.Grid1.CellBackColor = System.Drawing.Color.White;
            this.Grid1.CellFontBold = false;
            this.Grid1.CellFontItalic = false;
            this.Grid1.CellFontName = "Segoe UI";
            this.Grid1.CellFontSize = 9F;
            this.Grid1.CellFontStrikeThrough = false;
            this.Grid1.CellFontUnderline = false;
            this.Grid1.CellFontWidth = 9F;
            this.Grid1.CellForeColor = System.Drawing.Color.Black;
            this.Grid1.CellHeaderPicture = null;
            this.Grid1.CellPicture = null;
            this.Grid1.CellPictureAlignment = 0;
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 20;
            this.Grid1.ColSel = 1;
            this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Grid1.ColumnHeadersVisible = true;
            this.Grid1.ColumnHeaderText = "";
            this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.CtlEnabled = true;
            this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid1.CtlText = "";
            this.Grid1.CurrentCellEnabled = true;
            this.Grid1.CurrentCellHasChangeHistory = false;
            this.Grid1.CurrentCellOverridden = false;
            this.Grid1.CursorDirection = 0;
            this.Grid1.FillRepeat = false;
            this.Grid1.FixedCols = 1;
            this.Grid1.FixedRows = 1;
            this.Grid1.FocusRect = true;
            this.Grid1.FontWidth = 9F;
            this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            this.Grid1.ForeColorSel = System.Drawing.Color.White;
            this.Grid1.FormatString = "";
            this.Grid1.GridColor = System.Drawing.Color.Silver;
            this.Grid1.GridColorFixed = System.Drawing.Color.Black;
            this.Grid1.GridLinesVisible = true;
            this.Grid1.GridLineWidth = 1;
            this.Grid1.HorisontalGridLinesVisibleOnly = true;
            this.Grid1.IsGridWorkingControl = false;
            this.Grid1.IsShowingChangeHistory = false;
            this.Grid1.KeepLineGuidsWithRowContent = false;
            this.Grid1.KillHighlight = false;
            this.Grid1.LeftCol = 1;
            this.Grid1.Location = new System.Drawing.Point(0, 172);
            this.Grid1.Lookup = false;
            this.Grid1.MaxRows = 5000;
            this.Grid1.MouseIcon = null;
            this.Grid1.Name = "Grid1";
            this.Grid1.NoEditFlag = false;
            this.Grid1.Outlook = false;
            this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = System.Drawing.SystemColors.Window;
            this.Grid1.PictureType = 0;
            this.Grid1.Quicklist = false;
            this.Grid1.Redraw = true;
            this.Grid1.Row = 1;
            this.Grid1.RowHeadersVisible = true;
            this.Grid1.RowHeightMin = 0;
            this.Grid1.Rows = 21;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new System.Drawing.Size(781, 170);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 7;
            this.Grid1.Tag = "ND";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            // 
            // _Label5_0
            // 
            this._Label5_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label5_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label5_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label5_0.Location = new System.Drawing.Point(154, 63);
            this._Label5_0.Name = "_Label5_0";
            this._Label5_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label5_0.Size = new System.Drawing.Size(182, 18);
            this._Label5_0.TabIndex = 29;
            this._Label5_0.Text = "Statement Beginning Balance";
            this._Label5_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label3_1
            // 
            this._Label3_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label3_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label3_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label3_1.Location = new System.Drawing.Point(162, 36);
            this._Label3_1.Name = "_Label3_1";
            this._Label3_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label3_1.Size = new System.Drawing.Size(120, 15);
            this._Label3_1.TabIndex = 28;
            this._Label3_1.Text = "Checks Displayed";
            this._Label3_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label4_1
            // 
            this._Label4_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label4_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label4_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label4_1.Location = new System.Drawing.Point(448, 36);
            this._Label4_1.Name = "_Label4_1";
            this._Label4_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label4_1.Size = new System.Drawing.Size(120, 15);
            this._Label4_1.TabIndex = 27;
            this._Label4_1.Text = "Checks Cleared";
            this._Label4_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label4_0
            // 
            this._Label4_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label4_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label4_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label4_0.Location = new System.Drawing.Point(448, 9);
            this._Label4_0.Name = "_Label4_0";
            this._Label4_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label4_0.Size = new System.Drawing.Size(120, 15);
            this._Label4_0.TabIndex = 26;
            this._Label4_0.Text = "Deposits Cleared";
            this._Label4_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label3_0
            // 
            this._Label3_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label3_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label3_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label3_0.Location = new System.Drawing.Point(162, 9);
            this._Label3_0.Name = "_Label3_0";
            this._Label3_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label3_0.Size = new System.Drawing.Size(120, 15);
            this._Label3_0.TabIndex = 25;
            this._Label3_0.Text = "Deposits Displayed";
            this._Label3_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Text11
            // 
            this.Text11.AcceptsReturn = true;
            this.Text11.BackColor = System.Drawing.SystemColors.Window;
            this.Text11.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text11.DataChanged = true;
            this.Text11.DataField = "";
            this.Text11.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text11.HasChangeHistory = false;
            this.Text11.HasSecurity = false;
            this.Text11.HideCaret = false;
            this.Text11.IsGridTextBox = false;
            this.Text11.KillF7Default = false;
            this.Text11.Location = new System.Drawing.Point(338, 60);
            this.Text11.MaxLength = 0;
            this.Text11.Name = "Text11";
            this.Text11.ReadOnly = true;
            this.Text11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text11.SelectTextOnEnter = true;
            this.Text11.Size = new System.Drawing.Size(100, 23);
            this.Text11.SuppressMessages = false;
            this.Text11.SuppressSelectOnFocus = false;
            this.Text11.TabIndex = 15;
            this.Text11.TabStop = false;
            this.Text11.Text = "Stmt Beg Bal";
            this.Text11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text11.UnderlineColor = System.Drawing.Color.Red;
            // 
            // Text8
            // 
            this.Text8.AcceptsReturn = true;
            this.Text8.BackColor = System.Drawing.SystemColors.Window;
            this.Text8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text8.DataChanged = true;
            this.Text8.DataField = "";
            this.Text8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text8.HasChangeHistory = false;
            this.Text8.HasSecurity = false;
            this.Text8.HideCaret = false;
            this.Text8.IsGridTextBox = false;
            this.Text8.KillF7Default = false;
            this.Text8.Location = new System.Drawing.Point(338, 33);
            this.Text8.MaxLength = 0;
            this.Text8.Name = "Text8";
            this.Text8.ReadOnly = true;
            this.Text8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text8.SelectTextOnEnter = true;
            this.Text8.Size = new System.Drawing.Size(100, 23);
            this.Text8.SuppressMessages = false;
            this.Text8.SuppressSelectOnFocus = false;
            this.Text8.TabIndex = 21;
            this.Text8.TabStop = false;
            this.Text8.Text = "Chk $ Shown";
            this.Text8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text8.UnderlineColor = System.Drawing.Color.Red;
            // 
            // Text3
            // 
            this.Text3.AcceptsReturn = true;
            this.Text3.BackColor = System.Drawing.SystemColors.Window;
            this.Text3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text3.DataChanged = true;
            this.Text3.DataField = "";
            this.Text3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text3.HasChangeHistory = false;
            this.Text3.HasSecurity = false;
            this.Text3.HideCaret = false;
            this.Text3.IsGridTextBox = false;
            this.Text3.KillF7Default = false;
            this.Text3.Location = new System.Drawing.Point(338, 6);
            this.Text3.MaxLength = 0;
            this.Text3.Name = "Text3";
            this.Text3.ReadOnly = true;
            this.Text3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text3.SelectTextOnEnter = true;
            this.Text3.Size = new System.Drawing.Size(100, 23);
            this.Text3.SuppressMessages = false;
            this.Text3.SuppressSelectOnFocus = false;
            this.Text3.TabIndex = 17;
            this.Text3.TabStop = false;
            this.Text3.Text = "Dep $ Shown";
            this.Text3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text3.UnderlineColor = System.Drawing.Color.Red;
            // 
            // Text12
            // 
            this.Text12.AcceptsReturn = true;
            this.Text12.BackColor = System.Drawing.SystemColors.Window;
            this.Text12.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text12.DataChanged = true;
            this.Text12.DataField = "";
            this.Text12.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text12.HasChangeHistory = false;
            this.Text12.HasSecurity = false;
            this.Text12.HideCaret = false;
            this.Text12.IsGridTextBox = false;
            this.Text12.KillF7Default = false;
            this.Text12.Location = new System.Drawing.Point(624, 60);
            this.Text12.MaxLength = 0;
            this.Text12.Name = "Text12";
            this.Text12.ReadOnly = true;
            this.Text12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text12.SelectTextOnEnter = true;
            this.Text12.Size = new System.Drawing.Size(100, 23);
            this.Text12.SuppressMessages = false;
            this.Text12.SuppressSelectOnFocus = false;
            this.Text12.TabIndex = 24;
            this.Text12.TabStop = false;
            this.Text12.Text = "Stmt End Bal";
            this.Text12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text12.UnderlineColor = System.Drawing.Color.Red;
            // 
            // Text10
            // 
            this.Text10.AcceptsReturn = true;
            this.Text10.BackColor = System.Drawing.SystemColors.Window;
            this.Text10.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text10.DataChanged = true;
            this.Text10.DataField = "";
            this.Text10.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text10.HasChangeHistory = false;
            this.Text10.HasSecurity = false;
            this.Text10.HideCaret = false;
            this.Text10.IsGridTextBox = false;
            this.Text10.KillF7Default = false;
            this.Text10.Location = new System.Drawing.Point(624, 33);
            this.Text10.MaxLength = 0;
            this.Text10.Name = "Text10";
            this.Text10.ReadOnly = true;
            this.Text10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text10.SelectTextOnEnter = true;
            this.Text10.Size = new System.Drawing.Size(100, 23);
            this.Text10.SuppressMessages = false;
            this.Text10.SuppressSelectOnFocus = false;
            this.Text10.TabIndex = 23;
            this.Text10.TabStop = false;
            this.Text10.Text = "Chk $ Clear";
            this.Text10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text10.UnderlineColor = System.Drawing.Color.Red;
            // 
            // Text5
            // 
            this.Text5.AcceptsReturn = true;
            this.Text5.BackColor = System.Drawing.SystemColors.Window;
            this.Text5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text5.DataChanged = true;
            this.Text5.DataField = "";
            this.Text5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text5.HasChangeHistory = false;
            this.Text5.HasSecurity = false;
            this.Text5.HideCaret = false;
            this.Text5.IsGridTextBox = false;
            this.Text5.KillF7Default = false;
            this.Text5.Location = new System.Drawing.Point(624, 6);
            this.Text5.MaxLength = 0;
            this.Text5.Name = "Text5";
            this.Text5.ReadOnly = true;
            this.Text5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text5.SelectTextOnEnter = true;
            this.Text5.Size = new System.Drawing.Size(100, 23);
            this.Text5.SuppressMessages = false;
            this.Text5.SuppressSelectOnFocus = false;
            this.Text5.TabIndex = 19;
            this.Text5.TabStop = false;
            this.Text5.Text = "Dep $ Clear";
            this.Text5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text5.UnderlineColor = System.Drawing.Color.Red;
            // 
            // Text9
            // 
            this.Text9.AcceptsReturn = true;
            this.Text9.BackColor = System.Drawing.SystemColors.Window;
            this.Text9.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text9.DataChanged = true;
            this.Text9.DataField = "";
            this.Text9.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text9.HasChangeHistory = false;
            this.Text9.HasSecurity = false;
            this.Text9.HideCaret = false;
            this.Text9.IsGridTextBox = false;
            this.Text9.KillF7Default = false;
            this.Text9.Location = new System.Drawing.Point(570, 33);
            this.Text9.MaxLength = 0;
            this.Text9.Name = "Text9";
            this.Text9.ReadOnly = true;
            this.Text9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text9.SelectTextOnEnter = true;
            this.Text9.Size = new System.Drawing.Size(50, 23);
            this.Text9.SuppressMessages = false;
            this.Text9.SuppressSelectOnFocus = false;
            this.Text9.TabIndex = 22;
            this.Text9.TabStop = false;
            this.Text9.Text = "Chk Clear";
            this.Text9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text9.UnderlineColor = System.Drawing.Color.Red;
            // 
            // Text4
            // 
            this.Text4.AcceptsReturn = true;
            this.Text4.BackColor = System.Drawing.SystemColors.Window;
            this.Text4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text4.DataChanged = true;
            this.Text4.DataField = "";
            this.Text4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text4.HasChangeHistory = false;
            this.Text4.HasSecurity = false;
            this.Text4.HideCaret = false;
            this.Text4.IsGridTextBox = false;
            this.Text4.KillF7Default = false;
            this.Text4.Location = new System.Drawing.Point(570, 6);
            this.Text4.MaxLength = 0;
            this.Text4.Name = "Text4";
            this.Text4.ReadOnly = true;
            this.Text4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text4.SelectTextOnEnter = true;
            this.Text4.Size = new System.Drawing.Size(50, 23);
            this.Text4.SuppressMessages = false;
            this.Text4.SuppressSelectOnFocus = false;
            this.Text4.TabIndex = 18;
            this.Text4.TabStop = false;
            this.Text4.Text = "Dep Clear";
            this.Text4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text4.UnderlineColor = System.Drawing.Color.Red;
            // 
            // _Label5_1
            // 
            this._Label5_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label5_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label5_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label5_1.Location = new System.Drawing.Point(447, 63);
            this._Label5_1.Name = "_Label5_1";
            this._Label5_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label5_1.Size = new System.Drawing.Size(175, 15);
            this._Label5_1.TabIndex = 30;
            this._Label5_1.Text = "Statement Ending Balance";
            this._Label5_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Text7
            // 
            this.Text7.AcceptsReturn = true;
            this.Text7.BackColor = System.Drawing.SystemColors.Window;
            this.Text7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text7.DataChanged = true;
            this.Text7.DataField = "";
            this.Text7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text7.HasChangeHistory = false;
            this.Text7.HasSecurity = false;
            this.Text7.HideCaret = false;
            this.Text7.IsGridTextBox = false;
            this.Text7.KillF7Default = false;
            this.Text7.Location = new System.Drawing.Point(284, 33);
            this.Text7.MaxLength = 0;
            this.Text7.Name = "Text7";
            this.Text7.ReadOnly = true;
            this.Text7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text7.SelectTextOnEnter = true;
            this.Text7.Size = new System.Drawing.Size(50, 23);
            this.Text7.SuppressMessages = false;
            this.Text7.SuppressSelectOnFocus = false;
            this.Text7.TabIndex = 20;
            this.Text7.TabStop = false;
            this.Text7.Text = "Chk Shown";
            this.Text7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text7.UnderlineColor = System.Drawing.Color.Red;
            // 
            // Text2
            // 
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = System.Drawing.SystemColors.Window;
            this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text2.DataChanged = true;
            this.Text2.DataField = "";
            this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HasSecurity = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = false;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new System.Drawing.Point(284, 6);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.ReadOnly = true;
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(50, 23);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 16;
            this.Text2.TabStop = false;
            this.Text2.Text = "Dep Shown";
            this.Text2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text2.UnderlineColor = System.Drawing.Color.Red;
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(150, 114);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.ReadOnly = true;
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(200, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 13;
            this._Text1_4.TabStop = false;
            this._Text1_4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "mscfld.lgr1_5";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(150, 60);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(200, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 1;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Account#";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            // 
            // Frame_GridBtn
            // 
            this.Frame_GridBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Frame_GridBtn.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_GridBtn.Controls.Add(this._Btn_Grd_13);
            this.Frame_GridBtn.Controls.Add(this._Btn_Grd_12);
            this.Frame_GridBtn.CurrentX = 0;
            this.Frame_GridBtn.CurrentY = 0;
            this.Frame_GridBtn.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame_GridBtn.DataField = "";
            this.Frame_GridBtn.DrawMode = 0;
            this.Frame_GridBtn.DrawStyle = 0;
            this.Frame_GridBtn.DrawWidth = 1;
            this.Frame_GridBtn.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame_GridBtn.FillStyle = 0;
            this.Frame_GridBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame_GridBtn.ImeMode = System.Windows.Forms.ImeMode.On;
            this.Frame_GridBtn.Location = new System.Drawing.Point(606, 142);
            this.Frame_GridBtn.MouseIcon = null;
            this.Frame_GridBtn.Name = "Frame_GridBtn";
            this.Frame_GridBtn.PaintBackground = true;
            this.Frame_GridBtn.Redraw = true;
            this.Frame_GridBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame_GridBtn.Size = new System.Drawing.Size(173, 25);
            this.Frame_GridBtn.TabIndex = 8;
            this.Frame_GridBtn.Text = "Frame2";
            StringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            StringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            StringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            StringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_GridBtn.TextWidthStringFormat = StringFormat1;
            // 
            // Label6
            // 
            this.Label6.BackColor = System.Drawing.SystemColors.Control;
            this.Label6.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label6.Location = new System.Drawing.Point(45, 117);
            this.Label6.Name = "Label6";
            this.Label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label6.Size = new System.Drawing.Size(103, 15);
            this.Label6.TabIndex = 31;
            this.Label6.Text = "Current Balance";
            this.Label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "mscfld.dterge";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(150, 87);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(200, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 2;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Cutoff Date";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            // 
            // sortByTranNum
            // 
            this.sortByTranNum.AutoSize = true;
            this.sortByTranNum.Checked = true;
            this.sortByTranNum.ForeColor = System.Drawing.SystemColors.WindowText;
            this.sortByTranNum.Location = new System.Drawing.Point(412, 61);
            this.sortByTranNum.Name = "sortByTranNum";
            this.sortByTranNum.Size = new System.Drawing.Size(164, 19);
            this.sortByTranNum.TabIndex = 3;
            this.sortByTranNum.TabStop = true;
            this.sortByTranNum.Text = "Sort items by Transaction#";
            this.sortByTranNum.UseVisualStyleBackColor = true;
            // 
            // sortByTranDate
            // 
            this.sortByTranDate.AutoSize = true;
            this.sortByTranDate.ForeColor = System.Drawing.SystemColors.WindowText;
            this.sortByTranDate.Location = new System.Drawing.Point(412, 86);
            this.sortByTranDate.Name = "sortByTranDate";
            this.sortByTranDate.Size = new System.Drawing.Size(121, 19);
            this.sortByTranDate.TabIndex = 4;
            this.sortByTranDate.TabStop = true;
            this.sortByTranDate.Text = "Sort items by Date";
            this.sortByTranDate.UseVisualStyleBackColor = true;
            // 
            // vbxPanel1
            // 
            this.vbxPanel1.Controls.Add(this.StatusBar1);
            this.vbxPanel1.Controls.Add(this._Label5_0);
            this.vbxPanel1.Controls.Add(this._Btn_View_2);
            this.vbxPanel1.Controls.Add(this._Label3_1);
            this.vbxPanel1.Controls.Add(this._Btn_View_1);
            this.vbxPanel1.Controls.Add(this._Label4_1);
            this.vbxPanel1.Controls.Add(this._Btn_View_3);
            this.vbxPanel1.Controls.Add(this._Label4_0);
            this.vbxPanel1.Controls.Add(this._Label3_0);
            this.vbxPanel1.Controls.Add(this._Label5_1);
            this.vbxPanel1.Controls.Add(this.Text12);
            this.vbxPanel1.Controls.Add(this.Text10);
            this.vbxPanel1.Controls.Add(this.Text5);
            this.vbxPanel1.Controls.Add(this.Text11);
            this.vbxPanel1.Controls.Add(this.Text8);
            this.vbxPanel1.Controls.Add(this.Text3);
            this.vbxPanel1.Controls.Add(this.Text9);
            this.vbxPanel1.Controls.Add(this.Text4);
            this.vbxPanel1.Controls.Add(this.Text7);
            this.vbxPanel1.Controls.Add(this.Text2);
            this.vbxPanel1.CurrentX = 0;
            this.vbxPanel1.CurrentY = 0;
            this.vbxPanel1.DataField = "";
            this.vbxPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.vbxPanel1.DrawMode = 0;
            this.vbxPanel1.DrawStyle = 0;
            this.vbxPanel1.DrawWidth = 1;
            this.vbxPanel1.FillColor = System.Drawing.SystemColors.ControlText;
            this.vbxPanel1.FillStyle = 0;
            this.vbxPanel1.Location = new System.Drawing.Point(0, 341);
            this.vbxPanel1.MouseIcon = null;
            this.vbxPanel1.Name = "vbxPanel1";
            this.vbxPanel1.PaintBackground = true;
            this.vbxPanel1.Redraw = true;
            this.vbxPanel1.Size = new System.Drawing.Size(781, 108);
            this.vbxPanel1.TabIndex = 58;
            StringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat2.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            StringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            StringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            StringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.vbxPanel1.TextWidthStringFormat = StringFormat2;
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.Control;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 86);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(781, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 55;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(710, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_GridSum
            // 
            this.toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
            this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
            this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
            this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.Control;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(781, 27);
            this.mbToolBar1.TabIndex = 59;
            this.mbToolBar1.TabStop = false;
            // 
            // sortByAmount
            // 
            this.sortByAmount.AutoSize = true;
            this.sortByAmount.ForeColor = System.Drawing.SystemColors.WindowText;
            this.sortByAmount.Location = new System.Drawing.Point(412, 112);
            this.sortByAmount.Name = "sortByAmount";
            this.sortByAmount.Size = new System.Drawing.Size(141, 19);
            this.sortByAmount.TabIndex = 5;
            this.sortByAmount.TabStop = true;
            this.sortByAmount.Text = "Sort items by Amount";
            this.sortByAmount.UseVisualStyleBackColor = true;
            // 
            // Frm1_5
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(781, 449);
            this.Controls.Add(this.Btn_Reverse);
            this.Controls.Add(this.sortByAmount);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.vbxPanel1);
            this.Controls.Add(this.sortByTranDate);
            this.Controls.Add(this.sortByTranNum);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_4);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Text6);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this.Btn_Display);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.Frame_GridBtn);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Text1_1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpContextID = 4529;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(23, 94);
            this.MinimumSize = new System.Drawing.Size(750, 373);
            this.Name = "Frm1_5";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm1_5";
            this.Text = "1-5 Bank Reconciliation";
            this.Closed += new System.EventHandler(this.Frm1_5_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm1_5_FormClosing);
            this.Load += new System.EventHandler(this.Frm1_5_Load);
            this.Shown += new System.EventHandler(this.Frm1_5_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm1_5_KeyPress);
            this.Resize += new System.EventHandler(this.Frm1_5_Resize);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame_GridBtn.ResumeLayout(false);
            this.vbxPanel1.ResumeLayout(false);
            this.vbxPanel1.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
