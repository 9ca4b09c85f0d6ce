/*
 * Lays out six toggle buttons, one per DrawTools value, in a grid that is recomputed whenever the
 * control is resized, and keeps exactly one of them checked. Each button's Tag holds its DrawTools
 * value, taken from its position in the captions array. The change handler reads the Tag back to
 * set SelectedTool and raise the event. The settingSelection flag stops the handler's own Checked
 * changes from re-entering it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DeskTopUI
{
    /// <summary>
    /// The drawing tool box of the desktop's edit panel: one toggle button per tool, in two rows
    /// of three. Pressing a tool selects it alone and raises OnDToolClicked with it;
    /// ClearSelection leaves no tool selected.
    /// </summary>
    public class DTools : UserControl
    {
        /// <summary>
        /// Order matters: button i gets the tool (DrawTools)i, so these members must stay in the
        /// same order as the captions and tips arrays.
        /// </summary>
        public enum DrawTools
        {
            Select,
            Line,
            Manual,
            AutoConnect,
            Group,
            Delete
        }

        public delegate void DToolClickedEventHandler(DToolClickedEventArgs scea);

        public event DToolClickedEventHandler OnDToolClicked;

        private readonly CheckBox[] toolButtons;
        private readonly ToolTip toolTip = new ToolTip();
        private bool settingSelection;

        public DTools()
        {
            string[] captions = { "Select", "Line", "Manual", "Auto", "Group", "Delete" };
            string[] tips =
            {
                "Select and move objects",
                "Draw straight lines between group boxes",
                "Connect tasks by hand",
                "Connect tasks as they are added",
                "Draw a box around tasks to group them",
                "Delete selected objects"
            };
            toolButtons = new CheckBox[captions.Length];
            SuspendLayout();
            for (int i = 0; i < captions.Length; i++)
            {
                CheckBox button = new CheckBox();
                button.Appearance = Appearance.Button;
                button.TextAlign = ContentAlignment.MiddleCenter;
                button.Text = captions[i];
                button.Tag = (DrawTools)i;
                button.Name = "tool" + captions[i];
                button.CheckedChanged += ToolButton_CheckedChanged;
                toolTip.SetToolTip(button, tips[i]);
                toolButtons[i] = button;
                Controls.Add(button);
            }
            ResumeLayout(false);
            LayoutButtons();
        }

        /// <summary>The tool pressed last, or null after ClearSelection.</summary>
        public DrawTools? SelectedTool { get; private set; }

        public void ClearSelection()
        {
            // The flag keeps each unchecking from reaching the handler, so clearing raises no
            // event.
            settingSelection = true;
            foreach (CheckBox button in toolButtons)
            {
                button.Checked = false;
            }
            settingSelection = false;
            SelectedTool = null;
        }

        private void ToolButton_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores the Checked changes this class makes itself while updating the group.
            if (settingSelection)
            {
                return;
            }
            CheckBox pressed = (CheckBox)sender;
            settingSelection = true;
            foreach (CheckBox button in toolButtons)
            {
                // Checks only the pressed button. If the user clicked a checked button off, this
                // checks it again, so one always stays checked. The event is raised even when the
                // same tool is pressed twice.
                button.Checked = button == pressed;
            }
            settingSelection = false;
            SelectedTool = (DrawTools)pressed.Tag;
            OnDToolClicked?.Invoke(new DToolClickedEventArgs(SelectedTool.Value));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutButtons();
        }

        private void LayoutButtons()
        {
            // Guards calls that arrive before the constructor has created the buttons.
            if (toolButtons == null)
            {
                return;
            }
            const int columns = 3;
            // Rows round up: 6 buttons in 3 columns give (6 + 2) / 3 = 2. Example: a 150 x 60
            // client area gives 50 x 30 buttons, with button 4 at (50, 30); Math.Max keeps each at
            // least 1 pixel.
            int rows = (toolButtons.Length + columns - 1) / columns;
            int width = Math.Max(1, ClientSize.Width / columns);
            int height = Math.Max(1, ClientSize.Height / rows);
            for (int i = 0; i < toolButtons.Length; i++)
            {
                toolButtons[i].SetBounds((i % columns) * width, (i / columns) * height, width, height);
            }
        }
    }
}
