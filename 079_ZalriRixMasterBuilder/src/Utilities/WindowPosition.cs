/*
 * Remembers each form's screen, bounds and window state per monitor layout and keeps them in a
 * database through two stored procedures. The whole table is read once into a static dictionary
 * when the class is first used, keyed by a window name (form type plus Name) and an MD5 hash of
 * the current screen arrangement. PersistPosition applies a stored entry to a form or records its
 * current placement, then hooks Move, Resize and FormClosing so each later change goes through
 * SavePosition, which updates the dictionary and writes the row; closing the form removes the
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;

namespace ZalriRix.MasterBuilder.Utilities
{
    public static class WindowPosition
    {
        #region Public

        /// <summary>
        /// Call once per form, typically before it is shown, so that StartPosition.Manual and the
        /// restored bounds take effect.
        /// </summary>
        public static void PersistPosition(this Form form)
        {
            if (form != null)
            {
                // SavePosition takes this same lock again further down; Monitor locks are
                // reentrant on the same thread, so the nested call does not block.
                lock (_windowPositions)
                {
                    var windowName = CreateWindowName(form);
                    var configKey = CreateDesktopConfigurationKey();
                    PositionInfo pi;
                    // The tuple order (window name, layout key) must match the order used in Load
                    // and SavePosition, or lookups miss.
                    if (_windowPositions.TryGetValue(new Tuple<string, string>(windowName, configKey), out pi))
                    {
                        Screen savedScreen = null;
                        foreach (Screen screen in Screen.AllScreens)
                        {
                            // ScreenId is the string form of a screen's Bounds as written by
                            // SavePosition, so matching compares strings, not rectangles.
                            if (screen.Bounds.ToString() == pi.ScreenId)
                            {
                                savedScreen = screen;
                                break;
                            }
                        }
                        if (savedScreen != null)
                        {
                            form.StartPosition = FormStartPosition.Manual;
                            // Saved bounds are applied only if they fit entirely inside that
                            // screen, so a window never opens partly off it; otherwise the form
                            // keeps its default size and location.
                            if (savedScreen.Bounds.Contains(pi.DesktopBounds))
                            {
                                form.DesktopBounds = pi.DesktopBounds;
                            }
                            form.WindowState = pi.FormWindowState;
                        }
                        else
                        {
                            form.StartPosition = FormStartPosition.Manual;
                            form.WindowState = pi.FormWindowState;
                            // No saved screen matches, so the stored record is rewritten from
                            // wherever the form currently sits.
                            SavePosition(form);
                        }
                        if (form.WindowState == FormWindowState.Minimized)
                        {
                            // A window is never reopened minimized, even if it was closed that
                            // way.
                            form.WindowState = FormWindowState.Normal;
                        }
                    }
                    else
                    {
                        _windowPositions[new Tuple<string, string>(windowName, configKey)] = SavePosition(form);
                    }
                }
                // Handlers are attached only after the restored values are applied, so those
                // assignments do not trigger saves from this call.
                form.FormClosing += form_FormClosing;
                form.Resize += form_Resize;
                form.Move += form_Move;
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Initialized on first use of the class, so that first use performs the database read.
        /// </summary>
        private static Dictionary<Tuple<string, string>, PositionInfo> _windowPositions = Load();

        private class PositionInfo
        {
            public string DesktopConfiguration;
            public string WindowName;
            public string ScreenId;
            public Rectangle DesktopBounds;
            public FormWindowState FormWindowState;
        }

        private static void Save(PositionInfo pi)
        {
            using (var db = DatabaseConnection.singleton.Database.CreateConnection())
            using (var cmd = db.CreateCommand())
            {
                cmd.SetParameter("DesktopConfiguration", pi.DesktopConfiguration);
                cmd.SetParameter("WindowName", pi.WindowName);
                cmd.SetParameter("ScreenId", pi.ScreenId);
                // Bounds are stored as "Left,Top,Width,Height" with invariant formatting, e.g.
                // "100,50,800,600", the exact layout Load splits back apart.
                string bounds = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", pi.DesktopBounds.Left, pi.DesktopBounds.Top, pi.DesktopBounds.Width, pi.DesktopBounds.Height);
                cmd.SetParameter("DesktopBounds", bounds);
                // Enum names "Normal", "Minimized" and "Maximized" are written, which the switch
                // in Load maps back.
                cmd.SetParameter("WindowState", pi.FormWindowState.ToString());
                cmd.ExecuteStoredProcedure("[Common].[WindowPosition_Set]").Dispose();
            }
        }

        private static Dictionary<Tuple<string, string>, PositionInfo> Load()
        {
            var positions = new Dictionary<Tuple<string, string>, PositionInfo>();
            using (var db = DatabaseConnection.singleton.Database.CreateConnection())
            using (var cmd = db.CreateCommand())
            using (var rr = cmd.ExecuteStoredProcedure("[Common].[WindowPosition_Get]"))
            {
                if (rr.HasRows)
                {
                    while (rr.Read())
                    {
                        var pi = new PositionInfo();
                        // Columns are read by position: layout key, window name, screen id,
                        // bounds, window state.
                        pi.DesktopConfiguration = rr.GetString(0);
                        pi.WindowName = rr.GetString(1);
                        pi.ScreenId = rr.GetString(2);
                        string bounds = rr.GetString(3);
                        var bs = bounds.Split(new[] { ',' });
                        // Expects exactly the four comma-separated integers Save produces; the
                        // order is Left, Top, Width, Height.
                        pi.DesktopBounds = new Rectangle(Convert.ToInt32(bs[0], CultureInfo.InvariantCulture), Convert.ToInt32(bs[1], CultureInfo.InvariantCulture), Convert.ToInt32(bs[2], CultureInfo.InvariantCulture), Convert.ToInt32(bs[3], CultureInfo.InvariantCulture));
                        string windowState = rr.GetString(4);
                        switch (windowState)
                        {
                            case "Maximized":
                                pi.FormWindowState = FormWindowState.Maximized;
                                break;
                            case "Minimized":
                                pi.FormWindowState = FormWindowState.Minimized;
                                break;
                            // Any unrecognized state string falls back to Normal.
                            default:
                                pi.FormWindowState = FormWindowState.Normal;
                                break;
                        }
                        // Add throws if two rows share the same window name and layout key.
                        positions.Add(new Tuple<string, string>(pi.WindowName, pi.DesktopConfiguration), pi);
                    }
                }
            }
            return positions;
        }

        private static void form_Move(object sender, EventArgs e)
        {
            var form = sender as Form;
            if (form != null)
            {
                // Each move event saves to the dictionary and performs a database write.
                form.SavePosition();
            }
        }

        private static void form_Resize(object sender, EventArgs e)
        {
            var form = sender as Form;
            if (form != null)
            {
                form.SavePosition();
            }
        }

        private static void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            var form = sender as Form;
            if (form != null)
            {
                form.SavePosition();
                // Detaching all three handlers lets the static class stop referencing the closed
                // form.
                form.FormClosing -= form_FormClosing;
                form.Resize -= form_Resize;
                form.Move -= form_Move;
            }
        }

        private static string CreateWindowName(Form form)
        {
            // Uses the type's full name plus the form's Name, e.g. "MyApp.MainForm¦mainForm", so
            // two instances of one form class with the same Name share one entry.
            return string.Format(CultureInfo.InvariantCulture, "{0}¦{1}", form.GetType(), form.Name);
        }

        private static string CreateDesktopConfigurationKey()
        {
            var key = "";
            // Sorting by (X, Y), X first, makes the key independent of the order Screen.AllScreens
            // returns the monitors in.
            var sortedScreens = new SortedDictionary<Tuple<int, int>, Screen>();
            foreach (Screen screen in Screen.AllScreens)
            {
                sortedScreens.Add(new Tuple<int, int>(screen.Bounds.X, screen.Bounds.Y), screen);
            }
            foreach (var kvp in sortedScreens)
            {
                var screen = kvp.Value;
                // Any change in a screen's bounds, primary flag or colour depth yields a different
                // key, so each layout keeps its own positions.
                key += string.Format("{0}¦{1}¦{2}", screen.Bounds, screen.Primary, screen.BitsPerPixel);
            }
            return ComputeMD5Checksum(key);
        }

        private static string ComputeMD5Checksum(string source)
        {
            using (var md5 = new MD5CryptoServiceProvider())
            {
                var bytes = Encoding.Unicode.GetBytes(source);
                // Produces 32 uppercase hex characters: BitConverter gives "AB-CD-…" and the
                // dashes are stripped.
                return BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", string.Empty);
            }
        }

        private static PositionInfo SavePosition(this Form form)
        {
            var windowName = CreateWindowName(form);
            var configKey = CreateDesktopConfigurationKey();
            PositionInfo pi;
            lock (_windowPositions)
            {
                if (_windowPositions.TryGetValue(new Tuple<string, string>(windowName, configKey), out pi))
                {
                    foreach (Screen screen in Screen.AllScreens)
                    {
                        // Only the form's top-left point is tested; if no working area contains
                        // it, the previous ScreenId is kept.
                        if (screen.WorkingArea.Contains(form.Location))
                        {
                            pi.ScreenId = screen.Bounds.ToString();
                            break;
                        }
                    }
                    pi.FormWindowState = form.WindowState;
                    // Bounds are captured only in Normal state, so maximizing or minimizing keeps
                    // the last restored size for next time.
                    if (form.WindowState == FormWindowState.Normal)
                    {
                        pi.DesktopBounds = form.DesktopBounds;
                    }
                    _windowPositions[new Tuple<string, string>(windowName, configKey)] = pi;
                }
                else
                {
                    pi = new PositionInfo();
                    pi.DesktopConfiguration = CreateDesktopConfigurationKey();
                    foreach (Screen screen in Screen.AllScreens)
                    {
                        // If no working area contains the rectangle, ScreenId stays null, and
                        // PersistPosition later finds no matching screen for this entry.
                        if (screen.WorkingArea.Contains(form.DisplayRectangle))
                        {
                            pi.ScreenId = screen.Bounds.ToString();
                            break;
                        }
                    }
                    pi.FormWindowState = form.WindowState;
                    pi.DesktopBounds = form.DesktopBounds;
                    pi.WindowName = CreateWindowName(form);
                    _windowPositions.Add(new Tuple<string, string>(windowName, configKey), pi);
                }
            }
            // The database write happens after the lock is released, with the same object that now
            // sits in the dictionary.
            Save(pi);
            return pi;
        }

        #endregion
    }
}
