namespace ZalriRix.DatabaseAdministration {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalriRix.DatabaseAdministration.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Azure_Active_Directory {
            get {
                object obj = ResourceManager.GetObject("Azure_Active_Directory", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon DatabaseAdminIcon {
            get {
                object obj = ResourceManager.GetObject("DatabaseAdminIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Microsoft SQL Server 2014 with Advanced Services or SQL Server 2014 Express with Advanced Services the Microsoft Windows .NET Framework 4.7.2 the Microsoft SQL Server ODBC Driver the Microsoft Command Line Utilities and the Microsoft Visual C++ 2010 Redistributable Package and then press one of the buttons below.
        /// </summary>
        internal static string InstallSQL2014InstanceFromMedia {
            get {
                return ResourceManager.GetString("InstallSQL2014InstanceFromMedia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Microsoft SQL Server 2016 the Microsoft Windows .NET Framework 4.7.2 the Microsoft SQL Server ODBC Driver the Microsoft Command Line Utilities and the Microsoft Visual C++ 2010 Redistributable Package and then press one of the buttons below.
        /// </summary>
        internal static string InstallSQL2016InstanceFromMedia {
            get {
                return ResourceManager.GetString("InstallSQL2016InstanceFromMedia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Microsoft SQL Server 2017 the Microsoft Windows .NET Framework 4.7.2 the Microsoft SQL Server ODBC Driver the Microsoft Command Line Utilities and the Microsoft Visual C++ 2010 Redistributable Package and then press one of the buttons below.
        /// </summary>
        internal static string InstallSQL2017InstanceFromMedia {
            get {
                return ResourceManager.GetString("InstallSQL2017InstanceFromMedia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Microsoft SQL Server 2019 the Microsoft Windows .NET Framework 4.7.2 the Microsoft SQL Server ODBC Driver the Microsoft Command Line Utilities and the Microsoft Visual C++ 2010 Redistributable Package and then press one of the buttons below.
        /// </summary>
        internal static string InstallSQL2019InstanceFromMedia {
            get {
                return ResourceManager.GetString("InstallSQL2019InstanceFromMedia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Microsoft SQL Server 2022 Express with Advanced Services the Microsoft Windows .NET Framework 4.7.2 the Microsoft SQL Server ODBC Driver the Microsoft Command Line Utilities and the Microsoft Visual C++ 2010 Redistributable Package and then press one of the buttons below.  The .NET Framework 4.7.2 and SQL Server ODBC Driver will be downloaded from Microsoft and run when pressing the “Install and Run” button below..
        /// </summary>
        internal static string InstallSQL2022ExpressInstanceFromDownload {
            get {
                return ResourceManager.GetString("InstallSQL2022ExpressInstanceFromDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Microsoft SQL Server 2022 with Advanced Services the Microsoft Windows .NET Framework 4.7.2 the Microsoft SQL Server ODBC Driver the Microsoft Command Line Utilities and the Microsoft Visual C++ 2010 Redistributable Package and then press one of the buttons below.
        /// </summary>
        internal static string InstallSQL2022InstanceFromMedia {
            get {
                return ResourceManager.GetString("InstallSQL2022InstanceFromMedia", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You are upgrading from SQL 2014, 2016, or 2017.  These versions went out of extended support with Microsoft in July 2022.  This is the last SMB release to provide support to upgrade from these versions.  Insert Microsoft SQL Server 2019 the Microsoft Windows .NET Framework 4.7.2 and the Microsoft SQL Server ODBC Driver, and then press the Continue Upgrade button below.  The .NET Framework 4.7.2 and SQL Server ODBC Driver will be downloaded from Microsoft and run when pressing the Continue Upgrade button below..
        /// </summary>
        internal static string UpgradeToSQL2022ExpressFromDownload {
            get {
                return ResourceManager.GetString("UpgradeToSQL2022ExpressFromDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are upgrading from SQL 2014, 2016, 2017, or 2019.  These versions went out of extended support with Microsoft sometime in the calendar year 2022.  Insert Microsoft SQL Server 2022 with Advanced Services, the Microsoft Windows .NET Framework 4.7.2, the Microsoft SQL Server ODBC Driver, the Microsoft.Data.Sqlclient NuGet Package 5.0.1 for .NET Framework 4.8, and the Microsoft.Data.Sqlclient.SNI NuGet Package 5.0.1 for .NET Framework 4.8, and then press the Continue Upgrade button below.  The .NET Framework 4.7.2 and SQL Server ODBC Dr [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string UpgradeToSQL2022FromMedia {
            get {
                return ResourceManager.GetString("UpgradeToSQL2022FromMedia", resourceCulture);
            }
        }
    }
}
