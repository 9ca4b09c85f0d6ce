/*
 * Extends the WinForms browser so that a failed navigation raises a managed event. When the
 * control builds its event sink, a second COM sink is connected to the browser's connection point
 * for DWebBrowserEvents2. Each NavigateError call that reaches this sink is wrapped in event args
 * and raised through OnNavigateError. The handler's Cancel value is then passed back to the
 * browser through the ref parameter. DetachSink disconnects this sink before the base sink is
 * removed.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Bratalin.Calvitro.Cloud.SkyClient
{
    public delegate void WebBrowserNavigateErrorEventHandler(object sender, WebBrowserNavigateErrorEventArgs e);

    /// <summary>
    /// The failed navigation the browser reports: the address, the frame and the HTTP status (or
    /// the browser's error code).
    /// </summary>
    public class WebBrowserNavigateErrorEventArgs : EventArgs
    {
        public WebBrowserNavigateErrorEventArgs(string url, string frame, int statusCode, bool cancel)
        {
            Url = url;
            Frame = frame;
            StatusCode = statusCode;
            Cancel = cancel;
        }

        public string Url { get; private set; }
        public string Frame { get; private set; }
        public int StatusCode { get; private set; }
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// The browser control with the NavigateError event of the browser's DWebBrowserEvents2,
    /// which WebBrowser does not pass on.
    /// </summary>
    public class WebBrowser2 : WebBrowser
    {
        /// <summary>
        /// Holds the connection-point link made in CreateSink; DetachSink releases it and sets it
        /// to null.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        private EventSink sink;

        public event WebBrowserNavigateErrorEventHandler NavigateError;

        protected override void CreateSink()
        {
            base.CreateSink();
            sink = new EventSink(this);
            // The base sink is created first, and this one is advised alongside it, so the
            // ordinary WebBrowser events keep working.
            cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, sink, typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            if (cookie != null)
            {
                // Disconnect unadvises the sink; clearing the cookie makes a second DetachSink
                // skip this step.
                cookie.Disconnect();
                cookie = null;
            }
            base.DetachSink();
        }

        protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
        {
            NavigateError?.Invoke(this, e);
        }

        private class EventSink : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private readonly WebBrowser2 browser;

            public EventSink(WebBrowser2 browser)
            {
                this.browser = browser;
            }

            public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
            {
                // The browser's cancel flag is passed in as well, so a handler sees the current
                // choice before it changes it.
                var e = new WebBrowserNavigateErrorEventArgs((string)url, (string)frame, (int)statusCode, cancel);
                browser.OnNavigateError(e);
                // Writing e.Cancel back through the [In, Out] ref lets a handler set Cancel to
                // true, which stops the browser from showing its own error page.
                cancel = e.Cancel;
            }
        }
    }

    /// <summary>
    /// Because the interface is dispatch-only, the browser binds members by DispId rather than by
    /// their order, so declaring just the member for DISPID 271 is enough to receive NavigateError.
    /// </summary>
    [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface DWebBrowserEvents2
    {
        [DispId(271)]
        void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object url, [In] ref object frame, [In] ref object statusCode, [In, Out] ref bool cancel);
    }
}
