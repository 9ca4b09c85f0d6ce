using System.Collections.Generic;
using System.Drawing.Printing;

namespace ZalriRix.PrintingUtilities
{
   /// <summary>
   /// This class holds information about a specific printer.
   /// </summary>
   public class SCAPrinterProps
   {
      public Dictionary<string, string> PaperKinds;
      public Dictionary<string, string> SourceKinds;

      public string defaultSize = string.Empty;
      public string defaultTray = string.Empty;
      public string defaultResolution = string.Empty;
      public string customResolution = string.Empty;

      /// <summary>
      /// Gets or sets the name of the printer.
      /// </summary>
      public string Name { get; set; }

      /// <summary>
      /// Gets or sets a list of paper sizes available for the printer.
      /// </summary>
      public List<string> PaperSizes { get; set; }

      /// <summary>
      /// Gets or sets a list of paper trays available for the printer.
      /// </summary>
      public List<string> Trays { get; set; }

      /// <summary>
      /// Gets or sets a list of paper resolutions available for the printer.
      /// </summary>
      public List<string> Resolutions { get; set; }

      /// <summary>
      /// Gets or sets if the printer can print duplex (print to both sides of the paper).
      /// </summary>
      public bool CanDuplex { get; set; }

      /// <summary>
      /// Default constructor.
      /// </summary>
      public SCAPrinterProps()
      {
      }

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="name">Name of the printer.</param>
      public SCAPrinterProps(string name)
      {
         Name = name;
         PaperSizes = new List<string>();
         Trays = new List<string>();
         Resolutions = new List<string>();
         PaperKinds = new Dictionary<string, string>();
         SourceKinds = new Dictionary<string, string>();
      }

      /// <summary>
      /// Gets the unique paper kind identification given a textual description of the paper kind (i.e. PaperA1, PaperA2, etc).
      /// </summary>
      /// <param name="PaperName">The textual description of the paper kind.</param>
      /// <returns>A unique paper kind identification.</returns>
      public string GetPaperKind(string PaperName)
      {
         string kind = string.Empty;
         // This returns null when the name is not present, not the initial empty string.
         PaperKinds.TryGetValue(PaperName, out kind);
         
         return kind;
      }

      /// <summary>
      /// Gets the unique paper source kind given a textual description of the paper source kind (i.e. Upper, Middle, Auto Select, Fax, etc).
      /// </summary>
      /// <param name="SourceName">The textual description of the paper source kind.</param>
      /// <returns>A unique paper source kind id.</returns>
      public string GetPaperSourceKind(string SourceName)
      {
         string kind = string.Empty;
         // This returns null when the source name is not present.
         SourceKinds.TryGetValue(SourceName, out kind);

         return kind;
      }
   }
}
