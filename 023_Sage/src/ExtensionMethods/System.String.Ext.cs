/*
 * Adds string helpers used across the program: masking, a rough e-mail shape check, character
 * filtering, padding, building unique names, hashing, and reversible transforms. The reversible
 * helpers come in matched pairs whose output formats depend on each other. Encrypt and Decrypt
 * derive the same AES key and IV from a passphrase and salt. EncryptPerUser/DecryptPerUser and
 * EncryptPerMachine/DecryptPerMachine wrap Windows DPAPI. Compress and Decompress agree on a
 * Base64 string holding a four-byte length header followed by gzip data. FileSystemClean relies on
 * the private GetReplacementCharacter to swap each forbidden character for a visible lookalike
 * rather than drop it.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Globalization;
using System.IO;
using System.Resources;
using System.IO.Compression;

namespace Sage.ExtensionMethods
{
    public static class System_String
    {
        /// <summary>
        /// Masks every character except the first preKeep and the last postKeep. For example,
        /// "1234567890".Redacted(2, 2) gives "12", six block characters, then "90". Negative
        /// counts, or counts that together exceed the length, give a fully masked string of the
        /// same length instead of throwing. s must not be null, because the first line reads
        /// s.Length outside the try.
        /// </summary>
        public static string Redacted(this string s, int preKeep = 0, int postKeep = 0, char block = '\u25A0')
        {
            // Built first so that every early exit and the catch return the same fully masked
            // fallback.
            string redacted = new string(block, s.Length);

            try
            {
                if (preKeep < 0) { return redacted; }
                if (postKeep < 0) { return redacted; }

                if (preKeep > s.Length) { return redacted; }
                if (postKeep > s.Length) { return redacted; }

                if (preKeep + postKeep > s.Length) { return redacted; }

                if (preKeep < s.Length && postKeep > s.Length) { return redacted; }

                // When preKeep + postKeep equals the length, the middle run is empty and the
                // string comes back unchanged.
                return s.Substring(0, preKeep) + new string(block, s.Length - preKeep - postKeep) + s.Substring(s.Length - postKeep);
            }
            catch
            {
                return redacted;
            }
        }

        public static bool IsValidEmailAddress(this string email)
        {
            // Eliminate obviously bad entries to prevent exception.

            if (email == null || email.Length < 6) { return false; }
            if (email.Contains(",")) { return false; }
            if (email.Contains("..")) { return false; }

            int atIndex = email.IndexOf("@");
            int dotIndex = email.LastIndexOf(".");

            if (atIndex == -1) { return false; }
            if (dotIndex == -1) { return false; }
            if (dotIndex < atIndex) { return false; }

            return true;
        }

        /// <summary>
        /// Converts the text to UTF-8 bytes and then to Base64, so "hi" becomes "aGk=". A null
        /// input throws from GetBytes.
        /// </summary>
        public static string Base64(this string str)
        {
            byte[] ba = Encoding.UTF8.GetBytes(str);
            return Convert.ToBase64String(ba);
        }

        /// <summary>
        /// Keeps only ASCII digits and letters, so accented letters, spaces and punctuation are all
        /// dropped. For example, "Café 42!" becomes "Caf42".
        /// </summary>
        public static string RemoveNonAlphaNumeric(this string str)
        {
            StringBuilder builder = new StringBuilder();

            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// Applies the same ASCII letter-and-digit filter as RemoveNonAlphaNumeric, so both return
        /// identical results for every input.
        /// </summary>
        public static string RemoveSpecialCharacters(this string str)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Truncates to width and then pads with spaces on the right, so the result is always
        /// exactly width characters long. With width 4, "abcdef" gives "abcd" and "ab" gives "ab
        /// ". A negative width throws from Substring.
        /// </summary>
        public static string LeftAlign(this string s, int width)
        {
            // primarily used for log file lines where want specified width and to whites space pad 

            return s.Substring(0, Math.Min(width, s.Length)).PadRight(width);
        }

        /// <summary>
        /// Replaces each forbidden character with one other character instead of removing it, so
        /// the length stays the same. On Windows the invalid file-name set includes both slash
        /// characters and exactly the printable characters handled in the switch of
        /// GetReplacementCharacter. Separators are therefore replaced as well, and the result is a
        /// single name component rather than a multi-level path.
        /// </summary>
        public static string FileSystemClean(this string input)
        {
            // result is suitable for filename and path.

            string result = input;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                result = result.Replace(c, GetReplacementCharacter(c));
            }
            foreach (char c in Path.GetInvalidPathChars())
            {
                result = result.Replace(c, GetReplacementCharacter(c));
            }
            return result;
        }
        /// <summary>
        /// Appends an underscore and a fresh GUID written as 32 uppercase hex digits without
        /// dashes, so "log" becomes "log_" followed by 32 hex digits. Each call gives a different
        /// suffix.
        /// </summary>
        public static string MakeUnique(this string input)
        {
            return input.MakeUnique(System.Guid.NewGuid());
        }
        /// <summary>
        /// Deterministic overload: the same input and GUID always produce the same name, so keeping
        /// the GUID is enough to rebuild the name later.
        /// </summary>
        public static string MakeUnique(this string input, System.Guid unique)
        {
            return input + "_" + unique.ToString().Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Builds input plus a 32-digit GUID, then tops it up with cryptographically random hex,
        /// two digits per random byte. For input "AB" and the default length of 128, the first part
        /// is 34 characters and 94 remain. That gives 47 random bytes and 94 hex digits, for a
        /// total of 128. When input plus GUID already reach length, nothing is added and nothing is
        /// cut, so the result can be longer than length.
        /// </summary>
        public static string MakeUniqueRandomString(this string input, int length = 128)
        {
            string uniqueString = input + Guid.NewGuid().ToString().Replace("-", "").ToUpper();

            length -= uniqueString.Length;

            if (length > 0)
            {
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    byte[] bytes = new byte[length / 2];
                    rng.GetBytes(bytes);
                    uniqueString += BitConverter.ToString(bytes).Replace("-", "").ToUpper();
                }
            }

            return uniqueString;
        }

        // https://stackoverflow.com/questions/202011/encrypt-and-decrypt-a-string-in-c-sharp
        // https://msdn.microsoft.com/en-us/library/system.security.cryptography.aes.aspx
        public static string Encrypt(this string clearText, string passphrase, string salt)
        {
            // Null or empty clear text is returned as-is, without encryption, which matches
            // Decrypt's early return so that empty values round-trip.
            if (string.IsNullOrEmpty(clearText))
            {
                return clearText;
            }
            if (string.IsNullOrEmpty(passphrase))
            {
                throw new System.ArgumentNullException("passphrase");
            }

            // Rfc2898DeriveBytes (PBKDF2) turns the passphrase and the ASCII salt bytes into one
            // byte stream. Decrypt must use the same passphrase and salt and read the same number
            // of bytes in the same order. A null salt throws here, and the class rejects salts
            // shorter than eight bytes.
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(passphrase, System.Text.Encoding.ASCII.GetBytes(salt)))
            {
                using (AesCng aes = new AesCng())
                {
                    // The key is taken first and then the IV, both from the same derived stream;
                    // with the default 256-bit key and 128-bit block these are 32 and 16 bytes.
                    // Swapping these two calls here but not in Decrypt would make every existing
                    // ciphertext unreadable. Because the IV depends only on passphrase and salt,
                    // equal clear text always gives equal output.
                    aes.Key = key.GetBytes(aes.KeySize / 8);
                    aes.IV = key.GetBytes(aes.BlockSize / 8);

                    // Create encryptor
                    using (ICryptoTransform encryptor = aes.CreateEncryptor
                                                                        (aes.Key, aes.IV))
                    {
                        // Create MemoryStream
                        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                        {
                            // Create crypto stream using the CryptoStream class. This class is the key to encryption
                            // and encrypts and decrypts data from any given stream. In this case, we will pass a memory stream
                            // to encrypt
                            using (CryptoStream cs = new CryptoStream(ms, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                            {
                                // Create StreamWriter and write data to a stream
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(cs))
                                {
                                    // The StreamWriter writes UTF-8. Disposing it also closes the
                                    // CryptoStream, which flushes the final padded block into ms
                                    // before ms.ToArray reads it.
                                    sw.Write(clearText);
                                }

                                // ToArray still returns the bytes after the chained disposals have
                                // closed the memory stream.
                                return Convert.ToBase64String(ms.ToArray());
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Reverses Encrypt: decodes the Base64, derives the same key and IV, and reads the result
        /// back as UTF-8 text. Null or empty input is returned as-is, and an empty passphrase
        /// throws ArgumentNullException before the try. Other failures, such as malformed Base64 or
        /// a salt that is too short, return null. A wrong passphrase or salt normally fails on
        /// padding and also returns null.
        /// </summary>
        public static string Decrypt(this string cipherText, string passphrase, string salt)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return cipherText;
            }
            if (string.IsNullOrEmpty(passphrase))
            {
                throw new System.ArgumentNullException("passphrase");
            }

            try
            {
                using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(passphrase, System.Text.Encoding.ASCII.GetBytes(salt)))
                {
                    using (AesCng aes = new AesCng())
                    {
                        aes.Key = key.GetBytes(aes.KeySize / 8);
                        aes.IV = key.GetBytes(aes.BlockSize / 8);

                        // Create decryptor
                        using (ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV))
                        {
                            // Create the streams used for decryption.
                            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(Convert.FromBase64String(cipherText)))
                            {
                                // Create crypto stream
                                using (CryptoStream cs = new CryptoStream(ms, decryptor, System.Security.Cryptography.CryptoStreamMode.Read))
                                {
                                    // Read crypto stream
                                    using (System.IO.StreamReader reader = new System.IO.StreamReader(cs))
                                    {
                                        return reader.ReadToEnd();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        // https://msdn.microsoft.com/en-us/library/system.security.cryptography.protecteddata.aspx
        //  data protection API (DPAPI) 
        public static string EncryptPerUser(this string clearText)
        {
            // Uses DPAPI with CurrentUser scope, so only the same Windows account can unprotect
            // the result. The null entropy argument means no extra secret is needed to decrypt.
            // The output is Base64 so it can be stored as text.
            byte[] encryptedsecretworddata =
                ProtectedData.Protect(
                    Encoding.UTF8.GetBytes(clearText),
                    null, // add optional seed for secrecy
                    DataProtectionScope.CurrentUser);

            return Convert.ToBase64String(encryptedsecretworddata);
        }

        /// <summary>
        /// Mirror of EncryptPerUser. Unlike Decrypt it catches nothing, so bad Base64 or data
        /// protected for another account throws.
        /// </summary>
        public static string DecryptPerUser(this string cypherText)
        {
            byte[] encryptedsecretworddata = Convert.FromBase64String(cypherText);

            byte[] unprotect =
                ProtectedData.Unprotect(
                    encryptedsecretworddata,
                    null, // add optional seed for secrecy
                    DataProtectionScope.CurrentUser);

            return Encoding.UTF8.GetString(unprotect);
        }

        /// <summary>
        /// LocalMachine scope lets any account on the same computer unprotect the value. When
        /// Machine.IsSageCloud or IsSageCloudInstall reports true, it switches to Encrypt with a
        /// fixed passphrase and salt. The output format therefore depends on where the code runs,
        /// and a value written under one branch can only be read back by DecryptPerMachine taking
        /// that same branch.
        /// </summary>
        public static string EncryptPerMachine(this string clearText)
        {
            if ( Sage.Environment.Machine.IsSageCloud() || Sage.Environment.Machine.IsSageCloudInstall())
            {
                // replicate per user as per machine does not work in Sage Cloud VMs
                return clearText.Encrypt("PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER");
            }


            return Convert.ToBase64String(
                ProtectedData.Protect(
                    Encoding.UTF8.GetBytes(clearText),
                    null, DataProtectionScope.LocalMachine));
        }

        /// <summary>
        /// The branch test must mirror EncryptPerMachine. In the Decrypt branch failures return
        /// null; in the DPAPI branch they throw.
        /// </summary>
        public static string DecryptPerMachine(this string cypherText)
        {
            if (Sage.Environment.Machine.IsSageCloud() || Sage.Environment.Machine.IsSageCloudInstall())
            {
                // replicate per user as per machine does not work in Sage Cloud VMs
                return cypherText.Decrypt("PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER");
            }

            byte[] protectedData = Convert.FromBase64String(cypherText);

            return Encoding.UTF8.GetString(
                ProtectedData.Unprotect(
                    protectedData,
                    null, DataProtectionScope.LocalMachine));
        }

        // https://social.msdn.microsoft.com/Forums/vstudio/en-US/4fac6a81-c029-4fa8-9086-6d4bbbda2654/compress-and-decompress-string-in-ccli-with-the-system

        public static string Compress(this string text)
        {

            // Null or empty text passes through unchanged, and Decompress does the same, so empty
            // values round-trip without any header.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            using (MemoryStream stream = new MemoryStream())
            {
                byte[] buffer = Encoding.UTF8.GetBytes(text);

                // leaveOpen is true so the memory stream survives disposing the GZipStream. That
                // dispose writes the final gzip block, so the stream must be read only after this
                // using ends.
                using (GZipStream zip = new GZipStream(stream, CompressionMode.Compress, true))
                {
                    zip.Write(buffer, 0, buffer.Length);
                }

                // Rewound because writing left the position at the end of the compressed data.
                stream.Position = 0;

                byte[] compressed = new byte[stream.Length];
                stream.Read(compressed, 0, compressed.Length);

                // The layout is four bytes holding the uncompressed UTF-8 length, then the gzip
                // bytes. For "abc" the header holds 3, written by BitConverter in machine byte
                // order, which is 03 00 00 00 on x86 and x64.
                byte[] compressedWithLengthHeader = new byte[compressed.Length + 4]; // 32 bit length header

                Buffer.BlockCopy(compressed, 0, compressedWithLengthHeader, 4, compressed.Length);
                Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, compressedWithLengthHeader, 0, 4);

                return Convert.ToBase64String(compressedWithLengthHeader);
            }
        }
        /// <summary>
        /// Reads the length header to size the output buffer, inflates the gzip bytes that follow
        /// into that buffer, and decodes the buffer as UTF-8. Input must come from Compress,
        /// because the header alone sets the buffer size. Bad Base64 throws.
        /// </summary>
        public static string Decompress(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            using (MemoryStream stream = new MemoryStream())
            {
                byte[] compressedWithLengthHeader = Convert.FromBase64String(text);

                int lengthHeader = BitConverter.ToInt32(compressedWithLengthHeader, 0);

                // Copies everything after the four-byte header, so the GZipStream starts reading
                // at the gzip data itself.
                stream.Write(compressedWithLengthHeader, 4, compressedWithLengthHeader.Length - 4);

                byte[] buffer = new byte[lengthHeader];

                // Rewound because Write left the position at the end.
                stream.Position = 0;

                using (GZipStream zip = new GZipStream(stream, CompressionMode.Decompress))
                {
                    // Read until the buffer sized from the header is full; one Read may return less.
                    int read = 0, n;
                    while (read < buffer.Length && (n = zip.Read(buffer, read, buffer.Length - read)) > 0)
                    {
                        read += n;
                    }
                }

                return Encoding.UTF8.GetString(buffer);
            }
        }

        /// <summary>
        /// Removes one leading copy of trim, not repeated copies: "aab".TrimStart("a") gives "ab".
        /// The single-argument StartsWith compares using the current culture.
        /// </summary>
        public static string TrimStart(this string text, string trim)
        {
            if (text.StartsWith(trim))
            {
                return text.Substring(trim.Length);
            }

            return text;
        }


        // https://stackoverflow.com/questions/11454004/calculate-a-md5-hash-from-a-string

        public static string Hash_SHA256(this string text)
        {
            using (SHA256Managed sha256 = new SHA256Managed())
            {
                StringBuilder stringBuilder = new StringBuilder();

                // Hashes the UTF-8 bytes of the whole string; GetByteCount returns the same length
                // that GetBytes produces, so the count covers the full array.
                byte[] hash = sha256.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text));

                foreach (byte b in hash)
                {
                    stringBuilder.Append(b.ToString("X1"));
                }

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of text and returns the 64-byte SHA-512 digest as 128 uppercase
        /// hex digits, two per byte. A null input throws.
        /// </summary>
        public static string Hash_SHA512(this string text)
        {
            using (SHA512Managed sha512 = new SHA512Managed())
            {

                StringBuilder stringBuilder = new StringBuilder();

                byte[] hash = sha512.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text));

                foreach (byte b in hash)
                {
                    stringBuilder.Append(b.ToString("X2"));
                }

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Same shape as Hash_SHA512 but with SHA-1, so 20 bytes become 40 uppercase hex digits.
        /// The local named sha512 holds a SHA-1 instance.
        /// </summary>
        public static string Hash_SHA1(this string text)
        {
            using (SHA1Managed sha512 = new SHA1Managed())
            {

                StringBuilder stringBuilder = new StringBuilder();

                byte[] hash = sha512.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text));

                foreach (byte b in hash)
                {
                    stringBuilder.Append(b.ToString("X2"));
                }

                return stringBuilder.ToString();
            }
        }
        /// <summary>
        /// Unlike the hash helpers above, this hashes the UTF-16 little-endian bytes
        /// (Encoding.Unicode) rather than UTF-8. It returns the raw 16-byte digest instead of text,
        /// so the result differs from an MD5 of the UTF-8 bytes.
        /// </summary>
        public static byte[] MD5Checksum(this string text)
        {
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                StringBuilder stringBuilder = new StringBuilder();

                byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes(text), 0, Encoding.Unicode.GetByteCount(text));

                return (hash);
            }
        }
        /// <summary>
        /// Maps a character that Windows forbids in names to one visible character; any other
        /// character comes back unchanged.
        /// </summary>
        private static Char GetReplacementCharacter(Char c)
        {
            if (c <= 0x1F)
            {
                // Control characters 0 to 31 map to the Unicode Control Pictures block at U+2400
                // plus the code, so a tab (9) becomes U+2409. ConvertFromUtf32 yields a
                // one-character string for these, and [0] takes that character.
                return Char.ConvertFromUtf32(0x2400 + c)[0];
            }

            Char replacement = c;
            switch (c)
            {
                case '"':
                    replacement = '‴';
                    break;

                case '<':
                    replacement = '≪';
                    break;

                case '>':
                    replacement = '≫';
                    break;

                case '|':
                    replacement = '¦';
                    break;

                case ':':
                    replacement = '⫶';
                    break;

                case '*':
                    replacement = '★';
                    break;

                case '?':
                    replacement = '❓';
                    break;

                case '\\':
                    replacement = '⍀';
                    break;

                case '/':
                    replacement = '⌿';
                    break;

                default:
                    replacement = c;
                    break;
            }
            return replacement;
        }
    }
}
