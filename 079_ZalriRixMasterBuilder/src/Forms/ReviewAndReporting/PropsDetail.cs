/*
 * Shows the properties of a report page object in a dialog: the constructor builds the controls
 * and fills them, then the load handler places the frame, the OK and Cancel buttons, and sizes the
 * form around them.
 */
using System;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.MasterBuilder.LabelManager.UI;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    public partial class PropsDetail : PropertyBase
    {
        #region Constructors and destructor

        /// <summary>
        /// constructor
        /// </summary>
        public PropsDetail(
            ZalriRix.ReportManager.PageObject pageObject,
            string parentName,
            int rowTop
            )
        {
            InitializeComponent();  // designer code

            // layout and populate the properties
            Populate(pageObject, parentName, rowTop);
        }
        #endregion

        #region event handlers
        //===========================================================================
        private void PropsDetail_Load(
            object sender, 
            EventArgs e
            )
        {
            FormManager.Frm_Frm_Lod_Lite(this, false, false);
            // One margin used all round, 1.5 times the frame's top offset; a Top of 12 gives 18.
            int distanceToCancelButton = (int)(Frame3.Top * 1.5);
            Frame3.Left = distanceToCancelButton;

            // Top-left anchoring keeps the button from moving when the form is resized below.
            btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            btnCancel.Top = Frame3.Top + Frame3.Height + distanceToCancelButton;
            // Right edge of Cancel lines up with the frame's right edge.
            btnCancel.Left = Frame3.Left + Frame3.Width - btnCancel.Width;

            btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            btnOK.Top = btnCancel.Top;
            // OK sits one pixel left of Cancel.
            btnOK.Left = btnCancel.Left - btnOK.Width - 1;

            // Width minus client width is the border size, so the client area ends one margin past
            // Cancel.
            this.Width = this.Width - this.ClientRectangle.Width + btnCancel.Left + btnCancel.Width + distanceToCancelButton;
            // The status bar height is added so it does not cover the buttons.
            this.Height = this.Height - this.ClientRectangle.Height + btnCancel.Top + btnCancel.Height + distanceToCancelButton + StatusBar1.Height;
        }
        #endregion
    }
}
