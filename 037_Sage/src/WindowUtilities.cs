namespace Sage
{
    /// <summary>
    /// Window helpers this part calls.
    /// </summary>
    internal static class WindowUtilities
    {
        public static bool SetForegroundWindow(System.IntPtr hWnd) => SolviVan.SetForegroundWindow(hWnd) != 0;
    }
}
