/*
 * Tests for the CodePort controls and a few helpers they lean on, each building its own controls
 * with no shared state. Most tests drive a control through its public methods and check the cell,
 * flag, size or text left behind. Where a control reacts only to input, the test invokes the
 * protected Control members with reflection, and a form is shown first so that handles exist. A
 * test with no assertion passes when its calls throw nothing.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Controls.DeskTopUI;

namespace MainProgram.Tests
{
    public class CodePortControlsTests
    {
        /// <summary>
        /// Builds a two-column list with one row whose Value cell reads "old", so edits can be
        /// checked on SubItems[1].
        /// </summary>
        private static ListViewEx ListWithOneRow(out ListViewItem item)
        {
            ListViewEx list = new ListViewEx();
            list.Columns.Add("Field", 100);
            list.Columns.Add("Value", 100);
            item = new ListViewItem(new[] { "jobnum", "old" });
            list.Items.Add(item);
            return list;
        }

        /// <summary>
        /// A file that could not be opened has nothing to read (IO/GenReader.cs Peek), so a read-while-Peek loop ends.
        /// </summary>
        [Fact]
        public void GenReader_Peek_Is_The_End_For_A_File_That_Is_Not_There()
        {
            // A fresh GUID name means the file cannot already be in the temp folder.
            using (var reader = new ZalriRix.MasterBuilder.IO.GenReader(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".txt")))
                Assert.Equal(-1, reader.Peek);
        }

        [Fact]
        public void ListViewEx_Edit_Writes_Back_On_Accept_And_Keeps_The_Cell_On_Cancel()
        {
            ListViewItem item;
            ListViewEx list = ListWithOneRow(out item);
            TextBox editor = new TextBox();

            // Starting an edit copies the cell's text into the editor, which is why the editor
            // reads "old" before anything is typed.
            list.StartEditing(editor, item, 1);
            Assert.Equal("old", editor.Text);
            editor.Text = "new";
            list.EndEditing(true);
            Assert.Equal("new", item.SubItems[1].Text);
            Assert.False(editor.Visible);

            list.StartEditing(editor, item, 1);
            editor.Text = "dropped";
            // Passing false drops the editor's text, so the cell keeps the "new" written by the
            // accepted edit above.
            list.EndEditing(false);
            Assert.Equal("new", item.SubItems[1].Text);
        }

        [Fact]
        public void ListViewEx_End_Editing_Handler_Can_Change_Or_Refuse_The_Text()
        {
            ListViewItem item;
            ListViewEx list = ListWithOneRow(out item);
            TextBox editor = new TextBox();
            // The handler sees the typed text before it is written: setting Cancel keeps the cell
            // as it was, and replacing DisplayText changes what is written ("abc" becomes "ABC").
            list.SubItemEndEditing += (sender, e) =>
            {
                if (e.DisplayText.Length == 0) e.Cancel = true;
                else e.DisplayText = e.DisplayText.ToUpper();
            };

            list.StartEditing(editor, item, 1);
            editor.Text = "abc";
            list.EndEditing(true);
            Assert.Equal("ABC", item.SubItems[1].Text);

            list.StartEditing(editor, item, 1);
            editor.Text = string.Empty;
            list.EndEditing(true);
            Assert.Equal("ABC", item.SubItems[1].Text);
        }

        [Fact]
        public void DTools_Selects_One_Tool_At_A_Time_And_Clears()
        {
            DTools tools = new DTools();
            // Each tool button is a CheckBox whose Tag holds its DrawTools value, which is how the
            // test finds the Group and Line buttons.
            CheckBox[] buttons = tools.Controls.OfType<CheckBox>().ToArray();
            DTools.DrawTools? clicked = null;
            tools.OnDToolClicked += e => clicked = e.SelectedTool;

            CheckBox group = buttons.Single(b => (DTools.DrawTools)b.Tag == DTools.DrawTools.Group);
            CheckBox line = buttons.Single(b => (DTools.DrawTools)b.Tag == DTools.DrawTools.Line);
            group.Checked = true;
            Assert.Equal(DTools.DrawTools.Group, clicked);
            // Checking a second tool must uncheck the first, so only Line is left checked.
            line.Checked = true;
            Assert.Equal(DTools.DrawTools.Line, clicked);
            Assert.Equal(new[] { line }, buttons.Where(b => b.Checked).ToArray());

            clicked = null;
            // Clearing unchecks every button without raising OnDToolClicked, so clicked stays
            // null.
            tools.ClearSelection();
            Assert.Null(tools.SelectedTool);
            Assert.Null(clicked);
            Assert.DoesNotContain(buttons, b => b.Checked);
        }

        [Fact]
        public void UserActivityGrid_Folds_To_Its_Title_When_There_Are_No_Records()
        {
            UserActivityGrid empty = new UserActivityGrid();
            // The grid's designed height is the reference: with no records it must shrink, and
            // with some it must keep that height.
            int fullHeight = empty.Height;
            empty.TotalNumberOfRecords = 0;
            empty.ConfigureUIAfterLoadingGrid();
            Assert.True(empty.Height < fullHeight);

            UserActivityGrid filled = new UserActivityGrid();
            filled.TotalNumberOfRecords = 3;
            filled.ConfigureUIAfterLoadingGrid();
            Assert.Equal(fullHeight, filled.Height);
        }

        [Fact]
        public void VbxForm_Close_Refused_By_A_Closing_Handler_Leaves_The_Form_Open()
        {
            VbxForm form = new VbxForm();
            FormClosingEventHandler refuse = (sender, e) => e.Cancel = true;
            form.FormClosing += refuse;
            // The form is shown modeless, so a Close that goes through disposes it, while a
            // refused Close leaves it visible and undisposed.
            form.Show();

            form.Close();
            Assert.False(form.IsDisposed);
            Assert.True(form.Visible);

            form.FormClosing -= refuse;
            form.Close();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void VbxPanel_Shifts_Its_Image_Before_Anything_Is_Drawn()
        {
            using (VbxPanel panel = new VbxPanel())
            {
                // Passes when shifting throws nothing before any paint has run.
                panel.ShiftImage(5, 5);
            }
        }

        [Fact]
        public void Flagging_Combo_Items_Again_Keeps_An_Item_Without_A_Dash()
        {
            VbxComboBox combo = new VbxComboBox();
            combo.Items.Add("Open");
            string positions = "1";
            // positions is passed by ref, so the second call gets whatever the first left in it;
            // flagging twice must not alter an item that has no dash.
            ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Set_Itm(combo, ref positions);
            ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Set_Itm(combo, ref positions);
            Assert.Equal("Open", combo.Items[0]);
        }

        [Fact]
        public void DashboardTitleBar_One_Click_On_The_X_Closes_The_Panel_Once()
        {
            DashboardTitleBar bar = new DashboardTitleBar();
            Form form = new Form();
            form.Controls.Add(bar);
            // The form is shown so the close label has a window handle for the messages below.
            form.Show();
            int closes = 0;
            bar.PanelCloseClicked += sender => closes++;
            System.Reflection.MethodInfo wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // The two messages are the press and release of one left click; the press carries the
            // left-button flag, and the point (4,4) is packed with y in the high word and x in the
            // low word.
            foreach (int msg in new[] { 0x201, 0x202 })
                wndProc.Invoke(bar.lblClose, new object[] { Message.Create(bar.lblClose.Handle, msg, (System.IntPtr)(msg == 0x201 ? 1 : 0), (System.IntPtr)((4 << 16) | 4)) });
            form.Close();
            Assert.Equal(1, closes);
        }

        [Fact]
        public void Desktop_Edit_Link_Clicked_Again_In_Edit_Mode_Keeps_The_Edits_For_Apply()
        {
            Form form = new Form();
            Desktop desktop = new Desktop { Dock = DockStyle.Fill };
            form.Controls.Add(desktop);
            form.Show();
            System.Reflection.BindingFlags own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // The link zone runs from (4,4) to (62,18), so the click at (10,10) lands on it.
            typeof(Desktop).GetField("linkZone", own).SetValue(desktop, new System.Drawing.Rectangle(4, 4, 58, 14));
            System.Reflection.MethodInfo mouseDown = typeof(Control).GetMethod("OnMouseDown", own);
            MouseEventArgs onLink = new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0);
            // The first click on the link enters edit mode, and Clear All then makes an edit; the
            // second click on the link must not drop that edit, so the private changes flag is
            // still true.
            mouseDown.Invoke(desktop, new object[] { onLink });
            ((Button)desktop.Controls.Find("btnClearAll", true).Single()).PerformClick();
            mouseDown.Invoke(desktop, new object[] { onLink });
            bool changes = (bool)typeof(Desktop).GetField("changes", own).GetValue(desktop);
            form.Close();
            Assert.True(changes);
        }

        [Fact]
        public void VbxGraphics_Draw_Over_The_Back_Colour_Leaves_The_Paint_Graphics_Usable()
        {
            using (System.Drawing.Bitmap screen = new System.Drawing.Bitmap(10, 10))
            using (System.Drawing.Graphics paint = System.Drawing.Graphics.FromImage(screen))
            {
                // Passes when the paint Graphics still accepts a fill after Draw has used it.
                new VbxGraphics(new System.Drawing.Size(10, 10)).Draw(paint, System.Drawing.Color.White);
                paint.FillRectangle(System.Drawing.Brushes.Red, 0, 0, 1, 1);
            }
        }

        [Fact]
        public void Report_Object_Print_Zero_Is_Kept_Apart_From_No_Print()
        {
            var pageObject = new ZalriRix.ReportManager.PageObject();
            // Setting "printzero" must set PrintZero only and leave NoPrint false.
            new ZalriRix.MasterBuilder.Reporting.PageObjectPropManager().SetNewValue(pageObject, true, "printzero");
            Assert.True(pageObject.PrintZero);
            Assert.False(pageObject.NoPrint);
        }

        [Fact]
        public void Report_Object_Properties_With_An_Empty_Top_Stay_Open_On_OK_And_Close_On_Cancel()
        {
            using (var props = new ZalriRix.MasterBuilder.Forms.ReviewAndReporting.PropertyBase())
            {
                props.Populate(new ZalriRix.ReportManager.PageObject(), "Report", 0);
                props.Show();
                // An empty Top box makes OK refuse: the dialog stays visible and IsOK stays false,
                // while Cancel still closes it.
                props.Controls.Find("txtTop", true)[0].Text = "";
                props.btnOK.PerformClick();
                Assert.True(props.Visible);
                Assert.False(props.IsOK);
                props.btnCancel.PerformClick();
                Assert.False(props.Visible);
            }
        }

        [Fact]
        public void EFT_Assembler_Builds_A_Payment_Detail_Record_In_Field_Order()
        {
            var map = new ZalriRix.MasterBuilder.ACH.Assemblers.PaymentDetailMap();
            // The fields are set out of order; the assembler writes them in record field order, so
            // record type "6", amount "100" and trace "T" join as "6100T".
            map.SetData(ZalriRix.MasterBuilder.ACH.ePaymentDetail.TraceNumber, "T");
            map.SetData(ZalriRix.MasterBuilder.ACH.ePaymentDetail.RecordTypeCode, "6");
            map.SetData(ZalriRix.MasterBuilder.ACH.ePaymentDetail.Amount, "100");
            Assert.Equal("6100T", new ZalriRix.MasterBuilder.EFT.Assembler().GenerateRecordFile(ZalriRix.MasterBuilder.EFT.Assembler.eRecordType.PaymentDetail, map));
        }
    }
}
