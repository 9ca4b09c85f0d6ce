/*
 * Answers questions about the signed-in Windows user: account and e-mail style names,
 * administrator status, Microsoft-account use and the location of the Documents folder. It also
 * generates random passwords. Several methods check Settings.User or Settings.Shared flags that
 * override or simulate a result before any real lookup runs. Two results are cached: the
 * group-derived account name in a lock-guarded static field, and the remote-desktop Documents path
 * in a user setting.
 */
using System;
using System.Diagnostics;

using System.Text;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.IO;
using System.Collections.Generic;

namespace Sage.Environment
{
    public static class User
    {
        [DllImport("kernel32.dll", EntryPoint = "GetLastError")]
        static extern uint GetLastError();

        /// <summary>
        /// Account-name prefix matched by GetAccoutName and stripped by
        /// GetUserNameFromWindowsIdentity.
        /// </summary>
        private const string MicrosoftAccount = @"MicrosoftAccount\";

        [DllImport("secur32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "GetUserNameEx")]
        public static extern int GetUserNameEx(int nameFormat, StringBuilder userName, ref int userNameSize);

        /// <summary>
        /// Generates a random password of at most the given length.
        /// </summary>
        public static string GeneratePassword(int length = 20)
        {
            // Base64 turns n bytes into at least n non-padding characters, so the cut always
            // yields exactly length characters, and padding never survives it. With the default of
            // 20, 20 bytes encode to 28 characters and the first 20 are kept. A length of 0
            // returns an empty string, and a negative length throws when the array is allocated.
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                byte[] random = new byte[length];
                rng.GetBytes(random);
                var password = Convert.ToBase64String(random);

                password = password.Substring(0, Math.Min(password.Length, length));

                return password;
            }
        }

        /// <summary>
        /// Because of the Conditional attribute, calls compile away unless DEBUG is defined. The
        /// body returns at once, leaving the password unchanged.
        /// </summary>
        [Conditional("DEBUG")]
        public static void UseKnownPassword(ref string password)
        {
            return;
        }

        /// <summary>
        /// CreateDirectory makes sure the product subfolder exists under the resolved Documents
        /// folder; if it already exists, the call does nothing.
        /// </summary>
        public static string GetUserDocumentsRalviZo()
        {
            string documents = System.IO.Path.Combine(User.GetUserDocuments(), "Sage", "Sage 100 Contractor");

            System.IO.Directory.CreateDirectory(documents);

            return documents;
        }

        /// <summary>
        /// Starts from USERPROFILE\Documents. Only when Machine.IsSageCloud reports true does it
        /// prefer the cached remote-desktop path, and only if that path is non-empty.
        /// </summary>
        public static string GetUserDocuments()
        {
            string documents = Path.Combine(System.Environment.GetEnvironmentVariable("USERPROFILE"), "Documents");

            if (Sage.Environment.Machine.IsSageCloud())
            {
                string cachedDocuments = GetUserDocuments_AVD_Cached();
                if (!string.IsNullOrEmpty(cachedDocuments))
                {
                    documents = cachedDocuments;
                }
            }

            return documents;
        }

        private static string GetUserDocuments_AVD_Cached()
        {
            // The first lookup stores whatever the scan returns. Later calls reuse that value
            // without scanning the redirected drives again.
            if (Settings.User.IsSet("UserDocuments_AVD"))
            {
                return Settings.User.GetSetting("UserDocuments_AVD");
            }

            string path = GetUserDocuments_AVD();

            Settings.User.SetSetting("UserDocuments_AVD", path);

            return path;
        }
        private static string GetUserDocuments_AVD()
        {
            string userDocumentsPath = @"\\tsclient\C\users\public\Documents";

            // This default is the local profile's Documents folder, which is returned when no
            // redirected drive yields a candidate.
            userDocumentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile) + @"\Documents";

            try
            {
                DateTime mostRecentLoginFoundSoFar = DateTime.MinValue;

                // Map the list of drive letters to local linked drives.
                // Example: if our drive letter is “C”, we find “\\tsclient\C”:
                var tscLetters = new List<string>();
                // Code points 64 through 90 give one-character strings for @ and A through Z. Each
                // is tried as a redirected client drive, \\tsclient\<letter>.
                for (int characterValue = 64; characterValue <= 90; characterValue++)
                {
                    tscLetters.Add(new string((char)characterValue, 1));
                }

                foreach (var letter in tscLetters)
                {
                    string remoteUsersFolder = @"\\tsclient\" + letter + @"\users";

                    if (System.IO.Directory.Exists(remoteUsersFolder))
                    {
                        string[] dirs = Directory.GetDirectories(remoteUsersFolder);

                        foreach (var dir in dirs)
                        {
                            string file = System.IO.Path.Combine(dir, "ntuser.dat");

                            // Eg.
                            // C:\Users\<user>\ntuser.dat
                            // C:\Users\<someone else>\ntuser.dat
                            // etc...
                            try
                            {
                                System.IO.FileInfo fi = new System.IO.FileInfo(file);
                                // Opening ntuser.dat with no sharing throws an IOException when
                                // another process holds the file open. It is that failure, not a
                                // successful open, that marks the folder as a candidate.
                                fi.Open(FileMode.Open, FileAccess.Read, FileShare.None).Close();
                            }
                            catch (System.IO.IOException)
                            {
                                // Record the most recent ntuser.dat in use:
                                if (File.GetLastAccessTimeUtc(file) > mostRecentLoginFoundSoFar)
                                {
                                    // Among the candidates, the one whose ntuser.dat has the
                                    // latest UTC last-access time wins, and its Documents
                                    // subfolder becomes the result.
                                    mostRecentLoginFoundSoFar = File.GetLastAccessTimeUtc(file);
                                    userDocumentsPath = System.IO.Path.Combine(dir, "Documents");
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex);
            }

            return userDocumentsPath;
        }

        public static string GetUserName_EmailFormat()
        {
            string userName = GetUserNameFromGetUserNameEx();

            userName = userName ?? GetUserName_EmailFormat_FromSystemDotEnvironment();

            if (string.IsNullOrEmpty(userName))
            {
                throw new InvalidOperationException();
            }

            return userName;
        }

        private static string GetUserNameFromGetUserNameEx()
        {
            try
            {
                if (Settings.User.IsSet("Simulate_UserName_EmailFormat"))
                {
                    return Settings.User.GetSetting("Simulate_UserName_EmailFormat");
                }

                // From: https://msdn.microsoft.com/en-us/library/windows/desktop/aa380525.aspx
                // NameUnknown = 0,
                // NameFullyQualifiedDN = 1,
                // NameSamCompatible = 2,
                // NameDisplay = 3,
                // NameUniqueId = 6,
                // NameCanonical = 7,
                // NameUserPrincipal = 8,
                // NameCanonicalEx = 9,
                // NameServicePrincipal = 10,
                // NameDnsDomain = 12
                const int NameUserPrincipal = 8;

                // A buffer of 320 characters. Its capacity is passed by reference as the number of
                // characters GetUserNameEx may write.
                var nameBuffer = new StringBuilder(8 * 40);

                int capacity = nameBuffer.Capacity;
                // A non-zero return means success. The user principal name is returned unless it
                // is empty or a failure is being simulated.
                if (0 != GetUserNameEx(NameUserPrincipal, nameBuffer, ref capacity))
                {
                    string testUserName = nameBuffer.ToString();

                    if (testUserName == string.Empty)
                    {
                        return null;
                    }

                    if (Settings.User.IsSet("Simulate_UserName_EmailFormat_Failure"))
                    {
                        return null;
                    }

                    return testUserName;
                }

                // On failure the error code is logged and an exception is thrown. The catch just
                // below logs it again and returns null, so GetUserName_EmailFormat can fall back.
                uint mostRecentErrorCode = GetLastError();

                string errorMessage = string.Format("In “{0}”: “GetUserNameEx” from DllImport “secur32.dll” returned error code: {1}.", nameof(GetUserNameFromGetUserNameEx), mostRecentErrorCode);

                Diagnostics.Log.Error(errorMessage);

                throw new InvalidOperationException(errorMessage);
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex);
            }

            return null;
        }

        private static string GetUserNameFromWindowsIdentity()
        {
            try
            {
                string testUserName = User.GetAccoutName();

                if (testUserName.StartsWith(MicrosoftAccount))
                {
                    testUserName = testUserName.Substring(MicrosoftAccount.Length);
                }

                if (testUserName == string.Empty)
                {
                    return null;
                }

                return testUserName;
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex);
            }

            return null;
        }

        private static string GetUserNameFromRegistry()
        {
            try
            {
                // The SID string appears twice in the key: once for the cache entry and once for
                // its IdentityCache subkey. A missing value comes back as the null default.
                var securityIdentifier = System.Security.Principal.WindowsIdentity.GetCurrent().User.ToString();
                string testUserName = Sage.Environment.Registry.GetValue_LocalMachine64<string>(@"SOFTWARE\Microsoft\IdentityStore\Cache\" + securityIdentifier + @"\IdentityCache\" + securityIdentifier, "UserName", null);

                if (testUserName == string.Empty)
                {
                    return null;
                }

                return testUserName;
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex);
            }

            return null;
        }

        public static string GetUserName_FromSystemDotEnvironment()
        {
            string computerName = System.Environment.UserDomainName;

            if (string.IsNullOrEmpty(computerName))
            {
                computerName = System.Environment.MachineName;
            }

            return computerName + "\\" + System.Environment.UserName;
        }

        private static string GetUserName_EmailFormat_FromSystemDotEnvironment()
        {
            try
            {
                string computerName = System.Environment.UserDomainName;

                if (string.IsNullOrEmpty(computerName))
                {
                    computerName = System.Environment.MachineName;
                }

                return System.Environment.UserName + "@" + computerName + ".local";
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex);
            }

            return null;
        }

        /// <summary>
        /// Settings are checked in order: IgnoreMicrosoftAccount forces false,
        /// SimulateWindowsAccount forces true, and if WarnForMicrosoftAccounts is not set the check
        /// is off. Otherwise the result is true when GetAccoutName found a MicrosoftAccount\ group
        /// and so differs from the identity name.
        /// </summary>
        public static bool IsMicrosoftAccount()
        {
            if (Settings.Shared.IsSet("IgnoreMicrosoftAccount"))
            {
                return false;
            }

            if (Settings.Shared.IsSet("SimulateWindowsAccount"))
            {
                return true;
            }

            if (!Settings.Shared.IsSet("WarnForMicrosoftAccounts"))
            {
                return false;
            }

            return GetAccoutName() != Name();
        }

        /// <summary>
        /// Guards AccountName_Cache. A null or empty cache means not yet computed, so an empty
        /// result is recomputed on the next call.
        /// </summary>
        private static object AccountName_Cache_Locker = new object();
        private static string AccountName_Cache = null;

        public static string GetAccoutName()
        {
            // The first caller holds the lock while it translates every group SID; other callers
            // wait and then get its cached result.
            lock (AccountName_Cache_Locker)
            {
                if (string.IsNullOrEmpty(AccountName_Cache))
                {
                    WindowsIdentity WIdentity = WindowsIdentity.GetCurrent();
                    string Entry = WIdentity.Name;

                    IdentityReferenceCollection irc = WIdentity.Groups;
                    // Each group SID is translated to an account name. The first name starting
                    // with MicrosoftAccount\ replaces the identity name and ends the scan.
                    // Unmapped SIDs are skipped, and failures whose message starts with the domain
                    // trust-relationship text are skipped without logging.
                    foreach (IdentityReference ir in irc)
                    {
                        SecurityIdentifier si = new SecurityIdentifier(ir.Value);
                        try
                        {
                            string item = si.Translate(typeof(NTAccount)).Value;
                            if (item.StartsWith(MicrosoftAccount))
                            {
                                Entry = item;
                                break;
                            }
                        }
                        catch (IdentityNotMappedException)
                        {
                        }
                        catch (SystemException ex)
                        {
                            if (!ex.Message.StartsWith("The trust relationship between this workstation and the primary domain failed."))
                            {
                                Sage.Diagnostics.Log.Exception(ex);
                            }
                        }
                        catch (Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                        }
                    }
                    AccountName_Cache = Entry;
                }

                return AccountName_Cache;
            } // lock.
        }

        public static string Name()
        {
            using (new Diagnostics.ScopeLogger("Trace"))
            {
                return System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            }
        }

        public static bool InAdministratorsRole()
        {
            using (new Diagnostics.ScopeLogger("Trace"))
            {
                // Under UAC, a non-elevated process usually runs with a filtered token, so this
                // reports false for an administrator who has not elevated.
                return new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent()).IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// Requires both membership in the Administrators role and a name ending in \Administrator,
        /// ignoring case; for example, PC1\administrator qualifies.
        /// </summary>
        public static bool IsAdministratorAccount()
        {
            return
                InAdministratorsRole()
                &&
                Name().EndsWith(@"\Administrator", StringComparison.OrdinalIgnoreCase);
        }
   }
}
