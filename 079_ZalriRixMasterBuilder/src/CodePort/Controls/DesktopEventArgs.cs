using System;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// The desktop shortcut that was clicked: what it opens (a menu, a query or an outside program)
    /// and how it is labelled.
    /// </summary>
    public class ShortcutClickedEventArgs : EventArgs
    {
        public ShortcutClickedEventArgs(string menuRef, bool isExternalApp, string text, string subText, bool isQuery, string menuKey, int id)
        {
            MenuRef = menuRef;
            IsExternalApp = isExternalApp;
            Text = text;
            SubText = subText;
            IsQuery = isQuery;
            MenuKey = menuKey;
            ID = id;
        }

        public string MenuRef { get; private set; }
        public bool IsExternalApp { get; private set; }
        public string Text { get; private set; }
        public string SubText { get; private set; }
        public bool IsQuery { get; private set; }
        public string MenuKey { get; private set; }
        public int ID { get; private set; }
    }

    /// <summary>
    /// Whether the desktop went into (true) or out of (false) edit mode.
    /// </summary>
    public class EditModeEventArgs : EventArgs
    {
        public EditModeEventArgs(bool isEdit)
        {
            IsEdit = isEdit;
        }

        public bool IsEdit { get; private set; }
    }
}
