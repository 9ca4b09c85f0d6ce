namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Sage.ExtensionMethods;
    using ZalriRix.HelpViewer;
    using ZalriRix.MasterBuilder.AppInit;
    using ZalriRix.MasterBuilder.UIManagement;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This class is the generic class to replace the VBX form.
    /// Although the VB6 for event is replicated here... 
    /// an extra 2 event have been added to facilitate further
    /// help replication.
    /// </summary>
    public partial class VbxForm : Form, IMessageFilter
    {
        #region Fields (11) 

        private bool mWindowEnabled = true;
        private bool mControlEnabled = true;
        private bool mHasTabControl;
        private string mLinkTopic = string.Empty;
        private bool mApplicationClose;
        private bool mLoadOnceOnly;
        private bool mHasLoaded;
        protected bool mHasDefInstance;
        private System.ComponentModel.IContainer components;
        private int mHelpContextID;

        #endregion Fields 

        #region DLL Imports (1) 


        [DllImport("user32", EntryPoint = "EnableWindow")]
        public static extern bool EnableWindow(IntPtr hwnd, bool bEnable);

        #endregion DLL Imports 

        #region Constructors (1) 

        /// <summary>
        /// Construct a VbxForm.
        /// </summary>
        public VbxForm() :base ()
        {
            InitializeComponent();
            // The designer sets Font scaling, and this line then turns scaling off, so designed
            // sizes stay in pixels.
            AutoScaleMode = AutoScaleMode.None;
            // Every VbxForm registers itself as an application message filter. OnFormClosed
            // removes it again.
            Application.AddMessageFilter(this);
        }

        #endregion Constructors 

        #region Methods (7) 

        // Protected Methods (5) 

        /// <summary>
        /// Raise the Activated event
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data</param>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        /// <summary>
        /// Raise the Load event.
        /// This override checks for LoadOnceOnly, then checks for tabbing between forms within a single control in VB6.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data</param>
        protected override void OnLoad(EventArgs e)
        {
            // With LoadOnceOnly set, a reload skips the tab-control scan and the Load event.
            if (mHasLoaded && mLoadOnceOnly)
            {
                base.OnShown(e);
                return;
            }

            // mHasTabControl is decided once here from the controls present at load. Tab controls
            // added later do not enable page tabbing.
            List<Control> childControls = new List<Control>();
            ControlArrays.GetNestedChildControls(this, childControls);

            foreach (Control c in childControls)
            {
                if (c is TabControl)
                {
                    mHasTabControl = true;
                    break;
                }
                else if (c is MBTabControl)
                {
                    mHasTabControl = true;
                    break;
                }
            }

            base.OnLoad(e);
            mHasLoaded = true;
        }

        /// <summary>
        /// Raise the Closing event.
        /// This override captures the close caused by application code.
        /// </summary>
        public void Close()
        {
            mApplicationClose = true;
            base.Close();
        }

        /// <summary>
        /// Raise the FormClosing event.
        /// This override captures the CloseReason.None caused by application code.
        /// </summary>
        /// <param name="e">A FormClosingEventArgs that contains the event data</param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (mApplicationClose)
            {
                // A close started through Close below is reported to FormClosing handlers as
                // CloseReason.None, with the current Cancel value carried over.
                FormClosingEventArgs args = new FormClosingEventArgs(CloseReason.None, e.Cancel);
                base.OnFormClosing(args);
                e.Cancel = args.Cancel;
                return;
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Raise the FormClosed event.
        /// This override allows the property DefInstance to be eliminated from memory.
        /// </summary>
        /// <param name="e">A FormClosedEventArgs that contains the event data</param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (HasDefInstance)
            {

                // DefInstance is looked up on the runtime type, so it is found on derived forms.
                // The property is cleared only while it still refers to this form, which leaves a
                // newer instance in place.
                PropertyInfo control = this.GetType().GetProperty("DefInstance");

                if (control != null)
                {
                    Object result = control.GetValue(this, null);
                    if (result == this)
                    {
                        control.SetValue(this, null, null);
                    }
                }
            }
            
            Application.RemoveMessageFilter(this);
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Retrieve the help context ID for this form.
        /// </summary>
        public int HelpContextID
        {
            get
            {
                return mHelpContextID;
            }
            set
            {
                mHelpContextID = value;
            }
        }

        /// <summary>
        /// Retrieve the tab page corresponding to this control (if any).
        /// </summary>
        /// <param name="control">The control to look at</param>
        /// <returns>The TabPage corresponding to this control, otherwise null</returns>
        public static TabPage GetTabPage(Control control)
        {
            if (control == null)
            {
                return null;
            }

            TabPage tabPage = null;

            // The search stops at the owning form and returns the nearest enclosing page. Only the
            // exact TabPage type matches, not subclasses.
            for (Control parent = control.Parent; parent != null && parent != control.FindForm(); parent = parent.Parent)
            {
                if (parent.GetType() == typeof(TabPage))
                {
                    tabPage = (TabPage)parent;
                    return tabPage;
                }
            }

            return null;
        }

        /// <summary>
        /// Check if we should Set the Focus to a specific control.
        /// Check that the control Exists, is Enabled, is Visible, is not ReadOnly if its a TextBox, and that TabStop is true.
        /// </summary>
        /// <param name="control">The control to validate</param>
        /// <param name="ignoreInvisible">Whether to check that the control is visible</param>
        /// <returns>True if the control can be set to Focus, otherwise False</returns>
        private bool CanTabToControl(Control control, bool ignoreInvisible)
        {
            if (control == null)
            {
                return false;
            }

            if (!control.TabStop || !control.Enabled || (!ignoreInvisible && !control.Visible))
            {
                return false;
            }

            // Read-only text boxes are skipped as tab stops even when TabStop is true.
            if (control is TextBox && ((TextBox)control).ReadOnly)
            {
                return false;
            }

            return true;
        }

        private bool CanTabToControl(Control control)
        {
            return CanTabToControl(control, false);
        }

        /// <summary>
        /// Is this control on this tab page the last one to set the focus to?
        /// </summary>
        /// <param name="control">The control to check is the last one on page</param>
        /// <param name="tabPage">The tab page that the control is on</param>
        /// <param name="forward">The direction of tabbing, true for forward, false for backward</param>
        /// <returns>True if no more controls to set the focus to on the current tab page, otherwise false</returns>
        private bool IsLastTabIndexOnTabPage(Control control, TabPage tabPage, bool forward)
        {
            if (control == null || tabPage == null || tabPage != GetTabPage(control))
            {
                return false;
            }

            List<Control> childControls = new List<Control>();
            ControlArrays.GetNestedChildControls(tabPage, childControls);
            foreach (Control c in childControls)
            {
                if (CanTabToControl(c))
                {
                    // TabIndex values of all nested controls on the page are compared as one
                    // sequence. A control with an equal TabIndex does not count as lying beyond.
                    if (forward && c.TabIndex > control.TabIndex || !forward && c.TabIndex < control.TabIndex)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Trying to activate a control goes through many states, this method tries to 
        /// address most every scenario.
        /// </summary>
        /// <param name="currentControl">The control to search for the next tab control to set the focus to</param>
        /// <param name="forward">The direction of the tab, into the current control, or back out of the current control</param>
        /// <returns>The next control to set the focus to</returns>
        private Control GetNextTabStopControl(Control currentControl, bool forward)
        {
            if (currentControl == null)
            {
                return null;
            }

            Control nextControl = GetNextControl(currentControl, forward);
            // Stopping when the search returns to currentControl prevents an endless loop when
            // nothing else qualifies.
            while (nextControl != null && !CanTabToControl(nextControl) && nextControl != currentControl)
            {
                nextControl = GetNextControl(nextControl, forward);
            }

            // GetNextControl ran off the end of the order, so wrap to the eligible control with
            // the lowest TabIndex (forward) or highest (backward). This returns null if no control
            // is eligible.
            if (nextControl == null)
            {
                Control first = null, last = null;
                List<Control> childControls = new List<Control>();
                ControlArrays.GetNestedChildControls(this, childControls);
                foreach (Control c in childControls)
                {
                    if (CanTabToControl(c))
                    {
                        if (first == null || c.TabIndex < first.TabIndex)
                        {
                            first = c;
                        }

                        if (last == null || c.TabIndex > last.TabIndex)
                        {
                            last = c;
                        }
                    }
                }

                if (forward)
                {
                    return first;
                }
                else
                {
                    return last;
                }
            }
            else
            {
                return nextControl;
            }
        }

        /// <summary>
        /// Check if the specified tab page has any controls with tab stops.
        /// </summary>
        /// <param name="tabPage">The tab page we are looking at</param>
        /// <param name="currentIndex">This parameter is optional, otherwise specify the break off point you need to verify, we are looking for anything beyond this specified limit</param>
        /// <param name="forward">The direction we are searching in</param>
        /// <returns>True if the tab page has children controls with tab stops, otherwise false</returns>
        private bool TabPageHasChildrenWithTabStop(TabPage tabPage, int currentIndex, bool forward)
        {
            if (tabPage == null)
            {
                return false;
            }

            List<Control> childControls = new List<Control>();
            ControlArrays.GetNestedChildControls(tabPage, childControls);
            foreach (Control c in childControls)
            {
                // Controls on an unselected page report Visible as false, so visibility is ignored
                // here. Otherwise pages not yet shown would never qualify.
                if (CanTabToControl(c, true))
                {
                    // int.MinValue is a sentinel meaning "any tab stop on the page counts",
                    // whatever its TabIndex.
                    if (currentIndex == int.MinValue)
                    {
                        return true;
                    }

                    if (forward && c.TabIndex > currentIndex || !forward && c.TabIndex < currentIndex)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Check if the specified tab page has any controls with tab stops.
        /// </summary>
        /// <param name="tabPage">The tab page we are looking at</param>
        /// <returns>True if the tab page has children controls with tab stops, otherwise false</returns>
        private bool TabPageHasChildrenWithTabStop(TabPage tabPage)
        {
            return TabPageHasChildrenWithTabStop(tabPage, int.MinValue, true);
        }

        /// <summary>
        /// Turn the tabbing for the form into an improved tabbing experience that allows the user to tab forward/backwards between tab pages and control so
        /// much less need for the mouse to be involved for data entry.
        /// </summary>
        /// <param name="forward">Direction of the tabbing</param>
        /// <returns>True if tabbing was handled, otherwise false</returns>
        private bool DoTab(bool forward)
        {
            TabPage tabPage = GetTabPage(ActiveControl);

            if (tabPage != null)
            {
                if (IsLastTabIndexOnTabPage(ActiveControl, tabPage, forward))
                {
                    // The active control is the last tab stop on its page in this direction. Move
                    // to the nearest page that has a candidate past the active control's TabIndex.
                    // If none qualifies, false is returned and the base handler tabs normally.
                    TabControl tabControl = (TabControl)tabPage.Parent;
                    if (tabControl != null)
                    {
                        int tc = tabControl.SelectedIndex;
                        if (forward)
                        {
                            while (++tc < tabControl.TabCount)
                            {
                                if (TabPageHasChildrenWithTabStop(tabControl.TabPages[tc], ActiveControl.TabIndex, forward))
                                {
                                    tabControl.SelectedIndex = tc;
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            while (--tc >= 0)
                            {
                                if (TabPageHasChildrenWithTabStop(tabControl.TabPages[tc], ActiveControl.TabIndex, forward))
                                {
                                    tabControl.SelectedIndex = tc;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The active control is not on a tab page. When the next stop lies on one, the
                // first page with tab stops (or the last, going backward) is selected instead.
                Control nextControl = GetNextTabStopControl(ActiveControl, forward);

                if (nextControl != null)
                {
                    tabPage = GetTabPage(nextControl);

                    if (tabPage != null)
                    {
                        TabControl tabControl = (TabControl)tabPage.Parent;

                        if (tabControl != null)
                        {
                            if (forward)
                            {
                                for (int tabIndex = 0; tabIndex < tabControl.TabCount; tabIndex++)
                                {
                                    if (TabPageHasChildrenWithTabStop(tabControl.TabPages[tabIndex]))
                                    {
                                        // The target page is already selected, so break and return
                                        // false to let the base handler move focus to nextControl.
                                        if (tabControl.SelectedIndex == tabIndex)
                                        {
                                            break;
                                        }

                                        tabControl.SelectedIndex = tabIndex;
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                for (int tabIndex = tabControl.TabCount - 1; tabIndex >= 0; tabIndex--)
                                {
                                    if (TabPageHasChildrenWithTabStop(tabControl.TabPages[tabIndex]))
                                    {
                                        if (tabControl.SelectedIndex == tabIndex)
                                        {
                                            break;
                                        }

                                        tabControl.SelectedIndex = tabIndex;
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Raised to provide an opportunity for the form to intercept the key press events and provide
        /// different handling.
        /// </summary>
        /// <param name="keyData">The key being pressed</param>
        /// <returns>True if the intercepted is handled, otherwise false</returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            /* Disable navigation on certain forms, several forms specifically, and most grids prevent tab navigation.
             * Method of checking form name or title bar text is a bit received, but it works.
             */
            if (Name == "Lookup" || Text.Contains("9-4 Part/Assembly Classes"))
            {
                // Returning false without calling base skips all dialog-key handling on these
                // forms, including default Tab navigation.
                return false;
            }

            bool isWithinGrid = false;

            // Determine if we are in a MB grid to determine what to do with arrow keys being pressed
            if (ActiveControl != null && ActiveControl is MBGrid)
            {
                isWithinGrid = true;
            }

            if (mHasTabControl)
            {
                /* Tab = forward; Shift + Tab = back */
                bool shiftDown = false;

                if ((keyData & Keys.Shift) == Keys.Shift)
                {
                    shiftDown = true;
                }

                int mask = (int)keyData;
                // Masking with 0xFFFF keeps only the key code (the Keys.KeyCode bits), so Tab and
                // Shift+Tab both match the Tab case below.
                mask &= 0xFFFF;
                Keys key = (Keys)mask;

                switch (key)
                {
                    case Keys.Tab:
                        if (isWithinGrid)
                        {
                            // Tab inside an MBGrid is consumed here, so the form does not move
                            // focus out of the grid.
                            return true;
                        }

                        // If DoTab does not switch pages, control falls through to the base
                        // handler for ordinary Tab order.
                        if (DoTab(!shiftDown))
                        {
                            return true;
                        }
                        break;
                }
            }
            else
            {
                int mask = (int)keyData;
                mask &= 0xFFFF;
                Keys key = (Keys)mask;

                switch (key)
                {
                    case Keys.Tab:
                        if (isWithinGrid)
                        {
                            return true;
                        }

                        break;
                }
            }

            if (keyData == Keys.Down || keyData == Keys.Right)
            {
                if (ActiveControl != null)
                {
                    if (!ActiveControl.Focused)
                    {
                        List<Control> childControls = new List<Control>();
                        ControlArrays.GetNestedChildControls(ActiveControl, childControls);
                        foreach (Control c in childControls)
                        {
                            if (c.Focused && c is VbxPanel)
                            {
                                // An unmodified Down or Right arrow that lands on a VbxPanel is
                                // swapped for a bare Alt. This way the base handler does not treat
                                // the arrow as focus navigation. Arrows with modifiers are
                                // compared unequal and pass unchanged.
                                keyData = Keys.Alt;
                                break;
                            }
                        }
                    }
                    else if (ActiveControl is VbxPanel)
                    {
                        keyData = Keys.Alt;
                    }
                }
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// We overloaded this method so we could handle the F1 key generates (MB-7345).
        /// </summary>
        /// <param name="sender">The object which raised the event</param>
        /// <param name="hlpevent">Contains the event handling information</param>
        private void VbxForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // With any modifier held (for example Shift+F1), the request is marked handled and no
            // help is shown.
            if (ModifierKeys != 0)
            {
                hlpevent.Handled = true;
            }
            else
            {
                bool hasHelp = false;

                // Only the first MenuStrip among the form's direct children is checked. If one of
                // its top-level items mentions HELP, no help window is opened here.
                foreach (Control c in this.Controls)
                {
                    if (c is MenuStrip)
                    {
                        MenuStrip menuStrip = (MenuStrip)c;
                        foreach (ToolStripItem tsi in menuStrip.Items)
                        {
                            if (tsi.Text.ToUpper().Contains("HELP"))
                            {
                                hasHelp = true;
                                break;
                            }
                        }
                        break;
                    }
                }

                if (!hasHelp)
                {
                    // The help manager is disposed straight after showing the page. mHelpContextID
                    // is 0 unless HelpContextID was set.
                    using (var help = new HelpManager(
                        HelpSystem.RalviZo,
                        MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
                    {
                        help.ShowHelp(mHelpContextID);
                    }
                }
            }
        }

        public bool WindowEnabled
        {
            get { return mWindowEnabled; }
            set
            {
                mWindowEnabled = value;
                // The Win32 EnableWindow call stops the window from taking mouse and keyboard
                // input without changing Form.Enabled. Reading Handle creates the window handle if
                // it does not yet exist.
                EnableWindow(this.Handle, value);
            }
        }

        public void ControlEnabled(Control control, bool enablement)
        {
            EnableWindow(control.Handle, enablement);
        }

        public bool IsControlEnabled(Control control)
        {
            return mControlEnabled;
        }

        public bool LoadOnceOnly
        {
            get { return mLoadOnceOnly; }
            set { mLoadOnceOnly = value; }
        }

        [Browsable(false)]
        public bool HasLoaded
        {
            get { return mHasLoaded; }
        }

        public bool HasDefInstance
        {
            get { return mHasDefInstance; }
        }
        #endregion Methods 

        #region Properties 
        
        public bool IsShowingFieldHistory
        {
            get;
            set;
        }

        public bool IsShowingSecurity
        {
            get;
            set;
        }
        #endregion Properties 

        #region IMessageFilter Members

        public bool PreFilterMessage(ref Message objMessage)
        {
            // The filter is application-wide, so every open VbxForm sees every message.
            // ContainsFocus limits the blocking to the form that currently has focus.
            if (ContainsFocus)
            {
                if (IsShowingFieldHistory || IsShowingSecurity)
                {
                    // While field history or security is shown, right-button presses and
                    // double-clicks (WM_RBUTTONDOWN, WM_RBUTTONDBLCLK) are swallowed outright.
                    // Returning true stops the message from reaching any control.
                    if(objMessage.Msg == 0x0204 || objMessage.Msg == 0x0206)
                    {
                        return true;
                    }

                    // A left press or double-click (WM_LBUTTONDOWN, WM_LBUTTONDBLCLK) on an
                    // edit-type control only moves focus to it. The click itself is swallowed, so
                    // the value cannot be changed by mouse.
                    if (objMessage.Msg == 0x0201 || objMessage.Msg == 0x0203)
                    {
                        // FromHandle returns null for windows that are not .NET controls. None of
                        // the type checks below then match, and the message passes through.
                        Control control = Control.FromHandle(objMessage.HWnd);

                        if (control is TextBox || control is ComboBox || control is CheckBox || control is RadioButton)
                        {
                            control.Focus();
                            return true;
                        }
                        else if (control is DataGridView)
                        {
                            // On a grid only the double-click is swallowed after focusing. A
                            // single click still reaches the grid.
                            if (objMessage.Msg == 0x0203)
                            {
                                control.Focus();
                                return true;
                            }
                        }
                        else if (control is Button)
                        {
                            if (((Button)control).Image != null)
                            {
                                // Image buttons are blocked when they have no Tag. While security
                                // is shown, they are also blocked unless their Tag reads
                                // "AllowClickWhileViewingSecurity". With only field history shown,
                                // any tagged image button still gets the click.
                                if (control.Tag == null || (IsShowingSecurity && control.Tag.ToString() != "AllowClickWhileViewingSecurity"))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        #endregion

        #region Alt-Key Panel Browse Via Key Dispatch

        public void NotifyKeyDown(KeyEventArgs eventArgs)
        {
            if (!this.ContainsFocus)
            {
                // Nothing happens when the form already has focus. Otherwise the form is selected
                // first so the keys sent below arrive here.
                Select();
                string sendKeysFormat = String.Empty;
                // Ctrl (^) takes precedence over Alt (%), and Shift is never forwarded.
                if (eventArgs.Control)
                {
                    sendKeysFormat = "^";
                }
                else
                {
                    if (eventArgs.Alt)
                    {
                        sendKeysFormat = "%";
                    }
                }

                string key = eventArgs.KeyCode.ToString();
                // Single-character key names are lowered so SendKeys does not add Shift; Alt+A
                // gives "%(a)". Longer names are braced, so F5 gives "({F5})".
                if (key.Length == 1)
                {
                    sendKeysFormat = sendKeysFormat + "(" + key.ToLower() + ")";
                }
                else
                {
                    sendKeysFormat = sendKeysFormat + "({" + key + "})";
                }

                SendKeys.Send(sendKeysFormat);
            }
        }


        #endregion

        private void VbxForm_Shown(object sender, EventArgs e)
        {
            this.EnsureVisible();
        }
    }
}
