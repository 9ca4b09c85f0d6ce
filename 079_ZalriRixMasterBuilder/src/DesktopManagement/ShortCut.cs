/*
 * Holds one workflow shortcut block: its menu reference and key, display text, subtext, optional
 * company name, screen location and state flags. Its constructors build it from separate parsed
 * fields, from one delimited string ending in a menu reference, from another shortcut, or from
 * just a reference and original text. The parsing constructors store the 9-5-99 reference as
 * 9-5-0, and they wrap display text for the form's font and DPI unless a fixed layout applies.
 */
#region Using

using System.Drawing;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;

#endregion Using

namespace ZalriRix.MasterBuilder.DesktopManagement
{
    /// <summary>
    /// The ShortCut class is used to keep store the data for the 'Shortcut' part of the Workflow.
    /// </summary>
    internal class ShortCut
    {
        #region Public Properties

        public string MenuRef { get; set; }

        public string MenuKey { get; set; }

        public string Text { get; set; }

        public string OriginalText { get; set; }

        public string Subtext { get; set; }

        public string Company { get; set; }

        public Point Location { get; set; }

        public bool IsDrag { get; set; }

        public int ID { get; set; }

        public bool IsDeletable { get; set; }

        public bool IsExternal { get; set; }

        public bool IsHidden { get; set; }

        public bool IsQuery { get; set; }
        #endregion Public Properties

        #region Constructor

        public ShortCut()
        {
            IsDrag = false;
            IsDeletable = false;
            IsHidden = false;
        }

        /// <summary>
        /// Copies every property; Point is a value type and strings are immutable, so later changes
        /// to one shortcut don't reach the other.
        /// </summary>
        public ShortCut(ShortCut sc)
        {
            MenuRef = sc.MenuRef;
            Location = sc.Location;
            IsDrag = sc.IsDrag;
            IsDeletable = sc.IsDeletable;
            ID = sc.ID;
            Text = sc.Text;
            OriginalText = sc.OriginalText;
            Subtext = sc.Subtext;
            IsExternal = sc.IsExternal;
            Company = sc.Company;
            IsQuery = sc.IsQuery;
            MenuKey = sc.MenuKey;
            IsHidden = sc.IsHidden;
        }

        /// <summary>
        /// x and y go through int.Parse, so non-numeric coordinates throw FormatException.
        /// </summary>
        public ShortCut(string text, string x, string y, string menuRef, int id, string subtext, string original, string menuKey, bool isQuery)
        {
            // The database name becomes Company only for the takeoff reference or for a query
            // whose key carries the CHR165 marker; each & is doubled so it shows as a literal
            // ampersand in control text.
            if (menuRef == "9-5-99" || (isQuery && menuKey.EndsWith(MBString.CHR165)))
                Company = DatabaseConnection.singleton.Database.Name.Replace("&","&&");
            else
                Company = string.Empty;

            if (menuRef == "9-5-99") //takeoff shares its base menu, but gets a second shortcut.
                MenuRef = "9-5-0";
            else
                MenuRef = menuRef;
            // The marker is tested above before it is stripped here, so the stored key never
            // contains it.
            MenuKey = menuKey.Replace(MBString.CHR165, "");
            IsQuery = isQuery;
            Location = new Point(int.Parse(x), int.Parse(y));
            IsDrag = false;
            IsDeletable = false;
            IsExternal = false;
            ID = id;
            Subtext = subtext;
            Text = MBString.WrapShortcutText(text, GlobalConstants.FormFont, GlobalConstants.dpiFactor);
            if (string.IsNullOrEmpty(original))
                OriginalText = Text;
            else
                OriginalText = original;
            IsHidden = false;
        }


        /// <summary>
        /// Parses text/menuRef, split at the last '/', so external data must contain a '/'. For
        /// internal data the text starts two characters after the first '-': 'A-1Name/9-1-0' yields
        /// text 'Name' and menuRef '9-1-0'. Internal data with no '-' or no '/' past index 0 sets
        /// nothing but defaults.
        /// </summary>
        public ShortCut(string data, Point point, int id, bool isExternal)
        {
            var pos = data.LastIndexOf("/");
            if (isExternal)
            {
                CreateShortcut(data.Substring(0, pos), point, data.Substring(pos + 1), id, isExternal);
            }
            else
            {
                var breakIndex = data.IndexOf("-") + 1;
                if (pos > 0 && breakIndex > 0)
                {
                    var menuRef = data.Substring(pos + 1);
                    if ("9-5-99" == menuRef) //takeoff shares its base menu, but gets a second shortcut.
                        CreateTakeoffShortcut(data.Substring(0, pos), point, id);
                    else
                    CreateShortcut(data.Substring(breakIndex + 1, pos - breakIndex - 1),
                                                 point, menuRef, id, isExternal);
                }
            }
        }

        /// <summary>
        /// Text, Location and the other fields keep their defaults.
        /// </summary>
        public ShortCut(string menuRef, string originalText)
        {
            MenuRef = menuRef;
            OriginalText = originalText;
            IsDrag = false;
            IsDeletable = false;
            IsHidden = false;
        }
        #endregion Constructor

        #region Private Helper Methods

        /// <summary>
        /// Company, MenuKey and IsQuery are not set here, so they keep their defaults.
        /// </summary>
        private void CreateShortcut(string data, Point point, string menuRef, int id, bool isExternal)
        {
            MenuRef = menuRef;
            Location = point;
            IsDrag = false;
            ID = id;
            //some text should not be wrapped so that the text is not split to another line e.g. (click here to add/update parts)
            if (menuRef == "9-6-0")
                Text = "Add Parts/\r\nUpdate Prices";
            else if (menuRef == "11-2-0")
                Text = "Work Orders/\r\nInvoices/\r\nCredits";
            else
                Text = MBString.WrapShortcutText(data, GlobalConstants.FormFont, GlobalConstants.dpiFactor);
            // OriginalText and Subtext both start as the final display text, fixed or wrapped.
            OriginalText = Text;
            Subtext = Text;
            IsExternal = isExternal;
            IsHidden = false;
        }

        /// <summary>
        /// data is passed by ref to Str_Nxt_Stx, whose return value becomes Subtext, so Text is
        /// wrapped from whatever that call leaves in data.
        /// </summary>
        private void CreateTakeoffShortcut(string data, Point point, int id)
        {
            MenuRef = "9-5-0";
            Location = point;
            IsDrag = false;
            ID = id;
            //12Step#xxx_Create_Estimate_for_xxx_x-9-2-0/9-5-99
            Subtext = MBString.Str_Nxt_Stx(ref data, "-").Trim();

            if(Subtext.StartsWith(MBString.CHR165))            
                Subtext = Subtext.Substring(1);

            Text = MBString.WrapShortcutText(data.Trim(), GlobalConstants.FormFont, GlobalConstants.dpiFactor);
            OriginalText = Text;
            IsExternal = false;
            IsHidden = false;
        }

        #endregion Private Helper Methods
    }
}
