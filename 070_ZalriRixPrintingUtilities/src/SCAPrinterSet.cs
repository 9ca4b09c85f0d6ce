using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using System.Drawing.Printing;

namespace ZalriRix.PrintingUtilities
{
   /// <summary>
   /// This class is a collection of SCAPrinterProps.
   /// </summary>
   public class SCAPrinterSet
   {
      /// <summary>
      /// Holds the instance of the printer properties.
      /// </summary>
      static List<SCAPrinterProps>
         propertySets = new List<SCAPrinterProps>();

      private static SCAPrinterSet _printers = null;

      /// <summary>
      /// Gets the current instance of the printer set object.
      /// </summary>
      /// <returns></returns>
      public static SCAPrinterSet GetInst()
      {
         // The instance is created on first use without locking.
         if (_printers == null)
         {
            _printers = new SCAPrinterSet();
         }
         return _printers;
      }

      /// <summary>
      /// Attempts to fill the printer collection with values.
      /// </summary>
      /// <returns></returns>
      public bool PopulatedPrinterCollection()
      {
         bool populated = false;

         if(File.Exists(PathHelper.PrinterDataFile))
            populated = PopulatedPrinterSet(GetInst());

         return populated;
      }
      
      /// <summary>
      /// Attempts to fill the printer collection with values.
      /// </summary>
      /// <returns></returns>
      internal static bool PopulatedPrinterSet(SCAPrinterSet printerSet)
      {
         try
         {
            // Each printer takes exactly ten lines, in a fixed order. A record cut short leaves a
            // null line, and parsing it throws, which goes to the catch below.
            using (StreamReader sr = new StreamReader(PathHelper.PrinterDataFile, Encoding.Default))
            {
               SCAPrinterProps printer = null;
               string line;

               while ((line = sr.ReadLine()) != null)
               {
                  printer = new SCAPrinterProps(line);
                  printer.defaultSize = sr.ReadLine();
                  printer.defaultTray = sr.ReadLine();
                  printer.defaultResolution = sr.ReadLine();
                  printer.PaperSizes = GetProps(sr.ReadLine());
                  printer.Trays = GetProps(sr.ReadLine());
                  printer.Resolutions = GetProps(sr.ReadLine());
                  printer.CanDuplex = GetPropValue(sr.ReadLine());
                  printer.SourceKinds = CreateDictionary(sr.ReadLine());
                  printer.PaperKinds = CreateDictionary(sr.ReadLine());
                  printerSet.AddProperties(printer);
               }
            }

            return true;
         }
         catch
         {
            //Catch any error!  The file couldn't be read.
            printerSet.Clear();
            return false;
         }
      }

      static List<string> GetProps(string data)
      {
         // Empty entries, such as the one after a trailing tab, are dropped.
         string[] temp = data.Split(char.Parse("\t"));
         List<string> returnList = new List<string>();

         foreach (string s in temp)
         {
            if (s.Length > 0)
            {
               returnList.Add(s);
            }
         }

         return returnList;
      }

      private static bool GetPropValue(string data)
      {
         return data.ToLower() == "true" ? true : false;
      }

      private static Dictionary<string, string> CreateDictionary(string data)
      {
         Dictionary<string, string> returnValue = new Dictionary<string, string>();
         string DELIM = Convert.ToString('¥');
         // Entries are separated by "¥" and each holds "key<TAB>value". An entry with no tab, or a
         // duplicate key, throws.
         string[] properties = data.Split(char.Parse(DELIM), StringSplitOptions.RemoveEmptyEntries);

         string key = string.Empty;
         string value = string.Empty;

         for (int i = 0; i < properties.Length; i++)
         {
            key = properties[i].Substring(0, properties[i].IndexOf("\t"));
            value = properties[i].Substring(properties[i].IndexOf("\t") + 1);
            returnValue.Add(key, value);
         }

         return returnValue;
      }

      /// <summary>
      /// Adds a printer to the current set of printers.
      /// </summary>
      /// <param name="props">The printer properties to add.</param>
      public void AddProperties(SCAPrinterProps props)
      {
         propertySets.Add(props);
      }

      /// <summary>
      /// Gets the printer properties of a printer given its name.
      /// </summary>
      /// <param name="name">The name of the printer to look for.</param>
      /// <returns></returns>
      public SCAPrinterProps GetProperties(string name)
      {
         foreach (SCAPrinterProps printerProp in propertySets)
         {
            // Names are compared exactly, including case. If no printer matches, the result is
            // null.
            if (printerProp.Name == name)
            {
               return printerProp;
            }
         }

         return null;
      }

      /// <summary>
      /// Gets all printer properties.
      /// </summary>
      public List<SCAPrinterProps> GetAllPropertySets()
      {
         // This returns the live list, so any change a caller makes to it changes the set.
         return propertySets;
      }

      /// <summary>
      /// Clears out the printer set.
      /// </summary>
      internal void Clear()
      {
         // This replaces the list instead of emptying it, so a list returned earlier by
         // GetAllPropertySets keeps its old entries.
         propertySets = new List<SCAPrinterProps>();
      }
   }
}
