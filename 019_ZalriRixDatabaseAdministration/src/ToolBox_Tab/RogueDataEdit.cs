/*
 * Holds one audited data change as plain properties: the table and record, the action, who made
 * it, from which machine and application, when, and the column values before and after as
 * name-to-value maps.
 */
using System;
using System.Collections.Generic;

namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    internal class RogueDataEdit
    {
        public string Table { get; set; }
        public long AuditID { get; set; }
        public string RecordID { get; set; }
        public string Action { get; set; }
        public string User { get; set; }
        public string ClientMachine { get; set; }
        public string Application { get; set; }
        public DateTime Modified { get; set; }
        public Dictionary<string, string> BeforeAction { get; set; }
        public Dictionary<string, string> AfterAction { get; set; }
    }
}
