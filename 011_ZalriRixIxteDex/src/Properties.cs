/*
 * Gives the fixed vendor code and finds the forms program's install folder by checking the Program
 * Files folders from the environment.
 */
using System;
using System.IO;

namespace ZalriRix.IxteDex
{
    public static class Properties
    {
        public static string GetVendorCode()
        {
            return "SMB029";
        }

        /// <summary>
        /// Checks ProgramFiles first, then ProgramFiles(x86) when that variable exists. If neither
        /// folder exists the result stays empty, and ProgramLauncher's constructor throws if given
        /// that empty value.
        /// </summary>
        public static void GetBratalinApplicationFolder( out string pathToBratalinApp )
        {
            pathToBratalinApp = string.Empty;

            string programFiles = Environment.GetEnvironmentVariable( "ProgramFiles" );
            string programFilesx86 = Environment.GetEnvironmentVariable( "ProgramFiles(x86)" );

            if ( Directory.Exists( programFiles + @"\Bratalin Software\Bratalin Forms\SMB" ) )
            {
                pathToBratalinApp = programFiles + @"\Bratalin Software\Bratalin Forms\SMB";
            }
            else
            {
                if ( programFilesx86 != null )
                {
                    if ( Directory.Exists( programFilesx86 + "\\Bratalin Software\\Bratalin Forms\\SMB" ) )
                    {
                        pathToBratalinApp = programFilesx86 + @"\Bratalin Software\Bratalin Forms\SMB";
                    }
                }
            }
        }
    }
}
