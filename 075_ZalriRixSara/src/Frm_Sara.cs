/*
 * Shows a small fixed-size status window while scheduled reports run, with a start time, activity
 * and progress labels, and a Cancel button. Cancel sets the shared GlobalValues.gblnStopReport
 * flag and logs the request. Closing the window logs a stop event and then calls
 * Module13.Close_Program. The static DefInstance property and the constructor share
 * m_InitializingDefInstance so that one form at a time is kept as the default instance.
 */
using System;
using System.Diagnostics;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.Sara;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.Sara
{
    internal class Frm_Sara : System.Windows.Forms.Form
    {

        #region Default Instance

        private static Frm_Sara m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        /// <summary>
        /// The getter builds a fresh form when none is stored or the stored one has been disposed,
        /// so a caller that closed the form gets a new window on the next access.
        /// </summary>
        public static Frm_Sara DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm_Sara();
                    m_InitializingDefInstance = false;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        #endregion
        #region Upgrade Support 
        /// <summary>
        /// The COM object is created from its class id when the type is first initialized, and
        /// every caller of ExportPrinter shares that one object. If creation throws, the exception
        /// surfaces from type initialization rather than from a later call.
        /// </summary>
        private static CDIntfEx.CDIntfEx _ExportPrinter = (CDIntfEx.CDIntfEx)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("68B3426C-7559-11D3-BBE5-D53DCBD65107")));
        
        public static CDIntfEx.CDIntfEx ExportPrinter
        {
            get { return _ExportPrinter; }
        }
        #endregion
        
        public Frm_Sara()
        {
            // The constructor claims the default slot only while it is empty. It takes the slot
            // when the DefInstance getter is constructing it, or when this form's type declares
            // the program entry point. Any exception from the entry-point check, such as a null
            // EntryPoint, is swallowed and the slot stays empty.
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
                    catch
                    {
                    }
                }
            }
            
            //This call is required by the designer.
            InitializeComponent();
        }
        
        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call runs whether or not Disposing is true, so the form's own handles are
            // always released.
            base.Dispose(Disposing);
        }
        
        private System.ComponentModel.IContainer components;
        
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.Button Command1;
        public System.Windows.Forms.Label lbl_Progress;
        public System.Windows.Forms.Label lbl_ProgressTitle;
        public System.Windows.Forms.Label lbl_Time;
        public System.Windows.Forms.Label Label3;
        public System.Windows.Forms.Label lbl_Activity;
        public System.Windows.Forms.Label Label2;
        public System.Windows.Forms.Label LabelMain;
        public System.Windows.Forms.Label Label1;
        
        /// <summary>
        /// Controls are added with Command1 first, so earlier controls sit above later ones.
        /// LabelMain (y 82, height 60) is added next to last and forms the framed background behind
        /// the activity, time and progress labels.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_Sara));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Command1 = new System.Windows.Forms.Button();
            this.lbl_Progress = new System.Windows.Forms.Label();
            this.lbl_ProgressTitle = new System.Windows.Forms.Label();
            this.lbl_Time = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.lbl_Activity = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.LabelMain = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.Command1.Click += new System.EventHandler(this.Command1_Click);
            this.Activated += new System.EventHandler(this.Frm_Sara_Activated);
            this.Closed += new System.EventHandler(this.Frm_Sara_Closed);
            this.SuspendLayout();
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Location = new System.Drawing.Point(3, 22);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Text = "Sage 100 Contractor";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(208, 181);
            this.Name = "Frm_Sara";
            this.Command1.BackColor = System.Drawing.SystemColors.Control;
            this.Command1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Command1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Command1.Text = "Cancel";
            this.Command1.Size = new System.Drawing.Size(128, 27);
            this.Command1.Location = new System.Drawing.Point(36, 148);
            this.Command1.TabIndex = 0;
            this.Command1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Command1.UseVisualStyleBackColor = false;
            this.Command1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Command1.Name = "Command1";
            this.lbl_Progress.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(192)));
            this.lbl_Progress.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbl_Progress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Progress.Size = new System.Drawing.Size(95, 13);
            this.lbl_Progress.Location = new System.Drawing.Point(69, 122);
            this.lbl_Progress.TabIndex = 8;
            this.lbl_Progress.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_Progress.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Progress.Name = "lbl_Progress";
            this.lbl_ProgressTitle.AutoSize = true;
            this.lbl_ProgressTitle.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(192)));
            this.lbl_ProgressTitle.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbl_ProgressTitle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_ProgressTitle.Text = "Progress:";
            this.lbl_ProgressTitle.Size = new System.Drawing.Size(53, 13);
            this.lbl_ProgressTitle.Location = new System.Drawing.Point(8, 122);
            this.lbl_ProgressTitle.TabIndex = 7;
            this.lbl_ProgressTitle.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_ProgressTitle.Visible = false;
            this.lbl_ProgressTitle.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ProgressTitle.Name = "lbl_ProgressTitle";
            this.lbl_Time.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(192)));
            this.lbl_Time.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbl_Time.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Time.Size = new System.Drawing.Size(87, 13);
            this.lbl_Time.Location = new System.Drawing.Point(77, 104);
            this.lbl_Time.TabIndex = 6;
            this.lbl_Time.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_Time.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Time.Name = "lbl_Time";
            this.Label3.AutoSize = true;
            this.Label3.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(192)));
            this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label3.Text = "Start Time:";
            this.Label3.Size = new System.Drawing.Size(60, 13);
            this.Label3.Location = new System.Drawing.Point(8, 104);
            this.Label3.TabIndex = 5;
            this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label3.Name = "Label3";
            this.lbl_Activity.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(192)));
            this.lbl_Activity.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbl_Activity.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Activity.Size = new System.Drawing.Size(187, 13);
            this.lbl_Activity.Location = new System.Drawing.Point(8, 86);
            this.lbl_Activity.TabIndex = 4;
            this.lbl_Activity.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_Activity.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Activity.Name = "lbl_Activity";
            this.Label2.BackColor = System.Drawing.SystemColors.Control;
            this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label2.Text = "Activity Status";
            this.Label2.Size = new System.Drawing.Size(77, 13);
            this.Label2.Location = new System.Drawing.Point(6, 68);
            this.Label2.TabIndex = 3;
            this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.Name = "Label2";
            this.LabelMain.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(192)));
            this.LabelMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.LabelMain.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LabelMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LabelMain.Size = new System.Drawing.Size(195, 60);
            this.LabelMain.Location = new System.Drawing.Point(4, 82);
            this.LabelMain.TabIndex = 2;
            this.LabelMain.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LabelMain.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelMain.Name = "LabelMain";
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Text = "A scheduled report is in progress. Canceling will stop any remaining scheduled r" +
                "eports from being processed.. ";
            this.Label1.Size = new System.Drawing.Size(195, 68);
            this.Label1.Location = new System.Drawing.Point(6, 0);
            this.Label1.TabIndex = 1;
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.Name = "Label1";
            this.Controls.Add(this.Command1);
            this.Controls.Add(this.lbl_Progress);
            this.Controls.Add(this.lbl_ProgressTitle);
            this.Controls.Add(this.lbl_Time);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.lbl_Activity);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.LabelMain);
            this.Controls.Add(this.Label1);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #region Event Handlers        

        
        
        
        private void Command1_Click(Object eventSender, EventArgs eventArgs)
        {
            try
            {
                // The handler does not close the form or stop any work itself. It only raises the
                // shared flag and records the user's request.
                GlobalValues.gblnStopReport = true;
                CEventHandler.AddEvent(Event_Types.ReportUserStop, "The cancel button was pressed while running report: " + GlobalValues.strReportRecord + ", " + GlobalValues.RepTtl + " at " + System.DateTime.Now.ToLongTimeString());
            }
            catch (Exception ex)
            {
                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Error on frm_Sara, Command1_Click. " + ex.Message);
            }
        }


        private void Frm_Sara_Activated(Object eventSender, EventArgs eventArgs)
        {
            // Activated fires each time the window regains focus, so lbl_Time is rewritten then.
            // For example, switching back to it at 10:05 shows 10:05.
            POConvert.SetTwipsPerPixel((CreateGraphics()));
            lbl_Time.Text = System.DateTime.Now.ToShortTimeString();
            lbl_Time.Focus();
        }

        private void Frm_Sara_Closed(Object eventSender, EventArgs eventArgs)
        {
            // Closed fires on every close, whatever the cause, so this stop message is logged
            // before Module13.Close_Program runs.
            CEventHandler.AddEvent(Event_Types.ReportUserStop, "The program was closed while running report: " + GlobalValues.strReportRecord + ", " + GlobalValues.RepTtl + " at " + System.DateTime.Now.ToLongTimeString());
            Module13.Close_Program();
        }
        #endregion
    }
}
