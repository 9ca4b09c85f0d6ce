/*
 * Declares the public class Data, whose only member is a parameterless constructor with an empty
 * body.
 */
using System.Data.SqlClient;
using System.ComponentModel.Composition;

// Shared
using Sage.Diagnostics;
using ZalriRix.LicensingHelper;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;

namespace NorveTor.SauPlugin
{
    public class Data
    {
        public Data()
        {
        }
    }
}
