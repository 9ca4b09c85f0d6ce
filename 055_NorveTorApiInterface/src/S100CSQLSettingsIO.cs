/*
 * Loads and saves a per-machine settings header as encrypted XML in the common application data
 * folder, caching it in a static field. GetHeader reads the file once, decrypts it and
 * deserializes an S100CSQLSettingsHeader. On any failure it falls back to an empty header, so it
 * never returns null. GetDefaults picks the detail for the shared ActUserID. SaveDefaults
 * serializes the cached header, encrypts it and overwrites the file, and it does nothing if the
 * header was never loaded. Text is encrypted with Rijndael using a key and IV derived from the two
 * constants, and is stored as Base64.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

using Sage.Diagnostics;
using ZalriRix.PathUtilities;

namespace NorveTor.ApiInterface
{
   public class S100CSQLSettingsIO
   {
      /// <summary>
      /// Null means not yet loaded. Once set, later calls return it without reading the file, so
      /// changes made to the file by other processes are not seen.
      /// </summary>
      private static S100CSQLSettingsHeader _currentSettings = null;
      /// <summary>
      /// The constants are joined as part 1 then part 2 to form the derivation password; changing
      /// either one makes existing settings files unreadable.
      /// </summary>
      private const string STR229 = "KEY_PART_2";
      private const string STR227 = "KEY_PART_1";

      public static S100CSQLSettingsHeader GetHeader()
      {
         if (_currentSettings == null)
         {
            try
            {
               string settingsFolder = PathHelper.CommonApplicationDataFolderSQL;
               // If the folder is missing, nothing is read and the empty header below is used.
               if (Directory.Exists(settingsFolder))
               {
                  string settingsFilePath = string.Format("{0}\\{1}", settingsFolder, StringsInternal.RENBERENDefaults_FileName);

                  string encryptedSettingsXml;
                  using (StreamReader streamreader = new StreamReader(settingsFilePath))
                  {
                     encryptedSettingsXml = streamreader.ReadToEnd();
                     streamreader.Close();
                  }

                  // A decryption failure returns an empty string, and XmlSerializer then throws on
                  // the empty input; the catch logs that exception and the fallback below applies.
                  string decryptedSettingsXml = OmDecryptEx(encryptedSettingsXml);
                  using (StringReader reader = new StringReader(decryptedSettingsXml))
                  {
                     XmlSerializer serializer = new XmlSerializer(typeof(S100CSQLSettingsHeader));
                     _currentSettings = (S100CSQLSettingsHeader)serializer.Deserialize(reader);
                     reader.Close();
                  }
               }
            }
            catch (System.Exception ex)
            {
               Log.Exception(ex, "", "");
            }

            // Covers a missing folder, a missing file and unreadable content alike, so callers
            // always get a header.
            if (_currentSettings == null)
               _currentSettings = new S100CSQLSettingsHeader();
         }
         return _currentSettings;
      }

      public static S100CSQLSettingsDetail GetDefaults()
      {
         // Goes through GetHeader, so the file is read at most once per process.
         return GetHeader().GetSettingsDetailForUserName(RENBERENEntity.ActUserID);
      }

      public static void SaveDefaults()
      {
         // Nothing is saved until GetHeader has loaded or created the cached header.
         if (_currentSettings != null)
         {
            try
            {
               string settingsFolder = PathHelper.CommonApplicationDataFolderSQL;
               // A missing folder is not created, and the save is skipped without any error.
               if (Directory.Exists(settingsFolder))
               {
                  string settingsFilePath = string.Format("{0}\\{1}", settingsFolder, StringsInternal.RENBERENDefaults_FileName);

                  string defaultSettingsXml;
                  using (StringWriter writer = new StringWriter())
                  {
                     XmlSerializer serializer = new XmlSerializer(typeof(S100CSQLSettingsHeader));
                     serializer.Serialize(writer, _currentSettings);
                     defaultSettingsXml = writer.ToString();
                     writer.Close();
                  }

                  // If encryption fails the result is empty, and the file is then overwritten with
                  // an empty string.
                  string encryptedSettingsXml = OmEncryptEx(defaultSettingsXml);
                  using (StreamWriter streamwriter = new StreamWriter(settingsFilePath))
                  {
                     streamwriter.Write(encryptedSettingsXml);
                     streamwriter.Close();
                  }
               }
            }
            catch (System.Exception ex)
            {
               Log.Exception(ex, "", "");
            }
         }
      }

      /// <summary>
      /// Encodes the text as UTF-16, encrypts it with a 32-byte key and a 16-byte IV taken from
      /// PasswordDeriveBytes, and returns Base64. Empty input or any failure gives an empty string.
      /// </summary>
      private static string OmEncryptEx(string strUnencryptedString)
      {
         string strPwd = STR227 + STR229;

         if (string.IsNullOrEmpty(strUnencryptedString))
         {
            return string.Empty;
         }
         try
         {
            using (RijndaelManaged rjK = new RijndaelManaged())
            {
               byte[] clearBytes = Encoding.Unicode.GetBytes(strUnencryptedString);
               // The salt is the password's length written as decimal ASCII; for example, a
               // 12-character password gives the two bytes of "12".
               byte[] saltBytes = Encoding.ASCII.GetBytes(strPwd.Length.ToString());

               using (PasswordDeriveBytes dbK = new PasswordDeriveBytes(strPwd, saltBytes))
               {
                  // The key and IV are drawn in this order, 32 bytes then 16, exactly as in
                  // OmDecryptEx; drawing them differently in only one of the two methods breaks
                  // decryption.
                  using (ICryptoTransform descryptor = rjK.CreateEncryptor(dbK.GetBytes(32), dbK.GetBytes(16)))
                  {
                     using (MemoryStream stream = new MemoryStream())
                     {
                        using (CryptoStream cryptoStream = new CryptoStream(stream, descryptor, CryptoStreamMode.Write))
                        {
                           cryptoStream.Write(clearBytes, 0, clearBytes.Length);
                           // FlushFinalBlock writes the padded last block to the stream, so the
                           // bytes must be read after it or the output is cut short.
                           cryptoStream.FlushFinalBlock();

                           byte[] encryptedData = stream.ToArray();
                           return System.Convert.ToBase64String(encryptedData);
                        }
                     }
                  }
               }
            }
         }
         catch (System.Exception ex)
         {
            Log.Exception(ex, "", "");
         }
         return string.Empty;
      }

      /// <summary>
      /// Reverses OmEncryptEx: it decodes the Base64, derives the same key and IV, decrypts, and
      /// decodes the result as UTF-16. Empty input or any failure, including bad Base64 or bad
      /// padding, gives an empty string.
      /// </summary>
      private static string OmDecryptEx(string strEncryptedString)
      {

         string strPwd = STR227 + STR229;

         if (string.IsNullOrEmpty(strEncryptedString))
         {
            return string.Empty;
         }
         try
         {
            using (RijndaelManaged rjK = new RijndaelManaged())
            {
               byte[] encryptedBytes = System.Convert.FromBase64String(strEncryptedString);
               byte[] saltBytes = Encoding.ASCII.GetBytes(strPwd.Length.ToString());

               using (PasswordDeriveBytes dbK = new PasswordDeriveBytes(strPwd, saltBytes))
               {
                  using (ICryptoTransform de = rjK.CreateDecryptor(dbK.GetBytes(32), dbK.GetBytes(16)))
                  {
                     using (MemoryStream stream = new MemoryStream(encryptedBytes))
                     {
                        using (CryptoStream cryptoStream = new CryptoStream(stream, de, CryptoStreamMode.Read))
                        {
                           // The buffer is the size of the ciphertext, which is never shorter than
                           // the plaintext, and byteCount limits decoding to the bytes Read
                           // returned.
                           byte[] nulls = new byte[encryptedBytes.Length];
                           int byteCount = cryptoStream.Read(nulls, 0, nulls.Length);
                           return Encoding.Unicode.GetString(nulls, 0, byteCount);
                        }
                     }
                  }
               }
            }
         }
         catch (System.Exception ex)
         {
            Log.Exception(ex, "", "");
         }
         return string.Empty;
      }
   }
}
