// Stand-in for Windows' netsh.exe on a machine without it, for the firewall rules the programs keep:
// "advfirewall firewall add rule name=N key=value ...", "show rule name=N [verbose]" and
// "delete rule name=N", with netsh's exit codes (0 done, 1 no such rule). Rules are kept as one file
// each (its key=value pairs, one a line) under the common application data folder, Netsh/advfirewall.
// Nothing is filtered: this machine's own firewall is not touched.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Netsh
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string[] words = args.Select(a => a.ToLowerInvariant()).ToArray();
            if (words.Length < 4 || words[0] != "advfirewall" || words[1] != "firewall" || words[3] != "rule")
            {
                Console.WriteLine("The following command was not found: " + string.Join(" ", args) + ".");
                return 1;
            }
            var values = new List<KeyValuePair<string, string>>();
            foreach (string arg in args.Skip(4).Where(a => a.Contains("=")))
                values.Add(new KeyValuePair<string, string>(arg.Substring(0, arg.IndexOf('=')).ToLowerInvariant(), arg.Substring(arg.IndexOf('=') + 1)));
            string name = values.Where(v => v.Key == "name").Select(v => v.Value).FirstOrDefault();
            if (name == null)
            {
                Console.WriteLine("A specified value is not valid: name is required.");
                return 1;
            }
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Netsh", "advfirewall");
            string file = Path.Combine(folder, string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == '\\' ? '_' : c)) + ".rule");
            switch (words[2])
            {
                case "add":
                    Directory.CreateDirectory(folder);
                    File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
                    Console.WriteLine("Ok.");
                    return 0;
                case "show":
                    if (!File.Exists(file))
                        break;
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string key = line.Substring(0, line.IndexOf('='));
                        if (key == "name" || words.Contains("verbose"))
                            Console.WriteLine(((key == "name" ? "Rule Name" : char.ToUpperInvariant(key[0]) + key.Substring(1)) + ":").PadRight(38) + line.Substring(line.IndexOf('=') + 1));
                    }
                    Console.WriteLine("Ok.");
                    return 0;
                case "delete":
                    if (!File.Exists(file))
                        break;
                    File.Delete(file);
                    Console.WriteLine("Deleted 1 rule(s).");
                    Console.WriteLine("Ok.");
                    return 0;
                default:
                    Console.WriteLine("The following command was not found: " + string.Join(" ", args) + ".");
                    return 1;
            }
            Console.WriteLine("No rules match the specified criteria.");
            return 1;
        }
    }
}
