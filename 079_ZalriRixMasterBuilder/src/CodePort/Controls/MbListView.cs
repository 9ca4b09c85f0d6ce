/*
 * Extends ListView with a ScrollEvent that fires before the base class handles a horizontal or
 * vertical scroll message, a key press or a mouse wheel turn. It also exposes the protected
 * DoubleBuffered flag as a public property.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	public class MbListView : ListView
	{
      private const int WM_HSCROLL = 0x0114;
      private const int WM_VSCROLL = 0x0115;
      private const int WM_KEYDOWN = 0x0100;
      private const int WM_MOUSEWHEEL = 0x020A;

      public event System.EventHandler ScrollEvent;
      /// <summary>
      /// The event is raised with null EventArgs and for every key press, not only scrolling keys.
      /// Because base.WndProc runs afterwards, handlers see the list before the message has moved
      /// it.
      /// </summary>
      protected override void WndProc(ref Message m)
      {
         if (m.Msg == WM_VSCROLL || m.Msg == WM_HSCROLL || m.Msg == WM_KEYDOWN || m.Msg == WM_MOUSEWHEEL)
         {
            if (ScrollEvent != null)
            {
               ScrollEvent(this, null);
            }
         }
         base.WndProc(ref m);
      }

      public bool IsDoubleBuffered
      {
          get { return this.DoubleBuffered; }
          set { this.DoubleBuffered = value; }
      }

      public MbListView()
		{
			InitializeComponent();
		}
		
		public MbListView(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Class Composition Designer generated code
		
		//Required by the Class Composition Designer
		private IContainer components;
		
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}		
		
		#endregion
	}    
}
