/*
 * A plain property bag with no logic. Text properties start null, colours start as Color.Empty,
 * the cell styles start null, and the border size starts at 0, until the caller sets them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Sage.InProductMessaging.UI
{
    /// <summary>
    /// Texts, colours and styles that InProductMessagingCenter.SetMessageCenterSettings puts on the
    /// message center.
    /// </summary>
    public class MessageCenterSettings
    {
        public string TitleText { get; set; }
        public string TopTextBoxText { get; set; }
        public string SelectButtonText { get; set; }
        public string ClearAllText { get; set; }
        /// <summary>
        /// These are the three entries of the select drop-down: all, read and unread messages.
        /// Their text colours are the three SelectDrop properties further down.
        /// </summary>
        public string SelectAllDropDownText { get; set; }
        public string SelectAllReadDropDownText { get; set; }
        public string SelectAllUnreadDropDownText { get; set; }
        public string SelectHeaderText { get; set; }
        /// <summary>
        /// These are the texts for the grid's column headers: select, subject, type, status,
        /// received and expire date.
        /// </summary>
        public string SubjectHeaderText { get; set; }
        public string TypeHeaderText { get; set; }
        public string StatusHeaderText { get; set; }
        public string ReceivedHeaderText { get; set; }
        public string ExpireDateHeaderText { get; set; }
        public string DiscardButtonText { get; set; }
        public string CloseButtonText { get; set; }
        public Color Form_BackgroundColor { get; set; }
        public Color TopDescription_BackgroundColor { get; set; }
        public Color TopDescription_ForeColor { get; set; }
        public Color SelectButton_ForeColor { get; set; }
        public Color SelectButton_BackgroundColor { get; set; }
        /// <summary>
        /// ButtonSytle and the FlatStyle and FlatSytle properties keep their spelling as they
        /// stand; renaming any of them changes the public members callers set.
        /// </summary>
        public FlatStyle ButtonSytle { get; set; }
        public Color SelectDrop_SelectAll_ForeColor { get; set; }
        public Color SelectDrop_SelectAllRead_ForeColor { get; set; }
        public Color SelectDrop_SelectAllUnRead_ForeColor { get; set; }
        public Color ClearAllButton_ForeColor { get; set; }
        public Color ClearAllButton_BackgroundColor { get; set; }
        public Color DiscardButton_ForeColor { get; set; }
        public Color DiscardButton_BackgroundColor { get; set; }
        public Color CloseButton_ForeColor { get; set; }
        public Color CloseButton_BackgroundColor { get; set; }
        public Color Grid_ForeColor { get; set; }
        public Color Grid_BackgroundColor { get; set; }
        public Color Grid_LineColor { get; set; }
        /// <summary>
        /// WinForms uses a button's FlatAppearance border and mouse colours only when its FlatStyle
        /// is Flat. If these four feed that appearance, they matter only with ButtonSytle set that
        /// way.
        /// </summary>
        public Color FlatStyle_BorderColor { get; set; }
        public int FlatSytle_BorderSize { get; set; }
        public Color FlatStyle_MouseDownColor { get; set; }
        public Color FlatSytle_MouseOverColor { get; set; }
        /// <summary>
        /// There are three separate cell styles: one for the header row, one for ordinary rows, and
        /// one for every other row.
        /// </summary>
        public DataGridViewCellStyle Grid_Header_CellStyle { get; set; }
        public DataGridViewCellStyle Grid_CellStyle { get; set; }
        public DataGridViewCellStyle Grid_CellStyle_AlternatingRows { get; set; }
    }
}
