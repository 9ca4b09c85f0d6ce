// Stand-in for the core UI library's HWnd: a native window handle as a dialog owner.
using System;
using System.Windows.Forms;

namespace PelraRo.Core.UI
{
    public sealed class HWnd : IWin32Window
    {
        private readonly IntPtr _handle;

        public HWnd(IntPtr handle)
        {
            _handle = handle;
        }

        public IntPtr Handle
        {
            get { return _handle; }
        }
    }
}
