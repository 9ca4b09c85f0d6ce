/*
 * Builds a tab menu model from a menu definition file, keeping only the lines the current user may
 * see under the menu security groups and the hosted-environment exclusions. GetMenuData must run
 * first. It resets the main menus and passes each file line through IsValidMenuForUser, then
 * routes what survives to CreateNewMainMenu for "[" lines or to AddNewNode, which files it under
 * the latest main menu by its leading tabs. Flags and a denied-key list carried from line to line
 * let a denied heading hide the entries under it. GetTitles, GetMenuNodes and GetURL read the
 * built data afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.DataAccess;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using System.IO;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.DesktopManagement
{
    class TabMenuManager
    {
        /// <summary>
        /// Main menus in file order; GetMenuData replaces the list on each call.
        /// </summary>
        private List<TabMenuData> tabMenuData = new List<TabMenuData>();
        /// <summary>
        /// Maps the text after "}%" to the text between braces; ParseOutTheURL fills it,
        /// GetMenuData never clears it, and the first URL stored for a key is kept.
        /// </summary>
        private Dictionary<string, string> URLs = new Dictionary<string, string>(); 

        /// <summary>
        /// With isLoad true, reading stops at the first line starting "[C" and the pruning pass is
        /// skipped; with false the whole file is read and pruned.
        /// </summary>
        internal void GetMenuData(bool isLoad)
        {
            this.tabMenuData = new List<TabMenuData>();
            // Title keys whose "-0-0" entry was denied; IsValidMenuForUser adds to it by ref, so
            // later lines sharing that key are denied too.
            List<string> keeperDeniedAccess = new List<string>();
            string fileLocation = ZalriRix.PathUtilities.PathHelper.ProgramsFolder + "TabMenuData.dta";

            List<MenuLevelSecurityGroup> menuLevelSecurityGroups = null;
            // Without a database the groups stay null, and null is what every access check
            // receives.
            if(DatabaseConnection.singleton.Database != null)
            {
                using (NorveTor.SQL.Connection updateSQLConnection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    menuLevelSecurityGroups = Security.GetSecurityGroupsForAllMenus(updateSQLConnection);
                }                
            }
            List<string> tabMenuStrings = FileIO.GetTabMenuData(fileLocation);

            // skipChildren hides entries under a denied line ending ">" until a line returns to
            // tabLevel leading tabs; goodBad hides everything after a denied "[" heading until the
            // next line that yields a heading.
            bool skipChildren = false;
            bool goodBad = false;
            int tabLevel = 0;

            foreach(string menu in tabMenuStrings)
            {
                if (menu.StartsWith("[C") & isLoad)
                    break;
                
                string validMenu = IsValidMenuForUser(menuLevelSecurityGroups, menu, ref keeperDeniedAccess, tabLevel); //Returns body link only if valid

                // A heading ends the goodBad skip and is then handled below like any other line.
                if (goodBad)
                {
                    if (!validMenu.StartsWith("["))
                        continue;
                    else
                        goodBad = false; //Turn it off
                }

                // Example: a denied "\tX>" sets tabLevel 1, so "\t\tZ" stays skipped and one-tab
                // "\tY" ends the skip; separators ending "\t-" are blanked meanwhile.
                if (skipChildren)
                {
                    if (CountLeadingTabs(menu) == tabLevel)
                        skipChildren = false; //turn off skipping children
                    else if (validMenu.EndsWith("\t-"))
                        validMenu = String.Empty;

                }

                if (validMenu.Length > 0)
                {
                    if (validMenu.StartsWith("["))
                        CreateNewMainMenu(validMenu);
                    else
                    {
                        // While skipping, entries whose text after the last '-' is "0" still get
                        // through.
                        if (IsOkToAddMenuTitle(validMenu, skipChildren))
                            AddNewNode(validMenu);
                    }
                }
                //strings that are not valid now
                else
                {
                    if (!goodBad && menu.StartsWith("["))
                        goodBad = true;

                    if(!skipChildren)
                    {
                        // Any leading tab gives tabLevel 1, so a two-tab parent ends its skip at
                        // the next one-tab line.
                        if( menu.EndsWith(">") )
                        {
                            skipChildren = true;
                            if (menu.StartsWith("\t")) //level 2
                                tabLevel = 1;
                            else
                                tabLevel = 0;
                        }
                        else
                            skipChildren = false;
                    }

                }

            }

            //Fix the variety of mistakes 
            if(!isLoad)
            {
                // Walks backward so RemoveAt does not shift unvisited menus; the loop stops at
                // index 1, so the first main menu is left as parsed.
                for (int i = this.tabMenuData.Count - 1; i > 0; i--)
                {
                    //First pass is clean up the submenus
                    if (!HasActiveMenuNodes(tabMenuData[i].menuNodes))
                        tabMenuData.RemoveAt(i);
                    else
                    {
                        // HasActiveMenuNodes has already dropped empty parents; separators are
                        // then tidied at top level and for each node's children.
                        tabMenuData[i].menuNodes = CleanUpSeperators(tabMenuData[i].menuNodes);
                        
                       foreach(TabMenuNode node in tabMenuData[i].menuNodes)
                            node.Children = CleanUpSeperators(node.Children);
                    }
                }
            }



        }



        /// <summary>
        /// Example while skipping: "Pay-3-0" gives check "0" and is added, "Pay-3-2" is refused;
        /// with no '-', the whole title is compared to "0".
        /// </summary>
        private bool IsOkToAddMenuTitle(string menuTitle, bool skipChildren)
        {
            if(skipChildren)
            {
                int index = menuTitle.LastIndexOf("-");
                string check = menuTitle.Substring(index + 1);
                if (check != "0")
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Removes parents without usable children from the list passed in, except "Licensing"; "-"
        /// separators alone never make a menu active.
        /// </summary>
        private bool HasActiveMenuNodes(List<TabMenuNode> nodes)
        {
            bool activeMenu = false;

            for(int i = nodes.Count -1; i >= 0; i--)
            {
                if(nodes[i].Title != "-")
                {
                    if(nodes[i].IsParent && nodes[i].Title != "Licensing")
                    {
                        if (!HasValidChildren(nodes[i].Children))
                            nodes.RemoveAt(i);
                        else
                            activeMenu = true;
                    }
                    else
                        activeMenu = true;
                }
            }
            return activeMenu;
        }
        /// <summary>
        /// Prunes empty parent children from the end and returns true at the first remaining
        /// non-separator, so earlier entries are not visited.
        /// </summary>
        private bool HasValidChildren(List<TabMenuNode> nodes)
        {
            for(int i = nodes.Count -1; i >= 0; i--)
            {
                if (nodes[i].IsParent && !HasValidChildren(nodes[i].Children))
                    nodes.RemoveAt(i);
                else
                {
                    if (nodes[i].Title != "-")
                        return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Three or more leading tabs still count as 2.
        /// </summary>
        private int CountLeadingTabs(string menu)

        {
            if (menu.StartsWith("\t\t"))
                return 2;
            else if (menu.StartsWith("\t"))
                return 1;
            else
                return 0;
        }


        /// <summary>
        /// Returns a separator line unchanged, the original line if its last segment lacked a
        /// closing "]" or "&gt;", or else the rebuilt text, where empty means denied.
        /// </summary>
        private string IsValidMenuForUser(List<MenuLevelSecurityGroup> menuLevelSecurityGroups, string menu, ref List<string> keeperDeniedAccess, int tabLevel)
        {
            if (menu.Trim() == "-")
                return menu;

            if (Initialization.IsHosted()) 
            {                                
                if (menu.Contains("99-99-99") && menu.Contains("Licensing"))
                {
                    // Remove this option from Hosted menus
                    return string.Empty;
                }
            }

            string test = menu;
            string validMenu = String.Empty;
            string title = String.Empty;
            string titleWithKey = String.Empty;
            string titleKey = String.Empty;
            string parentChild = String.Empty;
            bool notValid = false;

            // Each pass handles one "%"-ended segment; the first branch keeps a braced URL with
            // its title text.
            while (menu.Contains("%"))
            {
                if (menu.Contains("{http") && menu.Contains("}%"))
                {
                    titleWithKey = MBString.Str_Nxt_Stx(ref menu, "}%") + "}";
                    menu = menu.Substring(1);
                    title = MBString.Str_Nxt_Stx(ref menu, " ").Trim();
                    // The key is the title up to its first '-', so "7-5-0]" gives "7".
                    titleKey = title.Substring(0, title.IndexOf("-"));
                }
                else
                {
                    titleWithKey += MBString.Str_Nxt_Stx(ref menu, "%");
                    title = MBString.Str_Nxt_Stx(ref menu, " ").Trim();
                    titleKey = title.Substring(0, title.IndexOf("-"));
                }

                //testing to see if we have a title here
                if (titleWithKey.StartsWith("&"))
                    titleWithKey = "[" + titleWithKey.Substring(2);

                //Last character in title is parent true or false
                if (title.EndsWith("]") || title.EndsWith(">"))
                {
                    // The trailing "]" or ">" is kept aside and re-appended only when the entry is
                    // allowed and no "&" segment follows.
                    parentChild = title.Substring(title.Length - 1, 1);

                    title = title.Substring(0, title.Length - 1);
                    notValid = false; //assume valid
                }
                else
                    notValid = true; // mother box should not be valid


                // A key already denied blanks the entry, leaving just "[" for a heading, which the
                // length check below then clears.
                if (keeperDeniedAccess.Contains(titleKey))
                {
                    if (titleWithKey.StartsWith("["))
                        titleWithKey = "[";
                    else
                        titleWithKey = String.Empty;

                    notValid = false;
                }
                else if (IsNodeValidForUser(menuLevelSecurityGroups, title))
                {
                    if (!menu.Contains("&"))
                        titleWithKey += parentChild;
                    else
                        titleWithKey += " ";
                }
                else
                {
                    notValid = false;

                    // Denying "7-0-0" records key "7", so every later "7-x-y" segment in this call
                    // is blanked.
                    if (title.EndsWith("-0-0"))
                        keeperDeniedAccess.Add(titleKey);

                    // At top level, a denied item after an "&" heading keeps the heading text and
                    // its closing mark.
                    if (tabLevel == 0 && !titleWithKey.StartsWith("\t"))
                    {
                        if (titleWithKey.Contains("&"))
                            titleWithKey = titleWithKey.Substring(0, titleWithKey.IndexOf("&")).Trim() + parentChild;
                        else
                            titleWithKey = String.Empty;
                    }
                    else
                        titleWithKey = String.Empty;
                }
            }

            //This is really test for the substring that is only the closing bracket 
            if (titleWithKey.Length == 1)
                titleWithKey = String.Empty;

            if (notValid)
                return test;
            else
                return titleWithKey;

        }


        private bool IsNodeValidForUser(List<MenuLevelSecurityGroup> menuLevelSecurityGroups, string key)
        {
            if (!IsNodeValidForHostedEnvironment(key))
                return false;

            // Keys starting "99" skip the group checks but still pass through the hosted check
            // above.
            if (key.StartsWith("99"))
                return true; 

            int level;
            int level2;
            int level3;
            NumberUtilities.MBNumber.ConvertMenuKeyToLevelValues(key, out level, out level2, out level3);

            //NEGATIVE TEST FIRST
            if (!Data.DBFunctions.UserHasAccessToMenu(menuLevelSecurityGroups, level, 0, 0))
                    return false;

            // Access to the top level (level, 0, 0) is required before the exact level triple is
            // checked.
            if (Data.DBFunctions.UserHasAccessToMenu(menuLevelSecurityGroups, level, level2, level3))
                return true;

            return false;

        }

        /// <summary>
        /// Checks Hosted-Specific menu exclusions.
        /// </summary>
        /// <param name="key"></param>
        /// <returns>true if the menu is valid for the current environment; false if invalid</returns>
        private bool IsNodeValidForHostedEnvironment(string key)
        {
            // Keys are compared case-insensitively below.
            if (!Initialization.IsHosted()) { return true; } //we only exclude things in the hosted environment

            // Compare the key with any menus we want to exclude for hosted customers
            if (string.Compare(key, "99-3-4", true) == 0 || string.Compare(key, "7-5-0", true) == 0
                    || string.Compare(key, "7-6-0", true) == 0)
            {
                // For hosted installations, these options need to be excluded 
                //    99-3-4 Activate Conversion Center - we show another menu in hosted environments         
                // 7-5-0 Import Payroll SSN File - Only available in Contractor unhosted with on-prem Payroll         
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Titles come out in file order, after any pruning done by GetMenuData.
        /// </summary>
        internal List<string> GetTitles()
        {
            List<string> titles = new List<string>();
             foreach(TabMenuData menu in this.tabMenuData)
                titles.Add(menu.MainTitle);

             return titles;
        }

        /// <summary>
        /// Returns the stored list itself, so changes by the caller alter the menu data.
        /// </summary>
        internal List<TabMenuNode> GetMenuNodes(string title)
        {
            if(String.IsNullOrEmpty(title))
                return new List<TabMenuNode>();
            else
                return this.FindTabByTitle(title);


        }

        /// <summary>
        /// Unknown keys and null URLs both give an empty string; found URLs are trimmed.
        /// </summary>
        internal string GetURL(string menuNum)
        {
            string url = String.Empty;
            if (!URLs.TryGetValue(menuNum, out url) || url == null)
                return String.Empty;
            return url.Trim();
        }


        /// <summary>
        /// With duplicate titles, the first main menu wins.
        /// </summary>
        private List<TabMenuNode> FindTabByTitle(string title)
        {
            foreach (TabMenuData menu in this.tabMenuData)
            {
                if (menu.MainTitle == title)
                    return (menu.menuNodes);
            }
            return new List<TabMenuNode>();

        }


        /// <summary>
        /// Drops leading, repeated and trailing separators (titles ending "-"); example: "-", "A",
        /// "-", "-", "B", "-" becomes "A", "-", "B".
        /// </summary>
        private List<TabMenuNode> CleanUpSeperators(List<TabMenuNode> list)
        {
            List<TabMenuNode> cleanting = new List<TabMenuNode>();
            bool add = false;

            for(int i = 0; i < list.Count; i++)
            {
                add = false;

                if (list[i].Title.EndsWith("-"))
                {
                    if (cleanting.Count > 0)
                    {
                        if (!cleanting[cleanting.Count - 1].Title.EndsWith("-"))
                        {
                            add = true;
                        }
                    }
                }
                else
                    add = true;


                if (add)
                {
                    cleanting.Add(list[i]);

                    if(i < cleanting.Count)
                    {
                        if(cleanting[i].Children.Count > 0)
                        {
                            cleanting[i].Children = CleanUpSeperators(list[i].Children);
                        }
                    }
                }
            }

            // Only one trailing separator can remain here, since repeats were never added.
            if (cleanting.Count > 0)
            {
                int remove = cleanting.Count - 1;
                int title = remove;

                if (cleanting[remove].Title.EndsWith("-"))
                    cleanting.RemoveAt(title);
            }


            return cleanting;

        }


        private void CreateNewMainMenu(string nodeData)
        {
            // Strips the first and last characters: "[File]" becomes "File".
            string cleanNodeData = nodeData.Substring(1, nodeData.Length - 2);
            this.tabMenuData.Add(new TabMenuData(cleanNodeData));
        }

        /// <summary>
        /// A main menu must already exist, since nodes always go under the last one.
        /// </summary>
        private void AddNewNode(string nodeData)
        {
            if (nodeData.Contains("{"))
                nodeData = this.ParseOutTheURL(nodeData);


            if(!nodeData.StartsWith("\t"))
                this.tabMenuData[this.tabMenuData.Count - 1].AddNode(nodeData);
            else
            {
                if(nodeData.StartsWith("\t\t"))
                    this.tabMenuData[this.tabMenuData.Count - 1].AddGrandchild(nodeData);
                else
                    this.tabMenuData[this.tabMenuData.Count - 1].AddChild(nodeData);
            }


            
        }




        /// <summary>
        /// Example: "Pay{U}%7-1-0" gives title "Pay%7-1-0", url "U" and key "7-1-0".
        /// </summary>
        private string ParseOutTheURL(string nodeData)
        {
            int index1 = nodeData.IndexOf("{");
            int inedex2 = nodeData.IndexOf("}");

            string title = nodeData.Substring(0, index1) + nodeData.Substring(inedex2 + 1);
            string url = nodeData.Substring(index1 + 1, inedex2 - index1 -1); //total location of http}</menunum>
            string movetoMenuData = nodeData.Substring(nodeData.IndexOf("}%") + 2);

            // The first URL seen for a key is kept; later duplicates are ignored.
            if(!this.URLs.Keys.Contains(movetoMenuData))
                this.URLs.Add(movetoMenuData, url);

            return title;

        }


    }

    /// <summary>
    /// One main menu: its title and its top-level nodes, which hold children and grandchildren.
    /// </summary>
    public class TabMenuData
    {
        public string MainTitle{ get; set;}
        public List<TabMenuNode> menuNodes { get; set;}
                
        public TabMenuData(string title)
        {
            this.MainTitle = title;
            this.menuNodes = new List<TabMenuNode>();
        }


        internal void AddNode(string nodeData)
        {
            this.menuNodes.Add(new TabMenuNode(nodeData));
        }

  
        internal void AddChild(string nodeData)
        {
            // With no top-level node yet, the child is dropped.
            if(this.menuNodes.Count > 0)
                this.menuNodes[this.menuNodes.Count - 1].Children.Add(new TabMenuNode(nodeData));
        }


        /// <summary>
        /// Needs a last node that has at least one child; otherwise the index -1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal void AddGrandchild(string nodeData)
        {
            int parentIndex = this.menuNodes.Count -1;
            int index = this.menuNodes[this.menuNodes.Count - 1].Children.Count - 1;
            this.menuNodes[parentIndex].Children[index].Children.Add(new TabMenuNode(nodeData));
        }

    }

}
