using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.BankFeeds
{
    /// <summary>
    /// Shows which column a details list view is sorted on: the header of that column gets the
    /// up or down sort arrow, every other header none. The arrows are the header control's own
    /// (HDF_SORTUP / HDF_SORTDOWN); where there is no such header control nothing is drawn.
    /// </summary>
    public static class ListViewExtensions
    {
        private const int LVM_GETHEADER = 0x1000 + 31;
        private const int HDM_GETITEM = 0x1200 + 11;
        private const int HDM_SETITEM = 0x1200 + 12;
        private const int HDI_FORMAT = 0x0004;
        private const int HDF_SORTUP = 0x0400;
        private const int HDF_SORTDOWN = 0x0200;

        [StructLayout(LayoutKind.Sequential)]
        private struct HDITEM
        {
            public int mask;
            public int cxy;
            public IntPtr pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public IntPtr lParam;
            public int iImage;
            public int iOrder;
            public uint type;
            public IntPtr pvFilter;
            public uint state;
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageItem(IntPtr hWnd, int msg, IntPtr wParam, ref HDITEM lParam);

        public static void SetSortIcon(this ListView listView, int columnIndex, SortOrder order)
        {
            if (listView == null || !listView.IsHandleCreated)
            {
                return;
            }
            try
            {
                IntPtr header = SendMessage(listView.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
                if (header == IntPtr.Zero)
                {
                    return;
                }
                for (int column = 0; column < listView.Columns.Count; column++)
                {
                    HDITEM item = new HDITEM { mask = HDI_FORMAT };
                    SendMessageItem(header, HDM_GETITEM, new IntPtr(column), ref item);
                    item.fmt &= ~(HDF_SORTUP | HDF_SORTDOWN);
                    if (column == columnIndex && order == SortOrder.Ascending)
                    {
                        item.fmt |= HDF_SORTUP;
                    }
                    else if (column == columnIndex && order == SortOrder.Descending)
                    {
                        item.fmt |= HDF_SORTDOWN;
                    }
                    SendMessageItem(header, HDM_SETITEM, new IntPtr(column), ref item);
                }
            }
            catch (DllNotFoundException)
            {
                // No native header control on this system: the list stays sorted, without arrows.
            }
            catch (EntryPointNotFoundException)
            {
            }
        }
    }
}
