using System.Reflection;
using System.Runtime.CompilerServices;

#region StyleCop suppressions
//This file falls under the .Environment 
//  directory with exceptions to the rule
#pragma warning disable 1591
#endregion

/* 
 * The Version Information for the file is defined here 
 */
namespace Sage.PEP.Client
{
    /// <summary>
    /// Shared constants for the assembly-level attributes. Every version string below must stay in
    /// the four-part numeric form that AssemblyVersion accepts.
    /// </summary>
    public static class CopyrightAndVersionInfo
    {
        //Request standard attributes.xml
        public const string AssemblyCompany = "Sage Software, Inc.";
        public const string AssemblyProduct = "PEP by Sage";
        public const string AssemblyCopyright = "(c) Copyright 2009 Sage Software, Inc.  All rights reserved.";
        public const string AssemblyTrademark = "";
        /// <summary>
        /// The leading zeros in the last part are dropped when it is parsed as a number, so the
        /// assembly reports the value 70.
        /// </summary>
        public const string AssemblyVersion = "1.0.0.0070";
        public const string AssemblyFileVersion = "1.0.0.0070";
    }
}
#pragma warning restore 1591
