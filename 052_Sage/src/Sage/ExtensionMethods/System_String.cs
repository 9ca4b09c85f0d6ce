/*
 * Provides string extension methods for masking, simple email checks, character filtering,
 * padding, file-name cleaning, unique names, hashing, GZIP with a length prefix, and encryption.
 * Encrypt and Decrypt must derive the key and IV from the same passphrase and salt, in the same
 * order, or decryption fails. EncryptPerMachine and DecryptPerMachine choose between that
 * passphrase scheme and Windows DPAPI. Compress and Decompress share a byte layout: a four-byte
 * length prefix followed by the gzip data. Most methods are stateless and independent.
 * FileSystemClean relies on the private GetReplacementCharacter.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Sage.ExtensionMethods
{
    public static class System_String
    {

        /// <summary>
        ///  Converts "A very sensitive string" into "A very s■■■■■■■■■■■■■g"
        /// </summary>
        public static string Redacted(this string s, int preKeep = 0, int postKeep = 0, char block = '■')
        {
            // Every character is masked here, before the try, so each early return yields the full
            // mask. A null s throws at s.Length, outside the catch.
            string replaced = new string(block, s.Length);
            try
            {
                // Negative or oversized keep counts never throw. They return the fully masked
                // string.
                if (preKeep < 0) return replaced;
                if (postKeep < 0) return replaced;
                if (preKeep > s.Length) return replaced;
                if (postKeep > s.Length) return replaced;
                if (preKeep + postKeep > s.Length) return replaced;
                if (preKeep < s.Length && s.Length < postKeep) return replaced;
                // With "A very sensitive string" (23 chars), preKeep 8 and postKeep 1 keep "A very
                // s" and "g", with 23 - 8 - 1 = 14 blocks between them.
                return s.Substring(0, preKeep) + new string(block, s.Length - preKeep - postKeep) + s.Substring(s.Length - postKeep);
            }
            catch { return replaced; }
        }

        /// <summary>
        /// Checks if a string is a valid email address.
        /// </summary>
        /// <param name="email">The string to check.</param>
        /// <returns>True if this is an email address. False, otherwise.</returns>
        public static bool IsValidEmailAddress(this string email)
        {
            if (email == null) return false;
            if (email.Length < 6) return false;                     // email is ...@...; is 5 characters so we require a… you know, something.
            if (email.Contains(","))     return false;              // a,b@b.com has two email addresses.
            if (email.Contains(".."))    return false;              // a..a@b.com
            int    indexOfAt          = email.IndexOf("@");         // @nospace
            int    indexOfLastPeriod  = email.LastIndexOf(".");     // dotnospace
            if (indexOfAt == -1)        return false;
            if (indexOfLastPeriod == -1) return false;
            if (indexOfLastPeriod < indexOfAt) return false;
            return true;
        }

        /// <summary>
        /// Converts a string to Base64.
        /// </summary>
        /// <param name="str">This string.</param>
        /// <returns>Gets a string in Base64.</returns>
        public static string Base64(this string str) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(str)); }

        /// <summary>
        /// Only ASCII letters are kept, so digits and letters such as 'é' are dropped: "R2-D2"
        /// becomes "RD".
        /// </summary>
        public static string RemoveNonAlphaNumeric(this string str)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in str)
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
                    builder.Append(c);
            return builder.ToString();
        }

        /// <summary>
        /// ASCII letters and digits are kept: "R2-D2" becomes "R2D2".
        /// </summary>
        public static string RemoveSpecialCharacters(this string str)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in str)
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
                    builder.Append(c);
            return builder.ToString();
        }

        /// <summary>
        /// Return substring of length width
        /// Left aligning this string with spaces
        /// </summary>
        /// <param name="s"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public static String LeftAlign(this String s, int width)
        {
            // The result is always exactly width characters: "abcdef" with width 4 gives "abcd",
            // and "ab" gives "ab" plus two spaces. A negative width makes Substring throw.
            return s.Substring(0, Math.Min(width, s.Length)).PadRight(width);
        }

        /// <summary>
        /// Invalid characters are swapped rather than removed, so the length is unchanged. A
        /// character that GetReplacementCharacter maps to itself stays in the result.
        /// </summary>
        public static string FileSystemClean(this string input)
        {
            string result = input;
            foreach (char c in Path.GetInvalidFileNameChars())
                result = result.Replace(c, GetReplacementCharacter(c));
            foreach (char c in Path.GetInvalidPathChars())
                result = result.Replace(c, GetReplacementCharacter(c));
            return result;
        }

        /// <summary>
        /// A new Guid is drawn on each call, so two calls on the same input give different results.
        /// </summary>
        public static string MakeUnique(this string input) { return input.MakeUnique(Guid.NewGuid()); }
        public static string MakeUnique(this string input, Guid unique)
        {
            // "report" becomes "report_" followed by the 32 hex digits of the Guid, with hyphens
            // removed and letters uppercased.
            return input + "_" + unique.ToString().Replace("-", String.Empty).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string MakeUniqueRandomString(this string input, int length = 128)
        {
            // Without a separator, input is followed by 32 uppercase hex digits from a new Guid.
            string base_input = input + Guid.NewGuid().ToString().Replace("-", "").ToUpper();

            // length becomes the number of characters still needed. If input plus the Guid already
            // fills it, nothing more is added and the result may exceed the requested length.
            length -= base_input.Length;
            if (length > 0)
            {
                using (var crypto = System.Security.Cryptography.RandomNumberGenerator.Create())
                {
                    // Each random byte becomes two hex digits, hence the halving. For input "ab"
                    // with length 128, base_input has 34 chars, 94 remain, 47 bytes are drawn, and
                    // the result is 128 chars.
                    var bytes = new byte[length / 2];
                    crypto.GetBytes(bytes);
                    base_input += BitConverter.ToString(bytes).Replace("-", "").ToUpper();
                }
            }

            return base_input;
        }

        /// <summary>
        /// Encrypts a string that can be decrypted on any machine with the same passphrase and salt.
        /// </summary>
        /// <param name="clearText">The string to encrypt.</param>
        /// <param name="passphrase">The passphrase used to regenerate the key.</param>
        /// <param name="salt">The salt used in the passphrase generation.</param>
        /// <returns>A base64 encoded cypherText. Can be decrypted on any machine.</returns>
        public static string Encrypt(this string clearText, string passphrase, string salt)
        {
            // Null or empty text is returned unchanged, before the passphrase is checked.
            if (string.IsNullOrEmpty(clearText))  return clearText;
            if (string.IsNullOrEmpty(passphrase)) throw new ArgumentNullException(nameof(passphrase));
            // The salt is ASCII-encoded for PBKDF2. Rfc2898DeriveBytes throws for salts under
            // eight bytes, and nothing here catches that.
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(passphrase, Encoding.ASCII.GetBytes(salt)))
            {
                using (AesCng aesCrypto = new AesCng())
                {
                    // The key and IV are read one after the other from the same derived stream.
                    // Decrypt reads them in this order too, which is what makes the same
                    // passphrase and salt rebuild the same pair. With AesCng defaults this is 32
                    // key bytes and 16 IV bytes.
                    aesCrypto.Key = pbkdf2.GetBytes(aesCrypto.KeySize / 8);
                    aesCrypto.IV = pbkdf2.GetBytes(aesCrypto.BlockSize / 8);
                    using (ICryptoTransform transform = aesCrypto.CreateEncryptor(aesCrypto.Key, aesCrypto.IV))
                    {
                        using (MemoryStream stream = new MemoryStream())
                        {
                            // Disposing the writer closes the CryptoStream, which writes the final
                            // padded block. That is why stream.ToArray runs only after these
                            // usings end.
                            using (CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Write))
                                using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                                    streamWriter.Write(clearText);
                            return Convert.ToBase64String(stream.ToArray());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts a string that was encrypted with the same passphrase and salt.
        /// </summary>
        /// <param name="cipherText">The base64 encoded string to decrypt.</param>
        /// <param name="passphrase">The passphrase used to regenerate the key.</param>
        /// <param name="salt">The salt used in the passphrase generation.</param>
        /// <returns>A decrypted string if the passphrase and salt matched. null, if the passhrase and salt did not match.</returns>
        public static string Decrypt(this string cipherText, string passphrase, string salt)
        {
            // Null or empty input is returned unchanged, as in Encrypt.
            if (string.IsNullOrEmpty(cipherText)) return cipherText;
            if (string.IsNullOrEmpty(passphrase)) throw new ArgumentNullException(nameof(passphrase));
            // Any failure, such as invalid Base64 or a wrong passphrase or salt that breaks
            // padding, gives null instead of an exception.
            try
            {
                using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(passphrase, Encoding.ASCII.GetBytes(salt)))
                {
                    using (AesCng aesCrypto = new AesCng())
                    {
                        aesCrypto.Key = pbkdf2.GetBytes(aesCrypto.KeySize / 8);
                        aesCrypto.IV = pbkdf2.GetBytes(aesCrypto.BlockSize / 8);
                        // The key must be taken before the IV, matching Encrypt, or the derived
                        // bytes are swapped.
                        using (ICryptoTransform transform = aesCrypto.CreateDecryptor(aesCrypto.Key, aesCrypto.IV))
                            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(cipherText)))
                                using (CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Read))
                                    return new StreamReader(cryptoStream).ReadToEnd();
                    }
                }
            }
            catch (Exception) { return null; }
        }


        public static string EncryptPerUser(this string clearText)
        {
            // The data is protected with DPAPI for the current Windows user and no extra entropy.
            // Only DecryptPerUser running as that same user can reverse it.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(clearText), null, DataProtectionScope.CurrentUser));
        }

        public static string DecryptPerUser(this string cypherText)
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(cypherText), null, DataProtectionScope.CurrentUser));
        }

        public static string EncryptPerMachine(this string clearText)
        {
            // When either Machine check reports true, Encrypt with a fixed passphrase and salt is
            // used, so the text can be decrypted on any machine. Otherwise DPAPI ties it to this
            // machine.
            if (Sage.Environment.Machine.IsSageCloud() || Sage.Environment.Machine.IsSageCloudInstall())
                return clearText.Encrypt("PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER");
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(clearText), null, DataProtectionScope.LocalMachine));
        }

        public static string DecryptPerMachine(this string cypherText)
        {
            // The branch must match the one used for encryption. On a mismatch the Decrypt path
            // returns null and Unprotect throws.
            if (Sage.Environment.Machine.IsSageCloud() || Sage.Environment.Machine.IsSageCloudInstall())
                return cypherText.Decrypt("PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER");
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(cypherText), null, DataProtectionScope.LocalMachine));
        }

        /// <summary>
        /// Compresses text using GZIP. The string needs to be small (less than 64k.)
        /// </summary>
        /// <param name="text">The string to compress.</param>
        /// <returns>A GZIPed string.</returns>
        public static string Compress(this string text)
        {
            // Null or empty text passes through, and Decompress treats it the same way.
            if (string.IsNullOrEmpty(text)) return text;
            using (var stream = new MemoryStream())
            {
                var bytes = Encoding.UTF8.GetBytes(text);
                // leaveOpen is true so that disposing the gzip stream flushes its footer without
                // closing the MemoryStream, which is read right after.
                using (var zip = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Compress, true)) { zip.Write(bytes, 0, bytes.Length); }
                stream.Position = 0;
                var zipped = new byte[stream.Length];
                stream.Read(zipped, 0, zipped.Length);
                // The layout is a four-byte UTF-8 byte count in BitConverter order, then the gzip
                // bytes. For "hello" the prefix is 5, or 05 00 00 00 on a little-endian machine.
                var encoded = new byte[zipped.Length + 4];
                Buffer.BlockCopy(zipped, 0, encoded, 4, zipped.Length);
                Buffer.BlockCopy(BitConverter.GetBytes(bytes.Length), 0, encoded, 0, 4);
                return Convert.ToBase64String(encoded);
            }
        }

        /// <summary>
        /// Decompresses text using GZIP.
        /// </summary>
        /// <param name="text">The string to decompress.</param>
        /// <returns>A GUNZIPed string.</returns>
        public static string Decompress(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            using (var stream = new MemoryStream())
            {
                var decodedCopressed = Convert.FromBase64String(text);
                // The prefix sets the size of the output buffer. Only the gzip payload after it is
                // copied into the stream.
                var length = BitConverter.ToInt32(decodedCopressed, 0);
                stream.Write(decodedCopressed, 4, decodedCopressed.Length - 4);
                var bytes = new byte[length];
                stream.Position = 0;
                // A single Read can return less than asked, so the loop repeats until the buffer
                // is full or the stream ends. If it ends early, the remaining bytes stay zero.
                using (var zip = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Decompress)) { int read = 0, n; while (read < bytes.Length && (n = zip.Read(bytes, read, bytes.Length - read)) > 0) read += n; }
                return Encoding.UTF8.GetString(bytes);
            }
        }

        /// <summary>
        /// Removes a leading occurrence of a string.
        /// </summary>
        /// <param name="text"></param>
        /// <returns>The string without the leading occurrence, or the unmodified string.</returns>
        public static string TrimStart(this string text, string trim)
        {
            // Only one leading occurrence is removed: "abab" trimmed by "ab" gives "ab".
            if (text.StartsWith(trim))
                return text.Substring(trim.Length);
            else
                return text;
        }

        
        /// <summary>
        /// Hash a string using the SHA256 hash function.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string Hash_SHA256(this string text)
        {
            // The input is hashed as UTF-8 and each digest byte becomes two uppercase hex digits,
            // so the result is 64 characters.
            using (SHA256Managed hash = new SHA256Managed())
            {
                StringBuilder stringBuilder = new StringBuilder();
                byte[] hashOfString = hash.ComputeHash(Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text));
                foreach (byte b in hashOfString) stringBuilder.Append(b.ToString("X2"));
                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Hash a string using the SHA512 hash function.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string Hash_SHA512(this string text)
        {
            // The 64-byte digest gives 128 uppercase hex characters.
            using (SHA512Managed hash = new SHA512Managed())
            {
                StringBuilder stringBuilder = new StringBuilder();
                byte[] hashOfString = hash.ComputeHash(Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text));
                foreach (byte b in hashOfString) stringBuilder.Append(b.ToString("X2"));
                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Hash a string using the SHA1 hash function.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string Hash_SHA1(this string text)
        {
            // The 20-byte digest gives 40 uppercase hex characters.
            using (SHA1Managed hash = new SHA1Managed())
            {
                StringBuilder stringBuilder = new StringBuilder();
                byte[] hashOfString = hash.ComputeHash(Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text));
                foreach (byte b in hashOfString) stringBuilder.Append(b.ToString("X2"));
                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Unlike the Hash_ methods, this encodes the text as UTF-16 and returns the raw 16 bytes,
        /// so it differs from an MD5 over UTF-8.
        /// </summary>
        public static byte[] MD5Checksum(this string text)
        {
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                byte[] hashOfString = md5.ComputeHash(Encoding.Unicode.GetBytes(text), 0, Encoding.Unicode.GetByteCount(text));
                return hashOfString;
            }
        }

        /// <summary>
        /// Control characters 0x00 to 0x1F map to the Unicode Control Pictures symbol at 0x2400
        /// plus the code, so a tab (0x09) becomes U+2409. The listed punctuation maps to look-alike
        /// symbols, and anything else is returned unchanged.
        /// </summary>
        private static char GetReplacementCharacter(char c)
        {
            if (c <= 0x1f)
            {
                return char.ConvertFromUtf32(0x2400 + c)[0];
            }

            char r = c;
            switch (c)
            {
                case '"': r = '‴'; break;
                case '<': r = '≪'; break;
                case '>': r = '≫'; break;
                case '|': r = '¦'; break;
                case ':': r = '⫶'; break;
                case '*': r = '★'; break;
                case '?': r = '❓'; break;
                case '\\': r = '⍀'; break;
                case '/': r = '⌿'; break;
                default: r = c; break;
            }
            return r;
        }

    }
}
