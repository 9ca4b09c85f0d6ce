using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Printing;
using System.Windows;
using ZalriRix.MasterBuilder.IO;
namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Printer Properties for each Printer
    /// </summary>
    public class PrinterProps
    {
        /// <summary>
        /// These defaults are filled only by AddPrinter; a PrinterProps made with the parameterless
        /// constructor keeps them empty until set elsewhere.
        /// </summary>
        public string defaultSize = string.Empty;
        public string defaultTray = string.Empty;
        public string defaultResolution = string.Empty;
        public string customResolution = string.Empty;
        public Dictionary<string, string> PaperKinds;
        public Dictionary<string, string> SourceKinds;

        /// <summary>
        /// Leaves Name, the lists and both dictionaries null, so callers must assign them before
        /// using GetPaperKind, GetPaperSourceKind or AddPrinter-style adds.
        /// </summary>
        public PrinterProps()
        {

        }
        
        /// <summary>
        /// Constructor to create the set of properties for a particular printer
        /// </summary>
        /// <param name="name">The printer name</param>
        public PrinterProps(string name)
        {
            this.Name = name;
            PaperSizes = new List<string>();
            Trays = new List<string>();
            Resolutions = new List<string>();
            PaperKinds = new Dictionary<string, string>();
            SourceKinds = new Dictionary<string, string>();
        }

        /// <summary>
        /// gets the kind of the paper
        /// </summary>
        /// <param name="PaperName"></param>
        /// <returns></returns>
        public string GetPaperKind(string PaperName)
        {
            string PaperKind = string.Empty;
            // TryGetValue overwrites the local with null when the name is missing, so an unknown
            // paper name returns null, not an empty string.
            PaperKinds.TryGetValue(PaperName,out PaperKind);
            return PaperKind;
        }
        /// <summary>
        /// gets the paper source kind for the given source
        /// </summary>
        /// <param name="SourceName">Paper source</param>
        /// <returns>Kind of source</returns>
        public string GetPaperSourceKind(string SourceName)
        {
            string SourceKind = string.Empty;
            // As with paper kinds, an unknown source name returns null rather than an empty
            // string.
            SourceKinds.TryGetValue(SourceName, out SourceKind);
            return SourceKind;
        }


        /// <summary>
        /// Gets or sets the printer name. This is the name as reported by Windows.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the paper sizes that are supported by the printer.
        /// </summary>
        public List<string> PaperSizes { get; set; }
        /// <summary>
        /// Gets or sets the printer trays names that are supported by the printer.
        /// </summary>
        public List<string> Trays { get; set; }
        /// <summary>
        /// Gets or sets the list of resolution names that the printer supports.
        /// </summary>
        public List<string> Resolutions { get; set; }
        /// <summary>
        /// Gets or sets a value indicating if the printer can do its own duplexing.
        /// </summary>
        public bool CanDuplex { get; set; }

    }
    /// <summary>
    /// Class to hold a list of printer properties
    /// </summary>
    public class PrinterSet
    {
        /// <summary>
        /// Static, so every PrinterSet instance shares one list; Clear replaces it for all of them.
        /// </summary>
        private static List<PrinterProps> propertySets = new List<PrinterProps>();


        /// <summary>
        /// Lazily created without locking, so the first call should come from a single thread.
        /// </summary>
        private static PrinterSet _printers = null;
        /// <summary>
        /// Gets the instance of printer set
        /// </summary>
        /// <returns></returns>
        public static PrinterSet GetInst()
        {
            if (_printers == null)
            {
                _printers = new PrinterSet();
            }
            return _printers;
        }
        /// <summary>
        /// Populates the Printer Set
        /// </summary>
        public void Populate()
        {
            // A saved per-user file takes priority; only when none exists is the default printer
            // read directly.
            if (FileIO.Exist(ZalriRix.PathUtilities.PathHelper.PrinterDataFile(GlobalConstants.CurUsr)))
            {
                FileIO.PopulatePrinterSet(GetInst());
            }
            else
            {
                // Nothing to start from so add the defaults

                using (PrintDocument PDoc = new PrintDocument())
                {
                    AddPrinter(PDoc.PrinterSettings.PrinterName);
                }
            }
        }
        /// <summary>
        /// Adds a printer to the set of printers
        /// </summary>
        /// <param name="printerName">Name of the printer</param>
        /// <returns>Returns false if we couldn't add the properties for the printer</returns>
        public bool AddPrinter(string printerName)
        {
            bool ret = true;

            PrinterProps ps = new PrinterProps(printerName);
            // Assigning PrinterName below can throw for an unknown or unavailable printer, which
            // the catch turns into a false return without adding anything.
            PrinterSettings settings = new PrinterSettings();
            try
            {

                settings.PrinterName = printerName;

                foreach (PaperSize size in settings.PaperSizes)
                {
                    ps.PaperSizes.Add(size.PaperName);
                    // Names can repeat in the driver's list; the list keeps duplicates but the
                    // dictionary keeps only the first kind for each name.
                    if (!ps.PaperKinds.ContainsKey(size.PaperName))
                        ps.PaperKinds.Add(size.PaperName, size.Kind.ToString());
                }
                foreach (PaperSource tray in settings.PaperSources)
                {
                    ps.Trays.Add(tray.SourceName);
                    if (!ps.SourceKinds.ContainsKey(tray.SourceName))
                        ps.SourceKinds.Add(tray.SourceName, tray.Kind.ToString());
                }
                foreach (PrinterResolution res in settings.PrinterResolutions)
                {
                    // Custom resolutions have no meaningful kind name, so they are stored by size,
                    // e.g. X 600 and Y 300 give "600x300".
                    if (res.Kind.ToString().ToUpper() == "CUSTOM")
                    {
                        ps.Resolutions.Add(res.X.ToString() + "x" + res.Y.ToString());
                    }
                    else
                    {
                        ps.Resolutions.Add(res.Kind.ToString());
                    }
                }
                ps.CanDuplex = settings.CanDuplex;
                //Storing the Printers default settings
                ps.defaultSize = settings.DefaultPageSettings.PaperSize.PaperName.ToString();
                ps.defaultTray = settings.DefaultPageSettings.PaperSource.SourceName.ToString();
                ps.defaultResolution = settings.DefaultPageSettings.PrinterResolution.Kind.ToString();
                // A custom default keeps "Custom" in defaultResolution and its size in
                // customResolution, matching the "600x300" form used in Resolutions.
                if (ps.defaultResolution.ToUpper() == "CUSTOM")
                {
                    string x = settings.DefaultPageSettings.PrinterResolution.X.ToString();
                    string y = settings.DefaultPageSettings.PrinterResolution.Y.ToString();
                    ps.customResolution = x + "x" + y;
                }
                // Added only after every property was read, so a failure part-way leaves the set
                // unchanged.
                propertySets.Add(ps);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                ret = false;
            }
            
            return ret;
        }

        /// <summary>
        /// Add the properties to the set
        /// </summary>
        /// <param name="props">The properties to add</param>
        public void AddProperties(PrinterProps props)
        {
            // Names are compared ignoring case, so "HP" and "hp" count as the same printer and the
            // later one is dropped; a null Name would throw here.
            if (propertySets.Find(x => x.Name.ToUpper() == props.Name.ToUpper()) == null)
                propertySets.Add(props);
        }

        /// <summary>
        /// Gets the set of printer properties for 
        /// </summary>
        /// <param name="name">The printer name</param>
        /// <returns>The printer properties</returns>
        public PrinterProps GetProperties(string name)
        {
            
            foreach (PrinterProps props in propertySets)
            {
                // Unlike AddProperties this match is case-sensitive, so a name differing only in
                // case returns null.
                if (props.Name == name)
                    return props;
            }
            return null;
        }

        /// <summary>
        /// Gets all property sets in the set
        /// </summary>
        /// <returns></returns>
        public List<PrinterProps> GetAllPropertySets()
        {
            // Returns the shared list itself, so callers' changes alter the set directly.
            return propertySets;
        }

        /// <summary>
        /// Saves the set of printer properties
        /// </summary>
        public void Save()
        {
            FileIO.SavePrinterSet(GetInst());
        }
         /// <summary>
        /// clears the set of printer properties
        /// </summary>
        internal void Clear()
        {
            // Assigns a new list, so lists already returned by GetAllPropertySets keep the old
            // entries.
            propertySets =new List<PrinterProps>();
        }
    }
}
