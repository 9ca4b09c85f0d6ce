/*
 * Gives line-based INI access that rereads the whole file on every call and keeps nothing but the
 * path between calls. A read scans the lines, tracks the most recent section header and returns
 * the first matching key. A write loads all lines and either rewrites a matching key in place or
 * inserts a new line after the section's last non-blank line, appending the section at the end
 * when it is absent. In every case it then writes the whole file back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ini
{
    /// <summary>
    /// Reads and writes one value of an INI file ("[SECTION]" lines, then "Key=Value" lines).
    /// Section and key names match without regard to case; a missing file, section or key reads
    /// as "". Writing adds the section or key when it is missing.
    /// </summary>
    public class IniFile
    {
        private readonly string path;

        public IniFile(string iniPath)
        {
            path = iniPath;
        }

        public string IniReadValue(string section, string key)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return "";
            string current = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                // Lines before the first header have a null current section, so their keys match
                // no non-null section name.
                if (line.StartsWith("[") && line.EndsWith("]")) { current = line.Substring(1, line.Length - 2).Trim(); continue; }
                int eq = line.IndexOf('=');
                // eq > 0 demands a non-empty key part, and the value is everything after the first
                // '=', so "url=a=b" reads as "a=b".
                if (eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(eq + 1).Trim();
            }
            return "";
        }

        public void IniWriteValue(string section, string key, string value)
        {
            List<string> lines = File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
            string current = null;
            int sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    // sectionEnd starts just past the header, so a section with no keys gets the
                    // new key right under it; if the header appears again, the later occurrence
                    // resets the position.
                    if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase)) sectionEnd = i + 1;
                    continue;
                }
                if (!string.Equals(current, section, StringComparison.OrdinalIgnoreCase)) continue;
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    // The rewritten line takes the key's spelling from the argument and drops any
                    // spacing around '='.
                    lines[i] = key + "=" + value;
                    File.WriteAllLines(path, lines);
                    return;
                }
                // Blank lines don't move sectionEnd. Example: for "[A]", "x=1", "", "[B]", adding
                // y to A gives sectionEnd 1, then 2, so y is inserted at index 2, before the blank
                // line.
                if (line.Length > 0) sectionEnd = i + 1;
            }
            if (sectionEnd < 0)
            {
                // For a missing file the list is empty, so the header and the key form the whole
                // new file.
                lines.Add("[" + section + "]");
                sectionEnd = lines.Count;
            }
            lines.Insert(sectionEnd, key + "=" + value);
            File.WriteAllLines(path, lines);
        }
    }
}
