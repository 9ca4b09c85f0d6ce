using System;
using System.Windows.Forms;

namespace DatabasePing
{
    partial class StatusWindow : System.Windows.Forms.Form
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusWindow));
            this.Hide_Button = new System.Windows.Forms.Button();
            this.Server_TextBox = new System.Windows.Forms.TextBox();
            this.Database_TextBox = new System.Windows.Forms.TextBox();
            this.Log_ListBox = new System.Windows.Forms.ListBox();
            this.Start_Button = new System.Windows.Forms.Button();
            this.Stop_Button = new System.Windows.Forms.Button();
            this.Instance_TextBox = new System.Windows.Forms.TextBox();
            this.ShowLog_Button = new System.Windows.Forms.Button();
            this.Protocol_ComboBox = new System.Windows.Forms.ComboBox();
            this.Port_TextBox = new System.Windows.Forms.TextBox();
            this.Login_TextBox = new System.Windows.Forms.TextBox();
            this.Password_TextBox = new System.Windows.Forms.TextBox();
            this.Server_Label = new System.Windows.Forms.Label();
            this.Database_Label = new System.Windows.Forms.Label();
            this.StatusWindow_NotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.Instance_Label = new System.Windows.Forms.Label();
            this.Protocol_Label = new System.Windows.Forms.Label();
            this.Port_Label = new System.Windows.Forms.Label();
            this.Login_Label = new System.Windows.Forms.Label();
            this.Password_Label = new System.Windows.Forms.Label();
            System.Windows.Forms.ToolTip toolTip_Obj = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // Hide_Button
            // 
            this.Hide_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Hide_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Hide_Button.Location = new System.Drawing.Point(602, 280);
            this.Hide_Button.Name = "Hide_Button";
            this.Hide_Button.Size = new System.Drawing.Size(75, 23);
            this.Hide_Button.TabIndex = 20;
            this.Hide_Button.Text = "Hide";
            toolTip_Obj.SetToolTip(this.Hide_Button, "Hide this window.");
            this.Hide_Button.UseVisualStyleBackColor = true;
            this.Hide_Button.Click += new System.EventHandler(this.Hide_Button_Click);
            // 
            // Server_TextBox
            // 
            this.Server_TextBox.Location = new System.Drawing.Point(72, 36);
            this.Server_TextBox.Name = "Server_TextBox";
            this.Server_TextBox.Size = new System.Drawing.Size(113, 20);
            this.Server_TextBox.TabIndex = 5;
            toolTip_Obj.SetToolTip(this.Server_TextBox, "The host name of the SQL Server machine.");
            this.Server_TextBox.TextChanged += new System.EventHandler(this.Server_TextBox_TextChanged);
            // 
            // Database_TextBox
            // 
            this.Database_TextBox.Location = new System.Drawing.Point(454, 36);
            this.Database_TextBox.Name = "Database_TextBox";
            this.Database_TextBox.Size = new System.Drawing.Size(113, 20);
            this.Database_TextBox.TabIndex = 9;
            toolTip_Obj.SetToolTip(this.Database_TextBox, "The name of the database on the SQL Server.");
            this.Database_TextBox.TextChanged += new System.EventHandler(this.Database_TextBox_TextChanged);
            // 
            // Log_ListBox
            // 
            this.Log_ListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Log_ListBox.FormattingEnabled = true;
            this.Log_ListBox.HorizontalScrollbar = true;
            this.Log_ListBox.Location = new System.Drawing.Point(12, 93);
            this.Log_ListBox.Name = "Log_ListBox";
            this.Log_ListBox.ScrollAlwaysVisible = true;
            this.Log_ListBox.Size = new System.Drawing.Size(665, 173);
            this.Log_ListBox.TabIndex = 16;
            toolTip_Obj.SetToolTip(this.Log_ListBox, "Status and error information.");
            // 
            // Start_Button
            // 
            this.Start_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Start_Button.Enabled = false;
            this.Start_Button.Location = new System.Drawing.Point(395, 280);
            this.Start_Button.Name = "Start_Button";
            this.Start_Button.Size = new System.Drawing.Size(75, 23);
            this.Start_Button.TabIndex = 18;
            this.Start_Button.Text = "Start";
            toolTip_Obj.SetToolTip(this.Start_Button, "Start the database pinging.");
            this.Start_Button.UseVisualStyleBackColor = true;
            this.Start_Button.Click += new System.EventHandler(this.Start_Button_Click);
            // 
            // Stop_Button
            // 
            this.Stop_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Stop_Button.Enabled = false;
            this.Stop_Button.Location = new System.Drawing.Point(477, 280);
            this.Stop_Button.Name = "Stop_Button";
            this.Stop_Button.Size = new System.Drawing.Size(75, 23);
            this.Stop_Button.TabIndex = 19;
            this.Stop_Button.Text = "Stop";
            toolTip_Obj.SetToolTip(this.Stop_Button, "Stop the database pinging.");
            this.Stop_Button.UseVisualStyleBackColor = true;
            this.Stop_Button.Click += new System.EventHandler(this.Stop_Button_Click);
            // 
            // Instance_TextBox
            // 
            this.Instance_TextBox.Location = new System.Drawing.Point(265, 36);
            this.Instance_TextBox.Name = "Instance_TextBox";
            this.Instance_TextBox.Size = new System.Drawing.Size(100, 20);
            this.Instance_TextBox.TabIndex = 7;
            toolTip_Obj.SetToolTip(this.Instance_TextBox, "The SQL Server instance name on the SQL Server.");
            // 
            // ShowLog_Button
            // 
            this.ShowLog_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ShowLog_Button.Location = new System.Drawing.Point(12, 280);
            this.ShowLog_Button.Name = "ShowLog_Button";
            this.ShowLog_Button.Size = new System.Drawing.Size(75, 23);
            this.ShowLog_Button.TabIndex = 17;
            this.ShowLog_Button.Text = "Show Log";
            toolTip_Obj.SetToolTip(this.ShowLog_Button, "Open the log file.");
            this.ShowLog_Button.UseVisualStyleBackColor = true;
            this.ShowLog_Button.Click += new System.EventHandler(this.ShowLog_Button_Click);
            // 
            // Protocol_ComboBox
            // 
            this.Protocol_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Protocol_ComboBox.FormattingEnabled = true;
            this.Protocol_ComboBox.Items.AddRange(new object[] {
            "TCP/IP",
            "Named Pipes",
            "Remote Procedure Call",
            "Shared Memory",
            "NWlink IPX/SPX",
            "Banyan VINES",
            "Apple Talk"});
            this.Protocol_ComboBox.Location = new System.Drawing.Point(72, 9);
            this.Protocol_ComboBox.Name = "Protocol_ComboBox";
            this.Protocol_ComboBox.Size = new System.Drawing.Size(113, 21);
            this.Protocol_ComboBox.TabIndex = 1;
            toolTip_Obj.SetToolTip(this.Protocol_ComboBox, "The protocal used to communicate with the SQL Server. STE Desktop uses TCP/IP.");
            this.Protocol_ComboBox.SelectedIndexChanged += new System.EventHandler(this.Protocol_ComboBox_SelectedIndexChanged);
            // 
            // Port_TextBox
            // 
            this.Port_TextBox.Location = new System.Drawing.Point(265, 9);
            this.Port_TextBox.Name = "Port_TextBox";
            this.Port_TextBox.Size = new System.Drawing.Size(100, 20);
            this.Port_TextBox.TabIndex = 3;
            toolTip_Obj.SetToolTip(this.Port_TextBox, "The TCP port used for communication with the SQL Server. Valid only for TCP/IP pr" +
                    "otocol. Valid TCP ports are from 1 to 65535.");
            this.Port_TextBox.TextChanged += new System.EventHandler(this.Port_TextBox_TextChanged);
            this.Port_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Port_TextBox_KeyPress);
            // 
            // Login_TextBox
            // 
            this.Login_TextBox.Location = new System.Drawing.Point(72, 62);
            this.Login_TextBox.Name = "Login_TextBox";
            this.Login_TextBox.Size = new System.Drawing.Size(113, 20);
            this.Login_TextBox.TabIndex = 11;
            toolTip_Obj.SetToolTip(this.Login_TextBox, "The login for the SQL connection.");
            this.Login_TextBox.TextChanged += new System.EventHandler(this.Login_TextBox_TextChanged);
            // 
            // Password_TextBox
            // 
            this.Password_TextBox.Location = new System.Drawing.Point(265, 62);
            this.Password_TextBox.Name = "Password_TextBox";
            this.Password_TextBox.PasswordChar = '×';
            this.Password_TextBox.Size = new System.Drawing.Size(100, 20);
            this.Password_TextBox.TabIndex = 13;
            toolTip_Obj.SetToolTip(this.Password_TextBox, "The password for the SQL connection. Leave blank for Integrated Security.");
            this.Password_TextBox.TextChanged += new System.EventHandler(this.Password_TextBox_TextChanged);
            // 
            // Server_Label
            // 
            this.Server_Label.AutoSize = true;
            this.Server_Label.Location = new System.Drawing.Point(25, 39);
            this.Server_Label.Name = "Server_Label";
            this.Server_Label.Size = new System.Drawing.Size(41, 13);
            this.Server_Label.TabIndex = 4;
            this.Server_Label.Text = "Server:";
            // 
            // Database_Label
            // 
            this.Database_Label.AutoSize = true;
            this.Database_Label.Location = new System.Drawing.Point(392, 39);
            this.Database_Label.Name = "Database_Label";
            this.Database_Label.Size = new System.Drawing.Size(56, 13);
            this.Database_Label.TabIndex = 8;
            this.Database_Label.Text = "Database:";
            // 
            // StatusWindow_NotifyIcon
            // 
            this.StatusWindow_NotifyIcon.BalloonTipText = "Double-click to open the status window.";
            this.StatusWindow_NotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("StatusWindow_NotifyIcon.Icon")));
            this.StatusWindow_NotifyIcon.Text = "Database Ping";
            this.StatusWindow_NotifyIcon.Visible = true;
            this.StatusWindow_NotifyIcon.DoubleClick += new System.EventHandler(this.StatusWindow_NotifyIcon_DoubleClick);
            // 
            // Instance_Label
            // 
            this.Instance_Label.AutoSize = true;
            this.Instance_Label.Location = new System.Drawing.Point(208, 39);
            this.Instance_Label.Name = "Instance_Label";
            this.Instance_Label.Size = new System.Drawing.Size(51, 13);
            this.Instance_Label.TabIndex = 6;
            this.Instance_Label.Text = "Instance:";
            // 
            // Protocol_Label
            // 
            this.Protocol_Label.AutoSize = true;
            this.Protocol_Label.Location = new System.Drawing.Point(17, 12);
            this.Protocol_Label.Name = "Protocol_Label";
            this.Protocol_Label.Size = new System.Drawing.Size(49, 13);
            this.Protocol_Label.TabIndex = 0;
            this.Protocol_Label.Text = "Protocol:";
            // 
            // Port_Label
            // 
            this.Port_Label.AutoSize = true;
            this.Port_Label.Location = new System.Drawing.Point(230, 12);
            this.Port_Label.Name = "Port_Label";
            this.Port_Label.Size = new System.Drawing.Size(29, 13);
            this.Port_Label.TabIndex = 2;
            this.Port_Label.Text = "Port:";
            // 
            // Login_Label
            // 
            this.Login_Label.AutoSize = true;
            this.Login_Label.Location = new System.Drawing.Point(30, 65);
            this.Login_Label.Name = "Login_Label";
            this.Login_Label.Size = new System.Drawing.Size(36, 13);
            this.Login_Label.TabIndex = 10;
            this.Login_Label.Text = "Login:";
            // 
            // Password_Label
            // 
            this.Password_Label.AutoSize = true;
            this.Password_Label.Location = new System.Drawing.Point(203, 65);
            this.Password_Label.Name = "Password_Label";
            this.Password_Label.Size = new System.Drawing.Size(56, 13);
            this.Password_Label.TabIndex = 12;
            this.Password_Label.Text = "Password:";
            // 
            // StatusWindow
            // 
            this.AcceptButton = this.Start_Button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Hide_Button;
            this.ClientSize = new System.Drawing.Size(689, 315);
            this.Controls.Add(this.Password_TextBox);
            this.Controls.Add(this.Password_Label);
            this.Controls.Add(this.Login_TextBox);
            this.Controls.Add(this.Login_Label);
            this.Controls.Add(this.Port_TextBox);
            this.Controls.Add(this.Port_Label);
            this.Controls.Add(this.Protocol_ComboBox);
            this.Controls.Add(this.Protocol_Label);
            this.Controls.Add(this.ShowLog_Button);
            this.Controls.Add(this.Instance_TextBox);
            this.Controls.Add(this.Instance_Label);
            this.Controls.Add(this.Stop_Button);
            this.Controls.Add(this.Start_Button);
            this.Controls.Add(this.Log_ListBox);
            this.Controls.Add(this.Database_TextBox);
            this.Controls.Add(this.Database_Label);
            this.Controls.Add(this.Server_TextBox);
            this.Controls.Add(this.Server_Label);
            this.Controls.Add(this.Hide_Button);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "StatusWindow";
            this.Text = "Database Ping";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StatusWindow_FormClosing);
            this.Load += new System.EventHandler(this.StatusWindow_Load);
            this.Shown += new System.EventHandler(this.StatusWindow_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button Hide_Button;
        private System.Windows.Forms.Label Server_Label;
        private System.Windows.Forms.TextBox Server_TextBox;
        private System.Windows.Forms.Label Database_Label;
        private System.Windows.Forms.TextBox Database_TextBox;
        private System.Windows.Forms.ListBox Log_ListBox;
        private System.Windows.Forms.NotifyIcon StatusWindow_NotifyIcon;
        private System.Windows.Forms.Button Start_Button;
        private System.Windows.Forms.Button Stop_Button;
        private System.Windows.Forms.Label Instance_Label;
        private System.Windows.Forms.TextBox Instance_TextBox;
        private System.Windows.Forms.Button ShowLog_Button;
        private System.Windows.Forms.Label Protocol_Label;
        private System.Windows.Forms.ComboBox Protocol_ComboBox;
        private System.Windows.Forms.Label Port_Label;
        private System.Windows.Forms.TextBox Port_TextBox;
        private System.Windows.Forms.Label Login_Label;
        private System.Windows.Forms.TextBox Login_TextBox;
        private System.Windows.Forms.Label Password_Label;
        private System.Windows.Forms.TextBox Password_TextBox;
    }
}
