/*
 * Loads vendor install entries from an embedded tab-separated resource into a static dictionary
 * keyed by vendor code, and looks up an entry's app directory path. Load reads the resource line
 * by line, skips lines starting with "//", parses the rest and adds a line only when its vendor
 * code does not already map to a non-empty path. Lookup returns "" for an unknown code, so nothing
 * is found until Load has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Xml.Serialization;

namespace ErrorReport
{
    internal class InstallAppDir
    {
        public string VendorCode { get; set; }
        public string InstallerName { get; set; }
        public string AppDirPath { get; set; }

        public InstallAppDir()
        {

        }
        /// <summary>
        /// The line needs at least three tab-separated fields (vendor code, installer name, path),
        /// or indexing throws IndexOutOfRangeException; any further fields are ignored.
        /// </summary>
        public InstallAppDir(string line)
        {
            string[] tr = line.Split('\t');
            VendorCode = tr[0];
            InstallerName = tr[1];
            AppDirPath = tr[2];
        }



    }

    public class InstallAppDirs
    {
        static internal Dictionary<string, InstallAppDir> InstallDict {get;set;}= new Dictionary<string, InstallAppDir>();

        static public void Load()
        {
            using (StringReader sr = new StringReader( Properties.Resources.InstallIni))
            {
                while (sr.ReadLine() is var temp && temp != null)
                {
                    if (!temp.StartsWith("//"))
                    {
                        InstallAppDir iad = new InstallAppDir(temp);
                        if(Lookup(iad.VendorCode)=="")
                            InstallDict.Add(iad.VendorCode, iad);

                    }

                }

            }
            return;
        }
        static public string Lookup(string vendorCode)
        {
            InstallAppDir result = new InstallAppDir();
            if (InstallDict.TryGetValue(vendorCode, out result))
            {
                return result.AppDirPath;
            }
            else
                return "";
        }
    }
}
