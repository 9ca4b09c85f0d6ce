/*
 * A month calendar that raises DoubleClickEx when two mouse presses on date cells fall within the
 * system double-click time. The first press goes to the base handler and records its tick, and a
 * second press inside the window raises DoubleClickEx instead.
 */
using System;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class MBMonthCalendar : MonthCalendar
    {
        public event EventHandler DoubleClickEx;

        /// <summary>
        /// This starts one interval in the past, so the first press is never taken as a second
        /// click.
        /// </summary>
        private int lastClickTick = Environment.TickCount - SystemInformation.DoubleClickTime;

        private System.ComponentModel.IContainer components;

        public MBMonthCalendar()
        {
            InitializeComponent();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only raise DoubleClick events if the actual date portion of the calendar is clicked (all the various arrows and month text are ignored)
            HitTestInfo hitTest = HitTest(e.Location);
            // Presses on arrows or headers return early, so base MouseDown handlers never see
            // them.
            if (hitTest.HitArea != HitArea.Date)
            {
                return;
            }

            int tickCount = Environment.TickCount;
            // If DoubleClickTime is 500 and the first press came at 1000, a press at 1300 gives
            // 300, which raises the event.
            if (tickCount - this.lastClickTick <= SystemInformation.DoubleClickTime)
            {
                this.DoubleClickEx?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                base.OnMouseDown(e);
                this.lastClickTick = tickCount;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
