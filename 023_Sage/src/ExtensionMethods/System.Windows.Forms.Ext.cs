/*
 * Adds Windows Forms helpers that keep a form on a visible screen, remember each file dialog's
 * starting folder in user settings, and manage a dialog's Filter string of description|pattern
 * pairs. The filter helpers build on HasFileExtensionFilter. AddFileExtensionFilter appends a pair
 * only when it is absent, SetFileExtensionFilterIndex selects an existing pair, and PDF and RTF
 * use the add step. LoadInitialDirectory and SaveInitialDirectory key the folder by dialog title
 * plus calling member and file. A save therefore matches a later load only when both run from the
 * same place with the same title.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using Sage.Diagnostics;
using Sage.Settings;

namespace Sage.ExtensionMethods
{
    public static class System_Windows_Forms
    {
        /// <summary>
        /// Does nothing when the shared setting DontEnsureVisible exists or the form is minimized.
        /// Otherwise it moves a form that is not fully on the desktop to the centre of the primary
        /// screen.
        /// </summary>
        public static void EnsureVisible(this Form form)
        {
            if (Sage.Settings.Shared.IsSet("DontEnsureVisible"))
            {
                return;
            }

            if (form.WindowState == FormWindowState.Minimized) return;

            if (!form.InDesktop())
            {
                form.CenterOnPrimaryScreen();
            }
        }

        /// <summary>
        /// Returns true at once if a single screen holds the whole form. Otherwise each corner is
        /// checked against every screen, and the form counts as visible only if all four corners
        /// land on some screen, possibly on different screens as with side-by-side monitors.
        /// leftVisible, bottomVisible, rightVisible and topVisible record the top-left,
        /// bottom-left, top-right and bottom-right corners respectively.
        /// </summary>
        public static bool InDesktop(this Form form)
        {
            bool leftVisible = false;
            bool bottomVisible = false;
            bool rightVisible = false;
            bool topVisible = false;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Bounds.Contains(form.DesktopBounds))
                {
                    return true;
                }

                if (screen.Bounds.Contains(form.DesktopBounds.Left, form.DesktopBounds.Top))
                {
                    leftVisible = true;
                }

                if (screen.Bounds.Contains(form.DesktopBounds.Left, form.DesktopBounds.Bottom))
                {
                    bottomVisible = true;
                }

                if (screen.Bounds.Contains(form.DesktopBounds.Right, form.DesktopBounds.Top))
                {
                    rightVisible = true;
                }

                if (screen.Bounds.Contains(form.DesktopBounds.Right, form.DesktopBounds.Bottom))
                {
                    topVisible = true;
                }

            }
            return leftVisible & bottomVisible & rightVisible & topVisible;
        }

        public static void CenterOnPrimaryScreen(this Form form)
        {
            // Uses only the size of the working area, not its origin. With a 1920 by 1040 working
            // area and an 800 by 600 form, the location is (560, 220).
            form.Location = new System.Drawing.Point(((Screen.PrimaryScreen.WorkingArea.Width - form.Width) / 2), (Screen.PrimaryScreen.WorkingArea.Height - form.Height) / 2);
        }

        /// <summary>
        /// Turns off RestoreDirectory and sets InitialDirectory from user settings keyed by title,
        /// calling member and calling file. The two caller arguments are filled in at the call site
        /// and are meant to be left out by callers.
        /// </summary>
        public static void LoadInitialDirectory(this System.Windows.Forms.FileDialog dialog,
                [CallerMemberName] string memberName = "",
                [CallerFilePath] string caller = "")
        {
            dialog.RestoreDirectory = false;

            dialog.InitialDirectory = Sage.Settings.User.GetFileDialogInitialDirectory(dialog.Title, memberName, caller);
        }
        /// <summary>
        /// Picks the folder to store in this order: the value argument, then the folder of the
        /// dialog's chosen FileName, then the user's Personal (Documents) folder.
        /// </summary>
        public static void SaveInitialDirectory(this System.Windows.Forms.FileDialog dialog, string value = "",
                [CallerMemberName] string memberName = "",
                [CallerFilePath] string caller = "")
        {
            if (string.IsNullOrEmpty(value))
            {
                value = System.IO.Path.GetDirectoryName(dialog.FileName);
            }
            if (string.IsNullOrEmpty(value))
            {
                value = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }

            Sage.Settings.User.SetFileDialogInitialDirectory(value, dialog.Title, memberName, caller);
        }

        /// <summary>
        /// Sets FilterIndex, which is 1-based and counts description|pattern pairs, to the first
        /// matching pair, and does so only after HasFileExtensionFilter finds the pair. With Filter
        /// "Text|*.txt|PDF|*.PDF", description "PDF" and extension "*.PDF", the loop matches at k =
        /// 2 and i = 2, so FilterIndex becomes 2. Nothing changes when both arguments are empty,
        /// and exceptions are logged rather than thrown.
        /// </summary>
        public static void SetFileExtensionFilterIndex(this System.Windows.Forms.FileDialog dialog, string description, string extension)
        {
            try
            {
                if (string.IsNullOrEmpty(description) && string.IsNullOrEmpty(extension))
                {
                    return;
                }

                if (dialog.HasFileExtensionFilter(description, extension))
                {
                    int i = 1;
                    string[] filters = dialog.Filter.Split('|');
                    // k steps over the description entries two at a time, while i counts pairs.
                    for (int k = 0; k < filters.Length; k += 2, ++i)
                    {
                        if (string.IsNullOrEmpty(description))
                        {
                            if ((filters[k + 1] ?? "") == (extension ?? ""))
                            {
                                dialog.FilterIndex = i;
                                break;
                            }
                        }
                        else if (string.IsNullOrEmpty(extension))
                        {
                            if ((filters[k] ?? "") == (description ?? ""))
                            {
                                dialog.FilterIndex = i;
                                break;
                            }
                        }
                        else if (filters[k] + "|" + filters[k + 1] == description + "|" + extension)
                        {
                            dialog.FilterIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
        }

        /// <summary>
        /// Appends only when the same pair is absent. If Filter starts out empty, no leading "|" is
        /// added.
        /// </summary>
        public static void AddFileExtensionFilter(this System.Windows.Forms.FileDialog dialog, string description, string extension)
        {
            try
            {
                if (!dialog.HasFileExtensionFilter(description, extension))
                {
                    // FileDialog rejects a Filter with an odd number of parts by throwing
                    // ArgumentException. The catch logs it, and Filter keeps its old value.
                    dialog.Filter += (string.IsNullOrEmpty(dialog.Filter) ? "" : "|") + description + "|" + extension;
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
        }

        /// <summary>
        /// The four tests find the pair as the whole filter, at its start, in the middle, or at its
        /// end, always bounded by "|" or the string edge. So "PDF|*.PDF" does not match inside
        /// "MyPDF|*.PDF". Any exception is logged, and the method returns false.
        /// </summary>
        public static bool HasFileExtensionFilter(this System.Windows.Forms.FileDialog dialog, string description, string extension)
        {
            bool hasFilter = false;
            try
            {
                string filter = dialog.Filter;

                if (filter == description + "|" + extension) { hasFilter = true; }
                if (filter.StartsWith(description + "|" + extension + "|")) { hasFilter = true; }
                if (filter.Contains("|" + description + "|" + extension + "|")) { hasFilter = true; }
                if (filter.EndsWith("|" + description + "|" + extension)) { hasFilter = true; }

            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
            return hasFilter;
        }

        /// <summary>
        /// Sets the default extension and registers the PDF pair; calling it again does not add the
        /// pair twice.
        /// </summary>
        public static void PDF(this System.Windows.Forms.FileDialog dialog)
        {
            dialog.DefaultExt = "PDF";

            dialog.AddFileExtensionFilter("Sage 100 Contractor Portable Document Format Export (*.PDF)", "*.PDF");
        }

        /// <summary>
        /// Same as PDF, but for the RTF pair.
        /// </summary>
        public static void RTF(this System.Windows.Forms.FileDialog dialog)
        {
            dialog.DefaultExt = "RTF";

            dialog.AddFileExtensionFilter("Sage 100 Contractor Rich Text Format Export (*.RTF)", "*.RTF");
        }
    }
}
