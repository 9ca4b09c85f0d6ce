/*
 * Loads the settings header once from an encrypted file in the common application data folder and
 * caches it for the process. The file holds Base64 text, which OmDecryptEx turns back into XML for
 * XmlSerializer to read. Any failure is logged and replaced by an empty header. GetHeader
 * therefore always returns a usable object, and GetDefaults always returns a detail for the
 * current user.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;

using Sage.Diagnostics;
using ZalriRix.PathUtilities;
using System.Security.Cryptography;

namespace NorveTor.ApiInterface
{
    public class RENBERENSettingsIO
    {
        /// <summary>
        /// Null until the first GetHeader call. After that, every caller shares this one instance,
        /// so changes made through it are visible everywhere in the process.
        /// </summary>
        private static RENBERENSettingsHeader _currentSettings;

        public static RENBERENSettingsHeader GetHeader()
        {
			if (_currentSettings == null)
			{
				try
				{
					// When the folder does not exist, nothing is loaded, and the null check below
					// supplies an empty header.
					string dataFolder = PathHelper.CommonApplicationDataFolderLegacy;
					if (Directory.Exists(dataFolder))
					{
						// look for and load the settings file if it exists
						string sFile = String.Format(@"{0}\{1}", dataFolder, StringsInternal.RENBERENDefaults_FileName);
						string settingsTxt;
						// A missing file makes StreamReader throw FileNotFoundException. The catch
						// logs it, and the fallback below creates a new header.
						using (StreamReader sr = new StreamReader(sFile))
						{
							settingsTxt = sr.ReadToEnd();
							sr.Close();
						}
						
						// decrypt
						string settingsDecrypt = OmDecryptEx(settingsTxt);

						// read as xml
						using( StringReader stringReader = new StringReader(settingsDecrypt))
						{
							XmlSerializer xmlSerializer = new XmlSerializer(typeof(RENBERENSettingsHeader));
							_currentSettings = (RENBERENSettingsHeader)xmlSerializer.Deserialize(stringReader);
							stringReader.Close();
						}
					}
				}
				catch (Exception ex)
				{
					Log.Exception(ex);
				}
				if (_currentSettings == null)
				{
					_currentSettings = new RENBERENSettingsHeader();
				}
			}
			return _currentSettings;
        }


		public static RENBERENSettingsDetail GetDefaults()
		{
			return GetHeader().GetSettingsDetailForUserName(RENBERENEntity.ActUserID);
		}


		#region Utility Functions

		/// <summary>
		/// Encodes the text as UTF-16 bytes, encrypts them with a key and IV derived from a fixed
		/// passphrase, and returns the result as Base64. Null or empty input, or any exception,
		/// returns an empty string.
		/// </summary>
		private static string OmEncryptEx(string strUnencryptedString)
		{
			string szDataValue = "SETTINGS_PASSPHRASE_PLACEHOLDER"; 

			if (String.IsNullOrEmpty(strUnencryptedString))
				return string.Empty;
			try
			{
				RijndaelManaged rijndaelCSP = new RijndaelManaged();
				byte[] bPlainData = System.Text.Encoding.Unicode.GetBytes(strUnencryptedString);
				// The salt is the passphrase's length written as decimal digits in ASCII. Both
				// methods therefore derive the same bytes as long as they share the same
				// passphrase.
				byte[] bSalt = System.Text.Encoding.ASCII.GetBytes(szDataValue.Length.ToString());
				PasswordDeriveBytes password = new PasswordDeriveBytes(szDataValue, bSalt);
				// The first 32 derived bytes become the 256-bit key and the next 16 become the IV.
				// The two GetBytes calls must stay in this order in both methods, or decryption
				// will not match.
				ICryptoTransform encryptor = rijndaelCSP.CreateEncryptor(password.GetBytes(32), password.GetBytes(16));
				MemoryStream msEncrypt = new MemoryStream();
				CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
				csEncrypt.Write(bPlainData, 0, bPlainData.Length);
				csEncrypt.FlushFinalBlock();
				byte[] bEncryptedData = msEncrypt.ToArray();
				msEncrypt.Close();
				csEncrypt.Close();
				return(Convert.ToBase64String(bEncryptedData));
			}
			catch(Exception exc)
			{
				Log.Exception( exc, StringsInternal.RENBERENSettingsIO_ErrorEncryptingString);
			}
			return string.Empty;
		}

		/// <summary>
		/// Reverses OmEncryptEx: Base64 text is decoded, decrypted with the same derived key and
		/// IV, and read back as UTF-16. Bad Base64 or a wrong key is logged and returns an empty
		/// string.
		/// </summary>
		private static string OmDecryptEx(string strEncryptedString)
		{
			string szDataValue = "SETTINGS_PASSPHRASE_PLACEHOLDER"; 

			if (String.IsNullOrEmpty(strEncryptedString))
				return string.Empty;
			try
			{
				RijndaelManaged rijndaelCSP = new RijndaelManaged();
				byte[] buffer = Convert.FromBase64String(strEncryptedString);
				byte[] bSalt = System.Text.Encoding.ASCII.GetBytes(szDataValue.Length.ToString());
				PasswordDeriveBytes password = new PasswordDeriveBytes(szDataValue, bSalt);
				ICryptoTransform decryptor = rijndaelCSP.CreateDecryptor(password.GetBytes(32), password.GetBytes(16));
				MemoryStream msEncrypt = new MemoryStream(buffer);
				CryptoStream csEncrypt = new CryptoStream(msEncrypt, decryptor, CryptoStreamMode.Read);
				// Padded ciphertext is never shorter than its plaintext, so a buffer the size of
				// the ciphertext can hold the result. The value in read is the count of bytes
				// actually decoded.
				byte[] fromEncrypt = new byte[buffer.Length];
				int read = csEncrypt.Read(fromEncrypt, 0, fromEncrypt.Length);
				msEncrypt.Close();
				csEncrypt.Close();
				return System.Text.Encoding.Unicode.GetString(fromEncrypt, 0, read );
			}
			catch(Exception exc)
			{
				Log.Exception( exc, StringsInternal.RENBERENSettingsIO_ErrorDecryptingString );
			}
			return string.Empty;
		}
		#endregion

    }
}
