/*
 * Separates tagged property lines from the SQL text in a support script file.
 * GetScriptPropertiesFromFile reads the file line by line and fills a fresh ScriptProperties
 * object. Each line that is not a property line is appended to SqlScript, and IsValid is set from
 * the collected values at the end. ScriptProperties starts with empty strings and false flags, so
 * the parser can append to values and test their lengths without null checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ZalriRix.FileUtilities;

namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// Utilities for determining the proper Id of a SQL Script, as well as a copy of it with the proper Id
    /// </summary>
    static class ScriptUtilities
    {
        /// <summary>
        /// Given the name of a file containing a SQL script, reads the script and returns an object containing the properties defined in the file.
        /// </summary>
        /// <param name="fileName">The full name of the SQL script from which to read from.</param>
        /// <returns>Returns a ScriptProperties object containing the properties defined in the file.</returns>
        internal static ScriptProperties GetScriptPropertiesFromFile(string fileName)
        {
            ScriptProperties properties = new ScriptProperties(fileName);
            string line = string.Empty;
            bool descriptionPropertyContinues = false;
            using (GenReader sr = new GenReader(fileName, System.Text.Encoding.UTF8))
            {
                while ((line = sr.ReadLine()) != null)
                {
                    // Trimming first means indented tags are still recognised, and each SQL line
                    // is stored without leading or trailing whitespace.
                    line = line.Trim();
                    // While a multi-line description is open, every line enters this branch.
                    // Otherwise any line starting with '<' is treated as a property, so a line
                    // with an unrecognised tag is neither stored nor added to SqlScript.
                    if (line.StartsWith("<") || descriptionPropertyContinues) // Embedded properties must start with < in column 1
                    {
                        // Tags match case-insensitively through ToUpper. A tag is accepted only
                        // when its closing tag, either the short '</>' or the named one, ends the
                        // same line.
                        if (line.ToUpper().StartsWith("<SCRIPTID>")) // Script Id
                        {
                            if ((line.ToUpper().EndsWith("</>")) || (line.ToUpper().EndsWith("</SCRIPTID>")))
                            {
                                properties.HasScriptIDProperty = true;
                                // Skips the 10 characters of '<SCRIPTID>' and takes everything up
                                // to the last '</'; for '<ScriptID>abc</>' the value is 'abc'.
                                string value = line.Substring(10, line.LastIndexOf("</") - 10);
                                // The flag is already set, so a value that is not a GUID with
                                // optional braces leaves ScriptID as Guid.Empty and makes the
                                // script invalid.
                                if (Regex.IsMatch(value, "^{?([0-9a-fA-F]){8}(-([0-9a-fA-F]){4}){3}-([0-9a-fA-F]){12}}?$", RegexOptions.IgnoreCase))
                                {
                                    properties.ScriptID = new Guid(value);
                                }
                            }
                        }
                        else if (line.ToUpper().StartsWith("<AUTHOR>"))
                        {
                            if ((line.ToUpper().EndsWith("</>")) || (line.ToUpper().EndsWith("</AUTHOR>")))
                            {
                                properties.HasAuthorProperty = true;
                                string value = line.Substring(8, line.LastIndexOf("</") - 8);
                                // An empty author still counts as present, but it leaves Author
                                // empty and so fails the validity check.
                                if (value.Length > 0)
                                {
                                    properties.Author = value;
                                }
                            }
                        }
                        else if (line.ToUpper().StartsWith("<SUPPORTTICKET>"))
                        {
                            if ((line.ToUpper().EndsWith("</>")) || (line.ToUpper().EndsWith("</SUPPORTTICKET>")))
                            {
                                properties.HasSupportTicketProperty = true;
                                // 15 is the length of '<SUPPORTTICKET>'; an empty value is kept
                                // and does not affect validity.
                                properties.SupportTicket = line.Substring(15, line.LastIndexOf("</") - 15);
                            }
                        }
                        else if (line.ToUpper().StartsWith("<KBARTICLE>"))
                        {
                            if ((line.ToUpper().EndsWith("</>")) || (line.ToUpper().EndsWith("</KBARTICLE>")))
                            {
                                properties.HasKBArticleProperty = true;
                                // 11 is the length of '<KBARTICLE>'; an empty value is allowed
                                // here as well.
                                properties.KBArticle = line.Substring(11, line.LastIndexOf("</") - 11);
                            }
                        }
                        else if (line.ToUpper().StartsWith("<SPECIFIEDCOMPANY>"))
                        {
                            if ((line.ToUpper().EndsWith("</>")) || (line.ToUpper().EndsWith("</SPECIFIEDCOMPANY>")))
                            {
                                properties.HasSpecifiedCompanyProperty = true;
                                // 18 is the length of '<SPECIFIEDCOMPANY>'.
                                properties.SpecifiedCompany = line.Substring(18, line.LastIndexOf("</") - 18);
                            }
                        }
                        else if (line.ToUpper().StartsWith("<DESCRIPTION>"))
                        {
                            // This is set before the closing tag is checked, so a description left
                            // open still counts as present.
                            properties.HasDescriptionProperty = true;
                            if ((line.ToUpper().EndsWith("</>")) || (line.ToUpper().EndsWith("</DESCRIPTION>")))
                            {
                                properties.Description = line.Substring(13, line.LastIndexOf("</") - 13);
                            }
                            else // Handle multi-line description
                            {
                                // From here each following line goes to the continuation branch
                                // below unless it begins with one of the known tags, which are
                                // checked first. With no closing tag, the rest of the file, SQL
                                // included, becomes description text.
                                descriptionPropertyContinues = true;
                                if (line.Length > 13) // Handle text, if any, on the same line as the <DESCRIPTION> tag
                                {
                                    // A trailing space separates this text from the next line's
                                    // words, and the final Trim removes the last one.
                                    properties.Description = line.Substring(13).Trim() + " ";
                                }
                            }
                        }
                        else if (descriptionPropertyContinues) // Continuation of multi-line description
                        {
                            // A closing tag at the start of a line ends the description, and
                            // anything after it on that line is discarded.
                            if ((line.ToUpper().StartsWith("</>")) || (line.ToUpper().StartsWith("</DESCRIPTION>")))
                            {
                                descriptionPropertyContinues = false;
                                properties.Description = properties.Description.Trim();
                            }
                            else if ((line.ToUpper().EndsWith("</>")) || (line.ToUpper().EndsWith("</DESCRIPTION>")))
                            {
                                // Text before the closing tag is appended; for example, 'more
                                // text</>' adds 'more text' after the space left by the previous
                                // line.
                                properties.Description += line.Substring(0, line.LastIndexOf("</"));
                                descriptionPropertyContinues = false;
                                properties.Description = properties.Description.Trim();
                            }
                            else
                            {
                                // Lines are joined with single spaces, so a description spread
                                // over lines 'a' and 'b</>' ends as 'a b'.
                                properties.Description += line.Trim() + " ";
                            }
                        }
                    }
                    else // Not an embedded property; start of SQL script itself
                    {
                        // Blank lines also land here, so SqlScript gains a '\n' for each blank
                        // line, including blank lines before or between property lines.
                        properties.SqlScript += line + "\n";
                    }
                }
                // Every tag must have been seen, and the ID, author, description and script must
                // be non-empty; the ticket, KB article and company values may be empty. A script
                // made only of blank lines still passes the length test.
                properties.IsValid = (properties.HasScriptIDProperty && properties.HasAuthorProperty && properties.HasSupportTicketProperty &&
                                      properties.HasKBArticleProperty && properties.HasSpecifiedCompanyProperty && properties.HasDescriptionProperty &&
                                      (properties.ScriptID != Guid.Empty) && (properties.Author.Length > 0) && (properties.Description.Length > 0) && (properties.SqlScript.Length > 0));
            }
            return properties;
        }
    }

    /// <summary>
    /// Holds the result of parsing one script file. Each tag has a flag that records whether the
    /// tag appeared, kept apart from its value, which may be empty or, for ScriptID, Guid.Empty.
    /// </summary>
    internal class ScriptProperties
    {
        internal ScriptProperties(string fullFileName)
        {
            this.HasScriptIDProperty = false;
            this.HasSupportTicketProperty = false;
            this.HasKBArticleProperty = false;
            this.HasSpecifiedCompanyProperty = false;
            this.HasDescriptionProperty = false;
            this.HasAuthorProperty = false;
            this.IsValid = false;
            // Path.GetFileName drops the directory, so only the name and extension are kept.
            this.FileName = Path.GetFileName(fullFileName);
            this.ScriptID = Guid.Empty;
            this.SupportTicket = string.Empty;
            this.KBArticle = string.Empty;
            this.SpecifiedCompany = string.Empty;
            this.Description = string.Empty;
            this.Author = string.Empty;
            this.SqlScript = string.Empty;
        }

        internal bool HasScriptIDProperty { get; set; }
        internal bool HasSupportTicketProperty { get; set; }
        internal bool HasKBArticleProperty { get; set; }
        internal bool HasSpecifiedCompanyProperty { get; set; }
        internal bool HasDescriptionProperty { get; set; }
        internal bool HasAuthorProperty { get; set; }
        internal bool IsValid { get; set; }
        internal string FileName { get; set; }
        internal Guid ScriptID { get; set; }
        internal string SupportTicket { get; set; }
        internal string KBArticle { get; set; }
        internal string SpecifiedCompany { get; set; }
        internal string Description { get; set; }
        internal string Author { get; set; }
        internal string SqlScript { get; set; }
    }
}
