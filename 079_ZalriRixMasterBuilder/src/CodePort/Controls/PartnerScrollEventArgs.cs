/*
 * Event data for a scroll to be mirrored on another control. WParam carries the raw scroll message
 * parameter, and Orientation gives the axis that was scrolled.
 */
using System;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	public class PartnerScrollEventArgs : EventArgs
	{
		private ScrollOrientation orientation;
		private IntPtr wParam ;

		/// <summary>
		/// WParam property
		/// </summary>
		public IntPtr WParam {  get{ return this.wParam ;} set { this.wParam=value;} } 				
		/// <summary>
		/// ScrollOrientation
		/// </summary>
		public ScrollOrientation Orientation {get{return orientation;} set{ orientation = value;}
		}		

	
	}
}
