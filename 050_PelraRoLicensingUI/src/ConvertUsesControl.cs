/*
 * A user control holding the Check Out and Check In buttons laid out in InitializeComponent; each
 * button's click handler has an empty body, so clicks do nothing.
 */
using System;
using System.Windows.Forms;

namespace PelraRo.Licensing.UI
{
    public partial class ConvertUsesControl : UserControl
    {
        public ConvertUsesControl()
        {
            InitializeComponent();
        }

        private void btnCheckOut_Click(object sender, EventArgs e)
        {
        }

        private void btnCheckIn_Click(object sender, EventArgs e)
        {
        }
    }
}
