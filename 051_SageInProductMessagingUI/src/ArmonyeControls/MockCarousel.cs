/*
 * Keeps a list of radio buttons as page dots, with CurrentIndex as the page they show. Every
 * change of index ends in CheckCurrent, which checks only the dot at CurrentIndex. The owner calls
 * SetButtonCount when messages are loaded, then NextButton, PreviousButton or
 * DeleteCurrentCarouselButton as its own page moves. Clicks on a dot reach the owner through a
 * static event, so a handler hears clicks from every instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.InProductMessaging.UI.ArmonyeControls
{
    /// <summary>
    /// The bar of page dots under the message box: one dot per message, the current one filled.
    /// A click on a dot makes it current and raises CarouselButtonClickedEvent.
    /// </summary>
    public class MockCarousel : UserControl
    {
        /// <summary>
        /// Each dot button is DOT_SIZE + 4 = 14 pixels square, with DOT_GAP pixels between
        /// neighbours.
        /// </summary>
        const int DOT_SIZE = 10;
        const int DOT_GAP = 8;

        public static event Action CarouselButtonClickedEvent;

        readonly List<RadioButton> m_buttons = new List<RadioButton>();

        public int CurrentIndex { get; private set; }

        /// <summary>
        /// Disposes the old dots before building new ones. CurrentIndex goes back to 0 even when
        /// count is 0.
        /// </summary>
        public void SetButtonCount(int count)
        {
            foreach (RadioButton button in m_buttons)
            {
                Controls.Remove(button);
                button.Dispose();
            }
            m_buttons.Clear();
            for (int i = 0; i < count; i++)
            {
                RadioButton button = new RadioButton();
                button.Size = new Size(DOT_SIZE + 4, DOT_SIZE + 4);
                button.Click += Button_Click;
                m_buttons.Add(button);
                Controls.Add(button);
            }
            CurrentIndex = 0;
            LayoutButtons();
        }

        public void NextButton()
        {
            // Stops at the last dot; there is no wrap-around. PreviousButton likewise stops at the
            // first.
            if (CurrentIndex < m_buttons.Count - 1)
            {
                CurrentIndex++;
                CheckCurrent();
            }
        }

        public void PreviousButton()
        {
            if (CurrentIndex > 0)
            {
                CurrentIndex--;
                CheckCurrent();
            }
        }

        /// <summary>
        /// Removes the current dot; the one before it becomes current, as the message box's page
        /// does.
        /// </summary>
        public void DeleteCurrentCarouselButton()
        {
            // With no dots this returns at once. Otherwise CurrentIndex moves back one unless it
            // is already 0. For example, deleting dot 2 of 3 leaves 2 dots with index 1 current,
            // while deleting dot 0 keeps index 0, which is now the next dot.
            if (m_buttons.Count == 0) return;
            RadioButton button = m_buttons[CurrentIndex];
            m_buttons.RemoveAt(CurrentIndex);
            Controls.Remove(button);
            button.Dispose();
            if (CurrentIndex > 0) CurrentIndex--;
            LayoutButtons();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutButtons();
        }

        void Button_Click(object sender, EventArgs e)
        {
            // The clicked button's position in m_buttons becomes the page, and the static event is
            // then raised with no arguments.
            CurrentIndex = m_buttons.IndexOf((RadioButton)sender);
            CheckCurrent();
            if (CarouselButtonClickedEvent != null) CarouselButtonClickedEvent();
        }

        void LayoutButtons()
        {
            // Total width of the dot row, centred in the control. For 3 dots that is 3 × 14 + 2 ×
            // 8 = 58, so a 200-pixel-wide control starts the first dot at x = 71.
            int width = m_buttons.Count * (DOT_SIZE + 4) + Math.Max(0, m_buttons.Count - 1) * DOT_GAP;
            int x = (Width - width) / 2;
            int y = (Height - DOT_SIZE - 4) / 2;
            foreach (RadioButton button in m_buttons)
            {
                button.Location = new Point(x, y);
                x += DOT_SIZE + 4 + DOT_GAP;
            }
            // Rechecks the dot at CurrentIndex after every layout, because a deletion or a new
            // count changes which button sits there.
            CheckCurrent();
        }

        void CheckCurrent()
        {
            for (int i = 0; i < m_buttons.Count; i++) m_buttons[i].Checked = (i == CurrentIndex);
        }
    }
}
