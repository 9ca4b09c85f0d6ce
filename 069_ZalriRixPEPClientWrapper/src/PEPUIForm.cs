/*
 * Runs a WinForms dialog for the PEP data program. On load it creates a PEPEngine and checks, in
 * order, customer opt-out, whether data was already collected for the current VELNENIX version,
 * registry disable, global disable and a stopped flag for the application. If any check is true,
 * the form shows that reason in the status strip and disables its controls. If none is true, it
 * collects the data. The Upload button sends the collected data, and Write XML saves the engine's
 * XML to the named file when Output XML is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using ZalriRix.PEP.Internal;

namespace ZalriRix.PEP.ClientWrapper
{
	/// <summary>
	/// PEPUIForm - the WinForm UI for PEP collection, output to XML and upload of data.
	/// </summary>
	public class PEPUIForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The upload call must return exactly this string to count as success; any other value is
		/// shown after "Upload failed:".
		/// </summary>
		private const string RESULT_SUCCESS = "UPLOAD_OK";

		// Data members
		private PEPEngine m_pepEngine;

        private IContainer components;
        private Button btnWrite;
		private CheckBox m_cbOutput;
		private TextBox m_textboxFile;
		private StatusStrip stsStrip;
		private ToolStripStatusLabel stsLabel;
		private Label lblFile;
		private Button btnUpload;

		// Constructor
		public PEPUIForm()
		{
			InitializeComponent();
		}

		private void PEPUIForm_Load(object sender, EventArgs e)
		{
			// Initialize PEP-related objects
			m_pepEngine = new PEPEngine();

			// The version comparison runs first, but its result is only acted on after the opt-out
			// check has passed.
			bool bCompare = m_pepEngine.CompareVELNENIXVersions();

			if (m_pepEngine.GetCustomerOptOut())
			{
				disAllowPEP("Customer has opted out of PEP.");
				return;
			}

			if (bCompare)
			{
				disAllowPEP("PEP data has already been collected for VELNENIX version '" + m_pepEngine.ReportVELNENIXVersion() + "'.");
				return;
			}

			if (m_pepEngine.GetPEPRegistryDisable())
			{
				disAllowPEP("PEP data collection has been disabled in the registry.");
				return;
			}

			if (m_pepEngine.GetPEPGloballyDisabled())
			{
				disAllowPEP("PEP has been globally disabled.");
				return;
			}

			m_pepEngine.SetApplicationId(m_pepEngine.GetApplicationId());

			if (m_pepEngine.GetPEPStopped())
			{
				disAllowPEP("PEP has been stopped for this application.");
				return;
			}

			// Collection runs only when every check above passed; the upload and write handlers
			// then work from this collected state.
			m_pepEngine.CollectPEPData(true, true);
			stsLabel.Text = "Data collected; ready to upload.";
		}

		private void m_cbOutput_CheckedChanged(object sender, EventArgs e)
		{
			bool bVisible = m_cbOutput.Checked;

			lblFile.Visible = bVisible;
			m_textboxFile.Visible = bVisible;
			m_textboxFile.Enabled = bVisible;
		}

		private void btnUpload_Click(object sender, EventArgs e)
		{
			stsLabel.Text = "Upload in progress...";
			// DoEvents lets the status text repaint before the upload call blocks the UI thread.
			Application.DoEvents();

			string sResult = m_pepEngine.UploadPEPData(true, false);

			if (sResult != RESULT_SUCCESS)
			{
				stsLabel.Text = "Upload failed: " + sResult;
			}
			else
			{
				stsLabel.Text = "Upload succeeded.";
			}
			Application.DoEvents();
		}

		private void btnWrite_Click(object sender, EventArgs e)
		{
			// When the checkbox is unchecked, clicking Write XML does nothing.
			if (m_cbOutput.Checked)
			{
				string sFile = m_textboxFile.Text;
				if (File.Exists(sFile))
				{
					File.Delete(sFile);
				}

				StreamWriter swOut = File.CreateText(sFile);

				swOut.Write(m_pepEngine.GetPEPXml());
				swOut.Flush();
				swOut.Close();
			}
		}

		/// <summary>
		/// Called when a load check blocks collection, so upload and write can't run against an
		/// engine that holds no collected data.
		/// </summary>
		private void disAllowPEP(string message)
		{
			this.stsLabel.Text = message;
			this.m_cbOutput.Enabled = false;
			this.btnWrite.Enabled = false;
			this.btnUpload.Enabled = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnWrite = new System.Windows.Forms.Button();
            this.m_cbOutput = new System.Windows.Forms.CheckBox();
            this.m_textboxFile = new System.Windows.Forms.TextBox();
            this.stsStrip = new System.Windows.Forms.StatusStrip();
            this.stsLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblFile = new System.Windows.Forms.Label();
            this.btnUpload = new System.Windows.Forms.Button();
            this.stsStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnWrite
            // 
            this.btnWrite.Location = new System.Drawing.Point(313, 7);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(75, 23);
            this.btnWrite.TabIndex = 18;
            this.btnWrite.Text = "Write XML";
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // m_cbOutput
            // 
            this.m_cbOutput.AutoSize = true;
            this.m_cbOutput.Location = new System.Drawing.Point(16, 13);
            this.m_cbOutput.Name = "m_cbOutput";
            this.m_cbOutput.Size = new System.Drawing.Size(83, 17);
            this.m_cbOutput.TabIndex = 11;
            this.m_cbOutput.Text = "Output XML";
            this.m_cbOutput.UseVisualStyleBackColor = true;
            this.m_cbOutput.CheckedChanged += new System.EventHandler(this.m_cbOutput_CheckedChanged);
            // 
            // m_textboxFile
            // 
            this.m_textboxFile.Enabled = false;
            this.m_textboxFile.Location = new System.Drawing.Point(139, 11);
            this.m_textboxFile.Name = "m_textboxFile";
            this.m_textboxFile.Size = new System.Drawing.Size(168, 20);
            this.m_textboxFile.TabIndex = 4;
            this.m_textboxFile.Text = "c:\\pepdata.xml";
            this.m_textboxFile.Visible = false;
            // 
            // stsStrip
            // 
            this.stsStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stsLabel});
            this.stsStrip.Location = new System.Drawing.Point(0, 76);
            this.stsStrip.Name = "stsStrip";
            this.stsStrip.Size = new System.Drawing.Size(400, 22);
            this.stsStrip.TabIndex = 12;
            // 
            // stsLabel
            // 
            this.stsLabel.Name = "stsLabel";
            this.stsLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(110, 14);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(26, 13);
            this.lblFile.TabIndex = 16;
            this.lblFile.Text = "File:";
            this.lblFile.Visible = false;
            // 
            // btnUpload
            // 
            this.btnUpload.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnUpload.Location = new System.Drawing.Point(313, 38);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(75, 23);
            this.btnUpload.TabIndex = 17;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // PEPUIForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 98);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.stsStrip);
            this.Controls.Add(this.m_textboxFile);
            this.Controls.Add(this.m_cbOutput);
            this.Controls.Add(this.btnWrite);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PEPUIForm";
            this.Text = "Product Enhancement Program (PEP)";
            this.stsStrip.ResumeLayout(false);
            this.stsStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

            Load += new System.EventHandler(PEPUIForm_Load);
        }
		#endregion
    }
}
