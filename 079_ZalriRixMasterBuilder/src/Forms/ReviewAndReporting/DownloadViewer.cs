/*
 * Explains that no suitable program could display a report of a given file extension and offers a
 * link to download a viewer. The constructor picks a Viewer entry by extension and fills the
 * message and link text from it; clicking the link looks up the same entry and opens its download
 * address through the shell.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sage.ExtensionMethods;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	public class DownloadViewer : Form
	{
		/// <summary>
		/// Holds the display name, explanation text and download address for one file type.
		/// </summary>
		private class Viewer
		{
			public string name;
			public string message;
			public string download;

			public Viewer(string name, string message, string download)
			{
				this.name = name;
				this.message = message;
				this.download = download;
			}
		}

		/// <summary>
		/// Keyed by extension with its leading dot, such as ".pdf"; filled once in the constructor.
		/// </summary>
		private Dictionary<string, Viewer> viewers = new Dictionary<string, Viewer>();

		private string extension;

		private IContainer components;
		private RichTextBox Message_RichTextBox;
		private LinkLabel GetViewer_LinkLabel;
		private Button Close_Button;

		#region Constructors, destructor
		public DownloadViewer(string extension)
		{
			this.extension = extension;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			viewers.Add(".rtf", new Viewer("Microsoft Word Viewer", 
				"WordPad cannot properly display your report." +
				"\r\n\r\nYour computer currently uses WordPad to display documents saved in Rich Text Format (RTF)," +
				"\r\nbut it cannot display Sage 100 Contractor reports." +
				"\r\n\r\nThe Microsoft Word Viewer can display Sage 100 Contractor reports properly, and is available," +
				"\r\nfree of charge, at the link below.",
				"https://www.microsoft.com/en-us/download/details.aspx?id=4"));

			viewers.Add(".pdf", new Viewer("Adobe Acrobat Reader", 
				"None of your installed programs can display your report." +
				"\r\n\r\nNormally, Adobe Acrobat is used to display documents saved in Portable Document Format (PDF)." +
				"\r\n\r\nAdobe Acrobat Reader is available, free of charge, at the link below.",
				"https://get.adobe.com/reader/"));

			// Only ".rtf" and ".pdf" are registered and the lookup is case-sensitive, so an
			// extension such as ".doc" or ".PDF" throws KeyNotFoundException here.
			Viewer viewer = viewers[extension];
			// Replaces the designer placeholder text entirely, so its {0} to {3} markers are never
			// filled.
			Message_RichTextBox.Text = viewer.message;
			// Turns the designer text "Download {0}" into, for example, "Download Adobe Acrobat
			// Reader"; this needs InitializeComponent to have run first.
			GetViewer_LinkLabel.Text = string.Format(GetViewer_LinkLabel.Text, viewer.name);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			Message_RichTextBox = new RichTextBox();
			GetViewer_LinkLabel = new LinkLabel();
			Close_Button = new Button();
			this.SuspendLayout();
			//
			// Message_RichTextBox
			//
			Message_RichTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Message_RichTextBox.BorderStyle = BorderStyle.None;
			Message_RichTextBox.Location = new Point(12, 14);
			Message_RichTextBox.Name = "Message_RichTextBox";
			Message_RichTextBox.ReadOnly = true;
			Message_RichTextBox.Size = new Size(633, 110);
			Message_RichTextBox.TabIndex = 0;
			Message_RichTextBox.TabStop = false;
			Message_RichTextBox.Text = "Unable to start an executable capable of displaying your report.\n\n{0} ({1}) documents are normally viewed using {2}\n\n{3} is available free of charge at the link below.";
			//
			// GetViewer_LinkLabel
			//
			GetViewer_LinkLabel.ActiveLinkColor = SystemColors.HotTrack;
			GetViewer_LinkLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			GetViewer_LinkLabel.AutoSize = true;
			GetViewer_LinkLabel.DisabledLinkColor = SystemColors.HotTrack;
			GetViewer_LinkLabel.ForeColor = SystemColors.HotTrack;
			GetViewer_LinkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
			GetViewer_LinkLabel.LinkColor = SystemColors.HotTrack;
			GetViewer_LinkLabel.Location = new Point(38, 156);
			GetViewer_LinkLabel.Name = "GetViewer_LinkLabel";
			GetViewer_LinkLabel.Size = new Size(78, 15);
			GetViewer_LinkLabel.TabIndex = 2;
			GetViewer_LinkLabel.TabStop = true;
			GetViewer_LinkLabel.Text = "Download {0}";
			GetViewer_LinkLabel.VisitedLinkColor = SystemColors.HotTrack;
			GetViewer_LinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(GetViewer_LinkLabel_LinkClicked);
			//
			// Close_Button
			//
			Close_Button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			Close_Button.DialogResult = DialogResult.Cancel;
			Close_Button.Location = new Point(558, 150);
			Close_Button.Name = "Close_Button";
			Close_Button.Size = new Size(87, 27);
			Close_Button.TabIndex = 4;
			Close_Button.Text = "OK";
			Close_Button.UseVisualStyleBackColor = true;
			//
			// DownloadViewer
			//
			this.AcceptButton = Close_Button;
			this.AutoScaleDimensions = new SizeF(7f, 15f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = Close_Button;
			this.ClientSize = new Size(659, 191);
			this.Controls.Add(Close_Button);
			this.Controls.Add(Message_RichTextBox);
			this.Controls.Add(GetViewer_LinkLabel);
			this.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.MinimumSize = new Size(667, 218);
			this.Name = "DownloadViewer";
			this.Text = "Download Document Viewer";
			this.Shown += new EventHandler(DownloadViewer_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Click event handlers

		private void GetViewer_LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Viewer viewer = viewers[extension];
			ProcessStartInfo processStartInfo = new ProcessStartInfo();
			processStartInfo.FileName = viewer.download;
			// The "open" verb passes the address to the shell's default handler; the using block
			// only releases the returned Process handle and does not wait for it.
			processStartInfo.Verb = "open";
			using (Process.Start(processStartInfo))
			{
			}
		}
		#endregion

		#region Other events

		private void DownloadViewer_Shown(object sender, EventArgs e)
		{
			this.EnsureVisible();
		}
		#endregion
	}
}
