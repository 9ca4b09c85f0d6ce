using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.InProductMessaging.UI.ArmonyeControls;

namespace Sage.InProductMessaging.UI
{
    partial class InProductMessageBox
    {

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InProductMessageBox));
            this.NextButton = new System.Windows.Forms.Button();
            this.PreviousButton = new System.Windows.Forms.Button();
            this.DescriptionRichTextBox = new System.Windows.Forms.RichTextBox();
            this.MessageBannerPicture = new System.Windows.Forms.PictureBox();
            this.LearnMoreButton = new System.Windows.Forms.Button();
            this.MessageTypeTitle = new System.Windows.Forms.Label();
            this.TitleIcon = new System.Windows.Forms.PictureBox();
            this.DismissLinkLabel = new System.Windows.Forms.LinkLabel();
            this.MessageCenterDirectionLabel = new System.Windows.Forms.Label();
            this.Carousel = new Sage.InProductMessaging.UI.ArmonyeControls.MockCarousel();
            ((System.ComponentModel.ISupportInitialize)(this.MessageBannerPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // NextButton
            // 
            this.NextButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.NextButton.FlatAppearance.BorderSize = 0;
            this.NextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.NextButton.Image = ((System.Drawing.Image)(resources.GetObject("NextButton.Image")));
            this.NextButton.Location = new System.Drawing.Point(553, 96);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(29, 37);
            this.NextButton.TabIndex = 2;
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // PreviousButton
            // 
            this.PreviousButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.PreviousButton.FlatAppearance.BorderSize = 0;
            this.PreviousButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PreviousButton.Image = ((System.Drawing.Image)(resources.GetObject("PreviousButton.Image")));
            this.PreviousButton.Location = new System.Drawing.Point(8, 94);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(29, 41);
            this.PreviousButton.TabIndex = 3;
            this.PreviousButton.UseVisualStyleBackColor = true;
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            // 
            // DescriptionRichTextBox
            // 
            this.DescriptionRichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DescriptionRichTextBox.BackColor = System.Drawing.Color.White;
            this.DescriptionRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DescriptionRichTextBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DescriptionRichTextBox.ForeColor = System.Drawing.Color.Black;
            this.DescriptionRichTextBox.Location = new System.Drawing.Point(51, 54);
            this.DescriptionRichTextBox.Name = "DescriptionRichTextBox";
            this.DescriptionRichTextBox.ReadOnly = true;
            this.DescriptionRichTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.DescriptionRichTextBox.Size = new System.Drawing.Size(490, 90);
            this.DescriptionRichTextBox.TabIndex = 5;
            this.DescriptionRichTextBox.TabStop = false;
            this.DescriptionRichTextBox.Text = "Text";
            // 
            // MessageBannerPicture
            // 
            this.MessageBannerPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.MessageBannerPicture.BackColor = System.Drawing.Color.Black;
            this.MessageBannerPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.MessageBannerPicture.Image = ((System.Drawing.Image)(resources.GetObject("MessageBannerPicture.Image")));
            this.MessageBannerPicture.Location = new System.Drawing.Point(0, 228);
            this.MessageBannerPicture.Name = "MessageBannerPicture";
            this.MessageBannerPicture.Size = new System.Drawing.Size(64, 27);
            this.MessageBannerPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.MessageBannerPicture.TabIndex = 8;
            this.MessageBannerPicture.TabStop = false;
            // 
            // LearnMoreButton
            // 
            this.LearnMoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LearnMoreButton.AutoSize = true;
            this.LearnMoreButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(91)))), ((int)(((byte)(199)))));
            this.LearnMoreButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LearnMoreButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LearnMoreButton.ForeColor = System.Drawing.Color.White;
            this.LearnMoreButton.Location = new System.Drawing.Point(51, 150);
            this.LearnMoreButton.Name = "LearnMoreButton";
            this.LearnMoreButton.Size = new System.Drawing.Size(142, 30);
            this.LearnMoreButton.TabIndex = 9;
            this.LearnMoreButton.Text = "Learn More...";
            this.LearnMoreButton.UseVisualStyleBackColor = false;
            this.LearnMoreButton.Click += new System.EventHandler(this.LearnMoreButton_Click);
            // 
            // MessageTypeTitle
            // 
            this.MessageTypeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MessageTypeTitle.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MessageTypeTitle.ForeColor = System.Drawing.Color.Black;
            this.MessageTypeTitle.Location = new System.Drawing.Point(50, 10);
            this.MessageTypeTitle.Name = "MessageTypeTitle";
            this.MessageTypeTitle.Size = new System.Drawing.Size(490, 22);
            this.MessageTypeTitle.TabIndex = 10;
            this.MessageTypeTitle.Text = "Subject";
            // 
            // TitleIcon
            // 
            this.TitleIcon.Image = ((System.Drawing.Image)(resources.GetObject("TitleIcon.Image")));
            this.TitleIcon.Location = new System.Drawing.Point(49, 10);
            this.TitleIcon.Name = "TitleIcon";
            this.TitleIcon.Size = new System.Drawing.Size(35, 35);
            this.TitleIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.TitleIcon.TabIndex = 11;
            this.TitleIcon.TabStop = false;
            // 
            // DismissLinkLabel
            // 
            this.DismissLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DismissLinkLabel.AutoSize = true;
            this.DismissLinkLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DismissLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DismissLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.DismissLinkLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(91)))), ((int)(((byte)(199)))));
            this.DismissLinkLabel.Location = new System.Drawing.Point(211, 158);
            this.DismissLinkLabel.Name = "DismissLinkLabel";
            this.DismissLinkLabel.Size = new System.Drawing.Size(181, 15);
            this.DismissLinkLabel.TabIndex = 13;
            this.DismissLinkLabel.TabStop = true;
            this.DismissLinkLabel.Text = "Don\'t show this message again";
            this.DismissLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DismissLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DismissLinkLabel_LinkClicked);
            // 
            // MessageCenterDirectionLabel
            // 
            this.MessageCenterDirectionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.MessageCenterDirectionLabel.AutoSize = true;
            this.MessageCenterDirectionLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MessageCenterDirectionLabel.Location = new System.Drawing.Point(49, 198);
            this.MessageCenterDirectionLabel.Name = "MessageCenterDirectionLabel";
            this.MessageCenterDirectionLabel.Size = new System.Drawing.Size(533, 15);
            this.MessageCenterDirectionLabel.TabIndex = 14;
            this.MessageCenterDirectionLabel.Text = "Click Sage Messaging > Message Center on the Resources menu to view all current me" +
    "ssages.";
            // 
            // Carousel
            // 
            this.Carousel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.Carousel.BackColor = System.Drawing.Color.Black;
            this.Carousel.ForeColor = System.Drawing.Color.Black;
            this.Carousel.Location = new System.Drawing.Point(-2, 222);
            this.Carousel.Name = "Carousel";
            this.Carousel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Carousel.Size = new System.Drawing.Size(597, 38);
            this.Carousel.TabIndex = 12;
            // 
            // InProductMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(594, 261);
            this.Controls.Add(this.MessageCenterDirectionLabel);
            this.Controls.Add(this.DismissLinkLabel);
            this.Controls.Add(this.MessageBannerPicture);
            this.Controls.Add(this.Carousel);
            this.Controls.Add(this.TitleIcon);
            this.Controls.Add(this.MessageTypeTitle);
            this.Controls.Add(this.LearnMoreButton);
            this.Controls.Add(this.DescriptionRichTextBox);
            this.Controls.Add(this.PreviousButton);
            this.Controls.Add(this.NextButton);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 500);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(610, 300);
            this.Name = "InProductMessageBox";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sage 100 Contractor";
            this.Load += new System.EventHandler(this.BannerMessageBox_Load);
            this.Shown += new System.EventHandler(this.InProductMessageBox_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.MessageBannerPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Button NextButton;
        private Button PreviousButton;
        private PictureBox MessageBannerPicture;
        private Button LearnMoreButton;
        private RichTextBox DescriptionRichTextBox;
        private Label MessageTypeTitle;
        private MockCarousel Carousel;
        private PictureBox TitleIcon;
        private LinkLabel DismissLinkLabel;
        private Label MessageCenterDirectionLabel;
        private System.ComponentModel.IContainer components = null;
    }
}
