using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.Data
{
    internal partial class DBFunctions
    {
        // The description cache of Dbs_Red_Dsc. A grid fill starts and ends it with
        // SetBuffer.StartBuffer / SetBuffer.EndBuffer; while it is on, each description read is kept
        // under its table name joined to the search string, and read back from here.
        private static bool BufferOn_Dbs_Red_Dsc;
        private static Dictionary<string, string> QuickKey = new Dictionary<string, string>();
    }
}
