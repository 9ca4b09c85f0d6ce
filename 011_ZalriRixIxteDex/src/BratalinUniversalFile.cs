/*
 * Writes AUF lines to an encrypted .aef file, to a readable .auf file, or to both. The main
 * constructor writes four fixed-width plain header fields, then reopens the file for appending
 * through an AES-CBC CryptoStream, so everything after the header is encrypted. Every write method
 * sends the same line to whichever writers exist. CloseAufFile must be called at the end, since
 * only closing the CryptoStream writes the final padded block.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZalriRix.IxteDex
{
    public class BratalinUniversalFile
    {
        private StreamWriter readableWriter;
        private StreamWriter cryptoWriter;

        public BratalinUniversalFile( string filePath, string cryptoKey, bool includeReadableOutput )
        {
            // Both names come from filePath with its extension changed; "out.txt" gives "out.aef"
            // and "out.auf".
            string encryptedPath = Path.ChangeExtension( filePath, ".aef" );
            string readablePath = Path.ChangeExtension( filePath, ".auf" );

            FileStream shellOutput = new FileStream( encryptedPath, FileMode.Create, FileAccess.Write, FileShare.None );
            // Disposing this writer also closes shellOutput, which must happen before the same
            // path is opened again for appending.
            using( StreamWriter writer = new StreamWriter( shellOutput ) )
            {
                writer.Write( "Bratalin AUF                      " ); // AUF Header 1             
                writer.Write( "2.26                            " ); // AUF Header 2
                writer.Write( "Sage Software                   " ); // AUF Header 3
                writer.Write( "Sage Master Builder             " ); // AUF Header 4
            }

            FileStream encryptedOutput = new FileStream( encryptedPath, FileMode.Append, FileAccess.Write, FileShare.None );
            // Block size 128 with a 256-bit key is AES; CreateEncryptor throws unless the key's
            // ASCII bytes have a valid AES length.
            RijndaelManaged crypto = new RijndaelManaged();

            crypto.BlockSize = 128;
            crypto.KeySize = 256;
            crypto.Mode = CipherMode.CBC;
            crypto.Padding = PaddingMode.PKCS7;

            byte[] key = Encoding.ASCII.GetBytes( cryptoKey );
            byte[] iv = new byte[] { 0x41, 0x41, 0x54, 0x52, 0x49, 0x58, 0x20, 0x53, 0x4F, 0x46, 0x54, 0x57, 0x41, 0x52, 0x45, 0x00 };
            ICryptoTransform encryptor = crypto.CreateEncryptor( key, iv );

            CryptoStream encryptionStream = new CryptoStream( encryptedOutput, encryptor, CryptoStreamMode.Write );
            cryptoWriter = new StreamWriter( encryptionStream );

            if ( includeReadableOutput )
                readableWriter = new StreamWriter( readablePath, false );
        }

        /// <summary>
        /// Only the readable writer exists here, so the encrypted calls are skipped. The path is
        /// used as given, with no extension change.
        /// </summary>
        public BratalinUniversalFile( string filePath )
        {
            readableWriter = new StreamWriter( filePath, false );
        }
      
        /// <summary>
        /// Writes the two header lines in order; call it before any records so they come first.
        /// </summary>
        public void WriteAufHeader( string VER, string DAT )
        {
            if ( cryptoWriter != null )
            {
                cryptoWriter.WriteLine( VER );
                cryptoWriter.WriteLine( DAT );
            }

            if ( readableWriter != null )
            {
                readableWriter.WriteLine( VER );
                readableWriter.WriteLine( DAT );
            }
        }

        public void WriteAufRecord( List<string> recordList )
        {
            foreach( string record in recordList )
            {
                if ( cryptoWriter != null )
                    cryptoWriter.WriteLine( record );

                if ( readableWriter != null )
                    readableWriter.WriteLine( record );
            }
        }

        public void WriteAufRecord( string record )
        {
            if ( cryptoWriter != null )
                cryptoWriter.WriteLine( record );

            if ( readableWriter != null )
                readableWriter.WriteLine( record );
        }

        public void CloseAufFile()
        {
            // Closing the crypto writer flushes the final PKCS7 block; if this is not called, the
            // .aef file ends short.
            if ( cryptoWriter != null)
                cryptoWriter.Close();
            
            if ( readableWriter != null )
                readableWriter.Close();
        }
    }
}
