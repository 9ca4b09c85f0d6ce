using System.ComponentModel;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
    /// <summary>
    /// Label of a dashboard panel. Its mouse events carry positions in its parent's coordinates, so
    /// the panel's handlers wired to the labels find the drill zones laid out on the panel.
    /// </summary>
    public class DashboardLabel : Label
    {
        public DashboardLabel()
        {
        }

        public DashboardLabel(IContainer container)
            : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        private MouseEventArgs ToParent(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + Left, e.Y + Top, e.Delta);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(ToParent(e));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(ToParent(e));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(ToParent(e));
        }
    }
}
