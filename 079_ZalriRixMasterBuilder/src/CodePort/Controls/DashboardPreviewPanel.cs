/*
 * Shows one dashboard panel type as a preview tile with a scaled image, a title, a Preview link
 * and add/remove buttons, and turns their clicks into its own events. PanelExists and
 * AllowMultiple together choose the button images and Remove All's visibility in the setter, the
 * button text in Paint, and the event raised on click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public partial class DashboardPreviewPanel : UserControl
    {
        public DashboardPreviewPanel()
        {
            InitializeComponent();
        }

        #region Properties
        private bool _PanelExists;
        public string TitleText { get; set; }
        public bool AllowMultiple { get; set; }
        /// <summary>
        /// The setter reads AllowMultiple, so that must be set first, and changing AllowMultiple
        /// later does not by itself update the images or Remove All.
        /// </summary>
        public bool PanelExists {
            get { return _PanelExists; }
            set
            {
                _PanelExists = value;

                if (!_PanelExists)
                {
                    btnAddRemove.Image = ZalriRix.MasterBuilder.Properties.Resources.add;
                    btnRemoveAll.Visible = false;

                    return;
                }

                if (AllowMultiple)
                {
                    btnRemoveAll.Visible = true;
                    btnRemoveAll.Image = ZalriRix.MasterBuilder.Properties.Resources.delete;
                    btnAddRemove.Image = ZalriRix.MasterBuilder.Properties.Resources.add;
                }
                else
                {
                    btnAddRemove.Image = ZalriRix.MasterBuilder.Properties.Resources.delete;
                }
            }
        }
	 
        public eDashboardPanelType PanelType { get; set; }
        public Image PanelPreviewImage { get; set; }

        /// <summary>
        /// Inset of the preview image inside imagePanel, scaled by dpiFactor.
        /// </summary>
        private int _imageRectangleXOffset = (int)(3 * GlobalConstants.dpiFactor);
        private int _imageRectangleYOffset = (int)(6 * GlobalConstants.dpiFactor);

        #endregion

        #region Events

        public event DashboardPreviewPanelPreviewClickEventHandler PanelPreviewShowPreviewClicked;
        public event DashboardPreviewPanelAddClickEventHandler PanelPreviewAddClicked;
        public event DashboardPreviewPanelRemoveClickEventHandler PanelPreviewRemoveClicked;
        public event DashboardPreviewPanelRemoveAllClickEventHandler PanelPreviewRemoveAllClicked;

        #endregion

        #region PanelPreview_Events

        private void DashboardPreviewPanel_Paint(object sender, PaintEventArgs e)
        {
            lblTitle.Text = TitleText;

            // No panel gives Add, an existing panel with AllowMultiple gives Add Another, and an
            // existing single panel gives Remove.
            if (PanelExists)
            {
                if (AllowMultiple) 
                {
                    btnAddRemove.Text = "Add Another";
                }
                else
                {
                    btnAddRemove.Text = "  Remove";
                }
            }
            else
            {
                btnAddRemove.Text = "  Add";
            }
        }
        
        /// <summary>
        /// Bold while the mouse is over the link, and lblPreview_Enter reads this bold state.
        /// </summary>
        private void lblPreview_MouseEnter(object sender, EventArgs e)
        {
            lblPreview.Font = new Font(lblPreview.Font.Name, lblPreview.Font.Size, FontStyle.Bold);
        }

        private void lblPreview_MouseLeave(object sender, EventArgs e)
        {
            lblPreview.Font = new Font(lblPreview.Font.Name, lblPreview.Font.Size, FontStyle.Regular);
        }

        private void lblPreview_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (PanelPreviewShowPreviewClicked != null)
                PanelPreviewShowPreviewClicked(sender);
        }

        /// <summary>
        /// Remove is raised only for an existing panel when just one is allowed, and every other
        /// case, including an existing panel with AllowMultiple, raises Add.
        /// </summary>
        private void btnAddRemove_Click(object sender, EventArgs e)
        {
            if (PanelExists && !AllowMultiple)
            {
                if(PanelPreviewRemoveClicked != null)
                    PanelPreviewRemoveClicked(sender);
            }
            else
            {
                if(PanelPreviewAddClicked != null)
                    PanelPreviewAddClicked(sender);
            }
        }

        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            if(PanelPreviewRemoveAllClicked != null)
                PanelPreviewRemoveAllClicked(sender);
            // Hidden after the event whether or not anything handled it.
            btnRemoveAll.Visible = false;
        }

        private void imagePanel_Paint(object sender, PaintEventArgs e)
        {
            if (PanelPreviewImage != null)
            {
                // Scales by width: a 300x200 image in a 150-pixel panel gives 0.5 and a height of
                // 100, then the rectangle shifts by both offsets while its width shrinks only by
                // the X offset, so its right edge stays at the panel's edge.
                float aspectRatio = imagePanel.Width / ((float)PanelPreviewImage.Width);
                Image imageToShow = PanelPreviewImage;
                Rectangle targetRectangle = new Rectangle(imagePanel.ClientRectangle.Location, imagePanel.ClientRectangle.Size);
                targetRectangle.Height = (int)(imageToShow.Height * aspectRatio);
                targetRectangle.Y += _imageRectangleYOffset;
                targetRectangle.X += _imageRectangleXOffset;
                targetRectangle.Width -= _imageRectangleXOffset;
                e.Graphics.DrawImage(PanelPreviewImage, targetRectangle);
            }
        }
        #endregion

        private void lblPreview_Enter(object sender, EventArgs e)
        {
            // Focus that arrives while the mouse is not over the link is passed on with a Tab key,
            // so tabbing skips the link.
            if (!lblPreview.Font.Bold)
            {
                SendKeys.Send("{TAB}");
            }
        }
    }
}
