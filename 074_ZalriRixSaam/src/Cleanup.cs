/*
 * Closes the databases and company lock, then ends the process with exit code zero.
 */
using System;

using ZalriRix.DB;

namespace ZalriRix.Saam
{
    class Cleanup
    {
        public static void Close_Program()
        {
            CBFunctions.Dbs_Cls_All();
            CBFunctions.CloseLckCmp();
            CBFunctions.CloseCodeBase();
            // Environment.Exit ends the process, so no caller continues past Close_Program.
            Environment.Exit(0);
        }
    }
}
