/*
 * Holds field values by name for Assembler. Subclasses fill it through SetData, and lookups of
 * absent fields return an empty string instead of failing.
 */
using System.Collections.Generic;

namespace ZalriRix.IxteDex
{
    public class AssemblerMap
    {
        private Dictionary<string, string> map = new Dictionary<string, string>();

        protected void SetData( string fieldName, string value )
        {
            // The indexer overwrites, so setting the same field twice keeps the last value.
            map[fieldName] = value;
        }
        
        public string GetData( string key )
        {
            string value = string.Empty;

            if ( map.TryGetValue( key, out value ) )
            {
                return value;
            }

            // A missing field reads as empty, so Assembler still writes that column.
            return string.Empty;
        }
    }
}
