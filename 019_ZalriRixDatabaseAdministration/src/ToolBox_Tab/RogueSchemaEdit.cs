/*
 * Holds one audited schema change as plain properties: an ID, when and by whom, from which machine
 * and application, the schema, object type and name, the action and the statement text.
 */
using System;

namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    internal class RogueSchemaEdit
    {
        public long ID { get; set; }
        public DateTime Modified { get; set; }
        public string User { get; set; }
        public string ClientMachine { get; set; }
        public string Application { get; set; }
        public string SchemaName { get; set; }
        public string ObjectType { get; set; }
        public string ObjectName { get; set; }
        public string Action { get; set; }
        public string Statement { get; set; }
    }
}
