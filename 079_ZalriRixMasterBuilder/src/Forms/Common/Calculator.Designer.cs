#pragma warning disable 1591

namespace ZalriRix.MasterBuilder.Forms.Common
{
    partial class Calculator
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Calculator));
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            _Check_3 = new System.Windows.Forms.Button();
            _Check_2 = new System.Windows.Forms.Button();
            _Check_1 = new System.Windows.Forms.Button();
            _key_23 = new System.Windows.Forms.Button();
            _key_22 = new System.Windows.Forms.Button();
            _key_21 = new System.Windows.Forms.Button();
            MainMenu1 = new System.Windows.Forms.MenuStrip();
            Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_Conversions_0 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_StandardConv = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_StdLength = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdL_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdL_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdL_3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdL_4 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdL_5 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdL_6 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdL_7 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdL_8 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdL_9 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdL_10 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_StdArea = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdA_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdA_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdA_3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdA_4 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdA_5 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdA_6 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdA_7 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdA_8 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdA_9 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdA_10 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdA_11 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_StdCubic = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdC_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdC_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdC_3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdC_4 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_StdWeight = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdW_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdW_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdW_3 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_StdFluid = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdF_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdF_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdF_3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_StdF_4 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMtr_0 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_UStoMLength = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoML_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoML_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoML_3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoML_4 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_UStoMArea = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMA_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMA_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMA_3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMA_4 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMA_5 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMA_6 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_UStoMCubic = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMC_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMC_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMC_3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMC_4 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_UStoMWeight = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMW_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMW_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMW_3 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_UStoMFluid = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMF_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMF_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMF_3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMF_4 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMF_5 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_UStoMF_6 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_MtrtoUS = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_MtoUSLength = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSL_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSL_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSL_3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSL_4 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_MtoUSArea = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSA_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSA_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSA_3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSA_4 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSA_5 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_MtoUSCubic = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSC_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSC_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSC_3 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_MtoUSWeight = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSW_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSW_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSW_3 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_MtoUSFluid = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSF_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSF_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_MtoUSF_3 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Pitch = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_4 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_5 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_6 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_7 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_8 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_9 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_10 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_11 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_12 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_13 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_14 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_15 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_16 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_17 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_18 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_19 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst_20 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Pitch2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst2_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst2_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst2_3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst2_4 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst2_5 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst2_6 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst2_7 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst2_8 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst2_9 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst2_10 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst2_11 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst2_12 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Pitch3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_1 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_2 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_3 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_4 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_5 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_6 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_7 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_8 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_9 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_10 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_11 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_12 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_13 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_14 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_15 = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_PitchLst3_16 = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            _Option1_5 = new System.Windows.Forms.RadioButton();
            Entry = new CodePort.Controls.VbxTextBox();
            Command1 = new System.Windows.Forms.Button();
            _Insrt_3 = new System.Windows.Forms.Button();
            _Insrt_2 = new System.Windows.Forms.Button();
            _Insrt_1 = new System.Windows.Forms.Button();
            _key_27 = new System.Windows.Forms.Button();
            _key_20 = new System.Windows.Forms.Button();
            _key_24 = new System.Windows.Forms.Button();
            _key_19 = new System.Windows.Forms.Button();
            _key_18 = new System.Windows.Forms.Button();
            _key_17 = new System.Windows.Forms.Button();
            _key_16 = new System.Windows.Forms.Button();
            _key_15 = new System.Windows.Forms.Button();
            _key_14 = new System.Windows.Forms.Button();
            _key_13 = new System.Windows.Forms.Button();
            _key_12 = new System.Windows.Forms.Button();
            _key_11 = new System.Windows.Forms.Button();
            _key_10 = new System.Windows.Forms.Button();
            _key_9 = new System.Windows.Forms.Button();
            _key_8 = new System.Windows.Forms.Button();
            _key_7 = new System.Windows.Forms.Button();
            _key_6 = new System.Windows.Forms.Button();
            _key_5 = new System.Windows.Forms.Button();
            _key_4 = new System.Windows.Forms.Button();
            _key_3 = new System.Windows.Forms.Button();
            _key_2 = new System.Windows.Forms.Button();
            _key_1 = new System.Windows.Forms.Button();
            _key_0 = new System.Windows.Forms.Button();
            _Option1_4 = new System.Windows.Forms.RadioButton();
            _Option1_3 = new System.Windows.Forms.RadioButton();
            _Option1_2 = new System.Windows.Forms.RadioButton();
            _Option1_1 = new System.Windows.Forms.RadioButton();
            _Option1_0 = new System.Windows.Forms.RadioButton();
            Grid1 = new UIManagement.MBGrid();
            Label1 = new System.Windows.Forms.Label();
            Label10 = new System.Windows.Forms.Label();
            Memory = new System.Windows.Forms.Label();
            Total = new System.Windows.Forms.Label();
            MainMenu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Check_3
            // 
            _Check_3.BackColor = System.Drawing.SystemColors.Control;
            _Check_3.Cursor = System.Windows.Forms.Cursors.Default;
            _Check_3.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check_3.Image = ((System.Drawing.Image)(resources.GetObject("_Check_3.Image")));
            _Check_3.Location = new System.Drawing.Point(323, 263);
            _Check_3.Name = "_Check_3";
            _Check_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check_3.Size = new System.Drawing.Size(22, 21);
            _Check_3.TabIndex = 39;
            _Check_3.TabStop = false;
            _Check_3.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            _Check_3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            ToolTip1.SetToolTip(_Check_3, "Select Entry Value");
            _Check_3.UseVisualStyleBackColor = false;
            _Check_3.Click += new System.EventHandler(Check_Click);
            // 
            // _Check_2
            // 
            _Check_2.BackColor = System.Drawing.SystemColors.Control;
            _Check_2.Cursor = System.Windows.Forms.Cursors.Default;
            _Check_2.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check_2.Image = ((System.Drawing.Image)(resources.GetObject("_Check_2.Image")));
            _Check_2.Location = new System.Drawing.Point(323, 234);
            _Check_2.Name = "_Check_2";
            _Check_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check_2.Size = new System.Drawing.Size(22, 21);
            _Check_2.TabIndex = 38;
            _Check_2.TabStop = false;
            _Check_2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            _Check_2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            ToolTip1.SetToolTip(_Check_2, "Select Memory Value");
            _Check_2.UseVisualStyleBackColor = false;
            _Check_2.Click += new System.EventHandler(Check_Click);
            // 
            // _Check_1
            // 
            _Check_1.BackColor = System.Drawing.SystemColors.Control;
            _Check_1.Cursor = System.Windows.Forms.Cursors.Default;
            _Check_1.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check_1.Image = ((System.Drawing.Image)(resources.GetObject("_Check_1.Image")));
            _Check_1.Location = new System.Drawing.Point(323, 205);
            _Check_1.Name = "_Check_1";
            _Check_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check_1.Size = new System.Drawing.Size(22, 21);
            _Check_1.TabIndex = 37;
            _Check_1.TabStop = false;
            _Check_1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            _Check_1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            ToolTip1.SetToolTip(_Check_1, "Select Total Value");
            _Check_1.UseVisualStyleBackColor = false;
            _Check_1.Click += new System.EventHandler(Check_Click);
            // 
            // _key_23
            // 
            _key_23.BackColor = System.Drawing.SystemColors.Control;
            _key_23.Cursor = System.Windows.Forms.Cursors.Default;
            _key_23.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_23.Location = new System.Drawing.Point(298, 263);
            _key_23.Name = "_key_23";
            _key_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_23.Size = new System.Drawing.Size(22, 21);
            _key_23.TabIndex = 35;
            _key_23.TabStop = false;
            _key_23.Text = "X";
            ToolTip1.SetToolTip(_key_23, "Clear Entry");
            _key_23.UseVisualStyleBackColor = false;
            _key_23.Click += new System.EventHandler(key_Click);
            _key_23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_22
            // 
            _key_22.BackColor = System.Drawing.SystemColors.Control;
            _key_22.Cursor = System.Windows.Forms.Cursors.Default;
            _key_22.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_22.Location = new System.Drawing.Point(298, 234);
            _key_22.Name = "_key_22";
            _key_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_22.Size = new System.Drawing.Size(22, 21);
            _key_22.TabIndex = 34;
            _key_22.TabStop = false;
            _key_22.Text = "X";
            ToolTip1.SetToolTip(_key_22, "Clear Memory");
            _key_22.UseVisualStyleBackColor = false;
            _key_22.Click += new System.EventHandler(key_Click);
            _key_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_21
            // 
            _key_21.BackColor = System.Drawing.SystemColors.Control;
            _key_21.Cursor = System.Windows.Forms.Cursors.Default;
            _key_21.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _key_21.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_21.Location = new System.Drawing.Point(298, 205);
            _key_21.Name = "_key_21";
            _key_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_21.Size = new System.Drawing.Size(22, 21);
            _key_21.TabIndex = 33;
            _key_21.TabStop = false;
            _key_21.Text = "X";
            ToolTip1.SetToolTip(_key_21, "Clear Total");
            _key_21.UseVisualStyleBackColor = false;
            _key_21.Click += new System.EventHandler(key_Click);
            _key_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // MainMenu1
            // 
            MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_File, _Mnu_Conversions_0, Mnu_Help });
            MainMenu1.Location = new System.Drawing.Point(0, 0);
            MainMenu1.Name = "MainMenu1";
            MainMenu1.Size = new System.Drawing.Size(366, 24);
            MainMenu1.TabIndex = 45;
            // 
            // Mnu_File
            // 
            Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Exit });
            Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_File.Name = "Mnu_File";
            Mnu_File.Size = new System.Drawing.Size(37, 20);
            Mnu_File.Text = "&File";
            // 
            // Mnu_Exit
            // 
            Mnu_Exit.Name = "Mnu_Exit";
            Mnu_Exit.Size = new System.Drawing.Size(152, 22);
            Mnu_Exit.Text = "E&xit";
            Mnu_Exit.Click += new System.EventHandler(Mnu_Exit_Click);
            // 
            // _Mnu_Conversions_0
            // 
            _Mnu_Conversions_0.BackColor = System.Drawing.SystemColors.Control;
            _Mnu_Conversions_0.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_StandardConv, _Mnu_UStoMtr_0, Mnu_MtrtoUS, Mnu_Pitch, Mnu_Pitch2, Mnu_Pitch3 });
            _Mnu_Conversions_0.ForeColor = System.Drawing.SystemColors.ControlText;
            _Mnu_Conversions_0.Name = "_Mnu_Conversions_0";
            _Mnu_Conversions_0.Size = new System.Drawing.Size(84, 20);
            _Mnu_Conversions_0.Text = "&Conversions";
            // 
            // Mnu_StandardConv
            // 
            Mnu_StandardConv.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_StdLength, Mnu_StdArea, Mnu_StdCubic, Mnu_StdWeight, Mnu_StdFluid });
            Mnu_StandardConv.Name = "Mnu_StandardConv";
            Mnu_StandardConv.Size = new System.Drawing.Size(157, 22);
            Mnu_StandardConv.Text = "&Standard";
            // 
            // Mnu_StdLength
            // 
            Mnu_StdLength.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_StdL_1, _Mnu_StdL_2, _Mnu_StdL_3, _Mnu_StdL_4, _Mnu_StdL_5, _Mnu_StdL_6, _Mnu_StdL_7, _Mnu_StdL_8, _Mnu_StdL_9, _Mnu_StdL_10 });
            Mnu_StdLength.Name = "Mnu_StdLength";
            Mnu_StdLength.Size = new System.Drawing.Size(173, 22);
            Mnu_StdLength.Text = "&Length or Distance";
            // 
            // _Mnu_StdL_1
            // 
            _Mnu_StdL_1.Name = "_Mnu_StdL_1";
            _Mnu_StdL_1.Size = new System.Drawing.Size(159, 22);
            _Mnu_StdL_1.Text = "&Feet To Inches";
            _Mnu_StdL_1.Click += new System.EventHandler(Mnu_StdL_Click);
            // 
            // _Mnu_StdL_2
            // 
            _Mnu_StdL_2.Name = "_Mnu_StdL_2";
            _Mnu_StdL_2.Size = new System.Drawing.Size(159, 22);
            _Mnu_StdL_2.Text = "&Inches To Feet";
            _Mnu_StdL_2.Click += new System.EventHandler(Mnu_StdL_Click);
            // 
            // _Mnu_StdL_3
            // 
            _Mnu_StdL_3.Name = "_Mnu_StdL_3";
            _Mnu_StdL_3.Size = new System.Drawing.Size(159, 22);
            _Mnu_StdL_3.Text = "&Yards to Feet ";
            _Mnu_StdL_3.Click += new System.EventHandler(Mnu_StdL_Click);
            // 
            // _Mnu_StdL_4
            // 
            _Mnu_StdL_4.Name = "_Mnu_StdL_4";
            _Mnu_StdL_4.Size = new System.Drawing.Size(159, 22);
            _Mnu_StdL_4.Text = "F&eet to Yards";
            _Mnu_StdL_4.Click += new System.EventHandler(Mnu_StdL_Click);
            // 
            // _Mnu_StdL_5
            // 
            _Mnu_StdL_5.Name = "_Mnu_StdL_5";
            _Mnu_StdL_5.Size = new System.Drawing.Size(159, 22);
            _Mnu_StdL_5.Text = "&Rods to Feet";
            _Mnu_StdL_5.Click += new System.EventHandler(Mnu_StdL_Click);
            // 
            // _Mnu_StdL_6
            // 
            _Mnu_StdL_6.Name = "_Mnu_StdL_6";
            _Mnu_StdL_6.Size = new System.Drawing.Size(159, 22);
            _Mnu_StdL_6.Text = "Feet to R&ods";
            _Mnu_StdL_6.Click += new System.EventHandler(Mnu_StdL_Click);
            // 
            // _Mnu_StdL_7
            // 
            _Mnu_StdL_7.Name = "_Mnu_StdL_7";
            _Mnu_StdL_7.Size = new System.Drawing.Size(159, 22);
            _Mnu_StdL_7.Text = "F&urlongs to Feet";
            _Mnu_StdL_7.Click += new System.EventHandler(Mnu_StdL_Click);
            // 
            // _Mnu_StdL_8
            // 
            _Mnu_StdL_8.Name = "_Mnu_StdL_8";
            _Mnu_StdL_8.Size = new System.Drawing.Size(159, 22);
            _Mnu_StdL_8.Text = "Feet to Fur&longs";
            _Mnu_StdL_8.Click += new System.EventHandler(Mnu_StdL_Click);
            // 
            // _Mnu_StdL_9
            // 
            _Mnu_StdL_9.Name = "_Mnu_StdL_9";
            _Mnu_StdL_9.Size = new System.Drawing.Size(159, 22);
            _Mnu_StdL_9.Text = "&Miles to Feet";
            _Mnu_StdL_9.Click += new System.EventHandler(Mnu_StdL_Click);
            // 
            // _Mnu_StdL_10
            // 
            _Mnu_StdL_10.Name = "_Mnu_StdL_10";
            _Mnu_StdL_10.Size = new System.Drawing.Size(159, 22);
            _Mnu_StdL_10.Text = "Feet to Mile&s";
            _Mnu_StdL_10.Click += new System.EventHandler(Mnu_StdL_Click);
            // 
            // Mnu_StdArea
            // 
            Mnu_StdArea.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_StdA_1, _Mnu_StdA_2, _Mnu_StdA_3, _Mnu_StdA_4, _Mnu_StdA_5, _Mnu_StdA_6, _Mnu_StdA_7, _Mnu_StdA_8, _Mnu_StdA_9, _Mnu_StdA_10, _Mnu_StdA_11 });
            Mnu_StdArea.Name = "Mnu_StdArea";
            Mnu_StdArea.Size = new System.Drawing.Size(173, 22);
            Mnu_StdArea.Text = "&Area";
            // 
            // _Mnu_StdA_1
            // 
            _Mnu_StdA_1.Name = "_Mnu_StdA_1";
            _Mnu_StdA_1.Size = new System.Drawing.Size(232, 22);
            _Mnu_StdA_1.Text = "Square &Inches to Square Ft";
            _Mnu_StdA_1.Click += new System.EventHandler(Mnu_StdA_Click);
            // 
            // _Mnu_StdA_2
            // 
            _Mnu_StdA_2.Name = "_Mnu_StdA_2";
            _Mnu_StdA_2.Size = new System.Drawing.Size(232, 22);
            _Mnu_StdA_2.Text = "Square &Ft to Square Inches";
            _Mnu_StdA_2.Click += new System.EventHandler(Mnu_StdA_Click);
            // 
            // _Mnu_StdA_3
            // 
            _Mnu_StdA_3.Name = "_Mnu_StdA_3";
            _Mnu_StdA_3.Size = new System.Drawing.Size(232, 22);
            _Mnu_StdA_3.Text = "Square Ft to Square &Yards";
            _Mnu_StdA_3.Click += new System.EventHandler(Mnu_StdA_Click);
            // 
            // _Mnu_StdA_4
            // 
            _Mnu_StdA_4.Name = "_Mnu_StdA_4";
            _Mnu_StdA_4.Size = new System.Drawing.Size(232, 22);
            _Mnu_StdA_4.Text = "Square Y&ards to Square Ft";
            _Mnu_StdA_4.Click += new System.EventHandler(Mnu_StdA_Click);
            // 
            // _Mnu_StdA_5
            // 
            _Mnu_StdA_5.Name = "_Mnu_StdA_5";
            _Mnu_StdA_5.Size = new System.Drawing.Size(232, 22);
            _Mnu_StdA_5.Text = "Square Ya&rds to Square Inches";
            _Mnu_StdA_5.Click += new System.EventHandler(Mnu_StdA_Click);
            // 
            // _Mnu_StdA_6
            // 
            _Mnu_StdA_6.Name = "_Mnu_StdA_6";
            _Mnu_StdA_6.Size = new System.Drawing.Size(232, 22);
            _Mnu_StdA_6.Text = "Square Inches to Square Yar&ds";
            _Mnu_StdA_6.Click += new System.EventHandler(Mnu_StdA_Click);
            // 
            // _Mnu_StdA_7
            // 
            _Mnu_StdA_7.Name = "_Mnu_StdA_7";
            _Mnu_StdA_7.Size = new System.Drawing.Size(232, 22);
            _Mnu_StdA_7.Text = "A&cres to Square Ft";
            _Mnu_StdA_7.Click += new System.EventHandler(Mnu_StdA_Click);
            // 
            // _Mnu_StdA_8
            // 
            _Mnu_StdA_8.Name = "_Mnu_StdA_8";
            _Mnu_StdA_8.Size = new System.Drawing.Size(232, 22);
            _Mnu_StdA_8.Text = "Square F&t to Acres ";
            _Mnu_StdA_8.Click += new System.EventHandler(Mnu_StdA_Click);
            // 
            // _Mnu_StdA_9
            // 
            _Mnu_StdA_9.Name = "_Mnu_StdA_9";
            _Mnu_StdA_9.Size = new System.Drawing.Size(232, 22);
            _Mnu_StdA_9.Text = "Square &Miles to Square Ft ";
            _Mnu_StdA_9.Click += new System.EventHandler(Mnu_StdA_Click);
            // 
            // _Mnu_StdA_10
            // 
            _Mnu_StdA_10.Name = "_Mnu_StdA_10";
            _Mnu_StdA_10.Size = new System.Drawing.Size(232, 22);
            _Mnu_StdA_10.Text = "Square Ft to Square Mi&les ";
            _Mnu_StdA_10.Click += new System.EventHandler(Mnu_StdA_Click);
            // 
            // _Mnu_StdA_11
            // 
            _Mnu_StdA_11.Name = "_Mnu_StdA_11";
            _Mnu_StdA_11.Size = new System.Drawing.Size(232, 22);
            _Mnu_StdA_11.Text = "S&quare Foot To Square (10x10)";
            _Mnu_StdA_11.Click += new System.EventHandler(Mnu_StdA_Click);
            // 
            // Mnu_StdCubic
            // 
            Mnu_StdCubic.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_StdC_1, _Mnu_StdC_2, _Mnu_StdC_3, _Mnu_StdC_4 });
            Mnu_StdCubic.Name = "Mnu_StdCubic";
            Mnu_StdCubic.Size = new System.Drawing.Size(173, 22);
            Mnu_StdCubic.Text = "&Cubic Measure";
            // 
            // _Mnu_StdC_1
            // 
            _Mnu_StdC_1.Name = "_Mnu_StdC_1";
            _Mnu_StdC_1.Size = new System.Drawing.Size(215, 22);
            _Mnu_StdC_1.Text = "Cubic &Inches to Cubic Feet";
            _Mnu_StdC_1.Click += new System.EventHandler(Mnu_StdC_Click);
            // 
            // _Mnu_StdC_2
            // 
            _Mnu_StdC_2.Name = "_Mnu_StdC_2";
            _Mnu_StdC_2.Size = new System.Drawing.Size(215, 22);
            _Mnu_StdC_2.Text = "Cubic &Feet to Cubic Inches";
            _Mnu_StdC_2.Click += new System.EventHandler(Mnu_StdC_Click);
            // 
            // _Mnu_StdC_3
            // 
            _Mnu_StdC_3.Name = "_Mnu_StdC_3";
            _Mnu_StdC_3.Size = new System.Drawing.Size(215, 22);
            _Mnu_StdC_3.Text = "Cubic Feet to Cubic &Yards";
            _Mnu_StdC_3.Click += new System.EventHandler(Mnu_StdC_Click);
            // 
            // _Mnu_StdC_4
            // 
            _Mnu_StdC_4.Name = "_Mnu_StdC_4";
            _Mnu_StdC_4.Size = new System.Drawing.Size(215, 22);
            _Mnu_StdC_4.Text = "Cubic Y&ards to Cubic Feet";
            _Mnu_StdC_4.Click += new System.EventHandler(Mnu_StdC_Click);
            // 
            // Mnu_StdWeight
            // 
            Mnu_StdWeight.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_StdW_1, _Mnu_StdW_2, _Mnu_StdW_3 });
            Mnu_StdWeight.Name = "Mnu_StdWeight";
            Mnu_StdWeight.Size = new System.Drawing.Size(173, 22);
            Mnu_StdWeight.Text = "&Weight";
            // 
            // _Mnu_StdW_1
            // 
            _Mnu_StdW_1.Name = "_Mnu_StdW_1";
            _Mnu_StdW_1.Size = new System.Drawing.Size(187, 22);
            _Mnu_StdW_1.Text = "&Pounds to Ounces";
            _Mnu_StdW_1.Click += new System.EventHandler(Mnu_StdW_Click);
            // 
            // _Mnu_StdW_2
            // 
            _Mnu_StdW_2.Name = "_Mnu_StdW_2";
            _Mnu_StdW_2.Size = new System.Drawing.Size(187, 22);
            _Mnu_StdW_2.Text = "&Short Tons to Pounds";
            _Mnu_StdW_2.Click += new System.EventHandler(Mnu_StdW_Click);
            // 
            // _Mnu_StdW_3
            // 
            _Mnu_StdW_3.Name = "_Mnu_StdW_3";
            _Mnu_StdW_3.Size = new System.Drawing.Size(187, 22);
            _Mnu_StdW_3.Text = "&Long Tons to Pounds";
            _Mnu_StdW_3.Click += new System.EventHandler(Mnu_StdW_Click);
            // 
            // Mnu_StdFluid
            // 
            Mnu_StdFluid.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_StdF_1, _Mnu_StdF_2, _Mnu_StdF_3, _Mnu_StdF_4 });
            Mnu_StdFluid.Name = "Mnu_StdFluid";
            Mnu_StdFluid.Size = new System.Drawing.Size(173, 22);
            Mnu_StdFluid.Text = "&Fluid Volume";
            // 
            // _Mnu_StdF_1
            // 
            _Mnu_StdF_1.Name = "_Mnu_StdF_1";
            _Mnu_StdF_1.Size = new System.Drawing.Size(165, 22);
            _Mnu_StdF_1.Text = "&Cups to Ounces";
            _Mnu_StdF_1.Click += new System.EventHandler(Mnu_StdF_Click);
            // 
            // _Mnu_StdF_2
            // 
            _Mnu_StdF_2.Name = "_Mnu_StdF_2";
            _Mnu_StdF_2.Size = new System.Drawing.Size(165, 22);
            _Mnu_StdF_2.Text = "&Pints to Cups";
            _Mnu_StdF_2.Click += new System.EventHandler(Mnu_StdF_Click);
            // 
            // _Mnu_StdF_3
            // 
            _Mnu_StdF_3.Name = "_Mnu_StdF_3";
            _Mnu_StdF_3.Size = new System.Drawing.Size(165, 22);
            _Mnu_StdF_3.Text = "&Quarts to Pints";
            _Mnu_StdF_3.Click += new System.EventHandler(Mnu_StdF_Click);
            // 
            // _Mnu_StdF_4
            // 
            _Mnu_StdF_4.Name = "_Mnu_StdF_4";
            _Mnu_StdF_4.Size = new System.Drawing.Size(165, 22);
            _Mnu_StdF_4.Text = "&Gallons to Quarts";
            _Mnu_StdF_4.Click += new System.EventHandler(Mnu_StdF_Click);
            // 
            // _Mnu_UStoMtr_0
            // 
            _Mnu_UStoMtr_0.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_UStoMLength, Mnu_UStoMArea, Mnu_UStoMCubic, Mnu_UStoMWeight, Mnu_UStoMFluid });
            _Mnu_UStoMtr_0.Name = "_Mnu_UStoMtr_0";
            _Mnu_UStoMtr_0.Size = new System.Drawing.Size(157, 22);
            _Mnu_UStoMtr_0.Text = "&U.S. to Metric";
            // 
            // Mnu_UStoMLength
            // 
            Mnu_UStoMLength.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_UStoML_1, _Mnu_UStoML_2, _Mnu_UStoML_3, _Mnu_UStoML_4 });
            Mnu_UStoMLength.Name = "Mnu_UStoMLength";
            Mnu_UStoMLength.Size = new System.Drawing.Size(173, 22);
            Mnu_UStoMLength.Text = "&Length or Distance";
            // 
            // _Mnu_UStoML_1
            // 
            _Mnu_UStoML_1.Name = "_Mnu_UStoML_1";
            _Mnu_UStoML_1.Size = new System.Drawing.Size(175, 22);
            _Mnu_UStoML_1.Text = "&Inches to Cm";
            _Mnu_UStoML_1.Click += new System.EventHandler(Mnu_UStoML_Click);
            // 
            // _Mnu_UStoML_2
            // 
            _Mnu_UStoML_2.Name = "_Mnu_UStoML_2";
            _Mnu_UStoML_2.Size = new System.Drawing.Size(175, 22);
            _Mnu_UStoML_2.Text = "&Feet to Meters";
            _Mnu_UStoML_2.Click += new System.EventHandler(Mnu_UStoML_Click);
            // 
            // _Mnu_UStoML_3
            // 
            _Mnu_UStoML_3.Name = "_Mnu_UStoML_3";
            _Mnu_UStoML_3.Size = new System.Drawing.Size(175, 22);
            _Mnu_UStoML_3.Text = "&Yards to Meters";
            _Mnu_UStoML_3.Click += new System.EventHandler(Mnu_UStoML_Click);
            // 
            // _Mnu_UStoML_4
            // 
            _Mnu_UStoML_4.Name = "_Mnu_UStoML_4";
            _Mnu_UStoML_4.Size = new System.Drawing.Size(175, 22);
            _Mnu_UStoML_4.Text = "&Miles to Kilometers";
            _Mnu_UStoML_4.Click += new System.EventHandler(Mnu_UStoML_Click);
            // 
            // Mnu_UStoMArea
            // 
            Mnu_UStoMArea.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_UStoMA_1, _Mnu_UStoMA_2, _Mnu_UStoMA_3, _Mnu_UStoMA_4, _Mnu_UStoMA_5, _Mnu_UStoMA_6 });
            Mnu_UStoMArea.Name = "Mnu_UStoMArea";
            Mnu_UStoMArea.Size = new System.Drawing.Size(173, 22);
            Mnu_UStoMArea.Text = "&Area";
            // 
            // _Mnu_UStoMA_1
            // 
            _Mnu_UStoMA_1.Name = "_Mnu_UStoMA_1";
            _Mnu_UStoMA_1.Size = new System.Drawing.Size(253, 22);
            _Mnu_UStoMA_1.Text = "Square &Inches to Square Cm";
            _Mnu_UStoMA_1.Click += new System.EventHandler(Mnu_UStoMA_Click);
            // 
            // _Mnu_UStoMA_2
            // 
            _Mnu_UStoMA_2.Name = "_Mnu_UStoMA_2";
            _Mnu_UStoMA_2.Size = new System.Drawing.Size(253, 22);
            _Mnu_UStoMA_2.Text = "Square &Feet to Square Cm";
            _Mnu_UStoMA_2.Click += new System.EventHandler(Mnu_UStoMA_Click);
            // 
            // _Mnu_UStoMA_3
            // 
            _Mnu_UStoMA_3.Name = "_Mnu_UStoMA_3";
            _Mnu_UStoMA_3.Size = new System.Drawing.Size(253, 22);
            _Mnu_UStoMA_3.Text = "Square F&eet to Square Meters";
            _Mnu_UStoMA_3.Click += new System.EventHandler(Mnu_UStoMA_Click);
            // 
            // _Mnu_UStoMA_4
            // 
            _Mnu_UStoMA_4.Name = "_Mnu_UStoMA_4";
            _Mnu_UStoMA_4.Size = new System.Drawing.Size(253, 22);
            _Mnu_UStoMA_4.Text = "Square &Yards to Square Meters";
            _Mnu_UStoMA_4.Click += new System.EventHandler(Mnu_UStoMA_Click);
            // 
            // _Mnu_UStoMA_5
            // 
            _Mnu_UStoMA_5.Name = "_Mnu_UStoMA_5";
            _Mnu_UStoMA_5.Size = new System.Drawing.Size(253, 22);
            _Mnu_UStoMA_5.Text = "&Acres to Square Meters";
            _Mnu_UStoMA_5.Click += new System.EventHandler(Mnu_UStoMA_Click);
            // 
            // _Mnu_UStoMA_6
            // 
            _Mnu_UStoMA_6.Name = "_Mnu_UStoMA_6";
            _Mnu_UStoMA_6.Size = new System.Drawing.Size(253, 22);
            _Mnu_UStoMA_6.Text = "Square &Miles to Square Kilometers";
            _Mnu_UStoMA_6.Click += new System.EventHandler(Mnu_UStoMA_Click);
            // 
            // Mnu_UStoMCubic
            // 
            Mnu_UStoMCubic.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_UStoMC_1, _Mnu_UStoMC_2, _Mnu_UStoMC_3, _Mnu_UStoMC_4 });
            Mnu_UStoMCubic.Name = "Mnu_UStoMCubic";
            Mnu_UStoMCubic.Size = new System.Drawing.Size(173, 22);
            Mnu_UStoMCubic.Text = "&Cubic Measure";
            // 
            // _Mnu_UStoMC_1
            // 
            _Mnu_UStoMC_1.Name = "_Mnu_UStoMC_1";
            _Mnu_UStoMC_1.Size = new System.Drawing.Size(223, 22);
            _Mnu_UStoMC_1.Text = "Cubic &Inches to Cubic Cm";
            _Mnu_UStoMC_1.Click += new System.EventHandler(Mnu_UStoMC_Click);
            // 
            // _Mnu_UStoMC_2
            // 
            _Mnu_UStoMC_2.Name = "_Mnu_UStoMC_2";
            _Mnu_UStoMC_2.Size = new System.Drawing.Size(223, 22);
            _Mnu_UStoMC_2.Text = "Cubic &Feet to Cubic Cm";
            _Mnu_UStoMC_2.Click += new System.EventHandler(Mnu_UStoMC_Click);
            // 
            // _Mnu_UStoMC_3
            // 
            _Mnu_UStoMC_3.Name = "_Mnu_UStoMC_3";
            _Mnu_UStoMC_3.Size = new System.Drawing.Size(223, 22);
            _Mnu_UStoMC_3.Text = "Cubic F&eet to Cubic Meters";
            _Mnu_UStoMC_3.Click += new System.EventHandler(Mnu_UStoMC_Click);
            // 
            // _Mnu_UStoMC_4
            // 
            _Mnu_UStoMC_4.Name = "_Mnu_UStoMC_4";
            _Mnu_UStoMC_4.Size = new System.Drawing.Size(223, 22);
            _Mnu_UStoMC_4.Text = "Cubic &Yards to Cubic Meters";
            _Mnu_UStoMC_4.Click += new System.EventHandler(Mnu_UStoMC_Click);
            // 
            // Mnu_UStoMWeight
            // 
            Mnu_UStoMWeight.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_UStoMW_1, _Mnu_UStoMW_2, _Mnu_UStoMW_3 });
            Mnu_UStoMWeight.Name = "Mnu_UStoMWeight";
            Mnu_UStoMWeight.Size = new System.Drawing.Size(173, 22);
            Mnu_UStoMWeight.Text = "&Weight";
            // 
            // _Mnu_UStoMW_1
            // 
            _Mnu_UStoMW_1.Name = "_Mnu_UStoMW_1";
            _Mnu_UStoMW_1.Size = new System.Drawing.Size(165, 22);
            _Mnu_UStoMW_1.Text = "&Ounces to Grams";
            _Mnu_UStoMW_1.Click += new System.EventHandler(Mnu_UStoMW_Click);
            // 
            // _Mnu_UStoMW_2
            // 
            _Mnu_UStoMW_2.Name = "_Mnu_UStoMW_2";
            _Mnu_UStoMW_2.Size = new System.Drawing.Size(165, 22);
            _Mnu_UStoMW_2.Text = "&Pounds to Kg";
            _Mnu_UStoMW_2.Click += new System.EventHandler(Mnu_UStoMW_Click);
            // 
            // _Mnu_UStoMW_3
            // 
            _Mnu_UStoMW_3.Name = "_Mnu_UStoMW_3";
            _Mnu_UStoMW_3.Size = new System.Drawing.Size(165, 22);
            _Mnu_UStoMW_3.Text = "&Short Tons to Kg";
            _Mnu_UStoMW_3.Click += new System.EventHandler(Mnu_UStoMW_Click);
            // 
            // Mnu_UStoMFluid
            // 
            Mnu_UStoMFluid.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_UStoMF_1, _Mnu_UStoMF_2, _Mnu_UStoMF_3, _Mnu_UStoMF_4, _Mnu_UStoMF_5, _Mnu_UStoMF_6 });
            Mnu_UStoMFluid.Name = "Mnu_UStoMFluid";
            Mnu_UStoMFluid.Size = new System.Drawing.Size(173, 22);
            Mnu_UStoMFluid.Text = "&Fluid Volume";
            // 
            // _Mnu_UStoMF_1
            // 
            _Mnu_UStoMF_1.Name = "_Mnu_UStoMF_1";
            _Mnu_UStoMF_1.Size = new System.Drawing.Size(172, 22);
            _Mnu_UStoMF_1.Text = "&Fluid ounces to ml";
            _Mnu_UStoMF_1.Click += new System.EventHandler(Mnu_UStoMF_Click);
            // 
            // _Mnu_UStoMF_2
            // 
            _Mnu_UStoMF_2.Name = "_Mnu_UStoMF_2";
            _Mnu_UStoMF_2.Size = new System.Drawing.Size(172, 22);
            _Mnu_UStoMF_2.Text = "&Cups to ml";
            _Mnu_UStoMF_2.Click += new System.EventHandler(Mnu_UStoMF_Click);
            // 
            // _Mnu_UStoMF_3
            // 
            _Mnu_UStoMF_3.Name = "_Mnu_UStoMF_3";
            _Mnu_UStoMF_3.Size = new System.Drawing.Size(172, 22);
            _Mnu_UStoMF_3.Text = "&Pints to ml";
            _Mnu_UStoMF_3.Click += new System.EventHandler(Mnu_UStoMF_Click);
            // 
            // _Mnu_UStoMF_4
            // 
            _Mnu_UStoMF_4.Name = "_Mnu_UStoMF_4";
            _Mnu_UStoMF_4.Size = new System.Drawing.Size(172, 22);
            _Mnu_UStoMF_4.Text = "Pints to &Liters";
            _Mnu_UStoMF_4.Click += new System.EventHandler(Mnu_UStoMF_Click);
            // 
            // _Mnu_UStoMF_5
            // 
            _Mnu_UStoMF_5.Name = "_Mnu_UStoMF_5";
            _Mnu_UStoMF_5.Size = new System.Drawing.Size(172, 22);
            _Mnu_UStoMF_5.Text = "&Quarts to Liters";
            _Mnu_UStoMF_5.Click += new System.EventHandler(Mnu_UStoMF_Click);
            // 
            // _Mnu_UStoMF_6
            // 
            _Mnu_UStoMF_6.Name = "_Mnu_UStoMF_6";
            _Mnu_UStoMF_6.Size = new System.Drawing.Size(172, 22);
            _Mnu_UStoMF_6.Text = "&Gallons to Liters";
            _Mnu_UStoMF_6.Click += new System.EventHandler(Mnu_UStoMF_Click);
            // 
            // Mnu_MtrtoUS
            // 
            Mnu_MtrtoUS.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_MtoUSLength, Mnu_MtoUSArea, Mnu_MtoUSCubic, Mnu_MtoUSWeight, Mnu_MtoUSFluid });
            Mnu_MtrtoUS.Name = "Mnu_MtrtoUS";
            Mnu_MtrtoUS.Size = new System.Drawing.Size(157, 22);
            Mnu_MtrtoUS.Text = "&Metric to U.S.";
            // 
            // Mnu_MtoUSLength
            // 
            Mnu_MtoUSLength.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_MtoUSL_1, _Mnu_MtoUSL_2, _Mnu_MtoUSL_3, _Mnu_MtoUSL_4 });
            Mnu_MtoUSLength.Name = "Mnu_MtoUSLength";
            Mnu_MtoUSLength.Size = new System.Drawing.Size(173, 22);
            Mnu_MtoUSLength.Text = "&Length or Distance";
            // 
            // _Mnu_MtoUSL_1
            // 
            _Mnu_MtoUSL_1.Name = "_Mnu_MtoUSL_1";
            _Mnu_MtoUSL_1.Size = new System.Drawing.Size(175, 22);
            _Mnu_MtoUSL_1.Text = "Cm to &Inches";
            _Mnu_MtoUSL_1.Click += new System.EventHandler(Mnu_MtoUSL_Click);
            // 
            // _Mnu_MtoUSL_2
            // 
            _Mnu_MtoUSL_2.Name = "_Mnu_MtoUSL_2";
            _Mnu_MtoUSL_2.Size = new System.Drawing.Size(175, 22);
            _Mnu_MtoUSL_2.Text = "Meters to &Feet";
            _Mnu_MtoUSL_2.Click += new System.EventHandler(Mnu_MtoUSL_Click);
            // 
            // _Mnu_MtoUSL_3
            // 
            _Mnu_MtoUSL_3.Name = "_Mnu_MtoUSL_3";
            _Mnu_MtoUSL_3.Size = new System.Drawing.Size(175, 22);
            _Mnu_MtoUSL_3.Text = "Meters to &Yards";
            _Mnu_MtoUSL_3.Click += new System.EventHandler(Mnu_MtoUSL_Click);
            // 
            // _Mnu_MtoUSL_4
            // 
            _Mnu_MtoUSL_4.Name = "_Mnu_MtoUSL_4";
            _Mnu_MtoUSL_4.Size = new System.Drawing.Size(175, 22);
            _Mnu_MtoUSL_4.Text = "Kilometers to &Miles";
            _Mnu_MtoUSL_4.Click += new System.EventHandler(Mnu_MtoUSL_Click);
            // 
            // Mnu_MtoUSArea
            // 
            Mnu_MtoUSArea.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_MtoUSA_1, _Mnu_MtoUSA_2, _Mnu_MtoUSA_3, _Mnu_MtoUSA_4, _Mnu_MtoUSA_5 });
            Mnu_MtoUSArea.Name = "Mnu_MtoUSArea";
            Mnu_MtoUSArea.Size = new System.Drawing.Size(173, 22);
            Mnu_MtoUSArea.Text = "&Area";
            // 
            // _Mnu_MtoUSA_1
            // 
            _Mnu_MtoUSA_1.Name = "_Mnu_MtoUSA_1";
            _Mnu_MtoUSA_1.Size = new System.Drawing.Size(253, 22);
            _Mnu_MtoUSA_1.Text = "Square &Cm to Inches ";
            _Mnu_MtoUSA_1.Click += new System.EventHandler(Mnu_MtoUSA_Click);
            // 
            // _Mnu_MtoUSA_2
            // 
            _Mnu_MtoUSA_2.Name = "_Mnu_MtoUSA_2";
            _Mnu_MtoUSA_2.Size = new System.Drawing.Size(253, 22);
            _Mnu_MtoUSA_2.Text = "Square &Meters to Square Feet";
            _Mnu_MtoUSA_2.Click += new System.EventHandler(Mnu_MtoUSA_Click);
            // 
            // _Mnu_MtoUSA_3
            // 
            _Mnu_MtoUSA_3.Name = "_Mnu_MtoUSA_3";
            _Mnu_MtoUSA_3.Size = new System.Drawing.Size(253, 22);
            _Mnu_MtoUSA_3.Text = "Square M&eters to Square Yards";
            _Mnu_MtoUSA_3.Click += new System.EventHandler(Mnu_MtoUSA_Click);
            // 
            // _Mnu_MtoUSA_4
            // 
            _Mnu_MtoUSA_4.Name = "_Mnu_MtoUSA_4";
            _Mnu_MtoUSA_4.Size = new System.Drawing.Size(253, 22);
            _Mnu_MtoUSA_4.Text = "Square &Kilometers to Acres";
            _Mnu_MtoUSA_4.Click += new System.EventHandler(Mnu_MtoUSA_Click);
            // 
            // _Mnu_MtoUSA_5
            // 
            _Mnu_MtoUSA_5.Name = "_Mnu_MtoUSA_5";
            _Mnu_MtoUSA_5.Size = new System.Drawing.Size(253, 22);
            _Mnu_MtoUSA_5.Text = "Square Ki&lometers to Square Miles";
            _Mnu_MtoUSA_5.Click += new System.EventHandler(Mnu_MtoUSA_Click);
            // 
            // Mnu_MtoUSCubic
            // 
            Mnu_MtoUSCubic.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_MtoUSC_1, _Mnu_MtoUSC_2, _Mnu_MtoUSC_3 });
            Mnu_MtoUSCubic.Name = "Mnu_MtoUSCubic";
            Mnu_MtoUSCubic.Size = new System.Drawing.Size(173, 22);
            Mnu_MtoUSCubic.Text = "&Cubic Measure";
            // 
            // _Mnu_MtoUSC_1
            // 
            _Mnu_MtoUSC_1.Name = "_Mnu_MtoUSC_1";
            _Mnu_MtoUSC_1.Size = new System.Drawing.Size(223, 22);
            _Mnu_MtoUSC_1.Text = "Cubic Cm to Cubic &Inches";
            _Mnu_MtoUSC_1.Click += new System.EventHandler(Mnu_MtoUSC_Click);
            // 
            // _Mnu_MtoUSC_2
            // 
            _Mnu_MtoUSC_2.Name = "_Mnu_MtoUSC_2";
            _Mnu_MtoUSC_2.Size = new System.Drawing.Size(223, 22);
            _Mnu_MtoUSC_2.Text = "Cubic Meters to Cubic &Feet";
            _Mnu_MtoUSC_2.Click += new System.EventHandler(Mnu_MtoUSC_Click);
            // 
            // _Mnu_MtoUSC_3
            // 
            _Mnu_MtoUSC_3.Name = "_Mnu_MtoUSC_3";
            _Mnu_MtoUSC_3.Size = new System.Drawing.Size(223, 22);
            _Mnu_MtoUSC_3.Text = "Cubic Meters to Cubic &Yards";
            _Mnu_MtoUSC_3.Click += new System.EventHandler(Mnu_MtoUSC_Click);
            // 
            // Mnu_MtoUSWeight
            // 
            Mnu_MtoUSWeight.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_MtoUSW_1, _Mnu_MtoUSW_2, _Mnu_MtoUSW_3 });
            Mnu_MtoUSWeight.Name = "Mnu_MtoUSWeight";
            Mnu_MtoUSWeight.Size = new System.Drawing.Size(173, 22);
            Mnu_MtoUSWeight.Text = "&Weight";
            // 
            // _Mnu_MtoUSW_1
            // 
            _Mnu_MtoUSW_1.Name = "_Mnu_MtoUSW_1";
            _Mnu_MtoUSW_1.Size = new System.Drawing.Size(222, 22);
            _Mnu_MtoUSW_1.Text = "&Grams to Ounces";
            _Mnu_MtoUSW_1.Click += new System.EventHandler(Mnu_MtoUSW_Click);
            // 
            // _Mnu_MtoUSW_2
            // 
            _Mnu_MtoUSW_2.Name = "_Mnu_MtoUSW_2";
            _Mnu_MtoUSW_2.Size = new System.Drawing.Size(222, 22);
            _Mnu_MtoUSW_2.Text = "&Kilograms to Pounds";
            _Mnu_MtoUSW_2.Click += new System.EventHandler(Mnu_MtoUSW_Click);
            // 
            // _Mnu_MtoUSW_3
            // 
            _Mnu_MtoUSW_3.Name = "_Mnu_MtoUSW_3";
            _Mnu_MtoUSW_3.Size = new System.Drawing.Size(222, 22);
            _Mnu_MtoUSW_3.Text = "&Metric Tonnes to Short Tons";
            _Mnu_MtoUSW_3.Click += new System.EventHandler(Mnu_MtoUSW_Click);
            // 
            // Mnu_MtoUSFluid
            // 
            Mnu_MtoUSFluid.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_MtoUSF_1, _Mnu_MtoUSF_2, _Mnu_MtoUSF_3 });
            Mnu_MtoUSFluid.Name = "Mnu_MtoUSFluid";
            Mnu_MtoUSFluid.Size = new System.Drawing.Size(173, 22);
            Mnu_MtoUSFluid.Text = "&Fluid Volume";
            // 
            // _Mnu_MtoUSF_1
            // 
            _Mnu_MtoUSF_1.Name = "_Mnu_MtoUSF_1";
            _Mnu_MtoUSF_1.Size = new System.Drawing.Size(179, 22);
            _Mnu_MtoUSF_1.Text = "Milliliters to &Ounces";
            _Mnu_MtoUSF_1.Click += new System.EventHandler(Mnu_MtoUSF_Click);
            // 
            // _Mnu_MtoUSF_2
            // 
            _Mnu_MtoUSF_2.Name = "_Mnu_MtoUSF_2";
            _Mnu_MtoUSF_2.Size = new System.Drawing.Size(179, 22);
            _Mnu_MtoUSF_2.Text = "Liters to &Quarts";
            _Mnu_MtoUSF_2.Click += new System.EventHandler(Mnu_MtoUSF_Click);
            // 
            // _Mnu_MtoUSF_3
            // 
            _Mnu_MtoUSF_3.Name = "_Mnu_MtoUSF_3";
            _Mnu_MtoUSF_3.Size = new System.Drawing.Size(179, 22);
            _Mnu_MtoUSF_3.Text = "Liters to &Gallons";
            _Mnu_MtoUSF_3.Click += new System.EventHandler(Mnu_MtoUSF_Click);
            // 
            // Mnu_Pitch
            // 
            Mnu_Pitch.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_PitchLst_1, _Mnu_PitchLst_2, _Mnu_PitchLst_3, _Mnu_PitchLst_4, _Mnu_PitchLst_5, _Mnu_PitchLst_6, _Mnu_PitchLst_7, _Mnu_PitchLst_8, _Mnu_PitchLst_9, _Mnu_PitchLst_10, _Mnu_PitchLst_11, _Mnu_PitchLst_12, _Mnu_PitchLst_13, _Mnu_PitchLst_14, _Mnu_PitchLst_15, _Mnu_PitchLst_16, _Mnu_PitchLst_17, _Mnu_PitchLst_18, _Mnu_PitchLst_19, _Mnu_PitchLst_20 });
            Mnu_Pitch.Name = "Mnu_Pitch";
            Mnu_Pitch.Size = new System.Drawing.Size(157, 22);
            Mnu_Pitch.Text = "&Pitch 1.0 to 10.0";
            // 
            // _Mnu_PitchLst_1
            // 
            _Mnu_PitchLst_1.Name = "_Mnu_PitchLst_1";
            _Mnu_PitchLst_1.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_1.Text = "0.5 (2.39";
            _Mnu_PitchLst_1.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_2
            // 
            _Mnu_PitchLst_2.Name = "_Mnu_PitchLst_2";
            _Mnu_PitchLst_2.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_2.Text = "1.0 (4.76";
            _Mnu_PitchLst_2.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_3
            // 
            _Mnu_PitchLst_3.Name = "_Mnu_PitchLst_3";
            _Mnu_PitchLst_3.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_3.Text = "1.5 (7.13";
            _Mnu_PitchLst_3.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_4
            // 
            _Mnu_PitchLst_4.Name = "_Mnu_PitchLst_4";
            _Mnu_PitchLst_4.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_4.Text = "2.0 (9.46";
            _Mnu_PitchLst_4.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_5
            // 
            _Mnu_PitchLst_5.Name = "_Mnu_PitchLst_5";
            _Mnu_PitchLst_5.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_5.Text = "2.5 (11.77";
            _Mnu_PitchLst_5.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_6
            // 
            _Mnu_PitchLst_6.Name = "_Mnu_PitchLst_6";
            _Mnu_PitchLst_6.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_6.Text = "3.0 (14.04";
            _Mnu_PitchLst_6.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_7
            // 
            _Mnu_PitchLst_7.Name = "_Mnu_PitchLst_7";
            _Mnu_PitchLst_7.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_7.Text = "3.5 (16.26";
            _Mnu_PitchLst_7.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_8
            // 
            _Mnu_PitchLst_8.Name = "_Mnu_PitchLst_8";
            _Mnu_PitchLst_8.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_8.Text = "4.0 (18.43";
            _Mnu_PitchLst_8.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_9
            // 
            _Mnu_PitchLst_9.Name = "_Mnu_PitchLst_9";
            _Mnu_PitchLst_9.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_9.Text = "4.5 (20.56";
            _Mnu_PitchLst_9.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_10
            // 
            _Mnu_PitchLst_10.Name = "_Mnu_PitchLst_10";
            _Mnu_PitchLst_10.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_10.Text = "5.0 (22.62";
            _Mnu_PitchLst_10.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_11
            // 
            _Mnu_PitchLst_11.Name = "_Mnu_PitchLst_11";
            _Mnu_PitchLst_11.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_11.Text = "5.5 (24.62";
            _Mnu_PitchLst_11.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_12
            // 
            _Mnu_PitchLst_12.Name = "_Mnu_PitchLst_12";
            _Mnu_PitchLst_12.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_12.Text = "6.0 (26.57";
            _Mnu_PitchLst_12.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_13
            // 
            _Mnu_PitchLst_13.Name = "_Mnu_PitchLst_13";
            _Mnu_PitchLst_13.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_13.Text = "6.5 (28.44";
            _Mnu_PitchLst_13.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_14
            // 
            _Mnu_PitchLst_14.Name = "_Mnu_PitchLst_14";
            _Mnu_PitchLst_14.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_14.Text = "7.0 (30.26";
            _Mnu_PitchLst_14.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_15
            // 
            _Mnu_PitchLst_15.Name = "_Mnu_PitchLst_15";
            _Mnu_PitchLst_15.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_15.Text = "7.5 (32.01";
            _Mnu_PitchLst_15.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_16
            // 
            _Mnu_PitchLst_16.Name = "_Mnu_PitchLst_16";
            _Mnu_PitchLst_16.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_16.Text = "8.0 (33.69";
            _Mnu_PitchLst_16.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_17
            // 
            _Mnu_PitchLst_17.Name = "_Mnu_PitchLst_17";
            _Mnu_PitchLst_17.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_17.Text = "8.5 (35.31";
            _Mnu_PitchLst_17.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_18
            // 
            _Mnu_PitchLst_18.Name = "_Mnu_PitchLst_18";
            _Mnu_PitchLst_18.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_18.Text = "9.0 (36.87";
            _Mnu_PitchLst_18.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_19
            // 
            _Mnu_PitchLst_19.Name = "_Mnu_PitchLst_19";
            _Mnu_PitchLst_19.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_19.Text = "9.5 (38.37";
            _Mnu_PitchLst_19.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // _Mnu_PitchLst_20
            // 
            _Mnu_PitchLst_20.Name = "_Mnu_PitchLst_20";
            _Mnu_PitchLst_20.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst_20.Text = "10.0 (39.81";
            _Mnu_PitchLst_20.Click += new System.EventHandler(Mnu_PitchLst_Click);
            // 
            // Mnu_Pitch2
            // 
            Mnu_Pitch2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_PitchLst2_1, _Mnu_PitchLst2_2, _Mnu_PitchLst2_3, _Mnu_PitchLst2_4, _Mnu_PitchLst2_5, _Mnu_PitchLst2_6, _Mnu_PitchLst2_7, _Mnu_PitchLst2_8, _Mnu_PitchLst2_9, _Mnu_PitchLst2_10, _Mnu_PitchLst2_11, _Mnu_PitchLst2_12 });
            Mnu_Pitch2.Name = "Mnu_Pitch2";
            Mnu_Pitch2.Size = new System.Drawing.Size(157, 22);
            Mnu_Pitch2.Text = "P&itch 10.5 - 20.0";
            // 
            // _Mnu_PitchLst2_1
            // 
            _Mnu_PitchLst2_1.Name = "_Mnu_PitchLst2_1";
            _Mnu_PitchLst2_1.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst2_1.Text = "10.5 (41.19";
            _Mnu_PitchLst2_1.Click += new System.EventHandler(Mnu_PitchLst2_Click);
            // 
            // _Mnu_PitchLst2_2
            // 
            _Mnu_PitchLst2_2.Name = "_Mnu_PitchLst2_2";
            _Mnu_PitchLst2_2.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst2_2.Text = "11.0 (42.51";
            _Mnu_PitchLst2_2.Click += new System.EventHandler(Mnu_PitchLst2_Click);
            // 
            // _Mnu_PitchLst2_3
            // 
            _Mnu_PitchLst2_3.Name = "_Mnu_PitchLst2_3";
            _Mnu_PitchLst2_3.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst2_3.Text = "11.5 (43.78";
            _Mnu_PitchLst2_3.Click += new System.EventHandler(Mnu_PitchLst2_Click);
            // 
            // _Mnu_PitchLst2_4
            // 
            _Mnu_PitchLst2_4.Name = "_Mnu_PitchLst2_4";
            _Mnu_PitchLst2_4.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst2_4.Text = "12.0 (45.00";
            _Mnu_PitchLst2_4.Click += new System.EventHandler(Mnu_PitchLst2_Click);
            // 
            // _Mnu_PitchLst2_5
            // 
            _Mnu_PitchLst2_5.Name = "_Mnu_PitchLst2_5";
            _Mnu_PitchLst2_5.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst2_5.Text = "13.0 (47.29";
            _Mnu_PitchLst2_5.Click += new System.EventHandler(Mnu_PitchLst2_Click);
            // 
            // _Mnu_PitchLst2_6
            // 
            _Mnu_PitchLst2_6.Name = "_Mnu_PitchLst2_6";
            _Mnu_PitchLst2_6.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst2_6.Text = "14.0 (49.40";
            _Mnu_PitchLst2_6.Click += new System.EventHandler(Mnu_PitchLst2_Click);
            // 
            // _Mnu_PitchLst2_7
            // 
            _Mnu_PitchLst2_7.Name = "_Mnu_PitchLst2_7";
            _Mnu_PitchLst2_7.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst2_7.Text = "15.0 (51.34";
            _Mnu_PitchLst2_7.Click += new System.EventHandler(Mnu_PitchLst2_Click);
            // 
            // _Mnu_PitchLst2_8
            // 
            _Mnu_PitchLst2_8.Name = "_Mnu_PitchLst2_8";
            _Mnu_PitchLst2_8.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst2_8.Text = "16.0 (53.13";
            _Mnu_PitchLst2_8.Click += new System.EventHandler(Mnu_PitchLst2_Click);
            // 
            // _Mnu_PitchLst2_9
            // 
            _Mnu_PitchLst2_9.Name = "_Mnu_PitchLst2_9";
            _Mnu_PitchLst2_9.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst2_9.Text = "17.0 (54.78";
            _Mnu_PitchLst2_9.Click += new System.EventHandler(Mnu_PitchLst2_Click);
            // 
            // _Mnu_PitchLst2_10
            // 
            _Mnu_PitchLst2_10.Name = "_Mnu_PitchLst2_10";
            _Mnu_PitchLst2_10.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst2_10.Text = "18.0 (56.31";
            _Mnu_PitchLst2_10.Click += new System.EventHandler(Mnu_PitchLst2_Click);
            // 
            // _Mnu_PitchLst2_11
            // 
            _Mnu_PitchLst2_11.Name = "_Mnu_PitchLst2_11";
            _Mnu_PitchLst2_11.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst2_11.Text = "19.0 (57.72";
            _Mnu_PitchLst2_11.Click += new System.EventHandler(Mnu_PitchLst2_Click);
            // 
            // _Mnu_PitchLst2_12
            // 
            _Mnu_PitchLst2_12.Name = "_Mnu_PitchLst2_12";
            _Mnu_PitchLst2_12.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst2_12.Text = "20.0 (59.04";
            _Mnu_PitchLst2_12.Click += new System.EventHandler(Mnu_PitchLst2_Click);
            // 
            // Mnu_Pitch3
            // 
            Mnu_Pitch3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_PitchLst3_1, _Mnu_PitchLst3_2, _Mnu_PitchLst3_3, _Mnu_PitchLst3_4, _Mnu_PitchLst3_5, _Mnu_PitchLst3_6, _Mnu_PitchLst3_7, _Mnu_PitchLst3_8, _Mnu_PitchLst3_9, _Mnu_PitchLst3_10, _Mnu_PitchLst3_11, _Mnu_PitchLst3_12, _Mnu_PitchLst3_13, _Mnu_PitchLst3_14, _Mnu_PitchLst3_15, _Mnu_PitchLst3_16 });
            Mnu_Pitch3.Name = "Mnu_Pitch3";
            Mnu_Pitch3.Size = new System.Drawing.Size(157, 22);
            Mnu_Pitch3.Text = "Pi&tch 21.0 - 36.0";
            // 
            // _Mnu_PitchLst3_1
            // 
            _Mnu_PitchLst3_1.Name = "_Mnu_PitchLst3_1";
            _Mnu_PitchLst3_1.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_1.Text = "21.0 (60.26";
            _Mnu_PitchLst3_1.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_2
            // 
            _Mnu_PitchLst3_2.Name = "_Mnu_PitchLst3_2";
            _Mnu_PitchLst3_2.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_2.Text = "22.0 (61.39";
            _Mnu_PitchLst3_2.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_3
            // 
            _Mnu_PitchLst3_3.Name = "_Mnu_PitchLst3_3";
            _Mnu_PitchLst3_3.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_3.Text = "23.0 (62.45";
            _Mnu_PitchLst3_3.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_4
            // 
            _Mnu_PitchLst3_4.Name = "_Mnu_PitchLst3_4";
            _Mnu_PitchLst3_4.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_4.Text = "24.0 (63.43";
            _Mnu_PitchLst3_4.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_5
            // 
            _Mnu_PitchLst3_5.Name = "_Mnu_PitchLst3_5";
            _Mnu_PitchLst3_5.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_5.Text = "25.0 (64.36";
            _Mnu_PitchLst3_5.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_6
            // 
            _Mnu_PitchLst3_6.Name = "_Mnu_PitchLst3_6";
            _Mnu_PitchLst3_6.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_6.Text = "26.0 (65.22";
            _Mnu_PitchLst3_6.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_7
            // 
            _Mnu_PitchLst3_7.Name = "_Mnu_PitchLst3_7";
            _Mnu_PitchLst3_7.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_7.Text = "27.0 (66.04";
            _Mnu_PitchLst3_7.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_8
            // 
            _Mnu_PitchLst3_8.Name = "_Mnu_PitchLst3_8";
            _Mnu_PitchLst3_8.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_8.Text = "28.0 (66.80";
            _Mnu_PitchLst3_8.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_9
            // 
            _Mnu_PitchLst3_9.Name = "_Mnu_PitchLst3_9";
            _Mnu_PitchLst3_9.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_9.Text = "29.0 (67.52";
            _Mnu_PitchLst3_9.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_10
            // 
            _Mnu_PitchLst3_10.Name = "_Mnu_PitchLst3_10";
            _Mnu_PitchLst3_10.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_10.Text = "30.0 (68.20";
            _Mnu_PitchLst3_10.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_11
            // 
            _Mnu_PitchLst3_11.Name = "_Mnu_PitchLst3_11";
            _Mnu_PitchLst3_11.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_11.Text = "31.0 (68.84";
            _Mnu_PitchLst3_11.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_12
            // 
            _Mnu_PitchLst3_12.Name = "_Mnu_PitchLst3_12";
            _Mnu_PitchLst3_12.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_12.Text = "32.0 (69.44";
            _Mnu_PitchLst3_12.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_13
            // 
            _Mnu_PitchLst3_13.Name = "_Mnu_PitchLst3_13";
            _Mnu_PitchLst3_13.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_13.Text = "33.0 (70.02";
            _Mnu_PitchLst3_13.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_14
            // 
            _Mnu_PitchLst3_14.Name = "_Mnu_PitchLst3_14";
            _Mnu_PitchLst3_14.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_14.Text = "34.0 (70.56";
            _Mnu_PitchLst3_14.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_15
            // 
            _Mnu_PitchLst3_15.Name = "_Mnu_PitchLst3_15";
            _Mnu_PitchLst3_15.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_15.Text = "35.0 (71.08";
            _Mnu_PitchLst3_15.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // _Mnu_PitchLst3_16
            // 
            _Mnu_PitchLst3_16.Name = "_Mnu_PitchLst3_16";
            _Mnu_PitchLst3_16.Size = new System.Drawing.Size(129, 22);
            _Mnu_PitchLst3_16.Text = "36.0 (71.57";
            _Mnu_PitchLst3_16.Click += new System.EventHandler(Mnu_PitchLst3_Click);
            // 
            // Mnu_Help
            // 
            Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Context });
            Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Help.Name = "Mnu_Help";
            Mnu_Help.Size = new System.Drawing.Size(44, 20);
            Mnu_Help.Text = "&Help";
            // 
            // Mnu_Context
            // 
            Mnu_Context.Name = "Mnu_Context";
            Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            Mnu_Context.Size = new System.Drawing.Size(195, 22);
            Mnu_Context.Text = "&About this Window";
            Mnu_Context.Click += new System.EventHandler(Mnu_Context_Click);
            // 
            // _Option1_5
            // 
            _Option1_5.BackColor = System.Drawing.SystemColors.Control;
            _Option1_5.Cursor = System.Windows.Forms.Cursors.Default;
            _Option1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            _Option1_5.Location = new System.Drawing.Point(14, 168);
            _Option1_5.Name = "_Option1_5";
            _Option1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Option1_5.Size = new System.Drawing.Size(37, 18);
            _Option1_5.TabIndex = 44;
            _Option1_5.Text = "10";
            _Option1_5.UseVisualStyleBackColor = false;
            _Option1_5.CheckedChanged += new System.EventHandler(Option1_CheckedChanged);
            // 
            // Entry
            // 
            Entry.AcceptsReturn = true;
            Entry.BackColor = System.Drawing.SystemColors.Window;
            Entry.Cursor = System.Windows.Forms.Cursors.IBeam;
            Entry.DataChanged = false;
            Entry.DataField = "";
            Entry.ForeColor = System.Drawing.SystemColors.WindowText;
            Entry.HasChangeHistory = false;
            Entry.HideCaret = false;
            Entry.IsGridTextBox = false;
            Entry.KillF7Default = false;
            Entry.Location = new System.Drawing.Point(184, 263);
            Entry.MaxLength = 0;
            Entry.Name = "Entry";
            Entry.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Entry.SelectTextOnEnter = true;
            Entry.Size = new System.Drawing.Size(110, 23);
            Entry.SuppressMessages = false;
            Entry.SuppressSelectOnFocus = false;
            Entry.TabIndex = 0;
            Entry.Tag = "ND";
            Entry.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            Entry.UnderlineColor = System.Drawing.Color.Red;
            Entry.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Entry_KeyPress);
            // 
            // Command1
            // 
            Command1.BackColor = System.Drawing.SystemColors.Control;
            Command1.Cursor = System.Windows.Forms.Cursors.Default;
            Command1.ForeColor = System.Drawing.SystemColors.ControlText;
            Command1.Location = new System.Drawing.Point(60, 418);
            Command1.Name = "Command1";
            Command1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Command1.Size = new System.Drawing.Size(79, 25);
            Command1.TabIndex = 6;
            Command1.Text = "&Clear";
            Command1.UseVisualStyleBackColor = true;
            Command1.Click += new System.EventHandler(Command1_Click);
            // 
            // _Insrt_3
            // 
            _Insrt_3.BackColor = System.Drawing.SystemColors.Control;
            _Insrt_3.Cursor = System.Windows.Forms.Cursors.Default;
            _Insrt_3.ForeColor = System.Drawing.SystemColors.ControlText;
            _Insrt_3.Location = new System.Drawing.Point(60, 263);
            _Insrt_3.Name = "_Insrt_3";
            _Insrt_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Insrt_3.Size = new System.Drawing.Size(79, 23);
            _Insrt_3.TabIndex = 5;
            _Insrt_3.Text = "&Entry";
            _Insrt_3.UseVisualStyleBackColor = true;
            _Insrt_3.Click += new System.EventHandler(Insrt_Click);
            // 
            // _Insrt_2
            // 
            _Insrt_2.BackColor = System.Drawing.SystemColors.Control;
            _Insrt_2.Cursor = System.Windows.Forms.Cursors.Default;
            _Insrt_2.ForeColor = System.Drawing.SystemColors.ControlText;
            _Insrt_2.Location = new System.Drawing.Point(60, 234);
            _Insrt_2.Name = "_Insrt_2";
            _Insrt_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Insrt_2.Size = new System.Drawing.Size(79, 23);
            _Insrt_2.TabIndex = 4;
            _Insrt_2.Text = "&Memory";
            _Insrt_2.UseVisualStyleBackColor = true;
            _Insrt_2.Click += new System.EventHandler(Insrt_Click);
            // 
            // _Insrt_1
            // 
            _Insrt_1.BackColor = System.Drawing.SystemColors.Control;
            _Insrt_1.Cursor = System.Windows.Forms.Cursors.Default;
            _Insrt_1.ForeColor = System.Drawing.SystemColors.ControlText;
            _Insrt_1.Location = new System.Drawing.Point(61, 205);
            _Insrt_1.Name = "_Insrt_1";
            _Insrt_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Insrt_1.Size = new System.Drawing.Size(78, 23);
            _Insrt_1.TabIndex = 3;
            _Insrt_1.Text = "&Total";
            _Insrt_1.UseVisualStyleBackColor = true;
            _Insrt_1.Click += new System.EventHandler(Insrt_Click);
            // 
            // _key_27
            // 
            _key_27.BackColor = System.Drawing.SystemColors.Control;
            _key_27.Cursor = System.Windows.Forms.Cursors.Default;
            _key_27.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_27.Location = new System.Drawing.Point(248, 418);
            _key_27.Name = "_key_27";
            _key_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_27.Size = new System.Drawing.Size(40, 25);
            _key_27.TabIndex = 36;
            _key_27.TabStop = false;
            _key_27.Text = ".";
            _key_27.UseVisualStyleBackColor = true;
            _key_27.Click += new System.EventHandler(key_Click);
            _key_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_20
            // 
            _key_20.BackColor = System.Drawing.SystemColors.Control;
            _key_20.Cursor = System.Windows.Forms.Cursors.Default;
            _key_20.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_20.Location = new System.Drawing.Point(60, 389);
            _key_20.Name = "_key_20";
            _key_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_20.Size = new System.Drawing.Size(79, 25);
            _key_20.TabIndex = 32;
            _key_20.TabStop = false;
            _key_20.Text = "S&qroot";
            _key_20.UseVisualStyleBackColor = true;
            _key_20.Click += new System.EventHandler(key_Click);
            _key_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_24
            // 
            _key_24.BackColor = System.Drawing.SystemColors.Control;
            _key_24.Cursor = System.Windows.Forms.Cursors.Default;
            _key_24.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_24.Location = new System.Drawing.Point(101, 359);
            _key_24.Name = "_key_24";
            _key_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_24.Size = new System.Drawing.Size(38, 25);
            _key_24.TabIndex = 31;
            _key_24.TabStop = false;
            _key_24.Text = "1/x";
            _key_24.UseVisualStyleBackColor = true;
            _key_24.Click += new System.EventHandler(key_Click);
            _key_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_19
            // 
            _key_19.BackColor = System.Drawing.SystemColors.Control;
            _key_19.Cursor = System.Windows.Forms.Cursors.Default;
            _key_19.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_19.Location = new System.Drawing.Point(60, 359);
            _key_19.Name = "_key_19";
            _key_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_19.Size = new System.Drawing.Size(38, 25);
            _key_19.TabIndex = 30;
            _key_19.TabStop = false;
            _key_19.Text = "P&i";
            _key_19.UseVisualStyleBackColor = true;
            _key_19.Click += new System.EventHandler(key_Click);
            _key_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_18
            // 
            _key_18.BackColor = System.Drawing.SystemColors.Control;
            _key_18.Cursor = System.Windows.Forms.Cursors.Default;
            _key_18.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_18.Location = new System.Drawing.Point(60, 330);
            _key_18.Name = "_key_18";
            _key_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_18.Size = new System.Drawing.Size(79, 25);
            _key_18.TabIndex = 29;
            _key_18.TabStop = false;
            _key_18.Text = "&Recall";
            _key_18.UseVisualStyleBackColor = true;
            _key_18.Click += new System.EventHandler(key_Click);
            _key_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_17
            // 
            _key_17.BackColor = System.Drawing.SystemColors.Control;
            _key_17.Cursor = System.Windows.Forms.Cursors.Default;
            _key_17.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_17.Location = new System.Drawing.Point(60, 301);
            _key_17.Name = "_key_17";
            _key_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_17.Size = new System.Drawing.Size(38, 25);
            _key_17.TabIndex = 28;
            _key_17.TabStop = false;
            _key_17.Text = "M &-";
            _key_17.UseVisualStyleBackColor = true;
            _key_17.Click += new System.EventHandler(key_Click);
            _key_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_16
            // 
            _key_16.BackColor = System.Drawing.SystemColors.Control;
            _key_16.Cursor = System.Windows.Forms.Cursors.Default;
            _key_16.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_16.Location = new System.Drawing.Point(101, 301);
            _key_16.Name = "_key_16";
            _key_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_16.Size = new System.Drawing.Size(38, 25);
            _key_16.TabIndex = 27;
            _key_16.TabStop = false;
            _key_16.Text = "M &+";
            _key_16.UseVisualStyleBackColor = true;
            _key_16.Click += new System.EventHandler(key_Click);
            _key_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_15
            // 
            _key_15.BackColor = System.Drawing.SystemColors.Control;
            _key_15.Cursor = System.Windows.Forms.Cursors.Default;
            _key_15.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_15.Location = new System.Drawing.Point(296, 359);
            _key_15.Name = "_key_15";
            _key_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_15.Size = new System.Drawing.Size(50, 84);
            _key_15.TabIndex = 26;
            _key_15.TabStop = false;
            _key_15.Text = "Enter";
            _key_15.UseVisualStyleBackColor = true;
            _key_15.Click += new System.EventHandler(key_Click);
            _key_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_14
            // 
            _key_14.BackColor = System.Drawing.SystemColors.Control;
            _key_14.Cursor = System.Windows.Forms.Cursors.Default;
            _key_14.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_14.Location = new System.Drawing.Point(296, 330);
            _key_14.Name = "_key_14";
            _key_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_14.Size = new System.Drawing.Size(40, 25);
            _key_14.TabIndex = 25;
            _key_14.TabStop = false;
            _key_14.Text = "+";
            _key_14.UseVisualStyleBackColor = true;
            _key_14.Click += new System.EventHandler(key_Click);
            _key_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_13
            // 
            _key_13.BackColor = System.Drawing.SystemColors.Control;
            _key_13.Cursor = System.Windows.Forms.Cursors.Default;
            _key_13.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_13.Location = new System.Drawing.Point(296, 301);
            _key_13.Name = "_key_13";
            _key_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_13.Size = new System.Drawing.Size(40, 25);
            _key_13.TabIndex = 24;
            _key_13.TabStop = false;
            _key_13.Text = "-";
            _key_13.UseVisualStyleBackColor = true;
            _key_13.Click += new System.EventHandler(key_Click);
            _key_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_12
            // 
            _key_12.BackColor = System.Drawing.SystemColors.Control;
            _key_12.Cursor = System.Windows.Forms.Cursors.Default;
            _key_12.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_12.Location = new System.Drawing.Point(248, 301);
            _key_12.Name = "_key_12";
            _key_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_12.Size = new System.Drawing.Size(40, 25);
            _key_12.TabIndex = 23;
            _key_12.TabStop = false;
            _key_12.Text = "*";
            _key_12.UseVisualStyleBackColor = true;
            _key_12.Click += new System.EventHandler(key_Click);
            _key_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_11
            // 
            _key_11.BackColor = System.Drawing.SystemColors.Control;
            _key_11.Cursor = System.Windows.Forms.Cursors.Default;
            _key_11.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_11.Location = new System.Drawing.Point(200, 301);
            _key_11.Name = "_key_11";
            _key_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_11.Size = new System.Drawing.Size(40, 25);
            _key_11.TabIndex = 22;
            _key_11.TabStop = false;
            _key_11.Text = "/";
            _key_11.UseVisualStyleBackColor = true;
            _key_11.Click += new System.EventHandler(key_Click);
            _key_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_10
            // 
            _key_10.BackColor = System.Drawing.SystemColors.Control;
            _key_10.Cursor = System.Windows.Forms.Cursors.Default;
            _key_10.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_10.Location = new System.Drawing.Point(152, 301);
            _key_10.Name = "_key_10";
            _key_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_10.Size = new System.Drawing.Size(40, 25);
            _key_10.TabIndex = 21;
            _key_10.TabStop = false;
            _key_10.Text = "=";
            _key_10.UseVisualStyleBackColor = true;
            _key_10.Click += new System.EventHandler(key_Click);
            _key_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_9
            // 
            _key_9.BackColor = System.Drawing.SystemColors.Control;
            _key_9.Cursor = System.Windows.Forms.Cursors.Default;
            _key_9.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_9.Location = new System.Drawing.Point(248, 330);
            _key_9.Name = "_key_9";
            _key_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_9.Size = new System.Drawing.Size(40, 25);
            _key_9.TabIndex = 20;
            _key_9.TabStop = false;
            _key_9.Text = "9";
            _key_9.UseVisualStyleBackColor = true;
            _key_9.Click += new System.EventHandler(key_Click);
            _key_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_8
            // 
            _key_8.BackColor = System.Drawing.SystemColors.Control;
            _key_8.Cursor = System.Windows.Forms.Cursors.Default;
            _key_8.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_8.Location = new System.Drawing.Point(200, 330);
            _key_8.Name = "_key_8";
            _key_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_8.Size = new System.Drawing.Size(40, 25);
            _key_8.TabIndex = 19;
            _key_8.TabStop = false;
            _key_8.Text = "8";
            _key_8.UseVisualStyleBackColor = true;
            _key_8.Click += new System.EventHandler(key_Click);
            _key_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_7
            // 
            _key_7.BackColor = System.Drawing.SystemColors.Control;
            _key_7.Cursor = System.Windows.Forms.Cursors.Default;
            _key_7.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_7.Location = new System.Drawing.Point(152, 330);
            _key_7.Name = "_key_7";
            _key_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_7.Size = new System.Drawing.Size(40, 25);
            _key_7.TabIndex = 18;
            _key_7.TabStop = false;
            _key_7.Text = "7";
            _key_7.UseVisualStyleBackColor = true;
            _key_7.Click += new System.EventHandler(key_Click);
            _key_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_6
            // 
            _key_6.BackColor = System.Drawing.SystemColors.Control;
            _key_6.Cursor = System.Windows.Forms.Cursors.Default;
            _key_6.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_6.Location = new System.Drawing.Point(248, 359);
            _key_6.Name = "_key_6";
            _key_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_6.Size = new System.Drawing.Size(40, 25);
            _key_6.TabIndex = 17;
            _key_6.TabStop = false;
            _key_6.Text = "6";
            _key_6.UseVisualStyleBackColor = true;
            _key_6.Click += new System.EventHandler(key_Click);
            _key_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_5
            // 
            _key_5.BackColor = System.Drawing.SystemColors.Control;
            _key_5.Cursor = System.Windows.Forms.Cursors.Default;
            _key_5.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_5.Location = new System.Drawing.Point(200, 359);
            _key_5.Name = "_key_5";
            _key_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_5.Size = new System.Drawing.Size(40, 25);
            _key_5.TabIndex = 16;
            _key_5.TabStop = false;
            _key_5.Text = "5";
            _key_5.UseVisualStyleBackColor = true;
            _key_5.Click += new System.EventHandler(key_Click);
            _key_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_4
            // 
            _key_4.BackColor = System.Drawing.SystemColors.Control;
            _key_4.Cursor = System.Windows.Forms.Cursors.Default;
            _key_4.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_4.Location = new System.Drawing.Point(152, 359);
            _key_4.Name = "_key_4";
            _key_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_4.Size = new System.Drawing.Size(40, 25);
            _key_4.TabIndex = 15;
            _key_4.TabStop = false;
            _key_4.Text = "4";
            _key_4.UseVisualStyleBackColor = true;
            _key_4.Click += new System.EventHandler(key_Click);
            _key_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_3
            // 
            _key_3.BackColor = System.Drawing.SystemColors.Control;
            _key_3.Cursor = System.Windows.Forms.Cursors.Default;
            _key_3.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_3.Location = new System.Drawing.Point(248, 388);
            _key_3.Name = "_key_3";
            _key_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_3.Size = new System.Drawing.Size(40, 25);
            _key_3.TabIndex = 14;
            _key_3.TabStop = false;
            _key_3.Text = "3";
            _key_3.UseVisualStyleBackColor = true;
            _key_3.Click += new System.EventHandler(key_Click);
            _key_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_2
            // 
            _key_2.BackColor = System.Drawing.SystemColors.Control;
            _key_2.Cursor = System.Windows.Forms.Cursors.Default;
            _key_2.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_2.Location = new System.Drawing.Point(200, 388);
            _key_2.Name = "_key_2";
            _key_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_2.Size = new System.Drawing.Size(40, 25);
            _key_2.TabIndex = 13;
            _key_2.TabStop = false;
            _key_2.Text = "2";
            _key_2.UseVisualStyleBackColor = true;
            _key_2.Click += new System.EventHandler(key_Click);
            _key_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_1
            // 
            _key_1.BackColor = System.Drawing.SystemColors.Control;
            _key_1.Cursor = System.Windows.Forms.Cursors.Default;
            _key_1.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_1.Location = new System.Drawing.Point(152, 388);
            _key_1.Name = "_key_1";
            _key_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_1.Size = new System.Drawing.Size(40, 25);
            _key_1.TabIndex = 12;
            _key_1.TabStop = false;
            _key_1.Text = "1";
            _key_1.UseVisualStyleBackColor = true;
            _key_1.Click += new System.EventHandler(key_Click);
            _key_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _key_0
            // 
            _key_0.BackColor = System.Drawing.SystemColors.Control;
            _key_0.Cursor = System.Windows.Forms.Cursors.Default;
            _key_0.ForeColor = System.Drawing.SystemColors.ControlText;
            _key_0.Location = new System.Drawing.Point(152, 418);
            _key_0.Name = "_key_0";
            _key_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _key_0.Size = new System.Drawing.Size(88, 25);
            _key_0.TabIndex = 11;
            _key_0.TabStop = false;
            _key_0.Text = "0";
            _key_0.UseVisualStyleBackColor = true;
            _key_0.Click += new System.EventHandler(key_Click);
            _key_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_KeyPress);
            // 
            // _Option1_4
            // 
            _Option1_4.BackColor = System.Drawing.SystemColors.Control;
            _Option1_4.Cursor = System.Windows.Forms.Cursors.Default;
            _Option1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            _Option1_4.Location = new System.Drawing.Point(14, 148);
            _Option1_4.Name = "_Option1_4";
            _Option1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Option1_4.Size = new System.Drawing.Size(35, 18);
            _Option1_4.TabIndex = 10;
            _Option1_4.Text = "4";
            _Option1_4.UseVisualStyleBackColor = false;
            _Option1_4.CheckedChanged += new System.EventHandler(Option1_CheckedChanged);
            // 
            // _Option1_3
            // 
            _Option1_3.BackColor = System.Drawing.SystemColors.Control;
            _Option1_3.Cursor = System.Windows.Forms.Cursors.Default;
            _Option1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            _Option1_3.Location = new System.Drawing.Point(14, 128);
            _Option1_3.Name = "_Option1_3";
            _Option1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Option1_3.Size = new System.Drawing.Size(35, 18);
            _Option1_3.TabIndex = 9;
            _Option1_3.Text = "3";
            _Option1_3.UseVisualStyleBackColor = false;
            _Option1_3.CheckedChanged += new System.EventHandler(Option1_CheckedChanged);
            // 
            // _Option1_2
            // 
            _Option1_2.BackColor = System.Drawing.SystemColors.Control;
            _Option1_2.Cursor = System.Windows.Forms.Cursors.Default;
            _Option1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            _Option1_2.Location = new System.Drawing.Point(14, 108);
            _Option1_2.Name = "_Option1_2";
            _Option1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Option1_2.Size = new System.Drawing.Size(35, 18);
            _Option1_2.TabIndex = 8;
            _Option1_2.TabStop = true;
            _Option1_2.Text = "2";
            _Option1_2.UseVisualStyleBackColor = false;
            _Option1_2.CheckedChanged += new System.EventHandler(Option1_CheckedChanged);
            // 
            // _Option1_1
            // 
            _Option1_1.BackColor = System.Drawing.SystemColors.Control;
            _Option1_1.Cursor = System.Windows.Forms.Cursors.Default;
            _Option1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            _Option1_1.Location = new System.Drawing.Point(14, 88);
            _Option1_1.Name = "_Option1_1";
            _Option1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Option1_1.Size = new System.Drawing.Size(35, 18);
            _Option1_1.TabIndex = 7;
            _Option1_1.Text = "1";
            _Option1_1.UseVisualStyleBackColor = false;
            _Option1_1.CheckedChanged += new System.EventHandler(Option1_CheckedChanged);
            // 
            // _Option1_0
            // 
            _Option1_0.BackColor = System.Drawing.SystemColors.Control;
            _Option1_0.Cursor = System.Windows.Forms.Cursors.Default;
            _Option1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            _Option1_0.Location = new System.Drawing.Point(14, 68);
            _Option1_0.Name = "_Option1_0";
            _Option1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Option1_0.Size = new System.Drawing.Size(35, 18);
            _Option1_0.TabIndex = 2;
            _Option1_0.Text = "0";
            _Option1_0.UseVisualStyleBackColor = false;
            _Option1_0.CheckedChanged += new System.EventHandler(Option1_CheckedChanged);
            // 
            // Grid1
            // 
            Grid1.AllowBigSelection = false;
            Grid1.AllowColumnAccessToHiddenRows = false;
            Grid1.AllowUserToResizeColumns = false;
            Grid1.AllowUserToResizeRows = false;
            Grid1.AlternateGridColors = true;
            Grid1.BackColor = System.Drawing.SystemColors.Window;
            Grid1.BackColorBkg = System.Drawing.SystemColors.AppWorkspace;
            Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            Grid1.BackColorSel = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Grid1.Calendar = false;
            Grid1.CellAlignment = 1;
            Grid1.CellBackColor = System.Drawing.Color.White;
            Grid1.CellFontBold = false;
            Grid1.CellFontItalic = false;
            Grid1.CellFontName = "Segoe UI";
            Grid1.CellFontSize = 9F;
            Grid1.CellFontStrikeThrough = false;
            Grid1.CellFontUnderline = false;
            Grid1.CellFontWidth = 9F;
            Grid1.CellForeColor = System.Drawing.Color.Black;
            Grid1.CellHeaderPicture = null;
            Grid1.CellPicture = null;
            Grid1.CellPictureAlignment = ((System.Byte)(0));
            Grid1.Clip = "";
            Grid1.Col = 1;
            Grid1.Cols = 8;
            Grid1.ColSel = 1;
            Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            Grid1.ColumnHeadersVisible = true;
            Grid1.ColumnHeaderText = "";
            Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
            Grid1.CtlEnabled = true;
            Grid1.CtlForeColor = System.Drawing.SystemColors.ControlText;
            Grid1.CtlText = "";
            Grid1.CurrentCellEnabled = true;
            Grid1.CurrentCellHasChangeHistory = false;
            Grid1.CurrentCellOverridden = false;
            Grid1.CursorDirection = 0;
            Grid1.FillRepeat = false;
            Grid1.FixedCols = 1;
            Grid1.FixedRows = 1;
            Grid1.FocusRect = true;
            Grid1.FontWidth = 9F;
            Grid1.ForeColorFixed = System.Drawing.SystemColors.WindowText;
            Grid1.ForeColorSel = System.Drawing.Color.White;
            Grid1.FormatString = "";
            Grid1.GridColor = System.Drawing.SystemColors.ControlDark;
            Grid1.GridColorFixed = System.Drawing.Color.Black;
            Grid1.GridLinesVisible = true;
            Grid1.GridLineWidth = 1;
            Grid1.HorisontalGridLinesVisibleOnly = true;
            Grid1.IsShowingChangeHistory = false;
            Grid1.KillHighlight = false;
            Grid1.LeftCol = 1;
            Grid1.Location = new System.Drawing.Point(50, 44);
            Grid1.Lookup = false;
            Grid1.MaxRows = 0;
            Grid1.MouseIcon = null;
            Grid1.Name = "Grid1";
            Grid1.NoEditFlag = false;
            Grid1.Outlook = false;
            Grid1.Picklist = false;
            Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
            Grid1.PictureType = 0;
            Grid1.Quicklist = false;
            Grid1.Redraw = false;
            Grid1.Row = 1;
            Grid1.RowHeadersVisible = true;
            Grid1.RowHeightMin = 0;
            Grid1.Rows = 101;
            Grid1.RowSel = 1;
            Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            Grid1.ScrollTrack = false;
            Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            Grid1.Shortcut = false;
            Grid1.Size = new System.Drawing.Size(306, 145);
            Grid1.SuppressEnterCell = false;
            Grid1.SuppressLeaveCell = false;
            Grid1.SupressDefault = false;
            Grid1.TabIndex = 1;
            Grid1.Tag = "ND";
            Grid1.TextDefault = "";
            Grid1.TextDisplay = true;
            Grid1.TextOffset = 0;
            Grid1.TopRow = 1;
            Grid1.UserTag1 = "";
            Grid1.WordWrap = false;
            // 
            // Label1
            // 
            Label1.BackColor = System.Drawing.SystemColors.Control;
            Label1.Cursor = System.Windows.Forms.Cursors.Default;
            Label1.ForeColor = System.Drawing.SystemColors.WindowText;
            Label1.Location = new System.Drawing.Point(0, 49);
            Label1.Name = "Label1";
            Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Label1.Size = new System.Drawing.Size(51, 18);
            Label1.TabIndex = 43;
            Label1.Text = "Places";
            Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Label10
            // 
            Label10.BackColor = System.Drawing.SystemColors.Control;
            Label10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            Label10.Cursor = System.Windows.Forms.Cursors.Default;
            Label10.ForeColor = System.Drawing.SystemColors.ControlText;
            Label10.Location = new System.Drawing.Point(145, 263);
            Label10.Name = "Label10";
            Label10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Label10.Size = new System.Drawing.Size(33, 22);
            Label10.TabIndex = 42;
            Label10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Memory
            // 
            Memory.BackColor = System.Drawing.SystemColors.Control;
            Memory.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            Memory.Cursor = System.Windows.Forms.Cursors.Default;
            Memory.ForeColor = System.Drawing.SystemColors.ControlText;
            Memory.Location = new System.Drawing.Point(145, 234);
            Memory.Name = "Memory";
            Memory.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Memory.Size = new System.Drawing.Size(147, 23);
            Memory.TabIndex = 41;
            Memory.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Total
            // 
            Total.BackColor = System.Drawing.SystemColors.Control;
            Total.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            Total.Cursor = System.Windows.Forms.Cursors.Default;
            Total.ForeColor = System.Drawing.SystemColors.ControlText;
            Total.Location = new System.Drawing.Point(145, 205);
            Total.Name = "Total";
            Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Total.Size = new System.Drawing.Size(147, 23);
            Total.TabIndex = 40;
            Total.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Calculator
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(366, 461);
            this.Controls.Add(_Option1_5);
            this.Controls.Add(Entry);
            this.Controls.Add(_Check_3);
            this.Controls.Add(_Check_2);
            this.Controls.Add(_Check_1);
            this.Controls.Add(Command1);
            this.Controls.Add(_Insrt_3);
            this.Controls.Add(_Insrt_2);
            this.Controls.Add(_Insrt_1);
            this.Controls.Add(_key_27);
            this.Controls.Add(_key_23);
            this.Controls.Add(_key_22);
            this.Controls.Add(_key_21);
            this.Controls.Add(_key_20);
            this.Controls.Add(_key_24);
            this.Controls.Add(_key_19);
            this.Controls.Add(_key_18);
            this.Controls.Add(_key_17);
            this.Controls.Add(_key_16);
            this.Controls.Add(_key_15);
            this.Controls.Add(_key_14);
            this.Controls.Add(_key_13);
            this.Controls.Add(_key_12);
            this.Controls.Add(_key_11);
            this.Controls.Add(_key_10);
            this.Controls.Add(_key_9);
            this.Controls.Add(_key_8);
            this.Controls.Add(_key_7);
            this.Controls.Add(_key_6);
            this.Controls.Add(_key_5);
            this.Controls.Add(_key_4);
            this.Controls.Add(_key_3);
            this.Controls.Add(_key_2);
            this.Controls.Add(_key_1);
            this.Controls.Add(_key_0);
            this.Controls.Add(_Option1_4);
            this.Controls.Add(_Option1_3);
            this.Controls.Add(_Option1_2);
            this.Controls.Add(_Option1_1);
            this.Controls.Add(_Option1_0);
            this.Controls.Add(Grid1);
            this.Controls.Add(Label1);
            this.Controls.Add(Label10);
            this.Controls.Add(Memory);
            this.Controls.Add(Total);
            this.Controls.Add(MainMenu1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpContextID = 2570;
            this.Icon = Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(10, 50);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Calculator";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Calculator";
            this.Closed += new System.EventHandler(Calculator_Closed);
            this.Load += new System.EventHandler(Calculator_Load);
            MainMenu1.ResumeLayout(false);
            MainMenu1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Create control arrays for the main program's use
        /// </summary>
        private void InitializeMnu_PitchLst2()
        {
            this.Mnu_PitchLst2[1] = _Mnu_PitchLst2_1;
            this.Mnu_PitchLst2[2] = _Mnu_PitchLst2_2;
            this.Mnu_PitchLst2[3] = _Mnu_PitchLst2_3;
            this.Mnu_PitchLst2[4] = _Mnu_PitchLst2_4;
            this.Mnu_PitchLst2[5] = _Mnu_PitchLst2_5;
            this.Mnu_PitchLst2[6] = _Mnu_PitchLst2_6;
            this.Mnu_PitchLst2[7] = _Mnu_PitchLst2_7;
            this.Mnu_PitchLst2[8] = _Mnu_PitchLst2_8;
            this.Mnu_PitchLst2[9] = _Mnu_PitchLst2_9;
            this.Mnu_PitchLst2[10] = _Mnu_PitchLst2_10;
            this.Mnu_PitchLst2[11] = _Mnu_PitchLst2_11;
            this.Mnu_PitchLst2[12] = _Mnu_PitchLst2_12;
        }
        private void InitializeMnu_PitchLst3()
        {
            this.Mnu_PitchLst3[1] = _Mnu_PitchLst3_1;
            this.Mnu_PitchLst3[2] = _Mnu_PitchLst3_2;
            this.Mnu_PitchLst3[3] = _Mnu_PitchLst3_3;
            this.Mnu_PitchLst3[4] = _Mnu_PitchLst3_4;
            this.Mnu_PitchLst3[5] = _Mnu_PitchLst3_5;
            this.Mnu_PitchLst3[6] = _Mnu_PitchLst3_6;
            this.Mnu_PitchLst3[7] = _Mnu_PitchLst3_7;
            this.Mnu_PitchLst3[8] = _Mnu_PitchLst3_8;
            this.Mnu_PitchLst3[9] = _Mnu_PitchLst3_9;
            this.Mnu_PitchLst3[10] = _Mnu_PitchLst3_10;
            this.Mnu_PitchLst3[11] = _Mnu_PitchLst3_11;
            this.Mnu_PitchLst3[12] = _Mnu_PitchLst3_12;
            this.Mnu_PitchLst3[13] = _Mnu_PitchLst3_13;
            this.Mnu_PitchLst3[14] = _Mnu_PitchLst3_14;
            this.Mnu_PitchLst3[15] = _Mnu_PitchLst3_15;
            this.Mnu_PitchLst3[16] = _Mnu_PitchLst3_16;
        }
        private void InitializeMnu_StdF()
        {
            this.Mnu_StdF[1] = _Mnu_StdF_1;
            this.Mnu_StdF[2] = _Mnu_StdF_2;
            this.Mnu_StdF[3] = _Mnu_StdF_3;
            this.Mnu_StdF[4] = _Mnu_StdF_4;
        }
        private void InitializeMnu_StdL()
        {
            this.Mnu_StdL[1] = _Mnu_StdL_1;
            this.Mnu_StdL[2] = _Mnu_StdL_2;
            this.Mnu_StdL[3] = _Mnu_StdL_3;
            this.Mnu_StdL[4] = _Mnu_StdL_4;
            this.Mnu_StdL[5] = _Mnu_StdL_5;
            this.Mnu_StdL[6] = _Mnu_StdL_6;
            this.Mnu_StdL[7] = _Mnu_StdL_7;
            this.Mnu_StdL[8] = _Mnu_StdL_8;
            this.Mnu_StdL[9] = _Mnu_StdL_9;
            this.Mnu_StdL[10] = _Mnu_StdL_10;
        }
        private void InitializeCheck()
        {
            this.Check[3] = _Check_3;
            this.Check[2] = _Check_2;
            this.Check[1] = _Check_1;
        }
        private void InitializeMnu_PitchLst()
        {
            this.Mnu_PitchLst[1] = _Mnu_PitchLst_1;
            this.Mnu_PitchLst[2] = _Mnu_PitchLst_2;
            this.Mnu_PitchLst[3] = _Mnu_PitchLst_3;
            this.Mnu_PitchLst[4] = _Mnu_PitchLst_4;
            this.Mnu_PitchLst[5] = _Mnu_PitchLst_5;
            this.Mnu_PitchLst[6] = _Mnu_PitchLst_6;
            this.Mnu_PitchLst[7] = _Mnu_PitchLst_7;
            this.Mnu_PitchLst[8] = _Mnu_PitchLst_8;
            this.Mnu_PitchLst[9] = _Mnu_PitchLst_9;
            this.Mnu_PitchLst[10] = _Mnu_PitchLst_10;
            this.Mnu_PitchLst[11] = _Mnu_PitchLst_11;
            this.Mnu_PitchLst[12] = _Mnu_PitchLst_12;
            this.Mnu_PitchLst[13] = _Mnu_PitchLst_13;
            this.Mnu_PitchLst[14] = _Mnu_PitchLst_14;
            this.Mnu_PitchLst[15] = _Mnu_PitchLst_15;
            this.Mnu_PitchLst[16] = _Mnu_PitchLst_16;
            this.Mnu_PitchLst[17] = _Mnu_PitchLst_17;
            this.Mnu_PitchLst[18] = _Mnu_PitchLst_18;
            this.Mnu_PitchLst[19] = _Mnu_PitchLst_19;
            this.Mnu_PitchLst[20] = _Mnu_PitchLst_20;
        }
        private void InitializeMnu_MtoUSW()
        {
            this.Mnu_MtoUSW[1] = _Mnu_MtoUSW_1;
            this.Mnu_MtoUSW[2] = _Mnu_MtoUSW_2;
            this.Mnu_MtoUSW[3] = _Mnu_MtoUSW_3;
        }
        private void InitializeMnu_UStoMW()
        {
            this.Mnu_UStoMW[1] = _Mnu_UStoMW_1;
            this.Mnu_UStoMW[2] = _Mnu_UStoMW_2;
            this.Mnu_UStoMW[3] = _Mnu_UStoMW_3;
        }
        private void InitializeMnu_StdA()
        {
            this.Mnu_StdA[1] = _Mnu_StdA_1;
            this.Mnu_StdA[2] = _Mnu_StdA_2;
            this.Mnu_StdA[3] = _Mnu_StdA_3;
            this.Mnu_StdA[4] = _Mnu_StdA_4;
            this.Mnu_StdA[5] = _Mnu_StdA_5;
            this.Mnu_StdA[6] = _Mnu_StdA_6;
            this.Mnu_StdA[7] = _Mnu_StdA_7;
            this.Mnu_StdA[8] = _Mnu_StdA_8;
            this.Mnu_StdA[9] = _Mnu_StdA_9;
            this.Mnu_StdA[10] = _Mnu_StdA_10;
            this.Mnu_StdA[11] = _Mnu_StdA_11;
        }
        private void Initializekey()
        {
            this.key[27] = _key_27;
            this.key[23] = _key_23;
            this.key[22] = _key_22;
            this.key[21] = _key_21;
            this.key[20] = _key_20;
            this.key[24] = _key_24;
            this.key[19] = _key_19;
            this.key[18] = _key_18;
            this.key[17] = _key_17;
            this.key[16] = _key_16;
            this.key[15] = _key_15;
            this.key[14] = _key_14;
            this.key[13] = _key_13;
            this.key[12] = _key_12;
            this.key[11] = _key_11;
            this.key[10] = _key_10;
            this.key[9] = _key_9;
            this.key[8] = _key_8;
            this.key[7] = _key_7;
            this.key[6] = _key_6;
            this.key[5] = _key_5;
            this.key[4] = _key_4;
            this.key[3] = _key_3;
            this.key[2] = _key_2;
            this.key[1] = _key_1;
            this.key[0] = _key_0;
        }
        private void InitializeMnu_StdW()
        {
            this.Mnu_StdW[1] = _Mnu_StdW_1;
            this.Mnu_StdW[2] = _Mnu_StdW_2;
            this.Mnu_StdW[3] = _Mnu_StdW_3;
        }
        private void InitializeMnu_MtoUSA()
        {
            this.Mnu_MtoUSA[1] = _Mnu_MtoUSA_1;
            this.Mnu_MtoUSA[2] = _Mnu_MtoUSA_2;
            this.Mnu_MtoUSA[3] = _Mnu_MtoUSA_3;
            this.Mnu_MtoUSA[4] = _Mnu_MtoUSA_4;
            this.Mnu_MtoUSA[5] = _Mnu_MtoUSA_5;
        }
        private void InitializeMnu_UStoMtr()
        {
            this.Mnu_UStoMtr[0] = _Mnu_UStoMtr_0;
        }
        private void InitializeMnu_UStoMF()
        {
            this.Mnu_UStoMF[1] = _Mnu_UStoMF_1;
            this.Mnu_UStoMF[2] = _Mnu_UStoMF_2;
            this.Mnu_UStoMF[3] = _Mnu_UStoMF_3;
            this.Mnu_UStoMF[4] = _Mnu_UStoMF_4;
            this.Mnu_UStoMF[5] = _Mnu_UStoMF_5;
            this.Mnu_UStoMF[6] = _Mnu_UStoMF_6;
        }
        private void InitializeOption1()
        {
            this.Option1[5] = _Option1_5;
            this.Option1[4] = _Option1_4;
            this.Option1[3] = _Option1_3;
            this.Option1[2] = _Option1_2;
            this.Option1[1] = _Option1_1;
            this.Option1[0] = _Option1_0;
        }
        private void InitializeMnu_MtoUSL()
        {
            this.Mnu_MtoUSL[1] = _Mnu_MtoUSL_1;
            this.Mnu_MtoUSL[2] = _Mnu_MtoUSL_2;
            this.Mnu_MtoUSL[3] = _Mnu_MtoUSL_3;
            this.Mnu_MtoUSL[4] = _Mnu_MtoUSL_4;
        }
        private void InitializeMnu_MtoUSC()
        {
            this.Mnu_MtoUSC[1] = _Mnu_MtoUSC_1;
            this.Mnu_MtoUSC[2] = _Mnu_MtoUSC_2;
            this.Mnu_MtoUSC[3] = _Mnu_MtoUSC_3;
        }
        private void InitializeMnu_UStoMC()
        {
            this.Mnu_UStoMC[1] = _Mnu_UStoMC_1;
            this.Mnu_UStoMC[2] = _Mnu_UStoMC_2;
            this.Mnu_UStoMC[3] = _Mnu_UStoMC_3;
            this.Mnu_UStoMC[4] = _Mnu_UStoMC_4;
        }
        private void InitializeInsrt()
        {
            this.Insrt[3] = _Insrt_3;
            this.Insrt[2] = _Insrt_2;
            this.Insrt[1] = _Insrt_1;
        }
        private void InitializeMnu_StdC()
        {
            this.Mnu_StdC[1] = _Mnu_StdC_1;
            this.Mnu_StdC[2] = _Mnu_StdC_2;
            this.Mnu_StdC[3] = _Mnu_StdC_3;
            this.Mnu_StdC[4] = _Mnu_StdC_4;
        }
        private void InitializeMnu_MtoUSF()
        {
            this.Mnu_MtoUSF[1] = _Mnu_MtoUSF_1;
            this.Mnu_MtoUSF[2] = _Mnu_MtoUSF_2;
            this.Mnu_MtoUSF[3] = _Mnu_MtoUSF_3;
        }
        private void InitializeMnu_Conversions()
        {
            this.Mnu_Conversions[0] = _Mnu_Conversions_0;
        }
        private void InitializeMnu_UStoML()
        {
            this.Mnu_UStoML[1] = _Mnu_UStoML_1;
            this.Mnu_UStoML[2] = _Mnu_UStoML_2;
            this.Mnu_UStoML[3] = _Mnu_UStoML_3;
            this.Mnu_UStoML[4] = _Mnu_UStoML_4;
        }
        private void InitializeMnu_UStoMA()
        {
            this.Mnu_UStoMA[1] = _Mnu_UStoMA_1;
            this.Mnu_UStoMA[2] = _Mnu_UStoMA_2;
            this.Mnu_UStoMA[3] = _Mnu_UStoMA_3;
            this.Mnu_UStoMA[4] = _Mnu_UStoMA_4;
            this.Mnu_UStoMA[5] = _Mnu_UStoMA_5;
            this.Mnu_UStoMA[6] = _Mnu_UStoMA_6;
        }
        public System.Windows.Forms.Button[] Check = new System.Windows.Forms.Button[4];
        public System.Windows.Forms.Button[] Insrt = new System.Windows.Forms.Button[4];
        public System.Windows.Forms.ToolStripItem[] Mnu_Conversions = new System.Windows.Forms.ToolStripItem[1];
        public System.Windows.Forms.ToolStripItem[] Mnu_MtoUSA = new System.Windows.Forms.ToolStripItem[6];
        public System.Windows.Forms.ToolStripItem[] Mnu_MtoUSC = new System.Windows.Forms.ToolStripItem[4];
        public System.Windows.Forms.ToolStripItem[] Mnu_MtoUSF = new System.Windows.Forms.ToolStripItem[4];
        public System.Windows.Forms.ToolStripItem[] Mnu_MtoUSL = new System.Windows.Forms.ToolStripItem[5];
        public System.Windows.Forms.ToolStripItem[] Mnu_MtoUSW = new System.Windows.Forms.ToolStripItem[4];
        public System.Windows.Forms.ToolStripItem[] Mnu_PitchLst = new System.Windows.Forms.ToolStripItem[21];
        public System.Windows.Forms.ToolStripItem[] Mnu_PitchLst2 = new System.Windows.Forms.ToolStripItem[13];
        public System.Windows.Forms.ToolStripItem[] Mnu_PitchLst3 = new System.Windows.Forms.ToolStripItem[17];
        public System.Windows.Forms.ToolStripItem[] Mnu_StdA = new System.Windows.Forms.ToolStripItem[12];
        public System.Windows.Forms.ToolStripItem[] Mnu_StdC = new System.Windows.Forms.ToolStripItem[5];
        public System.Windows.Forms.ToolStripItem[] Mnu_StdF = new System.Windows.Forms.ToolStripItem[5];
        public System.Windows.Forms.ToolStripItem[] Mnu_StdL = new System.Windows.Forms.ToolStripItem[11];
        public System.Windows.Forms.ToolStripItem[] Mnu_StdW = new System.Windows.Forms.ToolStripItem[4];
        public System.Windows.Forms.ToolStripItem[] Mnu_UStoMA = new System.Windows.Forms.ToolStripItem[7];
        public System.Windows.Forms.ToolStripItem[] Mnu_UStoMC = new System.Windows.Forms.ToolStripItem[5];
        public System.Windows.Forms.ToolStripItem[] Mnu_UStoMF = new System.Windows.Forms.ToolStripItem[7];
        public System.Windows.Forms.ToolStripItem[] Mnu_UStoML = new System.Windows.Forms.ToolStripItem[5];
        public System.Windows.Forms.ToolStripItem[] Mnu_UStoMW = new System.Windows.Forms.ToolStripItem[4];
        public System.Windows.Forms.ToolStripItem[] Mnu_UStoMtr = new System.Windows.Forms.ToolStripItem[1];
        public System.Windows.Forms.RadioButton[] Option1 = new System.Windows.Forms.RadioButton[6];
        public System.Windows.Forms.Button[] key = new System.Windows.Forms.Button[28];

        #endregion

        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdL_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdL_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdL_3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdL_4;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdL_5;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdL_6;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdL_7;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdL_8;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdL_9;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdL_10;
        public System.Windows.Forms.ToolStripMenuItem Mnu_StdLength;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdA_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdA_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdA_3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdA_4;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdA_5;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdA_6;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdA_7;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdA_8;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdA_9;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdA_10;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdA_11;
        public System.Windows.Forms.ToolStripMenuItem Mnu_StdArea;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdC_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdC_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdC_3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdC_4;
        public System.Windows.Forms.ToolStripMenuItem Mnu_StdCubic;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdW_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdW_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdW_3;
        public System.Windows.Forms.ToolStripMenuItem Mnu_StdWeight;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdF_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdF_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdF_3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_StdF_4;
        public System.Windows.Forms.ToolStripMenuItem Mnu_StdFluid;
        public System.Windows.Forms.ToolStripMenuItem Mnu_StandardConv;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoML_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoML_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoML_3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoML_4;
        public System.Windows.Forms.ToolStripMenuItem Mnu_UStoMLength;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMA_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMA_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMA_3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMA_4;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMA_5;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMA_6;
        public System.Windows.Forms.ToolStripMenuItem Mnu_UStoMArea;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMC_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMC_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMC_3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMC_4;
        public System.Windows.Forms.ToolStripMenuItem Mnu_UStoMCubic;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMW_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMW_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMW_3;
        public System.Windows.Forms.ToolStripMenuItem Mnu_UStoMWeight;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMF_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMF_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMF_3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMF_4;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMF_5;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMF_6;
        public System.Windows.Forms.ToolStripMenuItem Mnu_UStoMFluid;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_UStoMtr_0;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSL_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSL_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSL_3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSL_4;
        public System.Windows.Forms.ToolStripMenuItem Mnu_MtoUSLength;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSA_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSA_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSA_3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSA_4;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSA_5;
        public System.Windows.Forms.ToolStripMenuItem Mnu_MtoUSArea;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSC_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSC_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSC_3;
        public System.Windows.Forms.ToolStripMenuItem Mnu_MtoUSCubic;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSW_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSW_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSW_3;
        public System.Windows.Forms.ToolStripMenuItem Mnu_MtoUSWeight;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSF_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSF_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_MtoUSF_3;
        public System.Windows.Forms.ToolStripMenuItem Mnu_MtoUSFluid;
        public System.Windows.Forms.ToolStripMenuItem Mnu_MtrtoUS;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_4;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_5;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_6;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_7;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_8;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_9;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_10;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_11;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_12;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_13;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_14;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_15;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_16;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_17;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_18;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_19;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst_20;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Pitch;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst2_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst2_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst2_3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst2_4;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst2_5;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst2_6;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst2_7;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst2_8;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst2_9;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst2_10;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst2_11;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst2_12;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Pitch2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_1;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_2;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_4;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_5;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_6;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_7;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_8;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_9;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_10;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_11;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_12;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_13;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_14;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_15;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_PitchLst3_16;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Pitch3;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Conversions_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.MenuStrip MainMenu1;
        private System.Windows.Forms.RadioButton _Option1_5;
        public CodePort.Controls.VbxTextBox Entry;
        private System.Windows.Forms.Button _Check_3;
        private System.Windows.Forms.Button _Check_2;
        private System.Windows.Forms.Button _Check_1;
        public System.Windows.Forms.Button Command1;
        private System.Windows.Forms.Button _Insrt_3;
        private System.Windows.Forms.Button _Insrt_2;
        private System.Windows.Forms.Button _Insrt_1;
        private System.Windows.Forms.Button _key_27;
        private System.Windows.Forms.Button _key_23;
        private System.Windows.Forms.Button _key_22;
        private System.Windows.Forms.Button _key_21;
        private System.Windows.Forms.Button _key_20;
        private System.Windows.Forms.Button _key_24;
        private System.Windows.Forms.Button _key_19;
        private System.Windows.Forms.Button _key_18;
        private System.Windows.Forms.Button _key_17;
        private System.Windows.Forms.Button _key_16;
        private System.Windows.Forms.Button _key_15;
        private System.Windows.Forms.Button _key_14;
        private System.Windows.Forms.Button _key_13;
        private System.Windows.Forms.Button _key_12;
        private System.Windows.Forms.Button _key_11;
        private System.Windows.Forms.Button _key_10;
        private System.Windows.Forms.Button _key_9;
        private System.Windows.Forms.Button _key_8;
        private System.Windows.Forms.Button _key_7;
        private System.Windows.Forms.Button _key_6;
        private System.Windows.Forms.Button _key_5;
        private System.Windows.Forms.Button _key_4;
        private System.Windows.Forms.Button _key_3;
        private System.Windows.Forms.Button _key_2;
        private System.Windows.Forms.Button _key_1;
        private System.Windows.Forms.Button _key_0;
        private System.Windows.Forms.RadioButton _Option1_4;
        private System.Windows.Forms.RadioButton _Option1_3;
        private System.Windows.Forms.RadioButton _Option1_2;
        private System.Windows.Forms.RadioButton _Option1_1;
        private System.Windows.Forms.RadioButton _Option1_0;
        public UIManagement.MBGrid Grid1;
        public System.Windows.Forms.Label Label1;
        public System.Windows.Forms.Label Label10;
        public System.Windows.Forms.Label Memory;
        public System.Windows.Forms.Label Total;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
    }
}

#pragma warning restore 1591
