/*
 * A single shared WinForms dialog that shows in-product messages one page at a time. It loads
 * messages that are not dismissed, not deleted and whose start date has passed, sorts them, and
 * sizes the carousel's button row to match; it loads them again when the form is shown. The page
 * field indexes Messages and is kept in step with the carousel by the next and previous buttons,
 * the carousel's click event and dismissal. RefreshPage redraws the current message and is only
 * called while Messages has at least one entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sage.InProductMessaging.UI.ArmonyeControls;

namespace Sage.InProductMessaging.UI
{
    public partial class InProductMessageBox : Form
    {
        private List<InProductMessage> Messages { get; set; }
        private int page = 0;
        private static InProductMessageBox m_instance = null;
        /// <summary>
        /// The form is created on first access; later accesses return that same form and bring it
        /// to the front.
        /// </summary>
        public static InProductMessageBox Instance
        { get
            {
                if (m_instance == null)
                {
                    m_instance = new InProductMessageBox();
                }
                else
                {
                    m_instance.BringToFront();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Reports whether the form exists without creating it, unlike Instance.
        /// </summary>
        public static bool IsInitialized
        { get
            {
                return (m_instance != null);         
            }
        }

        /// <summary>
        /// A null settings object changes nothing, and a null image keeps the current picture. The
        /// subject colour is reapplied only when messages exist, because UpdateMessageTitleByType
        /// reads Messages at the current page.
        /// </summary>
        public void SetCaroselSettings(CaroselSettings mySettings)
        {
            if (mySettings != null)
            {
                this.Text = mySettings.TitleText;
                LearnMoreButton.Text = mySettings.LearnMoreText;
                DismissLinkLabel.Text = mySettings.DismissMessageText;
                MessageCenterDirectionLabel.Text = mySettings.MessageCenterDirectionsText;
                this.BackColor = mySettings.Form_BackgroundColor;
                CriticalMessage_Subject_TextColor = mySettings.CriticalMessage_Subject_TextColor;
                NormalMessage_Subject_TextColor = mySettings.NormalMessage_Subject_TextColor;
                MessageTypeTitle.BackColor = mySettings.MessageSubject_BackgroundColor;
                DescriptionRichTextBox.ForeColor = mySettings.MessageDescription_ForeColor;
                DescriptionRichTextBox.BackColor = mySettings.MessageCenterMenuDirections_BackgroundColor;
                LearnMoreButton.ForeColor = mySettings.LearnMore_ForeColor;
                LearnMoreButton.BackColor = mySettings.LearnMore_BackgroundColor;
                DismissLinkLabel.LinkColor = mySettings.DismissLink_ForeColor;
                DismissLinkLabel.BackColor = mySettings.DismissLink_BackgroundColor;
                MessageCenterDirectionLabel.ForeColor = mySettings.MessageCenterMenuDirections_ForeColor;
                MessageCenterDirectionLabel.BackColor = mySettings.MessageCenterMenuDirections_BackgroundColor;
                Carousel.BackColor = mySettings.BottomBar_BackgroundColor;
                MessageBannerPicture.BackColor = mySettings.SageLogo_BackgroundColor;
                if (mySettings.SageLogo_Image != null)
                {
                    MessageBannerPicture.Image = mySettings.SageLogo_Image;
                    MessageBannerPicture.SizeMode = mySettings.SageLogo_SizeMode;
                }
                if (mySettings.CriticalMessage_Image != null)
                {
                    TitleIcon.Image = mySettings.CriticalMessage_Image;
                    TitleIcon.SizeMode = mySettings.CriticalMessage_SizeMode;
                }
                if (Messages != null && Messages.Count > 0)
                {
                    UpdateMessageTitleByType();
                }
            }
        }

        /// <summary>
        /// Scales the fixed pixel offsets used for layout; it stays 1 until Load measures the
        /// screen DPI.
        /// </summary>
        double dpiFactor = 1;
        Color NormalMessage_Subject_TextColor = Color.Black;
        Color CriticalMessage_Subject_TextColor = ArmonyeColor.DarkOrange; 
        private InProductMessageBox()
        {
            InitializeComponent();
            RetreiveMessages();
            // Carousel button clicks are routed to CarouselButtonClicked through this static
            // event.
            MockCarousel.CarouselButtonClickedEvent += CarouselButtonClicked;
        }

        private void RetreiveMessages()
        {
            // StartDate at or before now counts as started; ordering comes from the message type's
            // own comparison.
            Messages = InProductMessageManager.Instance.Messages.Where(x => !x.Dismissed && !x.Deleted && x.StartDate.CompareTo(DateTime.Now) <= 0).ToList();
            Messages.Sort();
            Carousel.SetButtonCount(Messages.Count);
            page = 0;
            if (Messages.Count > 0)
            {
                RefreshPage();
            }
        }

        private void RefreshPage()
        {
            DisableAndEnableForwardAndPreviousButtons();
            UpdateMessageTitleByType();
            MessageTypeTitle.Text = Messages.ElementAt(page).Subject;
            // Line breaks become spaces, then double spaces are collapsed until none remain, e.g.
            // "a\r\n b" becomes "a   b" and then "a b".
            var theMessage = Messages.ElementAt(page).Text.Replace("\r"," ").Replace("\n", " ");
            while(theMessage.Contains("  "))
            {
                theMessage = theMessage.Replace("  ", " ");
            }
            DescriptionRichTextBox.Text = theMessage;
            BringToFront();
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            // With 3 messages page moves 0 to 1 to 2 and then stops; the carousel is advanced only
            // when the page actually changes.
            if (page < Messages.Count - 1)
            {
                page++;
                RefreshPage();
                Carousel.NextButton();
            }
        }

        private void PreviousButton_Click(object sender, EventArgs e)
        {
            if (page > 0)
            {
                page--;
                RefreshPage();
                Carousel.PreviousButton();
            }
        }

        /// <summary>
        /// With nothing to show the form closes before it appears.
        /// </summary>
        private void BannerMessageBox_Load(object sender, EventArgs e)
        {
            if (Messages.Count == 0)
            {
                Close();
                return;
            }
            using (var g = this.CreateGraphics())
            {
                int dpiX = Convert.ToInt32(g.DpiX);
                // A DPI of 0 falls back to 96, giving a factor of 1.
                if (dpiX == 0) { dpiX = 96; }
                dpiFactor = dpiX / 96.0;
            }
            

            this.Size = this.MinimumSize;

            // The description box should be at least 88 pixels high at the current scale. At 120
            // DPI the factor is 1.25, so the target is 110; if the box is then 90 high, diff is 20
            // and the minimum height grows from 300 to 320.
            var diff = (int)(88.0 * dpiFactor) - DescriptionRichTextBox.Height;

            if (diff > 0)
            {             
                this.MinimumSize = new Size(this.MinimumSize.Width, (this.MinimumSize.Height + diff));
            }
            this.Size = this.MinimumSize;
        }

        private void LearnMoreButton_Click(object sender, EventArgs e)
        {
            Uri link;
            // Only absolute http or https links are opened, and the message is marked read only
            // after the link is launched.
            if (!string.IsNullOrEmpty(Messages[page].URL)
                && Uri.TryCreate(Messages[page].URL, UriKind.Absolute, out link)
                && (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(link.AbsoluteUri);
                InProductMessageManager.Instance.MarkAsRead(Messages[page].Id);
            }
        }

        private void DisableAndEnableForwardAndPreviousButtons()
        {
            // With a single message both buttons end up disabled.
            if (page == 0)
            {
                PreviousButton.Enabled = false;
            }
            else
            {
                PreviousButton.Enabled = true;
            }
            if (page == (Messages.Count - 1))
            {
                NextButton.Enabled = false;
            }
            else
            {
                NextButton.Enabled = true;
            }
        }

        private void UpdateMessageTitleByType()
        {
            // Severity is compared without regard to case. A critical title starts further right
            // to clear the icon: at factor 1.25 it goes to (100, 18), a normal one to (60, 18).
            if (String.Compare(Messages.ElementAt(page).Severity, "Critical", true) == 0)
            {
                MessageTypeTitle.ForeColor = CriticalMessage_Subject_TextColor;
                MessageTypeTitle.Location = new Point((int)(80.0 * dpiFactor),(int)(15.0 * dpiFactor));
                TitleIcon.Enabled = true;
                TitleIcon.Visible = true;

            }
            else
            {
                MessageTypeTitle.ForeColor = NormalMessage_Subject_TextColor;
                MessageTypeTitle.Location = new Point((int)(48.0 * dpiFactor), (int)(15.0 * dpiFactor));
                TitleIcon.Enabled = false;
                TitleIcon.Visible = false;
            }
        }
        
        private void CarouselButtonClicked()
        {
            // The carousel's selected index becomes the page, so both show the same message.
            page = Carousel.CurrentIndex;
            RefreshPage();
        }

        private void FilterDismissedMessages()
        {
            for (int i = Messages.Count - 1; i >= 0; i--)
            {
                if (Messages[i].Dismissed)
                {
                    Messages.RemoveAt(i);
                }
            }
        }

        private void DismissLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The message is marked dismissed, then its carousel button and list entry are removed
            // at the same index so the two stay aligned.
            InProductMessageManager.Instance.MarkAsDismissed(Messages[page].Id);
            Carousel.DeleteCurrentCarouselButton();
            Messages.RemoveAt(page);
            if (Messages.Count == 0)
            {
                Close();
                return;
            }
            else
            {
                // Stepping back keeps page in range: dismissing index 2 of 3 leaves 2 messages and
                // page 1, while dismissing index 0 keeps page 0, now showing the message that was
                // second.
                if (page > 0)
                {
                    page--;
                }
                RefreshPage();
            }
        }

        private void InProductMessageBox_Shown(object sender, EventArgs e)
        {
            // Messages are loaded again and page returns to 0, so changes made after construction
            // are picked up each time the form is shown.
            RetreiveMessages();
        }
    }
}
