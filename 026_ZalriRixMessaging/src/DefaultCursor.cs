using System;
using System.Windows.Forms;

namespace ZalriRix.Messaging
{
	/// <summary>
	/// The counterpart of WaitCursor: shows the default (arrow) cursor while it lives, for a window
	/// shown in the middle of a wait. Dispose puts back the cursor it replaced.
	/// </summary>
	public class DefaultCursor : IDisposable
	{
		private Cursor originalCursor;

		public DefaultCursor()
		{
			this.originalCursor = Cursor.Current;
			Cursor.Current = Cursors.Default;
		}

		public void Dispose()
		{
			Cursor.Current = this.originalCursor;
		}
	}
}
