/*
 * Draws and drives a drop-down menu control built from a list of TabMenuNode items, where a title
 * of "-" marks a separator. Nodes come from a TabMenuManager by tab title, or are passed in
 * directly for a submenu, and SetSize then fixes the control's size. The highlighted row comes
 * either from the mouse (mouseRow) or from arrow keys (keyedRow). Both count only non-separator
 * rows, and sepLines holds the separators above that row, so row plus sepLines indexes menuNodes.
 * Changes in selection raise events so a listener can open or close submenus, close all menus, or
 * act on a clicked item.
 */
namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    using ZalriRix.MasterBuilder.DesktopManagement;

    /// <summary>
    /// SetMenuManager has to be called before PopulateNodes(string, int) or BuildMenuStructure,
    /// since both call through menuMan.
    /// </summary>
    public class TabMenu : UserControl
    {
        /// <summary>
        /// Source of node lists and menu data; assigned only through SetMenuManager.
        /// </summary>
        private TabMenuManager menuMan;

        /// <summary>
        /// Items in display order, separators included; stays null if the manager returns no list
        /// for a title, which DrawContent and FindMouseRow check for.
        /// </summary>
        private List<TabMenuNode> menuNodes;

        /// <summary>Offset the menu in case there are separator lines.</summary>
        private int sepLines;

        /// <summary>
        /// Owner's height and left edge, set by SetParentHeightAndLocation; DrawOutline draws the
        /// lower-left shadow only when the menu fits within parentHeight and starts right of
        /// parentLeft.
        /// </summary>
        private int parentHeight;
        private int parentLeft;

        /// <summary>
        /// Offset for the top of the menu to account for the border.
        /// </summary>
        private int topOffset = 4;

        /// <summary>
        /// Height of each row of a menu.
        /// </summary>
        private int rowHeight = 23;

        /// <summary>
        /// Width of the sidebar.
        /// </summary>
        private int barWidth = 22;
        /// <summary>
        /// Set by the mouse timer once the cursor has rested, and while set MouseLeave keeps the
        /// highlight; a move to a new position clears it.
        /// </summary>
        private bool killMouse;
        /// <summary>
        /// Highlighted row from the mouse, -1 for none, counted among non-separator rows.
        /// </summary>
        private int mouseRow = -1;
        /// <summary>
        /// Highlighted row from arrow keys, -1 for none; a mouse move to a new position clears it,
        /// and ProcessArrowKey takes mouseRow over into it.
        /// </summary>
        private int keyedRow = -1;
        /// <summary>
        /// Width of the tab the menu hangs from; DrawOutline leaves a gap about this wide in the
        /// top edge so the menu joins the tab.
        /// </summary>
        private int tabWidth;

        /// <summary>
        /// Used to approximate mouse resting.
        /// </summary>
        private System.Drawing.Point movingMouse = new System.Drawing.Point(-1, -1);
        /// <summary>
        /// Used to approximate mouse resting.
        /// </summary>
        private System.Drawing.Point restingMouse = new System.Drawing.Point(-1, -1);

        /// <summary>
        /// Owns the timer, so Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// 500 ms timer started on mouse moves; its tick records where the cursor rests.
        /// </summary>
        private Timer tmrMouse;

        /// <summary>
        /// The event args carry either the clicked node or a parent's children, plus the row's
        /// pixel offset from the menu top.
        /// </summary>
        public delegate void TabMenuClickEventHandler(TabMenuClickEventArgs tea);
        public delegate void ShowSubMenuEventHandler(TabMenuClickEventArgs tea);
        public delegate void HideSubMenuEventHandler();
        public delegate void HideAllMenusEventHandler();

        /// <summary>
        /// Raised by RunSelectedMenuItem for a non-parent item, just before this menu hides itself.
        /// </summary>
        public event TabMenuClickEventHandler OnTabMenuClicked;
        public event ShowSubMenuEventHandler OnShowSubmenu;
        public event HideSubMenuEventHandler OnHideSubmenu;
        /// <summary>
        /// Raised when RunSelectedMenuItem finds no row selected.
        /// </summary>
        public event HideAllMenusEventHandler OnHideAllMenus;

        public TabMenu()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets whether this <see cref="TabMenu">TabMenu</see> is a submenu.
        /// This is necessary to know how to draw this menu.
        /// </summary>
        public bool IsSubMenu { get; set; }

        /// <summary>
        /// Gets whether this <see cref="TabMenu">TabMenu</see> has (displayed) a submenu.
        /// This is necessary to know how to handle deselecting an item.
        /// </summary>
        public bool HasSubMenu { get; set; }

        /// <summary>
        /// Gets or sets by how much the menu is shifted to the right.
        /// </summary>
        public int OffsetLeft { get; set; }
        /// <summary>
        /// When the manager returns no nodes for the title, the size is left as it was and the menu
        /// draws no items.
        /// </summary>
        public void PopulateNodes(string title, int width)
        {
            this.tabWidth = width;
            this.menuNodes = this.menuMan.GetMenuNodes(title);
            if (this.menuNodes != null)
            {
                this.SetSize();
            }
        }

        /// <summary>
        /// Used for submenus: the list is taken as given and must not be null, since SetSize reads
        /// its Count.
        /// </summary>
        internal void PopulateNodes(List<TabMenuNode> subNodes, int width)
        {
            this.tabWidth = width;
            this.menuNodes = subNodes;
            this.SetSize();
        }

        private void SetSize()
        {
            // Scales with the DPI factor; at 1.5 this is 23 × 1.5 = 34.5, truncated to 34.
            this.rowHeight = (int)(23.0 * GlobalConstants.dpiFactor);

            // A local count; the field sepLines used for highlighting is not changed here.
            int sepLines = 0;
            int w = 0;
            for (int i = 0; i < this.menuNodes.Count; i++)
            {
                if (this.menuNodes[i].Title == "-")
                {
                    sepLines++;
                }
                else if (this.menuNodes[i].Title.Length > w)
                {
                    w = this.menuNodes[i].Title.Length;
                }
            }

            // Each text row takes rowHeight and each separator 2 px, plus 5 px for border and
            // shadow; five nodes with one separator at factor 1.0 give 4 × 23 + 2 + 5 = 99.
            this.Height = ((this.menuNodes.Count - sepLines) * this.rowHeight) + (sepLines * 2) + 5;
            // Estimates 7 px per character of the longest title plus sidebar and 15 px padding,
            // never below 145 px scaled; a 12-character title gives 22 + 84 + 15 = 121, so 145 is
            // used.
            int wid = this.barWidth + (w * (int)(7.0 * GlobalConstants.dpiFactor)) + (int)(15.0 * GlobalConstants.dpiFactor);
            this.Width = Math.Max(wid, (int)(145.0 * GlobalConstants.dpiFactor));
        }

        /// <summary>
        /// Layers are drawn in order, each over the last, so the text ends up on top of the
        /// highlight.
        /// </summary>
        private void TabMenu_Paint(object sender, PaintEventArgs e)
        {
            Rectangle page = new Rectangle(3, 0, this.Width - 1, this.Height - 4);
            using (SolidBrush white = new SolidBrush(Color.White))
            {
                e.Graphics.FillRectangle(white, page);
            }

            this.DrawOutline(e.Graphics);
            this.DrawBar(e.Graphics);
            this.DrawHighlight(e.Graphics);
            this.DrawContent(e.Graphics);
        }

        private void DrawOutline(Graphics g)
        {
            using (Pen grayPen = new Pen(Color.Gray, 2))
            {
                int ll = 1;
                if (this.IsSubMenu)
                {
                    ll = 0;
                }

                // A menu at the far left carries this line to the bottom; otherwise it stops 4 px
                // short, where the shadow lines begin.
                if (this.Left == 0)
                {
                    g.DrawLine(grayPen, ll, 0, 1, this.Height);
                }
                else
                {
                    g.DrawLine(grayPen, ll, 0, 1, this.Height - 4);
                }

                if (!this.IsSubMenu)
                {
                    // The top edge skips the span under the tab: with no offset it starts at
                    // tabWidth - 2; with an offset it is split around a gap from OffsetLeft + 6 to
                    // tabWidth + OffsetLeft + 2.
                    if (this.OffsetLeft <= 0)
                    {
                        g.DrawLine(grayPen, this.tabWidth - 2, 1, this.Width, 1);
                    }
                    else
                    {
                        g.DrawLine(grayPen, 0, 1, this.OffsetLeft + 6, 1);
                        g.DrawLine(grayPen, this.tabWidth + this.OffsetLeft + 2, 1, this.Width, 1);
                    }
                }
                else
                {
                    // A submenu has no tab above it, so its top edge is one unbroken 1 px black
                    // line.
                    grayPen.Color = Color.Black;
                    grayPen.Width = 1;
                    g.DrawLine(grayPen, 0, ll, this.Width - 4, ll);
                }

                if (this.Top + this.Height <= this.parentHeight && this.Left > this.parentLeft)
                {
                    grayPen.Color = Color.Black;
                    g.DrawLine(grayPen, 1, this.Height - 4, 1, this.Height);

                    grayPen.Color = Color.DarkGray;
                    g.DrawLine(grayPen, 2, this.Height - 3, 2, this.Height);

                    grayPen.Color = Color.Silver;
                    g.DrawLine(grayPen, 3, this.Height - 3, 3, this.Height);

                    grayPen.Color = Color.Gainsboro;
                    g.DrawLine(grayPen, 4, this.Height - 3, 4, this.Height);
                }

                // Right and bottom edges: black, then DarkGray, Silver and Gainsboro lines each a
                // pixel further out, giving a fading drop shadow.
                grayPen.Color = Color.Black;
                grayPen.Width = 1;
                g.DrawLine(grayPen, this.Width - 4, ll + 1, this.Width - 4, this.Height - 4);
                g.DrawLine(grayPen, 2, this.Height - 4, this.Width - 4, this.Height - 4);

                grayPen.Color = Color.DarkGray;
                g.DrawLine(grayPen, 4, this.Height - 3, this.Width - 3, this.Height - 3);
                g.DrawLine(grayPen, this.Width - 3, 4, this.Width - 3, this.Height - 3);

                grayPen.Color = Color.Silver;
                g.DrawLine(grayPen, 5, this.Height - 2, this.Width - 2, this.Height - 2);
                g.DrawLine(grayPen, this.Width - 2, 5, this.Width - 2, this.Height - 2);

                grayPen.Color = Color.Gainsboro;
                g.DrawLine(grayPen, 6, this.Height - 1, this.Width - 1, this.Height - 1);
                g.DrawLine(grayPen, this.Width - 1, 6, this.Width - 1, this.Height - 1);
            }
        }

        private void DrawBar(Graphics g)
        {
            // Items are drawn from x = 26, so they clear this 22 px bar.
            Rectangle bar = new Rectangle(2, 2, this.barWidth, this.Height - 7);

            Color c1 = Color.FromArgb(0xFF, 0xFB, 0xFB, 0xFB);
            Color c2 = Color.FromArgb(0xFF, 0xF0, 0xF0, 0xF0);
            using (LinearGradientBrush gradBrush = new LinearGradientBrush(bar, c1, c2, LinearGradientMode.Horizontal))
            {
                g.FillRectangle(gradBrush, bar);
            }
        }

        private void DrawHighlight(Graphics g)
        {
            if (this.mouseRow < 0 && this.keyedRow < 0)
            {
                return;
            }

            using (Pen blu = new Pen(Color.FromArgb(0xFF, 0x96, 0xD9, 0xF9)))
            {
                Color c1 = Color.FromArgb(0xFF, 0xF5, 0xFB, 0xFC);
                Color c2 = Color.FromArgb(0xFF, 0xC1, 0xE7, 0xF7);
                Rectangle r = new Rectangle();

                int extraHeight = (int)(21.0 * GlobalConstants.dpiFactor);
                // The mouse row wins when both rows are set.
                if (this.mouseRow > -1)
                {
                    // Example: mouseRow 2 with one separator above and rowHeight 23 gives Y = 46 +
                    // 2 = 48; the box is 21 px tall scaled, a little under a row.
                    r = new Rectangle(3, (this.mouseRow * this.rowHeight) + (this.sepLines * 2), this.Width - 9, extraHeight);
                }
                else if (this.keyedRow > -1)
                {
                    r = new Rectangle(3, (this.keyedRow * this.rowHeight) + (this.sepLines * 2), this.Width - 9, extraHeight);
                }

                // The first row is moved down 1 px and shortened so the box does not cover the top
                // border.
                if (this.mouseRow == 0 || this.keyedRow == 0)
                {
                    r.Y += 1;
                    r.Height -= 1;
                }

                using (LinearGradientBrush gradBrush = new LinearGradientBrush(r, c1, c2, LinearGradientMode.Vertical))
                {
                    g.FillRectangle(gradBrush, r);
                    g.DrawRectangle(blu, r);
                }
            }
        }

        private void DrawContent(Graphics g)
        {
            if (this.menuNodes == null)
            {
                return;
            }

            // Text starts 4 px down, then advances rowHeight per item and 2 px per separator, the
            // same spacing SetSize and DrawHighlight use.
            int top = this.topOffset;

            using (SolidBrush black = new SolidBrush(Color.Black))
            {
                foreach (TabMenuNode tmn in this.menuNodes)
                {
                    if (tmn.Title == "-")
                    {
                        this.DrawDividerLine(g, top);
                        top += 2;
                    }
                    else
                    {
                        g.DrawString(tmn.Title, this.Font, black, 26, top);

                        if (tmn.IsParent)
                        {
                            this.DrawArrowhead(g, top);
                        }

                        top += this.rowHeight;
                    }
                }
            }
        }

        /// <summary>
        /// Draws a right-pointing triangle from strokes 2, 3, 5 and 7 px tall, with its tip at
        /// Width - 12, y + 7; above factor 1.0 it shifts 2 px down.
        /// </summary>
        private void DrawArrowhead(Graphics g, int y)
        {
            if (GlobalConstants.dpiFactor > 1.0)
            {
                y += 2;
            }

            using (Pen black = new Pen(Color.Black))
            {
                g.DrawLine(black, this.Width - 12, y + 7, this.Width - 13, y + 7);
                g.DrawLine(black, this.Width - 13, y + 8, this.Width - 13, y + 6);
                g.DrawLine(black, this.Width - 14, y + 9, this.Width - 14, y + 5);
                g.DrawLine(black, this.Width - 15, y + 10, this.Width - 15, y + 4);
            }
        }

        private void DrawDividerLine(Graphics g, int y)
        {
            using (Pen silver = new Pen(Color.Silver))
            {
                // The line sits 4 px above the current top, in the space below the previous row.
                y -= 4;
                g.DrawLine(silver, 26, y, this.Width - 6, y);
            }
        }

        /// <summary>
        /// A move reported at the same point as the last resting position is ignored, so a cursor
        /// that has not moved does not replace a keyboard selection.
        /// </summary>
        private void TabMenu_MouseMove(object sender, MouseEventArgs e)
        {
            this.movingMouse = new System.Drawing.Point(e.X, e.Y);
            this.tmrMouse.Start();

            if (this.restingMouse.X != e.X || this.restingMouse.Y != e.Y)
            {
                this.keyedRow = -1;
                this.killMouse = false;

                this.mouseRow = this.FindMouseRow(e.Y);

                // Row plus the separators above it gives the node index.
                int r = this.mouseRow + this.sepLines;

                // If the row is not valid, we'll do nothing.
                if (r > -1 && r < this.menuNodes.Count)
                {
                    this.ManageSubmenus(r);
                }

                this.Invalidate();
            }
        }

        /// <summary>
        /// Takes a node index, not a row.
        /// </summary>
        public void ManageSubmenus(int i)
        {
            if (this.menuNodes[i].IsParent)
            {
                this.ShowSubmenu();
                return;
            }

            this.HideSubmenu();
        }

        /// <summary>
        /// HasSubMenu is cleared only when a handler is attached.
        /// </summary>
        private void HideSubmenu()
        {
            if (this.OnHideSubmenu != null)
            {
                this.OnHideSubmenu();
                this.HasSubMenu = false;
            }
        }

        public void ShowSubmenu()
        {
            if (OnShowSubmenu != null)
            {
                if (this.mouseRow > -1)
                {
                    // Passes the parent's children and the row's top offset, so the listener can
                    // place the submenu beside that row.
                    this.OnShowSubmenu(new TabMenuClickEventArgs(this.menuNodes[this.mouseRow + this.sepLines].Children, (this.mouseRow * this.rowHeight) + (this.sepLines * 2)));
                }
                else
                {
                    this.OnShowSubmenu(new TabMenuClickEventArgs(this.menuNodes[this.keyedRow + this.sepLines].Children, (this.keyedRow * this.rowHeight) + (this.sepLines * 2)));
                }

                this.HasSubMenu = true;
            }
        }

        /// <summary>
        /// Divides without separator heights, then clamps below the last text row: y = 60 with
        /// rowHeight 23 gives 56 / 23 = 2, and y from 1 to 3 also gives 0 because division
        /// truncates toward zero. Also sets sepLines for the row.
        /// </summary>
        private int FindMouseRow(int y)
        {
            if (this.menuNodes == null)
            {
                return -1;
            }

            int r = (y - this.topOffset) / this.rowHeight;
            this.SetSeperatorLines(r);
            if (r < this.menuNodes.Count - this.sepLines)
            {
                return r;
            }

            return this.menuNodes.Count - this.sepLines - 1;
        }

        /// <summary>
        /// Counts separators up to the r-th text row. For nodes A, -, B, C and r = 1, index 1
        /// counts one separator, index 3 exceeds 1 + 1 and stops, giving sepLines 1 and node index
        /// 2, which is B.
        /// </summary>
        private void SetSeperatorLines(int r)
        {
            this.sepLines = 0;
            for (int i = 0; i < this.menuNodes.Count; i++)
            {
                if (i > r + sepLines)
                {
                    break;
                }

                if (this.menuNodes[i].Title == "-")
                {
                    this.sepLines++;
                }
            }
        }

        private void TabMenu_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.mouseRow == -1)
            {
                return;
            }

            this.RunSelectedMenuItem();
        }

        public void RunSelectedMenuItem()
        {
            // A keyboard selection is copied into mouseRow so the rest of this method and
            // ShowSubmenu read one row.
            if (this.mouseRow == -1 && this.keyedRow > -1)
            {
                this.mouseRow = this.keyedRow;
            }

            int r = this.mouseRow + this.sepLines;
            if (r > -1)
            {
                // A parent opens its submenu and keeps this menu open; other items raise the click
                // event and hide this menu.
                if (this.menuNodes[r].IsParent)
                {
                    this.ShowSubmenu();
                    return;
                }

                // Send the title of the selected menu item to the manager so the event can be fired
                // and the corresponding screen displayed.
                if (this.OnTabMenuClicked != null)
                {
                    this.OnTabMenuClicked(new TabMenuClickEventArgs(this.menuNodes[r], (this.mouseRow * this.rowHeight) + (this.sepLines * 2)));
                }

                this.Visible = false;
            }
            else
            {
                // With nothing selected, all menus are asked to close.
                if (this.OnHideAllMenus != null)
                {
                    this.OnHideAllMenus();
                }
            }
        }

        private void TabMenu_MouseLeave(object sender, EventArgs e)
        {
            if (this.killMouse)
            {
                return;
            }

            this.ClearHighlight();
        }

        private void ClearHighlight()
        {
            this.mouseRow = -1;
            this.keyedRow = -1;
            this.sepLines = 0;
            this.Invalidate();
        }

        internal void SetMenuManager(TabMenuManager menuManager)
        {
            this.menuMan = menuManager;
        }

        /// <summary>
        /// Passes isLoad through to the manager's GetMenuData.
        /// </summary>
        internal void BuildMenuStructure(bool isLoad)
        {
            this.menuMan.GetMenuData(isLoad);
        }

        /// <summary>
        /// Hiding the menu also resets HasSubMenu.
        /// </summary>
        private void TabMenu_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                this.HasSubMenu = false;
            }
        }

        /// <summary>
        /// The larger of the two rows is the one in use, since the other is -1; this expects a
        /// highlighted row for the index to fall in range.
        /// </summary>
        internal bool IsLicensing()
        {
            int r = Math.Max(this.mouseRow, this.keyedRow) + sepLines;
            return this.menuNodes[r].Title == "Licensing";
        }

        /// <summary>
        /// Moves the keyboard highlight with wraparound. Down steps forward; any other key steps
        /// back. With nodes A, -, B, C, D the last text row is 3: Down from 3 gives 4, not below 5
        /// - 1, so it wraps to 0; Up from 0 gives -1 and lands on 5 - 1 - 1 = 3.
        /// </summary>
        internal void ProcessArrowKey(Keys keyData)
        {
            if (this.mouseRow > -1)
            {
                this.keyedRow = this.mouseRow;
                this.mouseRow = -1;
            }

            if (keyData == Keys.Down)
            {
                this.keyedRow++;
            }
            else
            {
                // From no selection, a non-Down key leaves -1, which wraps to the last row below.
                if (this.keyedRow > -1)
                {
                    this.keyedRow--;
                }
            }

            this.SetSeperatorLines(this.keyedRow);
            if (this.keyedRow >= this.menuNodes.Count - this.sepLines)
            {
                this.keyedRow = 0;
                this.sepLines = 0;
            }
            else if (this.keyedRow == -1)
            {
                this.keyedRow = this.menuNodes.Count - 1 - this.CountAllSeperators();
                // Recounts separators for the new last row so row plus sepLines still indexes
                // menuNodes.
                this.SetSeperatorLines(this.keyedRow);
            }

            this.Invalidate();
        }

        private int CountAllSeperators()
        {
            int cnt = 0;
            for (int i = 0; i < this.menuNodes.Count; i++)
            {
                if (this.menuNodes[i].Title == "-")
                {
                    cnt++;
                }
            }

            return cnt;
        }

        /// <summary>
        /// Mouse row first, then keyed row; false when nothing is selected.
        /// </summary>
        internal bool SelectedItemIsParent()
        {
            if (this.mouseRow > -1)
            {
                return this.menuNodes[this.mouseRow + this.sepLines].IsParent;
            }

            return this.keyedRow > -1 && this.menuNodes[this.keyedRow + this.sepLines].IsParent;
        }

        internal bool IsNothingSelected()
        {
            return this.mouseRow == -1 && this.keyedRow == -1;
        }

        /// <summary>
        /// Clears the highlight, so the next Down arrow lands on row 0.
        /// </summary>
        internal void SelectFirstItem()
        {
            this.keyedRow = -1;
            this.mouseRow = -1;
            this.sepLines = 0;
            this.Invalidate();
        }

        /// <summary>
        /// If the menu was shown, hiding fires VisibleChanged, which resets HasSubMenu.
        /// </summary>
        internal void TurnOff()
        {
            this.keyedRow = -1;
            this.mouseRow = -1;
            this.sepLines = 0;
            this.Hide();
        }

        /// <summary>
        /// Another function that approximates whether the mouse is resting.
        /// Because this function continuously restarts while it is moving,
        /// we can determine whether the mouse has been stopped.
        /// </summary>
        private void tmrMouse_Tick(object sender, EventArgs e)
        {
            // A later MouseMove at exactly this point counts as no movement.
            this.restingMouse = new System.Drawing.Point(this.movingMouse.X, this.movingMouse.Y);
            // Marks the mouse as resting so MouseLeave keeps the highlight.
            this.killMouse = true;
            this.tmrMouse.Stop();
        }

        /// <summary>
        /// Both values are read only by DrawOutline for the lower-left shadow.
        /// </summary>
        internal void SetParentHeightAndLocation(int height, int left)
        {
            this.parentHeight = height;
            this.parentLeft = left;
        }

        /// <summary>
        /// Disposing the container also disposes the timer it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the timer to 500 ms and wires the paint, mouse and visibility handlers;
        /// DoubleBuffered draws off screen first, so the many separate line draws do not flicker.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrMouse = new Timer(this.components);
            this.SuspendLayout();

            this.tmrMouse.Interval = 500;
            this.tmrMouse.Tick += new EventHandler(this.tmrMouse_Tick);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "TabMenu";
            this.VisibleChanged += new EventHandler(this.TabMenu_VisibleChanged);
            this.MouseLeave += new EventHandler(this.TabMenu_MouseLeave);
            this.Paint += new PaintEventHandler(this.TabMenu_Paint);
            this.MouseMove += new MouseEventHandler(this.TabMenu_MouseMove);
            this.MouseClick += new MouseEventHandler(this.TabMenu_MouseClick);
            this.ResumeLayout(false);
        }
    }
}
