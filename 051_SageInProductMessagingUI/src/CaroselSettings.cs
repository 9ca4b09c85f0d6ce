/*
 * A plain property bag with no logic. Every property keeps its type's default (null text or image,
 * Color.Empty, PictureBoxSizeMode.Normal) until the caller sets it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Sage.InProductMessaging.UI
{
    /// <summary>
    /// Texts, colours and images that InProductMessageBox.SetCaroselSettings puts on the carousel.
    /// </summary>
    public class CaroselSettings
    {
        public string TitleText { get; set; }
        public string LearnMoreText { get; set; }
        public string DismissMessageText { get; set; }
        public string MessageCenterDirectionsText { get; set; }
        public Color Form_BackgroundColor { get; set; }
        /// <summary>
        /// There are two subject colours, one for critical and one for normal messages. Choosing
        /// between them is left to the code that reads these settings.
        /// </summary>
        public Color CriticalMessage_Subject_TextColor { get; set; }
        public Color NormalMessage_Subject_TextColor { get; set; }
        public Color MessageSubject_BackgroundColor { get; set; }
        public Color MessageDescription_ForeColor { get; set; }
        public Color LearnMore_ForeColor { get; set; }
        public Color LearnMore_BackgroundColor { get; set; }
        public Color DismissLink_ForeColor { get; set; }
        public Color DismissLink_BackgroundColor { get; set; }
        public Color MessageCenterMenuDirections_ForeColor { get; set; }
        public Color MessageCenterMenuDirections_BackgroundColor { get; set; }
        public Color BottomBar_BackgroundColor { get; set; }
        public Color SageLogo_BackgroundColor { get; set; }
        /// <summary>
        /// The logo image and its size mode come as a pair, as do the critical-message image and
        /// its mode below.
        /// </summary>
        public Image SageLogo_Image { get; set; }
        public PictureBoxSizeMode SageLogo_SizeMode { get; set; }
        public Image CriticalMessage_Image { get; set; }
        public PictureBoxSizeMode CriticalMessage_SizeMode { get; set; }
    }
}
