using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace ZalriRix.Sara
{
    /// <summary>
    /// Switches are kept in a StringDictionary, so names are case-insensitive. The first value
    /// given for a name wins and later repeats are ignored.
    /// </summary>
    public class Arguments
    {
        public Arguments(string[] Args)
        {
            Parameters = new StringDictionary();
            // Only a leading "/" marks a parameter. Remover strips one optional quote at each end
            // of a value, so 'value 1' becomes value 1.
            Regex Spliter = new Regex(@"^/", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Regex Remover = new Regex(@"^['""]?(.*?)['""]?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            string Parameter = null;
            string[] Parts;
            
            // Valid parameters forms:
            // {-,/}Param
            // {-,/}Param:Value
            // {-,/}Param=Value
            // Examples: 
            // /Param /Param2 /Param3:"Test-:-work" /Param4=happy -Param5 'value 1' "value 2"
            foreach(string Txt in Args)
            {
                // "/Report" splits into "" and "Report" (two parts), and "/Report:X" gives the
                // name "Report:X". A token without a leading "/" stays whole (one part) and
                // becomes the value of the pending parameter.
                Parts = Spliter.Split(Txt,3);
                switch(Parts.Length)
                {
                    // Found a value (for the last parameter found (space separator))
                    case 1:
                        // A value with no pending parameter is ignored.
                        if(Parameter != null)
                        {
                            if(!Parameters.ContainsKey(Parameter))
                            {
                                Parts[0] = Remover.Replace(Parts[0], "$1");
                                Parameters.Add(Parameter, Parts[0]);
                            }
                            Parameter=null;
                        }
                        break;
                        // Found a parameter to add or set, so a previous parameter become a simple switch
                    case 2:
                        // A parameter followed directly by another becomes a switch with an empty
                        // value.
                        if (Parameter != null && !Parameters.ContainsKey(Parameter))
                            Parameters.Add(Parameter, "");
                        Parameter = Parts[1];
                        break;
                        // Found full parameter, so a previous parameter become a simple switch
                    case 3:
                        if (Parameter != null && !Parameters.ContainsKey(Parameter))
                            Parameters.Add(Parameter, "");
                        Parameter = Parts[1];
                        // remove possible enclosing " or ' from value and add it  
                        if(!Parameters.ContainsKey(Parameter))
                        {
                            Parts[2] = Remover.Replace(Parts[2], "$1");
                            Parameters.Add(Parameter, Parts[2]);
                        }
                        Parameter=null;
                        break;
                }
            }
            // Add last parameter
            if (Parameter != null && !Parameters.ContainsKey(Parameter)) 
                Parameters.Add(Parameter, "");
        }

        /// <summary>
        /// Check if a certain Parameter exists
        /// </summary>
        public bool ContainsParameter(string parameter)
        {
            if (Parameters.ContainsKey(parameter))
                return true;

            return false;
        }

        /// <summary>
        /// Get the value of a certain parameter
        /// </summary>
        public string this[string Param]
        {
            get
            {
                // Returns null for a name that was not given.
                return (Parameters[Param]);
            }
        }

        /// <summary>
        /// the list of arguments
        /// </summary>
        private StringDictionary Parameters;
    }

}
