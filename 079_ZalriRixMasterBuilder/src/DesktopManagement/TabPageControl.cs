/*
 * Keeps the desktop's ten process map pages in memory and moves them between memory and line-based
 * map files. LoadPages first moves maps out of old per-user and Supervisor subfolders, then reads
 * each titled page from the user's maps folder, or else from the shipped System Maps folder.
 * SavePages writes back only user-owned pages. Coordinates are scaled up by
 * GlobalConstants.dpiFactor on load and back down to 96 DPI on save. SetTitles must run before
 * LoadPages, because file names come from page titles and untitled pages are skipped.
 * SetDesktopSizes must run before CreateShortcut places a new icon.
 */
#define TRACE
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using ZalriRix.MasterBuilder.OldCodePort.ORM;
using ZalriRix.MasterBuilder.OldCodePort.SpsWrapper;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.WithDataAccess;
using ZalriRix.DataAccess.SelectStatements;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using DrawMode = ZalriRix.MasterBuilder.CodePort.Controls.Target.DrawMode;

namespace ZalriRix.MasterBuilder.DesktopManagement
{
    #region TabPageManager Class
    /// <summary>
    /// Owns a fixed array of pages and an undo stack of page snapshots, and does all reading and
    /// writing of map files for them.
    /// </summary>
    internal class TabPageManager
    {
        #region Fields

        /// <summary>
        /// Always ten entries, created in InitPageArray; every other method indexes into it without
        /// checking the length.
        /// </summary>
        private ProcessMapPage[] pages;
        /// <summary>
        /// Used as a stack: StoreCurrentPage pushes onto the end and GetPreviousPage pops from the
        /// end.
        /// </summary>
        private List<ProcessMapPage> undoPages = new List<ProcessMapPage>();
        /// <summary>
        /// The desktop and block sizes below are only set through SetDesktopSizes, and only
        /// FindOpenSpot and IsOverlap read them.
        /// </summary>
        private int dtWidth;
        private int dtHeight;
        private int dtCellSize;
        private int blkWidth;
        private int blkHeight;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the page array at once, so titles and pages can be set before anything is loaded.
        /// </summary>
        public TabPageManager()
        {
            try
            {
                InitPageArray();
            }
            catch (Exception x)
            {
                // Any exception is logged and not rethrown, so construction itself never fails.
                Sage.Diagnostics.Log.Exception(x, "", "");
            }
        }
        #endregion

        #region Public Methods

        #region MatchSystemMapArrays
        /// <summary>
        /// Fills every slot with an empty page so later code can use pages[j] without null checks.
        /// </summary>
        private void InitPageArray()
        {
            pages = new ProcessMapPage[10];

            for (int j = 0; j < pages.Length; j++)
                pages[j] = new ProcessMapPage();

            // Only page 0 gets a default title; until SetTitles runs, the other nine have empty
            // titles and LoadPages skips them.
            pages[0].Title = "Home";
        }

        /// <summary>
        /// Replaces the page's lists with the caller's own list objects instead of copies, so later
        /// edits by the caller show up in the page and in the next save.
        /// </summary>
        public void SetPage(int i, List<ShortCut> shortcuts, List<Arrow> arrows, List<Rectangle> groups, bool isSystemMap)
        {
            pages[i].Shortcuts = shortcuts;
            pages[i].Arrows = arrows;
            pages[i].Groups = groups;
            pages[i].IsSystemMap = isSystemMap;
        }

        public ProcessMapPage GetPage(int i)
        {
            // An index at or past the end gives a fresh empty page that is not stored in the
            // array, so changes made to it are lost.
            if (i < pages.Length && pages[i] != null)
                return pages[i];
            else
                return new ProcessMapPage();
        }

        /// <summary>
        /// Writes each page that has a map file name and is not a system map to the current user's
        /// maps folder, replacing any existing file.
        /// </summary>
        public void SavePages()
        {
            try
            {
                // With no current user there is no folder to write to, so nothing is saved and no
                // message is shown.
                if (string.IsNullOrEmpty(GlobalConstants.CurUsr))
                    return;

                string path = PathHelper.UserMapsFolderSQL(GlobalConstants.CurUsr);

                // Save the pages to their files
                for (int j = 0; j < pages.Length; j++)
                {
                    // MapFile is only filled in by LoadPages, so a page that was never loaded is
                    // skipped. System maps stay in the program folder and are never copied to the
                    // user.
                    if (!string.IsNullOrEmpty(pages[j].MapFile) && !pages[j].IsSystemMap)
                    {
                        if (!FileIO.DirExists(path))
                            Directory.CreateDirectory(path);

                        // The path is joined by plain concatenation, the same way LoadPages reads
                        // it, so both use the same file.
                        FileStream stream = File.Create(path + pages[j].MapFile);
                        SaveProcessMap(stream, pages[j]);
                    }
                }
            }
            catch (Exception x)
            {
                Sage.Diagnostics.Log.Exception(x, "", "");
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Error saving process maps: " + x.Message);
            }
        }

        /// <summary>
        /// Writes a page as tagged text blocks: shortcuts, then arrows, then groups. LoadProcessMap
        /// reads each block back in this line order, so the two methods must change together.
        /// </summary>
        private void SaveProcessMap(FileStream stream, ProcessMapPage map)
        {
            // Disposing the writer also closes the stream passed in by SavePages.
            using (StreamWriter file = new StreamWriter(stream))
            {
                // Save Shortcuts
                foreach (ShortCut sc in map.Shortcuts)
                {
                    // The tag line decides the shortcut's type on load. External is checked first,
                    // so a shortcut flagged both external and query is saved as external.
                    if (sc.IsExternal)
                        file.WriteLine("[external]");
                    else if (sc.IsQuery)
                        file.WriteLine("[query]");
                    else
                        file.WriteLine("[shortcut]");

                    // Menu reference and key are written as one line. On load, a query shortcut is
                    // split back after its first six characters, and other shortcuts keep the
                    // whole line as the reference.
                    file.WriteLine(sc.MenuRef + sc.MenuKey);                // Save menu reference for opening
                    file.WriteLine(sc.Text.Replace("\r\n", "|"));			// Convert(whirlwind) the title for text file write
                    file.WriteLine(SetToGrid96DPI(sc.Location).ToString()); // Save the icon's location
                    // ID and company share one line, split at the first "|" by
                    // ParseCompanyAndIDNumber.
                    file.WriteLine(sc.ID.ToString() + "|" + sc.Company);
                    file.WriteLine(sc.Subtext.Replace("\r\n", "|"));		// Convert(whirlwind) the subtext for text file write
                    file.WriteLine(sc.OriginalText.Replace("\r\n", "|"));	// Convert(whirlwind) the title for text file write
                }

                // Save Arrows
                foreach (Arrow arw in map.Arrows)
                {
                    file.WriteLine("[arrow]");

                    if (arw.IsConnector)
                    {
                        // Connector ends are only scaled, not snapped to the 65-pixel grid, so
                        // they keep their exact position; other arrows snap like shortcut icons.
                        file.WriteLine(SetToLine96DPI(arw.StartPoint).ToString());
                        file.WriteLine(SetToLine96DPI(arw.EndPoint).ToString());
                    }
                    else
                    {
                        file.WriteLine(SetToGrid96DPI(arw.StartPoint).ToString()); // From point
                        file.WriteLine(SetToGrid96DPI(arw.EndPoint).ToString());   // To point
                    }
                    // Enum and bool values are written with ToString, for example "Up" or "True",
                    // which is the text ConvertToDirection, ConvertToOrientation and bool.Parse
                    // expect on load.
                    file.WriteLine(arw.DirStart.ToString());
                    file.WriteLine(arw.DirEnd.ToString());
                    file.WriteLine(arw.OriginTask.ToString());
                    file.WriteLine(arw.DestinationTask.ToString());
                    file.WriteLine(arw.IsSingleBend.ToString());
                    file.WriteLine(arw.IsConnector.ToString());
                    file.WriteLine(arw.Orientation.ToString());
                }

                // Save Groups
                foreach (Rectangle rect in map.Groups)
                {
                    // Face lifted from Arrow SetTo96DPI method
                    Rectangle rect2 = SetRectangleTo96DPI(rect);
                    // Each group is a "[group]" line followed by the Rectangle.ToString text. The
                    // loader only looks at the line after any tag it does not know.
                    file.WriteLine("[group]");
                    file.WriteLine(rect2.ToString());
                }



            }
        }

        /// <summary>
        /// Converts a shortcut position to 96 DPI and snaps it up to the nearest multiple of 65 at
        /// or above it. For example, with dpiFactor 1.5 and X 300: 300/1.5 = 200, and (200+64)/65*65
        /// = 260. A value already on the grid stays: 195 gives 130, which loads back as 195. Zero or
        /// negative coordinates become 0. At dpiFactor 1 or less the point is returned unchanged.
        /// </summary>
        private Point SetToGrid96DPI(Point pt)
        {
            // Face lifted and customized from Arrow SetTo96DPI method

            if (GlobalConstants.dpiFactor > 1)
            {
                int x = 0; int y = 0;

                // pt.X has to be > 0 to do anything

                if (pt.X > 0)
                    x = ((int)(pt.X / GlobalConstants.dpiFactor) + 64) / 65 * 65;

                if (pt.Y > 0)
                    y = ((int)(pt.Y / GlobalConstants.dpiFactor) + 64) / 65 * 65;

            
                return new Point(x, y);

            }
            else
                return pt;
        }

        /// <summary>
        /// Scales a point down to 96 DPI without snapping, truncating each axis. With dpiFactor
        /// 1.5, X 301 gives 200.67, which becomes 200 and loads back as 300.
        /// </summary>
        private Point SetToLine96DPI(Point pt)
        {
            // Face lifted and customized from Arrow SetTo96DPI method

            if (GlobalConstants.dpiFactor > 1)
            {
                // Dividing an int by the double factor gives a double, and the cast truncates
                // toward zero.
                int x = (int)(pt.X / GlobalConstants.dpiFactor);
                int y = (int)(pt.Y / GlobalConstants.dpiFactor);

                return new Point(x,y);
            }
            else
                return pt;
        }

        /// <summary>
        /// Scales a group rectangle to 96 DPI, truncating left, top, width and height separately.
        /// At factor 1.5, (150, 90, 300, 200) becomes (100, 60, 200, 133), and the height loads
        /// back as 199.
        /// </summary>
        private Rectangle SetRectangleTo96DPI(Rectangle r)
        {
            if (GlobalConstants.dpiFactor > 1)
            {
                int x = (int)(r.Left / GlobalConstants.dpiFactor);
                int y = (int)(r.Top / GlobalConstants.dpiFactor);
                int w = (int)(r.Width / GlobalConstants.dpiFactor);
                int h = (int)(r.Height / GlobalConstants.dpiFactor);

                return new Rectangle(x, y, w, h);
            }
            else
                return r;
        }

        /// <summary>
        /// Prepares the user's maps folder and then loads every titled page. When isInitLoad is
        /// false, the folder migration steps are skipped and only the pages are reloaded. Any
        /// exception stops the loop, shows a message and leaves later pages with the empty lists
        /// set for them.
        /// </summary>
        internal void LoadPages(bool isInitLoad)
        {
            try
            {
                // This part is now dealing with the user maps in order to create the central user maps for VELNENIX 19
                string current_user = GlobalConstants.CurUsr.Replace("\\", "¦");
                // The user's maps folder, where files are saved and read.
                string path = PathHelper.UserMapsFolderSQL(GlobalConstants.CurUsr);
                // A subfolder named after the user, with backslashes replaced by "¦" so a
                // domain-qualified name becomes a single folder name.
                string userPath = Path.Combine(path, current_user);

                if (isInitLoad && Directory.Exists(userPath))
                {
                    bool errorHappened = false;

                    // Only top-level files are copied up into the maps folder. File.Copy does not
                    // overwrite, so a name that already exists there throws, is logged and counts
                    // as an error.
                    string[] files = Directory.GetFiles(userPath, "*", SearchOption.TopDirectoryOnly);
                    foreach (string file in files)
                    {
                        try
                        {
                            File.Copy(file, Path.Combine(path, Path.GetFileName(file)));
                        }
                        catch (Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex, "", "");
                            errorHappened = true;
                        }
                    }

                    // Cleanup runs only if every copy succeeded. It then deletes every subfolder
                    // except Supervisor (compared case-insensitively), including the user's own
                    // folder whose files were just copied.
                    if (!errorHappened)
                    {
                        string[] directories = Directory.GetDirectories(path);
                        foreach (string directory in directories)
                        {
                            if (Path.GetFileName(directory).ToUpper() != "SUPERVISOR")
                            {
                                try
                                {
                                    PathHelper.DeleteRecursiveFolder(directory);
                                }
                                catch (Exception ex)
                                {
                                    Sage.Diagnostics.Log.Exception(ex, "", "");
                                }
                            }
                        }
                    }
                }


                // Supervisor maps are offered once. A "Done.done" file in that folder, or an empty
                // folder, leads to deleting the folder instead.
                string supervisorPath = Path.Combine(path, "Supervisor");
                if (isInitLoad && Directory.Exists(supervisorPath))
                {
                    if (!File.Exists(supervisorPath + "\\Done.done") && Directory.GetFiles(supervisorPath).Length > 0)
                    {
                        // No process map files exist for current user --> use Supervisors map files
                        if (Directory.GetFiles(path).Length == 0)
                        {
                            // The user has no maps of their own, so the Supervisor maps are taken
                            // over without asking.
                            TakeOverSupervisorMaps(path, supervisorPath);
                        }
                        // Ask if Supervisor maps should be used instead to current user maps
                        else
                        {
                            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                // The key for a stored per-user value, upper-cased for the lookup.
                                // The dialog is asked only when that value is not "true" in any
                                // letter case.
                                string val = "SUPERVISORMAPS-" + GlobalConstants.CurUsr;

                                if (MiddleMan.GetField(connection, "msctbl", "dtalin", val.ToUpper(), "dtanme").ToLower() != "true")
                                {
                                    string msg = "We found process maps in version 19 for user Supervisor as well as for user " + GlobalConstants.CurUsr + ".\n\nDo you want to use the Supervisor process maps instead of the maps for " + GlobalConstants.CurUsr + " in this version?";

                                    using (ScrollableMessage msgDialog = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                    {
                                        // Only a Yes answer replaces the user's maps. After No,
                                        // both sets stay and the Supervisor folder is kept.
                                        if (msgDialog.Show(msg, ScrollableMessage.MsgBoxIcon.None, ScrollableMessage.MsgBoxButtons.YesNo,
                                                 ScrollableMessage.MsgBoxDefaultButton.Button1, true, false, 0, true, val) == DialogResult.Yes)
                                        {
                                            TakeOverSupervisorMaps(path, supervisorPath);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Deleting is best effort: a failure is logged and loading goes on.
                        try
                        {
                            PathHelper.DeleteRecursiveFolder(supervisorPath);
                        }
                        catch (Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex, "", "");
                        }
                    }
                }

                // Shipped maps are read from here when the user has no file of the same name.
                string programFilesPath = PathHelper.ProgramsFolder + "System Maps\\";
                FileStream stream;
                for (int j = 0; j < pages.Length; j++)
                {
                    // Fresh lists are set before reading because LoadProcessMap only appends.
                    // Reloading would otherwise duplicate items.
                    pages[j].Shortcuts = new List<ShortCut>();
                    pages[j].Arrows = new List<Arrow>();
                    pages[j].Groups = new List<Rectangle>();

                    string fileName = GetMapFileName(pages[j].Title);
                    // GetMapFileName returns ".map" only for an empty title, so unused pages get
                    // no file name and are not saved.
                    if (fileName != ".map")
                    {
                        pages[j].MapFile = fileName;
                        // A user file takes precedence and marks the page as editable and
                        // saveable. Otherwise the system file is read and marked as system, and if
                        // that file is also missing, OpenRead throws and the loop stops.
                        if (FileIO.Exist(path + fileName))
                        {
                            stream = File.OpenRead(path + fileName);
                            LoadProcessMap(stream, ref pages[j]);
                            pages[j].IsSystemMap = false;
                        }
                        else
                        {
                            stream = File.OpenRead(programFilesPath + fileName);
                            LoadProcessMap(stream, ref pages[j]);
                            pages[j].IsSystemMap = true;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Sage.Diagnostics.Log.Exception(x, "", "");
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Error reading process maps: " + x.Message);
            }
        }

        /// <summary>
        /// Replaces all top-level files in the user folder with the Supervisor's files.
        /// </summary>
        private void TakeOverSupervisorMaps(string pathUser, string pathSupervisor)
        {
            // Determine if the user specific path contains maps

            string[] filesUser = Directory.GetFiles(pathUser, "*", SearchOption.TopDirectoryOnly);
            // The user's files are deleted first, so later moves never collide with an existing
            // name.
            foreach (string file in filesUser)
                ZalriRix.MasterBuilder.IO.FileIO.Delete(file);
            
            // Move files from supervisor path to user path
            bool errorHappened = false;

            // Each failed move is logged and flagged. The loop still tries the remaining files.
            string[] files = Directory.GetFiles(pathSupervisor, "*", SearchOption.TopDirectoryOnly);
            foreach (string file in files)
            {
                try
                {
                    File.Move(file, Path.Combine(pathUser, Path.GetFileName(file)));
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex, "", "");
                    errorHappened = true;
                }
            }

            // The Supervisor folder is removed only if every file moved, so no file is lost when a
            // move fails.
            if (!errorHappened)
            {
                try
                {
                    PathHelper.DeleteRecursiveFolder(pathSupervisor);
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex, "", "");
                }
            }
        }

        /// <summary>
        /// Maps a tab title to its map file name. The listed titles have fixed short names, and any
        /// other title becomes title + ".map", so "Home" gives "Home.map" and "" gives ".map".
        /// </summary>
        private string GetMapFileName(string title)
        {
            // These exceptions were taken from the RestoreSystemMaps-Method
            // Projects have no document control
            switch (title)
            {
                case "Home & Resources":
                    return "Home.map";
                case "Clients & Service":
                    return "Service.map";
                case "Vendors & Purchasing":
                    return "Vendors.map";
                case "Projects":
                    // Projects has two shipped maps, chosen by whether document control is set up.
                    // This does a database query every time the Projects title is resolved.
                    if (UserHasDocControl())
                        return "Projects.map";
                    else
                        return "ProjectsNoDoc.map";
                case "Banking & Ledger":
                    return "Bank.map";
                case "Inventory & Equipment":
                    return "InventEquip.map";
                case "Inventory":
                    return "Inventory.map";
                case "Equipment":
                    return "Equipment.map";
                case "Estimating & Scheduling":
                    return "EstimatSched.map";
                case "Scheduling":
                    return "Scheduling.map";
                default:
                    return title + ".map";
            }
        }

        /// <summary>
        /// Returns false only when the group check below returns 0; any other result counts as
        /// having document control.
        /// </summary>
        private bool UserHasDocControl()
        {
            // Documents n/a if doc control not set up
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Vfy_Grp(connection, 6, 11, 0, true, true) == 0)
                    return false;
                else 
                    return true;
            }
        }

        #endregion

        #region RestoreSystemMap
        /// <summary>
        /// Reloads page i from its shipped system map, hands the new lists back through the ref
        /// parameters, and deletes the user's own copy of that map file.
        /// </summary>
        internal void RestoreSystemMap(int i, ref List<ShortCut> shortcuts, ref List<Arrow> arrows, ref List<Rectangle> groups)
        {
            string fileName = GetMapFileName(pages[i].Title);

            string programFilesPath = PathHelper.ProgramsFolder + "System Maps\\";
            FileStream stream;

            // The file is opened before the page is cleared, so a missing system map throws here
            // and leaves the page unchanged.
            stream = File.OpenRead(programFilesPath + fileName);
            pages[i].Shortcuts = new List<ShortCut>();
            pages[i].Arrows = new List<Arrow>();
            pages[i].Groups = new List<Rectangle>();
            LoadProcessMap(stream, ref pages[i]);
            pages[i].IsSystemMap = true;

            // The caller receives the page's own list objects, so its edits change the stored page
            // directly.
            shortcuts = pages[i].Shortcuts;
            arrows = pages[i].Arrows;
            groups = pages[i].Groups;

            // Delete the map from the user's folder
            string path = PathHelper.UserMapsFolderSQL(GlobalConstants.CurUsr);
            // Removing the user file keeps the next LoadPages from picking it up over the system
            // map.
            FileIO.Fil_Kil_Fle(Path.Combine(path, fileName));

        }

        /// <summary>
        /// Appends the items in a map file to the page's existing lists. Callers clear the lists
        /// first. A missing line or a bad number throws and ends the read.
        /// </summary>
        private void LoadProcessMap(FileStream stream, ref ProcessMapPage map)
        {
            // Stored company names are compared with the database name after each "&" is doubled,
            // so a company only matches in that doubled form.
            string company = DatabaseConnection.singleton.Database.Name.Replace("&", "&&");
            // Open text file
            using (StreamReader file = new StreamReader(stream))
            {
                string temp = string.Empty;
                // The first line of each block is its tag. The tag's branch then reads the block's
                // fixed number of following lines itself.
                while ((temp = file.ReadLine()) != null)
                {
                    // Set Shortcut properties
                    if (temp == "[shortcut]" || temp == "[external]" || temp == "[query]")
                    {
                        ShortCut sc = new ShortCut();
                        string link = file.ReadLine();

                        // A query line is split after six characters, so a line "ABCDEF12" gives
                        // MenuRef "ABCDEF" and MenuKey "12". A line shorter than six characters
                        // throws.
                        if (temp == "[query]")
                        {
                            // Although the first 6 chars contain a menu ref, 
                            // the query manager must refer to the column index of menu key (position 7)
                            sc.MenuRef = link.Substring(0, 6);
                            sc.MenuKey = link.Substring(6);
                            sc.IsQuery = true;
                        }
                        else
                        {
                            sc.MenuRef = link;
                            sc.IsQuery = false;
                        }

                        sc.Text = file.ReadLine().Replace("|", "\r\n");	// Convert(whirlwind) the title for text file write
                        sc.Location = CreateNewPoint(file.ReadLine());
                        // Fills both ID and Company on the same ShortCut through the ref
                        // parameter.
                        ParseCompanyAndIDNumber(file.ReadLine(), ref sc);
                        sc.Subtext = file.ReadLine().Replace("|", "\r\n");		// Convert(whirlwind) the subtext for text file write
                        sc.OriginalText = file.ReadLine().Replace("|", "\r\n");		// Convert(whirlwind) the title for text file write
                        // IsExternal is set from the tag; a "[query]" tag sets IsQuery in the
                        // branch above.
                        sc.IsExternal = (temp == "[external]");

                        // Set hidden property
                        if (!string.IsNullOrEmpty(sc.Company) && sc.Company != company)
                            sc.IsHidden = true;

                        // Shortcuts whose company does not match are still added, with IsHidden
                        // set, so saving writes them back unchanged.
                        map.Shortcuts.Add(sc);

                    }
                    // Set arrow properties
                    else if (temp == "[arrow]")
                    {
                        Arrow arw = new Arrow();
                        // Arrows read from a file cannot be deleted.
                        arw.IsDeletable = false;
                        arw.StartPoint = CreateNewPoint(file.ReadLine());
                        arw.EndPoint = CreateNewPoint(file.ReadLine());
                        arw.DirStart = ConvertToDirection(file.ReadLine());
                        arw.DirEnd = ConvertToDirection(file.ReadLine());
                        // Task numbers and flags use int.Parse and bool.Parse, so a malformed line
                        // throws up to the caller's catch.
                        arw.OriginTask = int.Parse(file.ReadLine());
                        arw.DestinationTask = int.Parse(file.ReadLine());
                        arw.IsSingleBend = bool.Parse(file.ReadLine());
                        arw.IsConnector = bool.Parse(file.ReadLine());
                        arw.Orientation = ConvertToOrientation(file.ReadLine());
                        map.Arrows.Add(arw);
                    }
                    else
                    {
                        // Any other line, "[group]" included, is taken as a tag, and the line
                        // after it is read as a rectangle. An empty line there is skipped.
                        temp = file.ReadLine();
                        if (!string.IsNullOrEmpty(temp))
                            map.Groups.Add(CreateRectangle(temp));
                    }
                }
            }
        }

        /// <summary>
        /// Parses an "ID|company" line. For "12|ABC", Company becomes "ABC"; with no "|", Company
        /// is empty and the shortcut is never hidden.
        /// </summary>
        private void ParseCompanyAndIDNumber(string data, ref ShortCut sc)
        {
            // Set ID number
            sc.ID = (int)MBString.Str_Num_Val(data);
            // Everything after the first "|" is the company, so a company name may itself contain
            // "|".
            if (data.Contains("|"))
                sc.Company = data.Substring(data.IndexOf("|") + 1);
            else
                sc.Company = string.Empty;
        }

        /// <summary>
        /// Parses Point.ToString text. For "{X=260,Y=130}", stripping the braces leaves
        /// "X=260,Y=130": the comma is at 5, left is "260" and right is "130". At factor 1.5 this
        /// gives (390, 195).
        /// </summary>
        private Point CreateNewPoint(string data)
        {
            // Set point data
            data = data.Substring(1, data.Length - 2);
            int comma = data.IndexOf(",");			// Get the index of the comma between the two point values
            string left = data.Substring(2, comma - 2);		// Expecting {X=1234,Y=5678} - start at char 2
            string right = data.Substring(comma + 3);		// Expecting {X=1234,Y=5678} - start after 'Y='

            // Scaling up by dpiFactor reverses the divide in SetToGrid96DPI and SetToLine96DPI,
            // truncated to int.
            int x = (int)(int.Parse(left) * GlobalConstants.dpiFactor);
            int y = (int)(int.Parse(right) * GlobalConstants.dpiFactor);

            return new Point(x, y);
        }

        /// <summary>
        /// Any unknown text, such as "None", becomes DrawMode.None.
        /// </summary>
        private DrawMode ConvertToDirection(string data)
        {
            // Convert arrow direction to enumeration
            switch (data)
            {
                case "Up":
                    return DrawMode.Up;
                case "Down":
                    return DrawMode.Down;
                case "Right":
                    return DrawMode.Right;
                case "Left":
                    return DrawMode.Left;
                default:
                    return DrawMode.None;
            }
        }

        /// <summary>
        /// Anything not listed, the text "DownLeft" included, becomes DownLeft.
        /// </summary>
        private Arrow.TaskOrientation ConvertToOrientation(string data)
        {
            // Convert task orientation to enumeration
            switch (data)
            {
                case "Up":
                    return Arrow.TaskOrientation.Up;
                case "Down":
                    return Arrow.TaskOrientation.Down;
                case "Right":
                    return Arrow.TaskOrientation.Right;
                case "Left":
                    return Arrow.TaskOrientation.Left;
                case "UpRight":
                    return Arrow.TaskOrientation.UpRight;
                case "DownRight":
                    return Arrow.TaskOrientation.DownRight;
                case "UpLeft":
                    return Arrow.TaskOrientation.UpLeft;
                default:
                    return Arrow.TaskOrientation.DownLeft;
            }
        }

        /// <summary>
        /// Parses Rectangle.ToString text such as "{X=10,Y=20,Width=30,Height=40}" and scales each
        /// value up by dpiFactor.
        /// </summary>
        private Rectangle CreateRectangle(string data)
        {
            // Restore a Group that was saved

            data = data.Substring(1, data.Length - 2);
            // The four pieces are expected in the order X, Y, Width, Height, as written in
            // SaveProcessMap.
            string x = MBString.Str_Nxt_Stx(ref data, ",");
            string y = MBString.Str_Nxt_Stx(ref data, ",");
            string width = MBString.Str_Nxt_Stx(ref data, ",");
            string height = MBString.Str_Nxt_Stx(ref data, ",");

            // Substring offsets 2, 6 and 7 drop the prefixes "X=" or "Y=", "Width=" and "Height=".
            int left = (int)(int.Parse(x.Substring(2)) * GlobalConstants.dpiFactor);
            int top = (int)(int.Parse(y.Substring(2)) * GlobalConstants.dpiFactor);
            int w = (int)(int.Parse(width.Substring(6)) * GlobalConstants.dpiFactor);
            int h = (int)(int.Parse(height.Substring(7)) * GlobalConstants.dpiFactor);

            return new Rectangle(left, top, w, h);
        }

        #endregion

        #region StoreCurrentPage
        /// <summary>
        /// Pushes a copy of the given page contents onto the undo stack. The snapshot has no title,
        /// map file or system flag.
        /// </summary>
        internal void StoreCurrentPage(List<ShortCut> shortcuts, List<Arrow> arrows, List<Rectangle> groups)
        {
            ProcessMapPage store = new ProcessMapPage();

            // New lists with copy-constructed items mean that removing or adding items on the live
            // page does not change the snapshot's lists.
            store.Shortcuts = MakeDeepCopy(shortcuts);
            store.Arrows = MakeDeepCopy(arrows);
            // Rectangle is a value type, so copying the list copies the group bounds too.
            store.Groups = new List<Rectangle>(groups);

            undoPages.Add(store);
        }


        /// <summary>
        /// Builds a new list with each shortcut passed through the ShortCut copy constructor.
        /// </summary>
        internal List<ShortCut> MakeDeepCopy(List<ShortCut> shortcuts)
        {
            List<ShortCut> shortcutCopy = new List<ShortCut>();

            foreach (ShortCut sc in shortcuts)
                shortcutCopy.Add(new ShortCut(sc));

            return shortcutCopy;
        }

        /// <summary>
        /// Builds a new list with each arrow passed through the Arrow copy constructor.
        /// </summary>
        internal List<Arrow> MakeDeepCopy(List<Arrow> arrows)
        {
            List<Arrow> arrowCopy = new List<Arrow>();

            foreach (Arrow arw in arrows)
                arrowCopy.Add(new Arrow(arw));

            return arrowCopy;
        }
        #endregion

        #region GetPageUndo
        /// <summary>
        /// Pops the newest snapshot, or returns null when there is nothing to undo; each snapshot
        /// can be taken only once.
        /// </summary>
        internal ProcessMapPage GetPreviousPage()
        {
            if (undoPages.Count == 0)
                return null;

            int index = undoPages.Count - 1;
            ProcessMapPage store = undoPages[index];
            undoPages.RemoveAt(index);
            return store;
        }

        internal int GetUndoPagesCount()
        {
            return undoPages.Count;
        }
        #endregion

        #region SetDesktopSizes
        /// <summary>
        /// Must be called before CreateShortcut: FindOpenSpot steps through the desktop by cellSize
        /// and keeps a block's width and height inside it.
        /// </summary>
        internal void SetDesktopSizes(int width, int height, int cellSize, int blockWidth, int blockHeight)
        {
            dtWidth = width;
            dtHeight = height;
            dtCellSize = cellSize;
            blkWidth = blockWidth;
            blkHeight = blockHeight;
        }
        #endregion

        #region CreateShortcut
        /// <summary>
        /// Adds a shortcut to the tab with the given title at the first free grid cell, then saves
        /// all pages. " and " in the title is turned into " &amp; " to match the stored titles. An
        /// unknown title puts the shortcut on page 0.
        /// </summary>
        internal void CreateShortcut(string menuRef, string title, string tabTitle, string subtext, string menuKey, bool isQuery)
        {
            // Determine tab page number
            int tabNum = GetPage(tabTitle.Replace(" and ", " & "));

            // Find first location not occupied to limit overlapping
            Point location = FindOpenSpot(tabNum);

            // Create new IDs based largest ID number
            int id = CreateShortcutID(pages[tabNum].Shortcuts);

            // Add new shortcut to tab page 
            pages[tabNum].Shortcuts.Add(new ShortCut(title, location.X.ToString(), location.Y.ToString(), menuRef, id, subtext, title, menuKey, isQuery));
            // Clearing the system flag lets SavePages write this page to the user folder. The page
            // is only written if it already has a MapFile from LoadPages.
            pages[tabNum].IsSystemMap = false;
            SavePages();
        }
        #endregion
        #region CreateShortcutID
        /// <summary>
        /// Returns one more than the largest ID present, or 0 for an empty list. IDs 0, 3 and 7
        /// give 8. Gaps are never reused.
        /// </summary>
        internal int CreateShortcutID(List<ShortCut> shortcuts)
        {
            int id = -1;
            foreach (ShortCut sc in shortcuts)
            {
                if (sc.ID > id)
                    id = sc.ID;
            }

            return id = id + 1;
        }
        #endregion
        #region FindOpenSpot
        /// <summary>
        /// Scans row by row, then column by column, from one cell in from the top-left, and returns
        /// the first spot IsEmptySpot accepts. If no spot passes, it returns (0, 0).
        /// </summary>
        private Point FindOpenSpot(int i)
        {
            Point p = new Point(0, 0);

            // With cell size 65, desktop width 1000 and block width 130, x takes 65, 130, and so
            // on up to 845, the last value below 870. A cell size of 0 with non-zero sizes would
            // never advance the loops.
            for (int y = dtCellSize; y < dtHeight - blkHeight; y += dtCellSize)
            {
                for (int x = dtCellSize; x < dtWidth - blkWidth; x += dtCellSize)
                {
                    if (IsEmptySpot(i, x, y))
                        return new Point(x, y);
                }
            }

            return p;

        }

        /// <summary>
        /// Always true for a page with no shortcuts. Otherwise it is true when IsOverlap finds no
        /// clash for the spot and at least one shortcut sits somewhere other than exactly (x, y).
        /// </summary>
        private bool IsEmptySpot(int i, int x, int y)
        {
            // Has no shortcuts
            if (pages[i].Shortcuts.Count == 0)
                return true;

            foreach (ShortCut sc in pages[i].Shortcuts)
            {
                if (sc.Location.X == x && sc.Location.Y == y)
                {
                    continue;
                }

                // IsOverlap checks the whole list, not just sc, so every pass of this loop gives
                // the same answer.
                if (!IsOverlap(pages[i].Shortcuts, x, y))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reports whether any of four points just inside the corners of a block at (x, y) lies in
        /// an existing block. With blocks of 130 by 130 and one at (65, 65), the spot (260, 65) is
        /// free because none of its test points falls between x 65 and 194.
        /// </summary>
        private bool IsOverlap(List<ShortCut> shortcuts, int x, int y)
        {
            foreach (ShortCut sc in shortcuts)
            {
                Rectangle existing = new Rectangle(sc.Location.X, sc.Location.Y, blkWidth, blkHeight);

                // Rectangle.Contains includes the left and top edges but not the right and bottom
                // ones, which is why the test points are offset by one pixel.
                if (existing.Contains(new Point(x - 1, y + 1)) || existing.Contains(new Point(x + blkWidth - 1, y + 1)) ||
                    existing.Contains(new Point(x + blkWidth - 1, y + blkHeight - 1)) || existing.Contains(new Point(x + 1, y + blkHeight - 1)))
                    return true;
            }
            return false;
        }
        #endregion
        #region GetPage
        /// <summary>
        /// Returns the index of the first page whose title matches exactly, or 0 when none does.
        /// FindTabNumberByTitle does the same.
        /// </summary>
        private int GetPage(string tabTitle)
        {
            for (int j = 0; j < pages.Length; j++)
            {
                if (pages[j].Title == tabTitle)
                    return j;
            }

            return 0;
        }
        #endregion
        #region SetTitles
        /// <summary>
        /// Sets titles from page 0 onward. Pages beyond the list keep their titles, and more than
        /// ten titles would run past the array.
        /// </summary>
        internal void SetTitles(List<string> titles)
        {
            for (int j = 0; j < titles.Count; j++)
            {
                pages[j].Title = titles[j];
            }
        }
        #endregion

        /// <summary>
        /// An exact, case-sensitive match is used; a missing title gives 0, the same as the first
        /// page.
        /// </summary>
        internal int FindTabNumberByTitle(string title)
        {
            for (int j = 0; j < pages.Length; j++)
            {
                if (pages[j].Title == title)
                    return j;
            }

            return 0;
        }

        /// <summary>
        /// Removes the first shortcut on the page with the given ID. If none has it, nothing
        /// changes.
        /// </summary>
        internal void FindAndRemoveShortcut(int id, int pageIndex)
        {
            foreach (ShortCut sc in pages[pageIndex].Shortcuts)
            {
                if (sc.ID == id)
                {
                    // Returning straight after Remove ends the foreach before it moves on over the
                    // changed list, which would throw.
                    pages[pageIndex].Shortcuts.Remove(sc);
                    return;
                }
            }
        }
        #endregion

    }
    #endregion

    #region ProcessMapPage Class
    /// <summary>
    /// Holds one page's content with public fields. The lists start empty, so a new page can be
    /// used and saved without null checks.
    /// </summary>
    internal class ProcessMapPage
    {
        /// <summary>
        /// True when the content came from the shipped System Maps folder; SavePages skips such
        /// pages.
        /// </summary>
        public bool IsSystemMap;
        public List<ShortCut> Shortcuts = new List<ShortCut>();
        public List<Arrow> Arrows = new List<Arrow>();
        public List<Rectangle> Groups = new List<Rectangle>();

        public string Title = string.Empty;
        /// <summary>
        /// Set by LoadPages from the title; it stays empty for pages never loaded, and SavePages
        /// skips those.
        /// </summary>
        public string MapFile = string.Empty;

    }
    #endregion
}
