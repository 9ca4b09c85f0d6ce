using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage.HotKeys
{
    /// <summary>The hot key that was pressed, as handed to its handler.</summary>
    public sealed class KeyPressInfo
    {
        public KeyPressInfo(string name, Keys modifiers, Keys key)
        {
            Name = name;
            Modifiers = modifiers;
            Key = key;
        }

        public string Name { get; private set; }
        public Keys Modifiers { get; private set; }
        public Keys Key { get; private set; }
    }

    /// <summary>
    /// System-wide hot keys: each is registered with Windows (RegisterHotKey) on a message-only
    /// window, so its handler runs whichever window has the focus.
    /// </summary>
    public static class KeyHandler
    {
        private const int WM_HOTKEY = 0x0312;
        private const uint MOD_ALT = 0x1, MOD_CONTROL = 0x2, MOD_SHIFT = 0x4;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        private sealed class HotKey
        {
            public KeyPressInfo Info;
            public Action<KeyPressInfo> Handler;
            public bool OnlyWhenApplicationActive;
        }

        private sealed class HotKeyWindow : NativeWindow
        {
            public readonly Dictionary<int, HotKey> HotKeys = new Dictionary<int, HotKey>();

            public HotKeyWindow()
            {
                CreateHandle(new CreateParams { Parent = new IntPtr(-3) }); // HWND_MESSAGE
            }

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == WM_HOTKEY && HotKeys.TryGetValue(m.WParam.ToInt32(), out HotKey hotKey)
                    && (!hotKey.OnlyWhenApplicationActive || Form.ActiveForm != null))
                {
                    hotKey.Handler(hotKey.Info);
                    return;
                }
                base.WndProc(ref m);
            }
        }

        private static HotKeyWindow window;

        /// <summary>
        /// Registers key with its modifiers (Keys.None for none) as a hot key that calls handler.
        /// With onlyWhenApplicationActive the handler runs only while one of this program's
        /// windows is active. False when the key could not be registered (another program holds
        /// it, or the system has no hot keys).
        /// </summary>
        public static bool AddHotKey(string name, Keys modifiers, Keys key, Action<KeyPressInfo> handler, bool onlyWhenApplicationActive)
        {
            if (System.Environment.OSVersion.Platform != PlatformID.Win32NT)
                return false; // hot keys and message-only windows are Windows'
            if (window == null)
                window = new HotKeyWindow();
            int id = window.HotKeys.Count + 1;
            uint mods = ((modifiers & Keys.Alt) != 0 ? MOD_ALT : 0)
                | ((modifiers & Keys.Control) != 0 ? MOD_CONTROL : 0)
                | ((modifiers & Keys.Shift) != 0 ? MOD_SHIFT : 0);
            try
            {
                if (!RegisterHotKey(window.Handle, id, mods, (uint)(key & Keys.KeyCode)))
                    return false;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return false;
            }
            window.HotKeys[id] = new HotKey { Info = new KeyPressInfo(name, modifiers, key), Handler = handler, OnlyWhenApplicationActive = onlyWhenApplicationActive };
            return true;
        }
    }
}
