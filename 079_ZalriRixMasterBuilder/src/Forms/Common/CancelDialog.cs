/*
 * Shows a small fixed-size dialog with a label and a Cancel button, usually reached through a
 * lazily created shared instance. Clicking Cancel sets GlobalConstants.StpPrt to -1, re-enables
 * every open form of the application and closes the shared instance. On load the form is handed to
 * FormManager.Frm_Frm_Lod_Lite.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    internal class CancelDialog : VbxForm
    {
        #region Instance Declarations and Methods

        private static CancelDialog m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        public static CancelDialog DefInstance
        {
            get
            {
                // A missing or disposed instance is replaced, so callers never get a disposed form
                // back.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // While this flag is true, the constructor stores the new form as the shared
                    // instance itself.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new CancelDialog();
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

        public CancelDialog()
        {
            // The shared slot is claimed only when it is empty and either DefInstance is building
            // the form or this type declares the assembly entry point; otherwise the form stays a
            // separate instance.
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // If the entry-point check throws, for example on a null EntryPoint, the error
                    // is swallowed and the form stays unregistered.
                    try
                    {
                        if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            InitializeComponent();
        }

        #endregion Instance Declarations and Methods

        #region Windows Form Designer generated code

        private IContainer components;
        public ToolTip ToolTip1;
        public Button Command1;
        public Label Lbl_Dlg;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new Container();
            this.ToolTip1 = new ToolTip(this.components);
            this.Command1 = new Button();
            this.Lbl_Dlg = new Label();
            this.SuspendLayout();
            //
            // Command1
            //
            this.Command1.BackColor = SystemColors.Control;
            this.Command1.Cursor = Cursors.Default;
            this.Command1.ForeColor = SystemColors.ControlText;
            this.Command1.Location = new Point(171, 89);
            this.Command1.Name = "Command1";
            this.Command1.RightToLeft = RightToLeft.No;
            this.Command1.Size = new Size(80, 25);
            this.Command1.TabIndex = 0;
            this.Command1.Text = "Cancel";
            this.Command1.UseVisualStyleBackColor = true;
            this.Command1.Click += new EventHandler(this.Command1_Click);
            //
            // Lbl_Dlg
            //
            this.Lbl_Dlg.BackColor = Color.LemonChiffon;
            this.Lbl_Dlg.BorderStyle = BorderStyle.Fixed3D;
            this.Lbl_Dlg.Cursor = Cursors.Default;
            this.Lbl_Dlg.ForeColor = Color.Black;
            this.Lbl_Dlg.Location = new Point(24, 20);
            this.Lbl_Dlg.Name = "Lbl_Dlg";
            this.Lbl_Dlg.RightToLeft = RightToLeft.No;
            this.Lbl_Dlg.Size = new Size(215, 50);
            this.Lbl_Dlg.TabIndex = 1;
            this.Lbl_Dlg.TextAlign = ContentAlignment.TopCenter;
            //
            // CancelDialog
            //
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(263, 126);
            this.Controls.Add(this.Command1);
            this.Controls.Add(this.Lbl_Dlg);
            this.Cursor = Cursors.Default;
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = Properties.Resources.ProductIcon;
            this.KeyPreview = false;
            this.Location = new Point(3, 22);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CancelDialog";
            this.RightToLeft = RightToLeft.No;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Print Preview";
            this.Closed += new EventHandler(this.CancelDialog_Closed);
            this.Load += new EventHandler(this.CancelDialog_Load);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            System.Windows.Forms.Application.DoEvents();
            GlobalConstants.StpPrt = -1;
            // Enables every open form, whether or not it was disabled before.
            for (int I = 0; I <= System.Windows.Forms.Application.OpenForms.Count - 1; I++)
            {
                System.Windows.Forms.Application.OpenForms[I].Enabled = true;
            }
            // Closes the shared instance rather than this, so a form built directly with new would
            // stay open.
            DefInstance.Close();
        }

        private void CancelDialog_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
        }

        private void CancelDialog_Load(object sender, System.EventArgs e)
        {
            FormManager.Frm_Frm_Lod_Lite(this);
        }
    } //end of class CancelDialog
} //end of root namespace logical structure
