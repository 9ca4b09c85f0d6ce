/*
 * Lays out a fixed strip of ten Tab controls with two stacked scroll arrows and turns mouse and
 * keyboard activity into OnTabClicked and OnTabShowMenu events. Callers supply titles through
 * SetTitles and per-tab flags through SetVisibleTabs, then the Paint handler places each flagged
 * tab to the right of the previous one and hides any that are scrolled off or would overlap the
 * left arrow. A 500 ms timer notices when the pointer stops moving, and
 * HighlightNextTab/HighlightPrevTab scroll when the target tab is hidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.CodePort.Controls.DeskTopUI;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public partial class BigTab : UserControl
    {
        #region Public Event Definitions
        public delegate void TabClickEventHandler(BigTabEventArgs tea);
        public event TabClickEventHandler OnTabClicked;
        public delegate void TabShowMenuEventHandler(BigTabEventArgs tea);
        public event TabShowMenuEventHandler OnTabShowMenu;
        #endregion

        #region Private Variable Declarations
        /// <summary>
        /// Number of tabs scrolled off the left; in Paint every tab from 1 up to this index is
        /// hidden, while tab 0 stays put.
        /// </summary>
        private int scrollValue;
        /// <summary>
        /// One flag per tab, indexed like tabs; IsLastTabVisible reads all ten entries, so a
        /// replacement array needs at least ten.
        /// </summary>
        private bool[] isVisible;
        /// <summary>
        /// Last pointer position reported over a tab; the timer tick copies it into restingMouse.
        /// </summary>
        private Point movingMouse = new Point(-1, -1);
        private Point restingMouse = new Point(-1, -1);
        private Tab[] tabs;
        private List<string> titles = new List<string>();
        /// <summary>
        /// Set at the end of each full layout pass, so the next Paint only draws the bottom line
        /// and clears it; layout runs on alternate Paint events.
        /// </summary>
        private bool killPaint = false;
        /// <summary>
        /// While true, hovering does not highlight tabs; set by the timer tick and by keyboard
        /// highlighting, cleared by a pointer move to a new point or by ResetMouseFlags.
        /// </summary>
        private bool killMouse = false;
        /// <summary>
        /// ID of the last clicked tab, -1 until the first click; mouse moves over that tab are
        /// ignored.
        /// </summary>
        private int selectedTabIndex = -1;
        /// <summary>
        /// Title whose hover last raised OnTabShowMenu, so staying on the same tab does not raise
        /// it again; cleared when a tab is left.
        /// </summary>
        private string curTab = string.Empty;
        #endregion

        #region Public Method Definitions
        public BigTab()
        {
            InitializeComponent();

            // Defaults
            isVisible = new bool[] { true, true, true, true, true, true, true, true, true, true };
            // Array order must match the Tab IDs 0..9, because IDs are used as indexes in
            // DeSelectTabs and selectedTabIndex.
            tabs = new Tab[] { tab0, tab1, tab2, tab3, tab4, tab5, tab6, tab7, tab8, tab9 };
        }

        private void BigTab_Paint(object sender, PaintEventArgs e)
        {
            using (Pen p = new Pen(Color.DimGray, 2))
            {
                // Create the bottom horizontal line. This line spans the Width of the control.
                e.Graphics.DrawLine(p, 0, this.Height - 1, this.Width, this.Height - 1);

                // Ensure the correct titles
                if (titles.Count == 0)
                {
                    // With no titles only the line is drawn, and killPaint is left unchanged.
                    return;
                }

                // Ensure the correct paint
                if (killPaint)
                {
                    killPaint = false;
                    return;
                }

                // Initial Tab
                tabs[0].Title = titles[0];
                // Tab 0 is always titled and is never hidden here, whatever isVisible[0] or
                // scrollValue hold.
                tabs[0].Refresh();

                // Assign the Title of the visible Tab in order.
                for (int i = 1; i < titles.Count; i++)
                {
                    // Ensure the correct visibility
                    if (!isVisible[i])
                    {
                        tabs[i].Visible = false;
                        continue;
                    }

                    // Get the previous showing tab
                    int k = i - 1;
                    // Walks back to the nearest flagged tab past the scroll point, falling back to
                    // tab 0; with scrollValue 2 and all flags true, tab 3 is placed right after
                    // tab 0.
                    for (; k > 0; k--)
                        if (isVisible[k] == true && k > scrollValue)
                            break;

                    // Align the left edge of this tab to the right edge of the previous tab.
                    tabs[i].Left = tabs[k].Left + tabs[k].Width - 2;

                    // if hidden
                    if (tabs[i].Left + tabs[i].Width > scrollArrowLeft.Left || i <= scrollValue)
                    {
                        // At designer size each tab starts 101 px after the previous, so tab 9
                        // spans 909 to 1012 and fits before the left arrow at 1017; wider tabs
                        // push later ones past it.
                        tabs[i].Visible = false;
                    }
                    else
                    {
                        // Assign the caption of this tab
                        tabs[i].Title = titles[i];
                        tabs[i].Visible = true;

                        // Redraw everything
                        tabs[i].Refresh();
                    }
                }

                // Hide all unused tabs (tabs you are not using yet)
                for (int i = titles.Count; i < tabs.Length; i++)
                {
                    // Tabs past the title count are hidden, so at most ten titles fit the fixed
                    // array.
                    tabs[i].Visible = false;
                }

                // Ensure Correct Visible Setting of the arrow btns if there are more buttons than what is visible.
                if (!IsLastTabVisible())
                {
                    // Enable Right Arrow
                    scrollArrowRight.Enabled = true;
                    // More flagged tabs lie off the right edge, so scrolling right is allowed.
                    scrollArrowRight.BackgroundImage = Resources.ArrowRightDesktop;
                }
                else
                {   // Disable Right Arrow
                    scrollArrowRight.Enabled = false;
                    scrollArrowRight.BackgroundImage = Resources.ArrowRightDesktopDisabled;
                }

                // Assign the scroll arrow positions
                scrollArrowRight.Top = 6;
                // The right arrow sits on top and the left arrow 4 px below it.
                scrollArrowLeft.Top = scrollArrowRight.Bottom + 4;

                killPaint = true;
            }
        }

        /// <summary>
        /// Looks at the highest-indexed flagged tab only; returns false when no tab is flagged.
        /// </summary>
        private bool IsLastTabVisible()
        {
            // Ensures that we haven't scrolled out of the tab view
            for (int i = tabs.Length - 1; i >= 0; i--)
                if (isVisible[i])
                    return tabs[i].Visible;

            return false;
        }

        internal int GetSelectedTabIndex()
        {
            return selectedTabIndex;
        }

        /// <summary>
        /// Removes the highlight from all ten tabs, including unused ones.
        /// </summary>
        internal void ClearHighlight()
        {
            for (int i = 0; i < tabs.Length; i++)
            {
                tabs[i].IsHighlight = false;
            }

            this.Invalidate();
        }

        /// <summary>
        /// Keeps the caller's list object itself, so later changes the caller makes to it are seen
        /// by Paint; flags below the new count keep their previous values.
        /// </summary>
        internal void SetTitles(List<string> menuTitles)
        {
            // Reset the scroll value
            scrollValue = 0;
            scrollArrowLeft.Enabled = false;
            scrollArrowLeft.BackgroundImage = Resources.ArrowLeftDesktopDisabled;

            // Refresh the menu titles
            titles = menuTitles;

            // Ensures resetting of hidden tabs for each group.
            for (int i = titles.Count; i < tabs.Length; i++)
                isVisible[i] = false;

            // Force a repaint
            this.Invalidate();
        }

        /// <summary>
        /// Reports a tab title and its left edge so a listener can place a menu.
        /// </summary>
        private void ShowMenu(string title, int left)
        {
            if (OnTabShowMenu != null) OnTabShowMenu(new BigTabEventArgs(title, left));
        }

        /// <summary>
        /// No upper bound here; Paint disables this arrow once the last flagged tab shows.
        /// </summary>
        private void scrollArrowRight_MouseClick(object sender, MouseEventArgs e)
        {
            StepScrollValue(1);
        }

        /// <summary>
        /// Entering either arrow raises OnTabShowMenu with an empty title and edge 0.
        /// </summary>
        private void scrollArrowRight_MouseEnter(object sender, EventArgs e)
        {
            if (OnTabShowMenu != null) OnTabShowMenu(new BigTabEventArgs(string.Empty, 0));
        }

        private void scrollArrowRight_MouseLeave(object sender, EventArgs e)
        {
        }

        private void scrollArrowLeft_MouseClick(object sender, MouseEventArgs e)
        {
            StepScrollValue(-1);
        }

        private void scrollArrowLeft_MouseEnter(object sender, EventArgs e)
        {
            if (OnTabShowMenu != null) OnTabShowMenu(new BigTabEventArgs(string.Empty, 0));
        }

        private void scrollArrowLeft_MouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clamps at 0 and enables the left arrow unless at 0; the right arrow is re-enabled here
        /// and Paint corrects it. Example: scrollValue 1 with step -1 gives 0 and disables the left
        /// arrow.
        /// </summary>
        private void StepScrollValue(int step)
        {
            scrollValue += step;
            if (scrollValue < 0) scrollValue = 0;

            scrollArrowLeft.Enabled = true;
            scrollArrowLeft.BackgroundImage = Resources.ArrowLeftDesktop;

            if (scrollValue == 0)
            {
                scrollArrowLeft.Enabled = false;
                scrollArrowLeft.BackgroundImage = Resources.ArrowLeftDesktopDisabled;
            }

            scrollArrowRight.Enabled = true;
            scrollArrowRight.BackgroundImage = Resources.ArrowRightDesktop;

            this.Invalidate();
        }

        /// <summary>
        /// Returns a new list with "&amp;" replaced, so "A &amp; B" becomes "A and B"; the stored
        /// titles are untouched.
        /// </summary>
        internal List<string> GetTabTitles()
        {
            List<string> neoMenu = new List<string>();

            // Ensure/strip any weird characters foreign to Tabs
            foreach (string tabTitle in titles)
            {
                neoMenu.Add(tabTitle.Replace("&", "and"));
            }

            return neoMenu;
        }

        /// <summary>
        /// Stores the caller's array itself; the flags take effect on the next Paint.
        /// </summary>
        internal void SetVisibleTabs(bool[] visibles)
        {
            isVisible = visibles;
            this.Invalidate();
        }
        #endregion

        #region Private Method Definitions
        private void OnMouseEnterTab(object sender, EventArgs e)
        {
            Tab t = (Tab)sender;
            // Skips while hovering is suppressed or when this tab already raised the menu.
            if (killMouse || curTab == t.Title) return;
            ClearHighlight();
            t.IsHighlight = true;
            ShowMenu(t.Title, t.Left);
            curTab = t.Title;
        }

        /// <summary>
        /// A first click selects the tab and raises OnTabClicked; clicking the tab that is already
        /// selected highlights it and raises OnTabShowMenu instead.
        /// </summary>
        private void OnMouseClickTab(object sender, MouseEventArgs e)
        {
            Tab t = (Tab)sender;
            selectedTabIndex = t.ID;
            if (t.IsSelected == false)
            {
                t.IsSelected = true;
                DeSelectTabs(t.ID);

                if (OnTabClicked != null) OnTabClicked(new BigTabEventArgs(t.Title, t.Left));
            }
            else
            {
                t.IsHighlight = true;
                if (OnTabShowMenu != null) OnTabShowMenu(new BigTabEventArgs(t.Title, t.Left));
                this.Invalidate();
            }
        }

        /// <summary>
        /// Clears selection on every tab except the one whose index is skip.
        /// </summary>
        private void DeSelectTabs(int skip)
        {
            for (int i = 0; i < tabs.Length; i++)
            {
                if (i != skip) tabs[i].IsSelected = false;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Raises OnTabClicked even when tab 0 is already selected, unlike a mouse click.
        /// </summary>
        internal void SelectHomeTab()
        {
            tabs[0].IsSelected = true;
            DeSelectTabs(0);

            if (OnTabClicked != null) OnTabClicked(new BigTabEventArgs(tabs[0].Title, tabs[0].Left));
        }

        internal void HighlightNextTab(int hiLite)
        {
            // The caller passes the target index; it is clamped to the last tab.
            if (hiLite >= tabs.Length) hiLite = tabs.Length - 1;
            HighlightTheTab(hiLite, 1);
        }

        internal void HighlightPrevTab(int hiLite)
        {
            if (hiLite < 0) hiLite = 0;
            HighlightTheTab(hiLite, -1);
        }

        /// <summary>
        /// Visibility is checked before the Invalidate-triggered layout runs, so when the target is
        /// hidden the view scrolls one step and the reported edge is that of the tab one step back
        /// in the direction of travel, e.g. tabs[5].Left when moving right to a hidden tab 6.
        /// </summary>
        private void HighlightTheTab(int hiLite, int direction)
        {
            int adjustment = 0;

            // Keeps a stray hover event from overriding the keyboard highlight until the pointer
            // moves.
            killMouse = true;

            if (!tabs[hiLite].Visible)
            {
                StepScrollValue(direction);
                adjustment = direction;
            }

            ClearHighlight();
            tabs[hiLite].IsHighlight = true;

            if (OnTabShowMenu != null) OnTabShowMenu(new BigTabEventArgs(tabs[hiLite].Title, tabs[hiLite - adjustment].Left));

            this.Invalidate();
        }

        /// <summary>
        /// Returns the first highlighted index, or 0 when none is highlighted, the same as tab 0.
        /// </summary>
        internal int GetHighlightTab()
        {
            int hl = 0;
            for (int i = 0; i < tabs.Length; i++)
            {
                if (tabs[i].IsHighlight)
                {
                    hl = i;
                    break;
                }
            }
            return hl;
        }

        private void tab_OnTabLeave()
        {
            curTab = "";
            if (OnTabShowMenu != null) OnTabShowMenu(new BigTabEventArgs(string.Empty, 0));
        }

        private void OnMouseMoveTab(object sender, MouseEventArgs e)
        {
            Tab t = (Tab)sender;
            // Moves over the selected tab neither restart the timer nor re-highlight.
            if (t.ID == selectedTabIndex) return;
            movingMouse = (new Point(e.X, e.Y));
            tmrMouse.Start();
            // Any move to a point other than the resting one re-enables hover; OnMouseEnterTab
            // still skips the tab already in curTab.
            if (restingMouse.X != e.X || restingMouse.Y != e.Y)
            {
                killMouse = false;
                OnMouseEnterTab(sender, e);
            }
        }

        /// <summary>
        /// Fires only if no move restarted the timer within its interval, marking the pointer as
        /// resting and suppressing hover.
        /// </summary>
        private void tmrMouse_Tick(object sender, EventArgs e)
        {
            restingMouse = new Point(movingMouse.X, movingMouse.Y);
            killMouse = true;
            tmrMouse.Stop();
        }

        /// <summary>
        /// Entering the control's own surface between tabs counts as leaving a tab.
        /// </summary>
        private void BigTab_MouseEnter(object sender, EventArgs e)
        {
            tab_OnTabLeave();
        }

        internal void ConfigureFor120DPI(int height)
        {
            foreach (Control child in this.Controls)
            {
                // Only the tabs match this prefix; the arrows' names start with "scrollArrow".
                if (child.Name.StartsWith("tab"))
                {
                    child.Width = (int)(child.Width * GlobalConstants.dpiFactor);
                    child.Height = height;
                }
            }

            scrollArrowRight.Width = (int)(scrollArrowRight.Width * GlobalConstants.dpiFactor);
            scrollArrowLeft.Width = scrollArrowRight.Width;

            // Example: height 120 gives arrows 52 px tall; Paint later sets their Top values to 6
            // and 62.
            scrollArrowRight.Height = height / 2 - 8;
            scrollArrowLeft.Height = scrollArrowRight.Height;

            scrollArrowRight.Left = this.Width - scrollArrowRight.Width - 4;
            scrollArrowLeft.Left = scrollArrowRight.Left;

        }

        /// <summary>
        /// Tab 0 stands for all tabs, which share one width in the designer and in
        /// ConfigureFor120DPI.
        /// </summary>
        internal int GetTabWidth()
        {
            return tab0.Width;
        }

        internal void ResetMouseFlags()
        {
            killMouse = false;
            curTab = string.Empty;
        }
        #endregion
    }

    /// <summary>
    /// Carries a tab title and its left edge in BigTab coordinates; the control itself uses an
    /// empty title with edge 0 for no tab, while the parameterless constructor gives -1.
    /// </summary>
    public class BigTabEventArgs : EventArgs
    {
        #region Public Properties
        public string Title { get; set; }
        public int LeftEdge { get; set; }
        #endregion

        #region Constructors
        public BigTabEventArgs()
        {
            this.Title = string.Empty;
            this.LeftEdge = -1;
        }

        public BigTabEventArgs(string title, int left)
        {
            this.Title = title;
            this.LeftEdge = left;
        }
        #endregion
    }
}
