/*
 * A logging-options dialog whose settings live as empty marker files in a "LogSettings" folder,
 * where a file's presence means the option is on. LogDirectory resolves the log root: in local
 * mode it is the path from Common.GetPath, and in server mode it is a "Logs" folder beside the
 * path of a named disk share, found through WMI. SetControlState reads the markers into the check
 * boxes. OK writes them back to the resolved folder and, when that folder differs, to the local
 * one as well. The link opens one or both folders in the shell.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Sage.Diagnostics;
using Sage.Settings;

namespace LogViewer
{
	public class Settings : Form
	{
		private IContainer components;

		private ToolTip toolTip1;

		private CheckBox DisableLoggin_CheckBox;

		private GroupBox LogLevel_GroupBox;

		private CheckBox Developer_CheckBox;

		private CheckBox Support_CheckBox;

		private CheckBox Customer_CheckBox;

		private Label SpaceWarning_Label;

		private Button OK_Button;

		private Button Cancel_Button;

		private LinkLabel ServerDirectory_LinkLabel;

		/// <summary>
		/// Set once by the constructor; it decides whether LogDirectory queries shares.
		/// </summary>
		private bool Server { get; set; }

		/// <summary>
		/// Recomputed on every read, so each use in server mode runs the WMI query again.
		/// </summary>
		private string LogDirectory
		{
			get
			{
				string text = Common.GetPath("");
				if (!Server)
				{
					return text;
				}
				using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("select * from win32_share"))
				using (new ManagementClass("Win32_Share"))
				{
					foreach (ManagementObject managementObject in managementObjectSearcher.Get())
					{
						// In Win32_Share, a Type of 0 marks a disk share; other share types are
						// skipped.
						if (managementObject["Type"].ToString() != "0")
						{
							continue;
						}
						string text2 = managementObject["Name"].ToString();
						string text3 = managementObject["Path"].ToString();
						if (text2.Equals("RalviZo", StringComparison.OrdinalIgnoreCase))
						{
							if (Directory.Exists(text3))
							{
								// The path is the share's parent plus "Logs": D:\App\Data gives
								// D:\App\Logs. If the share is not found or its path is missing,
								// the local path stays.
								text = Path.Combine(Path.GetDirectoryName(text3), "Logs");
							}
							break;
						}
					}
					return text;
				}
			}
		}

		public Settings(bool server = true)
		{
			InitializeComponent();
			Server = server;
			SetControlState();
		}

		private void SetControlState()
		{
			// OK and the link are enabled only while the log root exists.
			ServerDirectory_LinkLabel.Enabled = (OK_Button.Enabled = Directory.Exists(LogDirectory));
			string text = Path.Combine(LogDirectory, "LogSettings");
			if (Directory.Exists(text))
			{
				DisableLoggin_CheckBox.Enabled = (LogLevel_GroupBox.Enabled = true);
				DisableLoggin_CheckBox.Checked = File.Exists(Path.Combine(text, "LoggingDisabled"));
				Customer_CheckBox.Checked = File.Exists(Path.Combine(text, "CustomerLoggingEnabled"));
				Support_CheckBox.Checked = File.Exists(Path.Combine(text, "SupportLoggingEnabled"));
				Developer_CheckBox.Checked = File.Exists(Path.Combine(text, "DeveloperLoggingEnabled"));
			}
			else
			{
				// Without a LogSettings folder, the options are greyed out and keep their current
				// check state.
				DisableLoggin_CheckBox.Enabled = (LogLevel_GroupBox.Enabled = false);
			}
		}

		/// <summary>
		/// Also called with null arguments from Settings_KeyUp. Each failure to open a folder is
		/// logged rather than shown to the user.
		/// </summary>
		private void Directory_LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start(new ProcessStartInfo
				{
					FileName = LogDirectory,
					CreateNoWindow = false,
					Verb = "open"
				});
			}
			catch (Exception ex)
			{
				Log.Exception(ex, "", "");
			}
			if (LogDirectory != Common.GetPath(""))
			{
				try
				{
					Process.Start(new ProcessStartInfo
					{
						FileName = Common.GetPath(""),
						CreateNoWindow = false,
						Verb = "open"
					});
				}
				catch (Exception ex2)
				{
					Log.Exception(ex2, "", "");
				}
			}
		}

		private void Directory_TextBox_TextChanged(object sender, EventArgs e)
		{
			SetControlState();
		}

		private void OK_Button_Click(object sender, EventArgs e)
		{
			string settingsDir = Path.Combine(LogDirectory, "LogSettings");
			SetFileSettings(settingsDir);
			// The local settings folder gets the same markers when it is not the resolved root.
			if (LogDirectory != Common.GetPath(""))
			{
				SetFileSettings(Common.GetPath("LogSettings"));
			}
			Close();
		}

		/// <summary>
		/// For each check box, a checked box creates an empty marker file, and Close releases the
		/// handle. An unchecked box deletes the marker; File.Delete does nothing if the file is
		/// absent. A missing folder means nothing is written.
		/// </summary>
		private void SetFileSettings(string settingsDir)
		{
			if (!Directory.Exists(settingsDir))
			{
				return;
			}
			if (DisableLoggin_CheckBox.Checked)
			{
				File.Create(Path.Combine(settingsDir, "LoggingDisabled")).Close();
			}
			else
			{
				File.Delete(Path.Combine(settingsDir, "LoggingDisabled"));
			}
			if (Customer_CheckBox.Checked)
			{
				File.Create(Path.Combine(settingsDir, "CustomerLoggingEnabled")).Close();
			}
			else
			{
				File.Delete(Path.Combine(settingsDir, "CustomerLoggingEnabled"));
			}
			if (Support_CheckBox.Checked)
			{
				File.Create(Path.Combine(settingsDir, "SupportLoggingEnabled")).Close();
			}
			else
			{
				File.Delete(Path.Combine(settingsDir, "SupportLoggingEnabled"));
			}
			if (Developer_CheckBox.Checked)
			{
				File.Create(Path.Combine(settingsDir, "DeveloperLoggingEnabled")).Close();
			}
			else
			{
				File.Delete(Path.Combine(settingsDir, "DeveloperLoggingEnabled"));
			}
		}

		private void Settings_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyPreview lets the form see these keys before the focused control does.
			if ((ServerDirectory_LinkLabel.Focused && e.KeyCode == Keys.Space) || (e.Modifiers == Keys.Control && e.KeyCode == Keys.O))
			{
				Directory_LinkLabel_LinkClicked(null, null);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Cancel button's DialogResult closes the dialog without calling SetFileSettings.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogViewer.Settings));
			toolTip1 = new System.Windows.Forms.ToolTip(components);
			DisableLoggin_CheckBox = new System.Windows.Forms.CheckBox();
			ServerDirectory_LinkLabel = new System.Windows.Forms.LinkLabel();
			LogLevel_GroupBox = new System.Windows.Forms.GroupBox();
			Developer_CheckBox = new System.Windows.Forms.CheckBox();
			Support_CheckBox = new System.Windows.Forms.CheckBox();
			Customer_CheckBox = new System.Windows.Forms.CheckBox();
			SpaceWarning_Label = new System.Windows.Forms.Label();
			OK_Button = new System.Windows.Forms.Button();
			Cancel_Button = new System.Windows.Forms.Button();
			LogLevel_GroupBox.SuspendLayout();
			SuspendLayout();
			DisableLoggin_CheckBox.AutoSize = true;
			DisableLoggin_CheckBox.Location = new System.Drawing.Point(12, 12);
			DisableLoggin_CheckBox.Name = "DisableLoggin_CheckBox";
			DisableLoggin_CheckBox.Size = new System.Drawing.Size(154, 24);
			DisableLoggin_CheckBox.TabIndex = 0;
			DisableLoggin_CheckBox.Text = "Disable &all logging";
			toolTip1.SetToolTip(DisableLoggin_CheckBox, "Click to disable all logging.");
			DisableLoggin_CheckBox.UseVisualStyleBackColor = true;
			ServerDirectory_LinkLabel.AutoSize = true;
			ServerDirectory_LinkLabel.Location = new System.Drawing.Point(43, 205);
			ServerDirectory_LinkLabel.Name = "ServerDirectory_LinkLabel";
			ServerDirectory_LinkLabel.Size = new System.Drawing.Size(145, 20);
			ServerDirectory_LinkLabel.TabIndex = 4;
			ServerDirectory_LinkLabel.TabStop = true;
			ServerDirectory_LinkLabel.Text = "&Open log directories";
			toolTip1.SetToolTip(ServerDirectory_LinkLabel, "Click to open the specific directory in File Explorer.");
			ServerDirectory_LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(Directory_LinkLabel_LinkClicked);
			LogLevel_GroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			LogLevel_GroupBox.AutoSize = true;
			LogLevel_GroupBox.Controls.Add(Developer_CheckBox);
			LogLevel_GroupBox.Controls.Add(Support_CheckBox);
			LogLevel_GroupBox.Controls.Add(Customer_CheckBox);
			LogLevel_GroupBox.Location = new System.Drawing.Point(12, 42);
			LogLevel_GroupBox.Name = "LogLevel_GroupBox";
			LogLevel_GroupBox.Size = new System.Drawing.Size(491, 136);
			LogLevel_GroupBox.TabIndex = 3;
			LogLevel_GroupBox.TabStop = false;
			LogLevel_GroupBox.Text = "Logging Level";
			Developer_CheckBox.AutoSize = true;
			Developer_CheckBox.Location = new System.Drawing.Point(35, 86);
			Developer_CheckBox.Name = "Dveloper_CheckBox";
			Developer_CheckBox.Size = new System.Drawing.Size(281, 24);
			Developer_CheckBox.TabIndex = 3;
			Developer_CheckBox.Text = "Sage &Developer (not recommended) *";
			Developer_CheckBox.UseVisualStyleBackColor = true;
			Support_CheckBox.AutoSize = true;
			Support_CheckBox.Location = new System.Drawing.Point(35, 56);
			Support_CheckBox.Name = "Support_CheckBox";
			Support_CheckBox.Size = new System.Drawing.Size(303, 24);
			Support_CheckBox.TabIndex = 2;
			Support_CheckBox.Text = "Sage &Support (for diagnosis of problems)";
			Support_CheckBox.UseVisualStyleBackColor = true;
			Customer_CheckBox.AutoSize = true;
			Customer_CheckBox.Location = new System.Drawing.Point(35, 26);
			Customer_CheckBox.Name = "Customer_CheckBox";
			Customer_CheckBox.Size = new System.Drawing.Size(346, 24);
			Customer_CheckBox.TabIndex = 1;
			Customer_CheckBox.Text = "&Customer Logging (recommended for daily use)";
			Customer_CheckBox.UseVisualStyleBackColor = true;
			SpaceWarning_Label.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			SpaceWarning_Label.AutoSize = true;
			SpaceWarning_Label.Location = new System.Drawing.Point(36, 240);
			SpaceWarning_Label.Name = "SpaceWarning_Label";
			SpaceWarning_Label.Size = new System.Drawing.Size(269, 20);
			SpaceWarning_Label.TabIndex = 3;
			SpaceWarning_Label.Text = "* Will dramatically increase log file size";
			OK_Button.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			OK_Button.Location = new System.Drawing.Point(347, 236);
			OK_Button.Name = "OK_Button";
			OK_Button.Size = new System.Drawing.Size(89, 29);
			OK_Button.TabIndex = 5;
			OK_Button.Text = "OK";
			OK_Button.UseVisualStyleBackColor = true;
			OK_Button.Click += new System.EventHandler(OK_Button_Click);
			Cancel_Button.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Cancel_Button.Location = new System.Drawing.Point(442, 236);
			Cancel_Button.Name = "Cancel_Button";
			Cancel_Button.Size = new System.Drawing.Size(89, 29);
			Cancel_Button.TabIndex = 6;
			Cancel_Button.Text = "Cancel";
			Cancel_Button.UseVisualStyleBackColor = true;
			AcceptButton = OK_Button;
			AutoScaleDimensions = new System.Drawing.SizeF(8f, 20f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = Cancel_Button;
			ClientSize = new System.Drawing.Size(543, 277);
			Controls.Add(ServerDirectory_LinkLabel);
			Controls.Add(Cancel_Button);
			Controls.Add(OK_Button);
			Controls.Add(SpaceWarning_Label);
			Controls.Add(LogLevel_GroupBox);
			Controls.Add(DisableLoggin_CheckBox);
			Font = new System.Drawing.Font("Segoe UI", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			KeyPreview = true;
			Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			Name = "Settings";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Log Settings";
			KeyUp += new System.Windows.Forms.KeyEventHandler(Settings_KeyUp);
			LogLevel_GroupBox.ResumeLayout(false);
			LogLevel_GroupBox.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
