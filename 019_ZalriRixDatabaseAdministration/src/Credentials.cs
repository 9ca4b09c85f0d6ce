/*
 * Stores a user name, password and flag in a per-user file in the server settings directory,
 * encrypting the joined text with Windows data protection applied twice. SaveCredentials joins the
 * three values with the 0x1F separator, encrypts them, writes the file and marks it read-only.
 * LoadCredentials reverses these steps, and ClearCredentials deletes the file. Each method clears
 * the read-only attribute before opening or deleting an existing file. Saving and loading must see
 * the same entropy from GetSalt, or decryption fails.
 */
using Sage.ExtensionMethods;

namespace ZalriRix.DatabaseAdministration
{
   public class Credentials
   {
      // for serialization:
      public string UserName { get; set; }
      public string Password { get; set; }
      public bool Save { get; set; }

      private static string SettingsFileName()
      {
         // The name ends with the current user's name passed through FileSystemClean, so each user
         // gets a separate file.
         return System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.SettingsDirectoryOnServer, "AADAPSettings¦" + Sage.Environment.User.Name().FileSystemClean());
      }

      public static void SaveCredentials(string username, string password, bool dontexpire)
      {
         string filename = SettingsFileName();
         // set attributes so we can overwrite the file
         if (System.IO.File.Exists(filename))
         {
            System.IO.File.SetAttributes(filename, System.IO.FileAttributes.Normal);
         }
         // A value containing 0x1F yields more than three fields, so LoadCredentials rejects the
         // file; the bool is written as "True" or "False", which bool.Parse reads back.
         string cleartext = string.Format("{0}\x1F{1}\x1F{2}", username, password, dontexpire);
         byte[] cyphertext = Encrypt(cleartext);
         // FileMode.Create truncates an existing file, which is why its read-only attribute was
         // cleared first.
         using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Create))
         {
            using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fs))
            {
               bw.Write(cyphertext);
               // done writing
            }
         }
         // set attributes so we can't modify the file
         System.IO.File.SetAttributes(filename, System.IO.FileAttributes.ReadOnly);
      }

      /// <summary>
      /// Returns true only when the file exists, decrypts and splits into exactly three fields; any
      /// exception, such as decrypting under another user or machine, is logged and gives false.
      /// </summary>
      public static bool LoadCredentials(out string username, out string password, out bool dontexpire)
      {
         bool result = false;
         username = "";
         password = "";
         dontexpire = false;
         try
         {
            string filename = SettingsFileName();
            // only attempt to load the file if it exists
            if (System.IO.File.Exists(filename))
            {
               // set attributes so we can read the file
               System.IO.File.SetAttributes(filename, System.IO.FileAttributes.Normal);
               using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open))
               {
                  using (System.IO.BinaryReader br = new System.IO.BinaryReader(fs))
                  {
                     byte[] cyphertext = br.ReadBytes((int)fs.Length);
                     string cleartext = Decrypt(cyphertext);
                     // parse the output. should be username, password, saveBool with \x1F separating each.
                     var split = cleartext.Split(new char[] { '\x1F' });
                     if (split.Length == 3)
                     {
                        // order matters here.
                        username = split[0];
                        password = split[1];
                        // If parsing throws, username and password are already assigned even
                        // though the method returns false.
                        dontexpire = bool.Parse(split[2]);
                        result = true;
                     }
                  }
               }
               // set attributes so we can't modify the file
               System.IO.File.SetAttributes(filename, System.IO.FileAttributes.ReadOnly);
            }
         }
         catch (System.Exception ex)
         {
            Sage.Diagnostics.Log.Exception(ex, "", "");
         }
         return result;
      }

      public static void ClearCredentials()
      {
         string filename = SettingsFileName();
         if (System.IO.File.Exists(filename))
         {
            System.IO.File.SetAttributes(filename, System.IO.FileAttributes.Normal);
            System.IO.File.Delete(filename);
         }
      }

      private static byte[] Encrypt(string cleartext)
      {
         // Machine scope is applied first and user scope on top, so only the same Windows user on
         // the same machine can decrypt; Decrypt removes the layers in reverse order.
         byte[] temp = System.Security.Cryptography.ProtectedData.Protect(System.Text.Encoding.UTF8.GetBytes(cleartext), GetSalt(), System.Security.Cryptography.DataProtectionScope.LocalMachine);
         return System.Security.Cryptography.ProtectedData.Protect(temp, GetSalt(), System.Security.Cryptography.DataProtectionScope.CurrentUser);
      }

      private static string Decrypt(byte[] cyphertext)
      {
         byte[] temp = System.Security.Cryptography.ProtectedData.Unprotect(cyphertext, GetSalt(), System.Security.Cryptography.DataProtectionScope.CurrentUser);
         return System.Text.Encoding.UTF8.GetString(System.Security.Cryptography.ProtectedData.Unprotect(temp, GetSalt(), System.Security.Cryptography.DataProtectionScope.LocalMachine));
      }

      /// <summary>
      /// Entropy is the UTF-8 bytes of the string Hash_SHA512 returns for key followed by id;
      /// changed registration info makes earlier files undecryptable.
      /// </summary>
      private static byte[] GetSalt()
      {
         string id; string key;
         LicensingHelper.ProductRegistration.GetRegistrationInfo(out id, out key);
         return System.Text.Encoding.UTF8.GetBytes((key + id).Hash_SHA512());
      }
   }
}
