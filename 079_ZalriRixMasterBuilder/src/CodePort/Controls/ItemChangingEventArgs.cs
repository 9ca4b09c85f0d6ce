/*
 * Cancellable event data carrying the index of the list item whose selection is changing.
 */
using System;
using System.ComponentModel;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	public class ItemChangingEventArgs : CancelEventArgs
	{
		private int m_index;

		public ItemChangingEventArgs(int index)
		{
			m_index = index;
		}

		public int Index
		{
			get { return m_index; }
		}
	}
}
