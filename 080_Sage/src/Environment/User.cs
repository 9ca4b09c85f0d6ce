using Sage.Diagnostics;
using Sage.Settings;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

namespace Sage.Environment
{
    /// <summary>
    /// Account and user (not user settings) resources.
    /// </summary>
    public static class User
    {
        /// <summary>
        /// The <see cref="Name"/> returned is prefixed with this when logging in using a Microsoft Account.
        /// </summary>
        /// <remarks>
        /// • This does not include the chance ‘_’ in the actual account name. E.g., yes it is "user@example.com" but "MicrosoftAccount\user_example.com#EXT#@example.com".
        /// </remarks>
        private const string MicrosoftAccount = @"MicrosoftAccount\";

        /// <summary>
        /// Returns the thread’s last-error code value.
        /// </summary>
        [DllImport(@"kernel32.dll", EntryPoint = @"GetLastError", SetLastError = false)]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern uint GetLastError();

        /// <summary>
        /// https://msdn.microsoft.com/en-us/library/windows/desktop/aa380518
        /// </summary>
        /// <param name="nameFormat"></param>
        /// <param name="userName"></param>
        /// <param name="userNameSize"></param>
        /// <returns></returns>
        [DllImport(@"secur32.dll", EntryPoint = @"GetUserNameEx", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int32 GetUserNameEx(Int32 nameFormat, StringBuilder userName, ref int userNameSize);

        /// <summary>
        /// Create a password.
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string GeneratePassword(int length = 20)
        {
            using (var r = RandomNumberGenerator.Create())
            {
                var d = new byte[length];
                r.GetBytes(d);

                // Base64 yields 4 characters per 3 bytes, so length bytes always give at least
                // length characters; e.g. 20 bytes become 28 characters, cut to 20. The output
                // only contains A–Z, a–z, 0–9, '+', '/', and for length 0 the result is empty.
                var password = System.Convert.ToBase64String(d);
                password = password.Substring(0, Math.Min(password.Length, length));

                return password;
            }
        }

        /// <summary>
        /// Under the Conditional attribute, calls to this are removed entirely unless DEBUG is
        /// defined, and ref arguments at those call sites are not evaluated.
        /// </summary>
        [Conditional(@"DEBUG")]
        public static void UseKnownPassword(ref string password)
        {
        }

        public static string GetUserDocumentsRalviZo()
        {
            string path = System.IO.Path.Combine(GetUserDocuments(), "Sage", "Sage 100 Contractor");
            // CreateDirectory does nothing when the folder already exists, so callers can rely on
            // the path being present.
            System.IO.Directory.CreateDirectory(path);
                return path;

        }

        public static string GetUserDocuments()
        {
            string s = System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("USERPROFILE"), "Documents");
            // Off the hosted desktop, the USERPROFILE Documents path is used unchanged; on it, a
            // non-empty cached or scanned path replaces it.
            if (Machine.IsSageCloud())
            {
                var d = GetUserDocuments_AVD_Cached();
                if (!string.IsNullOrEmpty(d))
                {
                    s = d;
                }
            }
            return s;
        }

        private static string GetUserDocuments_AVD_Cached()
        {
            // The scan result is stored once per user setting and reused on later calls, so a
            // changed client session is not rescanned while the setting exists.
            if (Settings.User.IsSet("UserDocuments_AVD"))
            {
                return Settings.User.GetSetting("UserDocuments_AVD");
            }
            else
            {
                var uda = GetUserDocuments_AVD();
                Settings.User.SetSetting("UserDocuments_AVD", uda);
                return uda;
            }
        }

        private static string GetUserDocuments_AVD()
        {
            // ok…for now this is fallback value
            string uda = @"\\tsclient\C\users\public\Documents";
            // This overwrites the tsclient value before it is read, so when no locked hive is
            // found the result is the local profile's Documents folder.
            uda = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile) + @"\Documents";

            try
                {
                // MinValue lets the first locked hive found always replace the fallback.
                System.DateTime maxAccessTime = System.DateTime.MinValue;
                var sharedDrives = new System.Collections.Generic.List<string>();
                // Codes 64 to 90 give '@' and 'A' through 'Z', so 27 share names are probed; '@'
                // never matches a drive letter and simply fails the Exists check.
                for (int i = 64; i <= 90; i++) // examine @ through Z:
                {
                    sharedDrives.Add(new string((char)i, 1));
                }
                foreach (var driveLetter in sharedDrives)
                {
                    string usersFolder = @"\\tsclient\" + driveLetter + @"\users";
                    if (System.IO.Directory.Exists(usersFolder))
                    {
                        foreach (var userFolder in System.IO.Directory.GetDirectories(usersFolder))
                        {
                            System.IO.FileInfo ntuserDatFile = new System.IO.FileInfo(System.IO.Path.Combine(userFolder, "ntuser.dat"));
                            try
                            {
                                // Opening with FileShare.None succeeds only when nobody else has
                                // the hive open, so a profile whose ntuser.dat opens cleanly is
                                // not loaded; the stream is closed at once because only the
                                // failure matters.
                                var stream = ntuserDatFile.Open(FileMode.Open, FileAccess.Read, FileShare.None); // prevents sharing, so passes if it’s being locked by the other user— we care about the logged in user
                                stream.Close();
                            }
                            catch (System.IO.IOException) // check if it’s locked; locked file throws “IOException” whereas a nonexisting file throws “FileNotFoundException” which can inherit from this
                            {
                                // A locked hive marks a loaded profile; among several, the one
                                // with the latest UTC access time wins, and its Documents folder
                                // becomes the result.
                                if (ntuserDatFile.LastAccessTimeUtc > maxAccessTime)
                                {
                                    maxAccessTime = ntuserDatFile.LastAccessTimeUtc;
                                    uda = System.IO.Path.Combine(userFolder, "Documents");
                                }
                            }
                            catch
                            {
                                // nothing should ever throw this
                            }
                        }
                    }
                }
            }
            catch (System.Exception exception)
            {
                // Any failure during the scan still returns whatever uda held at that moment, so
                // the caller always gets a path.
                Log.Exception(exception, "", "");
            }

            return uda;
        }

        /// <summary>
        /// Gets the user name provided to operating system.
        /// </summary>
        /// <remarks>
        /// Without simulation, it would be the same as the result from System.Environment.UserName.
        /// May include MicrosoftAccount\
        /// </remarks>
        public static string GetUserName_EmailFormat()
        {
            string userName = GetUserNameFromGetUserNameEx() ?? GetUserName_EmailFormat_FromSystemDotEnvironment();
            if (string.IsNullOrEmpty(userName))
            {
                // An empty result from both sources is treated as unusable rather than returned.
                throw new InvalidOperationException();
            }
            return userName;
        }

        private static string GetUserNameFromGetUserNameEx()
        {
            try
            {
                /* The Settings are used to simulate a bad response from GetUserNameEx like when the MachineName
                    has been changed using Computer settings instead of domain GPO changes; i.e., when the Machine
                    is not bound to a domain.
                */
                if (Settings.User.IsSet(@"Simulate_UserName_EmailFormat"))
                {
                    // A set simulation setting bypasses the native call entirely, even when its
                    // value is empty.
                    return Settings.User.GetSetting(@"Simulate_UserName_EmailFormat");
                }

                // n is in characters and carries the buffer capacity in; the call rewrites it with
                // the required or written size.
                var id = new StringBuilder(320);
                int n = id.Capacity;

                // Format 8 is passed straight to GetUserNameEx; a zero return means failure, and
                // only then is the last error read.
                if (0 != GetUserNameEx(8, id, ref n))
                {
                    string name = id.ToString();
                    if (name == string.Empty)
                    {
                        return null;
                    }
                    {
                        if (Settings.User.IsSet(@"Simulate_UserName_EmailFormat_Failure")) // simulated failure
                            {
                            return null;
                            }
                    }
                    return name;
                }

                // This helper has SetLastError = false, so it reads the thread's raw last error
                // rather than the value the marshaller saves for GetUserNameEx.
                var errorCode = GetLastError();
                var message = string.Format(@"In “{0}”: “GetUserNameEx” from DllImport “secur32.dll” returned error code: {1}.", nameof(GetUserNameFromGetUserNameEx), errorCode);
                Log.Error(message, "", "");
                // The throw is caught just below, so callers see null rather than an exception;
                // the error is therefore logged twice.
                throw new InvalidOperationException(message);
            }
            catch (Exception exception)
            {
                Log.Exception(exception, "", "");
            }

            return null;
        }

        private static string GetUserNameFromWindowsIdentity()
        {
            try
            {
                string wi = GetAccoutName();
                // Strips the MicrosoftAccount\ prefix so only the bare account part remains.
                if (wi.StartsWith(MicrosoftAccount))
                {
                    wi = wi.Substring(MicrosoftAccount.Length);
                }

                if (wi == string.Empty)
                {
                    return null;
                }

                return wi;
            }
            catch (Exception exception)
            {
                Log.Exception(exception, "", "");
            }
            return null;
        }

        private static string GetUserNameFromRegistry()
        {
            try
            {
                var userID = WindowsIdentity.GetCurrent().User.ToString();
                // The SID string is used twice in the key path, once for the cache entry and once
                // for its IdentityCache child, read from the 64-bit registry view.
                var name = Registry.GetValue_LocalMachine64<string>(@"SOFTWARE\Microsoft\IdentityStore\Cache\" + userID + @"\IdentityCache\" + userID, @"UserName");

                if (name == string.Empty)
                {
                    return null;
                }

                return name;
            }
            catch (Exception exception)
            {
                global::Sage.Diagnostics.Log.Exception(exception, "", "");
            }

            return null;
        }

        /// <summary>
        /// Gets the user name in format “domain\username”.
        /// </summary>
        /// <remarks> 
        /// Without simulation, it would match the result from System.Environment.UserDomainName.
        /// </remarks>
        public static string GetUserName_FromSystemDotEnvironment()
        {
            string u = System.Environment.UserDomainName;
            if (String.IsNullOrEmpty(u))
            {
                u = System.Environment.MachineName;
            }
            return u + @"\" + System.Environment.UserName;
        }

        /// <summary>
        /// Gets the user name followed by “.local”.
        /// </summary>
        /// <remarks> 
        /// Without simulation it would in format: “&lt;System.Environment.UserName&gt;@&lt;System.Environment.UserDomainName&gt;.local”.
        /// </remarks>
        private static string GetUserName_EmailFormat_FromSystemDotEnvironment()
        {
            try
            {
                string u = System.Environment.UserDomainName;
                if (String.IsNullOrEmpty(u))
                {
                    u = System.Environment.MachineName;
                }
                return System.Environment.UserName + @"@" + u + @".local";
            }
            catch (Exception exception)
            {
                Log.Exception(exception, "", "");
            }
            return null;
        }

        /// <summary>
        /// Returns false when set to ignore Microsoft accounts; otherwise true when simulated, or when set to warn
        /// and the current account is through Microsoft Account.
        /// </summary>
        public static bool IsMicrosoftAccount()
        {
            // Settings are checked in priority order: ignore beats simulate, and simulate beats
            // the warn switch.
            if (Settings.Shared.IsSet(@"IgnoreMicrosoftAccount"))
            {
                return false; // ignored anyway
            }

            if (Settings.Shared.IsSet(@"SimulateWindowsAccount"))
            {
                return true; // pretending now
            }

            if (!Settings.Shared.IsSet(@"WarnForMicrosoftAccounts"))
            {
                return false; // not warning, so pretend like we’re not
            }

            // GetAccoutName substitutes a MicrosoftAccount\ group name when one is found, so a
            // mismatch with the plain identity name signals a Microsoft account.
            return GetAccoutName() != Name(); // does it match? no? then it’s the Microsoft Account
        }

        static private object AccountName_Cache_Locker = new object();
        static private string AccountName_Cache = null;

        /// <summary>
        /// The login name of the account that produced the result from <see cref="Name"/>.
        /// </summary>
        public static string GetAccoutName()
        {
            lock (AccountName_Cache_Locker)
            {
                // An empty result is not kept as cached, so an empty identity name is recomputed
                // on each call.
                if (string.IsNullOrEmpty(AccountName_Cache))
                {
                    var identity = WindowsIdentity.GetCurrent();
                    var result = identity.Name;

                    foreach (IdentityReference group in identity.Groups)
                    {
                        // Groups are visited in enumeration order, and the first one translating
                        // to a MicrosoftAccount\ name wins.
                        SecurityIdentifier sid = new SecurityIdentifier(group.Value);
                        try
                        {
                            string a = sid.Translate(typeof(NTAccount)).Value;
                            if (a.StartsWith(MicrosoftAccount))
                            {
                                result = a;
                                break;
                            }
                        }
                        catch (IdentityNotMappedException)
                        {
                            // expect it if the account is not is a IdentityStore, such as for a domain account
                        }
                        catch (System.SystemException exception)
                        {
                            // Domain trust failures are expected on machines whose domain binding
                            // is broken, so they are not logged; matching uses the English message
                            // text.
                            if (!exception.Message.StartsWith(@"The trust relationship between this workstation and the primary domain failed."))
                            {
                                Log.Exception(exception, "", "");
                            }
                        }
                        catch (Exception exception)
                        {
                            Log.Exception(exception, "", "");
                        }
                    }
                    AccountName_Cache = result;
                }

                return AccountName_Cache;
            }
        }

        /// <summary>
        /// The name of the account running the process.
        /// </summary>
        /// <returns>
        /// Example:    "DESKTOP-ABC123\my-account" for local user or "EXAMPLE\my-account" for domain user.
        /// </returns>
        public static string Name()
        {
            using (new Sage.Diagnostics.ScopeLogger(@"Trace"))
            {
                return WindowsIdentity.GetCurrent().Name;
            }
        }

        /// <summary>
        /// Determines whether the current account is in the Administrator role.
        /// </summary>
        public static bool InAdministratorsRole()
        {
            using (new Sage.Diagnostics.ScopeLogger(@"Trace"))
            {
                // Without elevation, a filtered token usually reports false here even for members
                // of Administrators.
                return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// Detects whether the current account is the built-in Administrator account;
        /// that is, it is in the Administrators role and its name ends with "\Administrator".
        /// </summary>
        /// <returns></returns>
        public static bool IsAdministratorAccount()
        {
            // Both the role and the name suffix are required, so a renamed built-in Administrator,
            // or a plain user named Administrator, returns false.
            return InAdministratorsRole() && Name().EndsWith(@"\Administrator", StringComparison.OrdinalIgnoreCase);
        }
    }
}
