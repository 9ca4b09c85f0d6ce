using System;

using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	public class MbListViewSpecial : ListView
	{
		private const int WM_HSCROLL = 276; // Horizontal Scroll
		private const int WM_VSCROLL = 277; // Vertical Scroll
		private const int WM_KEYDOWN = 256;
		private const int WM_MOUSEWHEEL = 522;
		public const int WM_USER = 0x400;
		public const int WM_NOTIFY = 0x4E;
		/// <summary>
		/// Reflected notifications arrive offset by OCM__BASE from their original message number.
		/// </summary>
		public const int OCM__BASE = (WM_USER + 0x1c00);
		public const int OCM_NOTIFY = (OCM__BASE + WM_NOTIFY);
		public const int LVN_FIRST = (0 - 100);
		public const int LVN_ITEMCHANGING = (LVN_FIRST - 0);
		public const int LVIF_STATE = 0x08;
		public const int LVIS_SELECTED = 0x0002;

		private System.ComponentModel.IContainer components;

		[StructLayout(LayoutKind.Sequential)]
		public struct NMHDR
		{
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
		}
		[StructLayout(LayoutKind.Sequential)]
		public struct NMLISTVIEW
		{
			public NMHDR hdr;
			public int iItem;
			public int iSubItem;
			public int uNewState;
			public int uOldState;
			public int uChanged;
			public POINT ptAction;
			public int lParam;
		}
		[StructLayout(LayoutKind.Sequential)]
		public struct POINT
		{
			public int x;
			public int y;
		}

		public delegate void ScrollHandler(object sender, PartnerScrollEventArgs e);
		public delegate void SelectedIndexChangingEventHandler(object sender, ItemChangingEventArgs e);

		[DllImport("user32.dll", EntryPoint = "GetWindowLong", CharSet = CharSet.Auto)]
		public static extern IntPtr GetWindowLong32(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll", EntryPoint = "GetWindowLongPtr", CharSet = CharSet.Auto)]
		public static extern IntPtr GetWindowLongPtr64(
			IntPtr hWnd, int nIndex);

		[DllImport("user32.dll", EntryPoint = "SetWindowLong", CharSet = CharSet.Auto)]
		public static extern IntPtr SetWindowLongPtr32(
			IntPtr hWnd, int nIndex, int dwNewLong);

		[DllImport("user32.dll", EntryPoint = "SetWindowLongPtr", CharSet = CharSet.Auto)]
		public static extern IntPtr SetWindowLongPtr64(
			IntPtr hWnd, int nIndex, int dwNewLong);

		
		
		
		public event EventHandler ScrollEvent;
		public event SelectedIndexChangingEventHandler SelectedIndexChanging;
		public event ScrollHandler Scroll;
		public void OnScroll(PartnerScrollEventArgs e)
		{
			if(Scroll!=null)
				Scroll(this,e);
		}
		public Control ControlToMatchScrolling
		{get;set;}
		/// <summary>
		/// Vertical scrolls go to Scroll only when a partner control is set; every other scroll,
		/// key or wheel message raises ScrollEvent with null args instead.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			
			if(
				m.Msg == WM_VSCROLL ||
				m.Msg == WM_HSCROLL ||
				m.Msg == WM_KEYDOWN ||
				m.Msg == WM_MOUSEWHEEL
				)
			{
				if(m.Msg==WM_VSCROLL && ControlToMatchScrolling!=null)
				{
					PartnerScrollEventArgs eve=new PartnerScrollEventArgs();
					
					// WParam is passed on unchanged so the partner can replay the same scroll
					// request.
					eve.WParam=m.WParam;
					eve.Orientation=ScrollOrientation.VerticalScroll;
					OnScroll(eve);
				}
				else if(this.ScrollEvent!=null)
				this.ScrollEvent(this,null);
			}
			// Item-changing notifications reach the list view reflected back from its parent as
			// OCM_NOTIFY, not as WM_NOTIFY.
			if(m.Msg==OCM_NOTIFY)
			{
				// The header is read first because only its code shows whether the larger
				// NMLISTVIEW layout applies.
				NMHDR nmhdr = (NMHDR) m.GetLParam(typeof(NMHDR));
				if(nmhdr.code == LVN_ITEMCHANGING)
				{
					NMLISTVIEW nmListView = (NMLISTVIEW) m.GetLParam(typeof(NMLISTVIEW));
					// triggers both for losing focus and gaining focus:
					
					if (
						Convert.ToBoolean( nmListView.uChanged & LVIF_STATE)
						&&
						
						Convert.ToBoolean( nmListView.uNewState & LVIS_SELECTED)
						)
					{

						// Potentially, the listview changes twice:
						// once for losing focus and once for gaining
						// focus. Treat it as one selection change
						// triggered by gaining focus, the second change.
						ItemChangingEventArgs e = 
							new ItemChangingEventArgs(nmListView.iItem);
						OnSelectedIndexChanging(e);
						// A nonzero result tells the list view to refuse the state change, and
						// returning here keeps the base class from processing it.
						if(e.Cancel)
						{
							// You are not allowed to have something selected:
							// discard it; otherwise, we'd end up with 
							// inconsistent behavior.
							// Also, it is enough to do this once; when we
							// second trigger comes around, by default nothing 
							// will be selected anymore.
							m.Result = new IntPtr(1);
							return;
						}
					}

				}

			}
			
			base.WndProc (ref m);
		}
		
		
	/// <summary>
	/// Exposes the protected DoubleBuffered property so callers outside the class can set it.
	/// </summary>
	public bool IsDoubleBuffered
        {
            get { return this.DoubleBuffered; }
            set { this.DoubleBuffered = value; }
        }    
		
		
		
		public MbListViewSpecial()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Adding itself to the container lets the container dispose this control.
		/// </summary>
		public MbListViewSpecial(System.ComponentModel.IContainer container)
		{
			// Required for Windows.Forms Class Composition Designer support
			container.Add(this);
			InitializeComponent();
		}
		
		
		protected virtual void OnSelectedIndexChanging(ItemChangingEventArgs e) 
		{
			if (SelectedIndexChanging != null) 
				SelectedIndexChanging(this, e);
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
