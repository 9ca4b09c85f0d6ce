/*
 * A dialog lets the user narrow the licensed modules and, in a QA setup, choose the U.S. or Canada
 * edition. On load, the seven module check boxes are filled from GateKeeper.Modules, and the
 * edition radio buttons are set from the registry. On OK, the boxes are read into a bool array,
 * the edition and date format are applied, and the fiscal year end is read through a connection.
 * The gatekeeper arrays are then rebuilt from the decrypted file together with that array. A
 * static DefInstance property hands out one shared form and recreates it after disposal.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.BusinessLogic;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;

namespace ZalriRix.MasterBuilder.Forms.Main
{
    internal class ModuleSelection: VbxForm
    {
        /// <summary>
        /// Shared default form, which the constructor and the DefInstance getter both assign.
        /// </summary>
        private static ModuleSelection m_vb6FormDefInstance;
        /// <summary>
        /// This is true only while the DefInstance getter is constructing the form, so the
        /// constructor registers that new form as the default.
        /// </summary>
        private static Boolean m_InitializingDefInstance;

        /// <summary>
        /// Slots 1 to 7 line up with GateKeeper.Modules indexes, and slot 0 is never assigned and
        /// stays null.
        /// </summary>
        public VbxCheckBox[] Mod_Check = new VbxCheckBox[8];

        public ToolTip ToolTip1;
        private VbxCheckBox _Mod_Check_4;
        private VbxCheckBox _Mod_Check_3;
        private VbxCheckBox _Mod_Check_2;
        private VbxCheckBox _Mod_Check_1;
        public GroupBox Frame2;
        public Button Btn_Cmd;
        private VbxCheckBox _Mod_Check_5;
        public GroupBox groupBox1;
        private RadioButton rdoCanada;
        private RadioButton rdoUSA;
        private VbxCheckBox _Mod_Check_6;
        private VbxCheckBox _Mod_Check_7;
        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        public ModuleSelection()
        {
            // An existing default instance is never replaced here; otherwise this form becomes the
            // default only when DefInstance is building it or this class declares the entry point.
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
                        // Any failure of the entry-point check is logged and the form is still
                        // built.
                        Log.Exception( excep);
                    }
                }
            }

            //This call is required by the Windows Form Designer.
            InitializeComponent();
            // This has to run after InitializeComponent, because the check box fields are created
            // there and would otherwise be copied into the array as nulls.
            InitializeMod_Check();
        }
        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(components);
            Frame2 = new System.Windows.Forms.GroupBox();
            _Mod_Check_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Mod_Check_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Mod_Check_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Mod_Check_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Mod_Check_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Mod_Check_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Mod_Check_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            Btn_Cmd = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            rdoCanada = new System.Windows.Forms.RadioButton();
            rdoUSA = new System.Windows.Forms.RadioButton();
            Frame2.SuspendLayout();
            groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Frame2
            // 
            Frame2.BackColor = System.Drawing.SystemColors.Control;
            Frame2.Controls.Add(_Mod_Check_7);
            Frame2.Controls.Add(_Mod_Check_5);
            Frame2.Controls.Add(_Mod_Check_4);
            Frame2.Controls.Add(_Mod_Check_3);
            Frame2.Controls.Add(_Mod_Check_2);
            Frame2.Controls.Add(_Mod_Check_1);
            Frame2.Controls.Add(_Mod_Check_6);
            Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
            Frame2.Location = new System.Drawing.Point(27, 22);
            Frame2.Name = "Frame2";
            Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Frame2.Size = new System.Drawing.Size(219, 200);
            Frame2.TabIndex = 0;
            Frame2.TabStop = false;
            Frame2.Text = "Set Module Availability";
            // 
            // _Mod_Check_7
            // 
            _Mod_Check_7.BackColor = System.Drawing.SystemColors.Control;
            _Mod_Check_7.Cursor = System.Windows.Forms.Cursors.Default;
            _Mod_Check_7.DataChanged = false;
            _Mod_Check_7.DataField = "";
            _Mod_Check_7.ForeColor = System.Drawing.SystemColors.WindowText;
            _Mod_Check_7.HasChangeHistory = false;
            _Mod_Check_7.HasSecurity = false;
            _Mod_Check_7.Location = new System.Drawing.Point(23, 162);
            _Mod_Check_7.Name = "_Mod_Check_7";
            _Mod_Check_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Mod_Check_7.Size = new System.Drawing.Size(175, 23);
            _Mod_Check_7.TabIndex = 6;
            _Mod_Check_7.Tag = "";
            _Mod_Check_7.Text = "Mobile Tools and Apps";
            _Mod_Check_7.UseVisualStyleBackColor = false;            
            // 
            // _Mod_Check_5
            // 
            _Mod_Check_5.BackColor = System.Drawing.SystemColors.Control;
            _Mod_Check_5.Cursor = System.Windows.Forms.Cursors.Default;
            _Mod_Check_5.DataChanged = false;
            _Mod_Check_5.DataField = "";
            _Mod_Check_5.ForeColor = System.Drawing.SystemColors.WindowText;
            _Mod_Check_5.HasChangeHistory = false;
            _Mod_Check_5.HasSecurity = false;
            _Mod_Check_5.Location = new System.Drawing.Point(23, 54);
            _Mod_Check_5.Name = "_Mod_Check_5";
            _Mod_Check_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Mod_Check_5.Size = new System.Drawing.Size(175, 23);
            _Mod_Check_5.TabIndex = 1;
            _Mod_Check_5.Tag = "";
            _Mod_Check_5.Text = "Equipment Management";
            _Mod_Check_5.UseVisualStyleBackColor = false;
            
            // 
            // _Mod_Check_4
            // 
            _Mod_Check_4.BackColor = System.Drawing.SystemColors.Control;
            _Mod_Check_4.Cursor = System.Windows.Forms.Cursors.Default;
            _Mod_Check_4.DataChanged = false;
            _Mod_Check_4.DataField = "";
            _Mod_Check_4.ForeColor = System.Drawing.SystemColors.WindowText;
            _Mod_Check_4.HasChangeHistory = false;
            _Mod_Check_4.HasSecurity = false;
            _Mod_Check_4.Location = new System.Drawing.Point(23, 27);
            _Mod_Check_4.Name = "_Mod_Check_4";
            _Mod_Check_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Mod_Check_4.Size = new System.Drawing.Size(175, 23);
            _Mod_Check_4.TabIndex = 0;
            _Mod_Check_4.Tag = "";
            _Mod_Check_4.Text = "Document Control";
            _Mod_Check_4.UseVisualStyleBackColor = false;
            
            // 
            // _Mod_Check_3
            // 
            _Mod_Check_3.BackColor = System.Drawing.SystemColors.Control;
            _Mod_Check_3.Cursor = System.Windows.Forms.Cursors.Default;
            _Mod_Check_3.DataChanged = false;
            _Mod_Check_3.DataField = "";
            _Mod_Check_3.ForeColor = System.Drawing.SystemColors.WindowText;
            _Mod_Check_3.HasChangeHistory = false;
            _Mod_Check_3.HasSecurity = false;
            _Mod_Check_3.Location = new System.Drawing.Point(23, 135);
            _Mod_Check_3.Name = "_Mod_Check_3";
            _Mod_Check_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Mod_Check_3.Size = new System.Drawing.Size(175, 23);
            _Mod_Check_3.TabIndex = 4;
            _Mod_Check_3.Tag = "";
            _Mod_Check_3.Text = "Inventory";
            _Mod_Check_3.UseVisualStyleBackColor = false;
            
            // 
            // _Mod_Check_2
            // 
            _Mod_Check_2.BackColor = System.Drawing.SystemColors.Control;
            _Mod_Check_2.Cursor = System.Windows.Forms.Cursors.Default;
            _Mod_Check_2.DataChanged = false;
            _Mod_Check_2.DataField = "";
            _Mod_Check_2.ForeColor = System.Drawing.SystemColors.WindowText;
            _Mod_Check_2.HasChangeHistory = false;
            _Mod_Check_2.HasSecurity = false;
            _Mod_Check_2.Location = new System.Drawing.Point(23, 108);
            _Mod_Check_2.Name = "_Mod_Check_2";
            _Mod_Check_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Mod_Check_2.Size = new System.Drawing.Size(175, 23);
            _Mod_Check_2.TabIndex = 3;
            _Mod_Check_2.Tag = "";
            _Mod_Check_2.Text = "Service Receivables";
            _Mod_Check_2.UseVisualStyleBackColor = false;
           
            // 
            // _Mod_Check_1
            // 
            _Mod_Check_1.BackColor = System.Drawing.SystemColors.Control;
            _Mod_Check_1.Cursor = System.Windows.Forms.Cursors.Default;
            _Mod_Check_1.DataChanged = false;
            _Mod_Check_1.DataField = "";
            _Mod_Check_1.ForeColor = System.Drawing.SystemColors.WindowText;
            _Mod_Check_1.HasChangeHistory = false;
            _Mod_Check_1.HasSecurity = false;
            _Mod_Check_1.Location = new System.Drawing.Point(23, 81);
            _Mod_Check_1.Name = "_Mod_Check_1";
            _Mod_Check_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Mod_Check_1.Size = new System.Drawing.Size(175, 23);
            _Mod_Check_1.TabIndex = 2;
            _Mod_Check_1.Tag = "";
            _Mod_Check_1.Text = "Estimating";
            _Mod_Check_1.UseVisualStyleBackColor = false;
            
            // 
            // _Mod_Check_6
            // 
            _Mod_Check_6.AutoSize = true;
            _Mod_Check_6.DataChanged = false;
            _Mod_Check_6.DataField = "";
            _Mod_Check_6.ForeColor = System.Drawing.SystemColors.WindowText;
            _Mod_Check_6.HasChangeHistory = false;
            _Mod_Check_6.HasSecurity = false;
            _Mod_Check_6.Location = new System.Drawing.Point(6, 181);
            _Mod_Check_6.Name = "_Mod_Check_6";
            _Mod_Check_6.Size = new System.Drawing.Size(177, 19);
            _Mod_Check_6.TabIndex = 5;
            _Mod_Check_6.Tag = "";
            _Mod_Check_6.Text = "Plug-in for ACT! (not visible)";
            _Mod_Check_6.UseVisualStyleBackColor = true;
            _Mod_Check_6.Visible = false;            
            // 
            // Btn_Cmd
            // 
            Btn_Cmd.BackColor = System.Drawing.SystemColors.Control;
            Btn_Cmd.Cursor = System.Windows.Forms.Cursors.Default;
            Btn_Cmd.ForeColor = System.Drawing.SystemColors.ControlText;
            Btn_Cmd.Location = new System.Drawing.Point(167, 319);
            Btn_Cmd.Name = "Btn_Cmd";
            Btn_Cmd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Btn_Cmd.Size = new System.Drawing.Size(80, 25);
            Btn_Cmd.TabIndex = 1;
            Btn_Cmd.Text = "OK";
            Btn_Cmd.UseVisualStyleBackColor = true;            
            Btn_Cmd.Click += new System.EventHandler(this.Btn_Cmd_Click);
            // 
            // groupBox1
            // 
            groupBox1.BackColor = System.Drawing.SystemColors.Control;
            groupBox1.Controls.Add(rdoCanada);
            groupBox1.Controls.Add(rdoUSA);
            groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            groupBox1.Location = new System.Drawing.Point(27, 238);
            groupBox1.Name = "groupBox1";
            groupBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            groupBox1.Size = new System.Drawing.Size(219, 62);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.Text = "Set Product Edition";
            // 
            // rdoCanada
            // 
            rdoCanada.AutoSize = true;
            rdoCanada.ForeColor = System.Drawing.SystemColors.WindowText;
            rdoCanada.Location = new System.Drawing.Point(129, 25);
            rdoCanada.Name = "rdoCanada";
            rdoCanada.Size = new System.Drawing.Size(65, 19);
            rdoCanada.TabIndex = 4;
            rdoCanada.TabStop = true;
            rdoCanada.Text = "Canada";
            rdoCanada.UseVisualStyleBackColor = true;
            // 
            // rdoUSA
            // 
            rdoUSA.AutoSize = true;
            rdoUSA.Checked = true;
            rdoUSA.ForeColor = System.Drawing.SystemColors.WindowText;
            rdoUSA.Location = new System.Drawing.Point(23, 25);
            rdoUSA.Name = "rdoUSA";
            rdoUSA.Size = new System.Drawing.Size(45, 19);
            rdoUSA.TabIndex = 3;
            rdoUSA.TabStop = true;
            rdoUSA.Text = "U.S.";
            rdoUSA.UseVisualStyleBackColor = true;
            // 
            // ModuleSelection
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(272, 362);
            this.Controls.Add(groupBox1);
            this.Controls.Add(Frame2);
            this.Controls.Add(Btn_Cmd);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            Location = new System.Drawing.Point(3, 23);
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "ModuleSelection";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Module Selection";
            Closed += new System.EventHandler(this.ModuleSelection_Closed);
            Load += new System.EventHandler(this.ModuleSelection_Load);
            Frame2.ResumeLayout(false);
            Frame2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Copies the designer fields into Mod_Check by number, so the loops can address them by
        /// module index.
        /// </summary>
        private void InitializeMod_Check()
        {
            Mod_Check[7] = _Mod_Check_7;
            Mod_Check[6] = _Mod_Check_6;
            Mod_Check[5] = _Mod_Check_5;
            Mod_Check[4] = _Mod_Check_4;
            Mod_Check[3] = _Mod_Check_3;
            Mod_Check[2] = _Mod_Check_2;
            Mod_Check[1] = _Mod_Check_1;
            
        }
        #endregion
        #region Default Instance

        public static ModuleSelection DefInstance
        {
            get
            {
                // A closed form is disposed, so reopening after a close builds a fresh form.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new ModuleSelection();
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
        
        #endregion
#region Windows Event Handlers

        private void ModuleSelection_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Frm_Lod_Lite(this, false);

            // A licensed module is shown checked and enabled, and an unlicensed one is shown
            // unchecked and disabled, so the user can clear modules but never add one.
            for (int i = 1; i <= 7; i += 1)
            {
                if (GateKeeper.Modules[i])
                {
                    Mod_Check[i].CheckState = System.Windows.Forms.CheckState.Checked;
                    Mod_Check[i].Enabled = true;
                }
                else
                {
                    Mod_Check[i].CheckState = System.Windows.Forms.CheckState.Unchecked;
                    Mod_Check[i].Enabled = false;
                }
            }
            string sProductRegistryValue = RegistryIO.GetProductValueFromRegistry(RegistryIO.RegistryItems.ProductRegion);
            // Any stored value other than exactly "Canada", including a missing one, selects U.S.
            rdoCanada.Checked = sProductRegistryValue == "Canada";
            rdoUSA.Checked = !rdoCanada.Checked;

            string QASetupConfigFile = System.IO.Path.Combine(PathHelper.CommonApplicationDataFolderSQL, "QA.txt");
            // Without QA.txt, the edition group is hidden and the layout closes the gap; with a
            // group height of 62 and a dpiFactor of 1.0, the button and the form move up by 82
            // pixels.
            if (!System.IO.File.Exists(QASetupConfigFile))
            {
                groupBox1.Visible = false;
                int movedHeight = groupBox1.Height + (int)(20 * GlobalConstants.dpiFactor);
                Btn_Cmd.Top -= movedHeight;
                this.Height -= movedHeight;
            }
        }
        
        private void ModuleSelection_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
        }
        
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Eight slots mirror Mod_Check, so indexes 1 to 7 are used and slot 0 stays false.
                bool[] saModules = new bool[8];
                string text;

                for (int i = 1; i <= 7; i += 1)
                {
                    // An indeterminate box counts as selected, since only Unchecked gives false.
                    saModules[i] = Mod_Check[i].CheckState != CheckState.Unchecked;
                }
                if (rdoCanada.Checked)
                {
                    GateKeeper.SetProductEdition(ProductEdition.Canada);

                    // With a database, the company's Canada date format is applied; otherwise the
                    // format falls back to the fixed "CA" setting.
                    if (DatabaseConnection.singleton.Database != null)
                    {
                        Date.SetCompanyCanadaDateFormat();
                    }
                    else
                    {
                        MBDate.SetDateFormat("CA");
                    }
                }
                else
                {
                    GateKeeper.SetProductEdition(ProductEdition.UnitedStates);
                    MBDate.SetDateFormat("US");
                }

                // The value read through the open connection becomes LedgerProps.FiscalYearEnd,
                // whichever edition was chosen.
                var fscyrdVal = MiddleMan.GetField(conn,"lgrset","fscyrd", "", "");
                LedgerProps.FiscalYearEnd = fscyrdVal;

                // The decrypted text is passed by reference together with the user's selections,
                // so the rebuilt module arrays reflect the boxes that were left checked.
                text = GateKeeper.GK_Decrypt_File();
                if (!GateKeeper.GK_Build_Arrays(ref text, saModules))
                {
                    // Only a message is shown here, and the form still closes below.
                    MBMessageBox.mbMsgBox(string.Format("Unable to continue. The {0} file is not valid.", PathHelper.GatekeeperFileName));
                }
                
                // This runs on both the success and the failure path, and the connection is
                // disposed as the using block ends.
                Close();
            }
        }

        #endregion
    }
}
