/*
 * Stores field-name-to-value pairs that subclasses fill through SetData; GetData returns an empty
 * string for any name never set.
 */
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.EFT
{
    public class AssemblerMap
    {
        private Dictionary<string,string> map = new Dictionary<string, string>();

        public AssemblerMap()
        {        
        }

        protected void SetData(string fieldName, string value)
        {
            // Dictionary.Add throws if the same field name is set twice.
            map.Add(fieldName, value);
        }

        public string GetData(string key)
        {
            string val=string.Empty;
            if (map.TryGetValue(key, out val))
                return val;
            else
                return string.Empty;
        }
    }   
}
