using System;
using System.Collections.Generic;

namespace Bratalin
{
    /// <summary>
    /// Quick and easy access to the run time's command line.
    /// </summary>
    internal class CommandLine
    {
        private CommandLine(){}  // static interface only


        /// <summary>
        /// Returns <c>true</c> if the indicated switch is on, <c>false</c> if not.
        /// </summary>
        /// <param name="p_sSwitch">switch name including leading control character</param>
        public static bool Contains(string p_sSwitch)
        {
            // Element 0 is the program path, so it is tested against the switch as well.
            string[] args = Environment.GetCommandLineArgs();
            foreach (string arg in args)
            {
                // Prefix match: "-i" also matches "-install", so switches that share a prefix
                // cannot be told apart.
                if (arg.StartsWith(p_sSwitch, StringComparison.CurrentCultureIgnoreCase))
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Returns value of the requested switch or <c>defaultValue</c> if not found.
        /// </summary>
        /// <param name="p_sSwitch">switch name including leading control character</param>
        /// <param name="defaultValue">to be returned if switch not present</param>
        public static string GetValue(string p_sSwitch, string defaultValue = "")
        {
            string[] args = Environment.GetCommandLineArgs();
            foreach (string arg in args)
            {
                // The first matching argument wins; the value is whatever follows the switch name,
                // for example "-v5555" with "-v" gives "5555".
                if (arg.StartsWith(p_sSwitch, StringComparison.CurrentCultureIgnoreCase))
                    return arg.Substring(p_sSwitch.Length);
            }
            return defaultValue;
        }


        /// <summary>
        /// Return a list of one or two-character switches on the command line.
        /// Example, returns: -i.
        /// </summary>
        public static List<string> GetKeys()
        {
            string[] args = Environment.GetCommandLineArgs();
            List<string> list = new List<string>();
            foreach (string arg in args)
            {
                // Only arguments starting with a dash count, and each is cut to at most two
                // characters, so "-install" yields "-i" and a lone "-" stays "-".
                if (arg.StartsWith("-"))
                    list.Add(arg.Substring(0, Math.Min(2, arg.Length)));
            }
            return list;
        }
    }
}
