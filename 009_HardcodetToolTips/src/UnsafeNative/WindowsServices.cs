using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;

namespace Hardcodet.ToolTips.UnsafeNative;

/// <summary>
/// Service class for handling Windows-specific native calls.
/// </summary>
public static class WindowsServices
{
    /// <summary>
    /// Gets the window's current Windows EX_STYLE property.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern int GetWindowLong(
        IntPtr hwnd, int index);

    /// <summary>
    /// Sets the Windows EX_STYLE property of the target window.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern int SetWindowLong(
        IntPtr hwnd, int index, int newStyle);
    
    // WindowLong constants
    private const int GwlExStyle = -20;
    
    // Window styles flags
    private const int WsExTransparent = 0x00000020;
    
    // stores the window's original extended styles
    private static Dictionary<IntPtr, int> _originalExtendedStyles = new Dictionary<IntPtr, int>();


    /// <summary>
    /// Sets a window's styles to be [EX_STYLE = WS_EX_TRANSPARENT].
    /// Allows for mouse-events to pass through a foreground window.
    /// </summary>
    /// <param name="hwnd">Hwnd of the target window.</param>
    /// <returns>
    /// <b>true</b> if successful, <b>false</b> otherwise. <b>false</b> implies
    /// the window was already transparent.
    /// </returns>
    public static bool SetWindowExTransparent(IntPtr hwnd)
    {
        // The flag is set even when the handle is already tracked, so a repeat call still forces
        // transparency but returns false.
        int currentExStyles = GetWindowLong(hwnd, GwlExStyle);
        SetWindowLong(hwnd, GwlExStyle, currentExStyles | WsExTransparent);

        // Only the first call records the style, so a later call cannot overwrite the original
        // with a style that already has the transparent bit.
        if (_originalExtendedStyles.ContainsKey(hwnd) == false)
        {
            _originalExtendedStyles.Add(hwnd, currentExStyles);
            // update successful
            return true;
        }
            
        // window already transparent
        return false;
    }


    /// <summary>
    /// Clears a window's [EX_STYLE = WS_EX_TRANSPARENT], allowing the window
    /// to become interactable via mouse-input again.
    /// </summary>
    /// <param name="hwnd">Hwnd of the target window.</param>
    /// <param name="popupChild">The popup content that this window belongs to.</param>
    /// <returns>
    /// <b>true</b> if successful, <b>false</b> otherwise. <b>false</b> implies
    /// the window was already not transparent.
    /// </returns>
    public static bool ClearWindowExTransparent(
        IntPtr hwnd, FrameworkElement popupChild)
    {
        // Handles never made transparent through this class are left untouched.
        if (_originalExtendedStyles.Keys.Contains(hwnd) == false)
        {
            // window wasn't transparent
            return false;
        }
        
        int prevStyles = _originalExtendedStyles[hwnd];
        // Restores the recorded style wholesale, so any extended style change made while
        // transparent is discarded.
        SetWindowLong(hwnd, GwlExStyle, prevStyles);
        // Removing the entry lets a later SetWindowExTransparent call record the style afresh.
        _originalExtendedStyles.Remove(hwnd);

        // perform the requisite actions to focus the popup in to being interactable
        popupChild.Dispatcher.BeginInvoke(new Action(() =>
        {
            Keyboard.Focus(popupChild);
            // Capturing and at once releasing the mouse moves mouse focus onto the popup content
            // without holding capture.
            Mouse.Capture(popupChild);
            popupChild.ReleaseMouseCapture();
        }));
            
        // update successful
        return true;
    }
}
