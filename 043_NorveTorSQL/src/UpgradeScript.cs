/*
 * Turns an embedded resource name into an UpgradeScript that holds a database version, a Guid and
 * an optional name. It strips a trailing ".sql", splits on '¦' and accepts Version¦Guid,
 * Version¦Guid¦Name or Name¦Version¦Guid. Names without a separator, or whose first two segments
 * contain no version, give null. A version-first name whose second segment is not a Guid throws
 * ArgumentException. Filename and Contents are left unset by Parse.
 */
using System;
using NorveTor.SD.BusinessRule;
using NorveTor.SD.DataAccessLayer;
using Sage.Foundation.Security;

namespace NorveTor.SQL
{
    public class UpgradeScript
    {
        public Database.Version Version { get; set; }
        public Guid Sentry { get; set; }
        public string Name { get; set; }
        public string Filename { get; set; }
        public string Contents { get; set; }

        public static UpgradeScript Parse(string resourceName)
        {
            UpgradeScript u = null;

            if (resourceName.EndsWith(".sql", StringComparison.OrdinalIgnoreCase))
            {
                // Removes exactly the four characters of ".sql", whatever their case.
                resourceName = resourceName.Substring(0, resourceName.Length - 4);
            }
            string[] n = resourceName.Split('¦');
            // A name with no '¦' yields a single segment and falls through to return null.
            if (n.Length > 1)
            {
                Database.Version v = new Database.Version();
                Guid g = new Guid();
                String name = String.Empty;

                int intRc = 0;

                // The segment must both start with a digit and parse as a version to be treated as
                // version-first; "AddIndex¦..." fails at 'A' and is tried as name-first instead.
                if ((Int32.TryParse(n[0].Substring(0, 1), out intRc)) && (Database.Version.TryParse(n[0], out v)))
                {
                    if (Guid.TryParse(n[1], out g))
                    {
                        // Version_Guid or
                        // Version_Guid_Name
                        if (n.Length >= 3)
                        {
                            // A fourth or later segment is ignored.
                            name = n[2];
                        }
                        u = new UpgradeScript();
                        u.Version = v;
                        u.Sentry = g;
                        u.Name = name;
                    }
                    else
                    {
                        // Assume format was neither Version_Guid nor Version_Guid_Name
                        throw new ArgumentException("resourceName must be Version_Guid, Version_Guid_Name, or Name_Verion_Guid", "resourceName");
                    }
                }
                else if (Database.Version.TryParse(n[1], out v))
                {
                    // Name_Version_Guid
                    if (Guid.TryParse(n[2], out g))
                    {
                        name = n[0];
                        u = new UpgradeScript();
                        u.Version = v;
                        u.Sentry = g;
                        u.Name = name;
                    }
                    else
                    {
                        // Assume format was not Name_Version_Guid
                        throw new ArgumentException("resourceName must be Version_Guid, Version_Guid_Name, or Name_Verion_Guid", "resourceName");
                    }
                }
            }
            // Null means the name did not match any layout and is not an upgrade script.
            return u;
        }
    }
}
