using System;
using System.Windows.Forms;

namespace ZalriRix.Messaging
{
	/// <summary>
	/// The Wait Cursor (or often called the "Busy cursor") displays the hourglass.
	/// If the form passed into this class is not null it additionally sets the cursor of that form.
	/// </summary>
	public class WaitCursor : System.IDisposable
	{
		private Cursor originalCursor;
		private Form form;

		/// <summary>
		/// if this.form is null, it only sets form.Cursor to wait
		/// The form passed in gets the busy cursor if it isn't null.
		/// </summary>
		public WaitCursor(Form form = null)
		{
			this.Wait(form);
		}

		/// <summary>
		/// Sets the cursor to the WaitCursor.
		/// </summary>
		public void Wait(Form form)
		{
			this.form = form;

			// Saves Cursor.Current for Revert. Calling Wait again overwrites the saved value with
			// the wait cursor.
			this.originalCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			if (this.form != null)
			{
				this.form.Cursor = Cursors.WaitCursor;
			}
		}

		/// <summary>
		/// Reverts the cursor to the original setting.
		/// </summary>
		public void Revert()
		{
			Cursor.Current = this.originalCursor;

			if (this.form != null)
			{
				// The form gets the saved Cursor.Current value, not its own earlier Cursor.
				this.form.Cursor = this.originalCursor;
			}
		}

		/// <summary>
		/// Same as Revert
		/// </summary>
		public void Dispose()
		{
			// Makes the type usable in a using block, so the cursor is restored even when an
			// exception is thrown.
			this.Revert();
		}
	}
}
