using System;

namespace CalvitroEnroll
{
    // container for info about a wizard page
    public class WizardPageInfo
    {
        /// <summary>
        /// Type of the control shown as this page's content.
        /// </summary>
        public Type ControlType { get; set; }
        public bool IsBottomVisible { get; set; }
    }
}
