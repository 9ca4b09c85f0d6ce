/*
 * Defines event data for editing one sub-item of a ListView item. The base class carries the item
 * and the sub-item index. The derived class adds the displayed text and a cancel flag, and
 * handlers may overwrite both.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using PelraRo.Licensing.Proxy;
using PelraRo.Licensing.Interfaces;
using ZalriRix.MasterBuilder.BusinessObjects.ProfessionalServices;
using Control = System.Windows.Forms.Control;
using ZalriRix.CommonControls;


namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class SubItemEventArgs : EventArgs
    {
        private ListViewItem _item;
        /// <summary>
        /// The -1 initializer never survives, because the only constructor always assigns the
        /// passed index.
        /// </summary>
        private int _subItemIndex = -1;

        public SubItemEventArgs(ListViewItem item, int subItem)
        {
            _subItemIndex = subItem;
            _item = item;
        }

        public int SubItem
        {
            get { return _subItemIndex; }
        }

        public ListViewItem Item
        {
            get { return _item; }
        }
    }
    public class SubItemEndEditingEventArgs : SubItemEventArgs
    {
        private string _text = string.Empty;
        /// <summary>
        /// As with the index, the true default is always overwritten by the constructor's cancel
        /// argument.
        /// </summary>
        private bool _cancel = true;

        public SubItemEndEditingEventArgs(ListViewItem item, int subItem, string display, bool cancel)
            : base(item, subItem)
        {
            _text = display;
            _cancel = cancel;
        }

        public string DisplayText
        {
            get { return _text; }
            // The setter lets a handler replace the text that editing ends with.
            set { _text = value; }
        }

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }

}
