/*
 * Supplies algorithm names as strings taken from the simple type names of the
 * System.Security.Cryptography abstract classes, such as "DES" or "TripleDES", with None given as
 * an empty string.
 */
using System;
using System.Security.Cryptography;

namespace PelraRo.LinkedSource
{
    internal static class CryptoAlgorithmName
    {
        public static string None
        {
            get { return String.Empty; }
        }

        public static string DES
        {
            get { return typeof(DES).Name; }
        }

        public static string RC2
        {
            get { return typeof(RC2).Name; }
        }

        public static string Rijndael
        {
            get { return typeof(Rijndael).Name; }
        }

        public static string TripleDES
        {
            get { return typeof(TripleDES).Name; }
        }
    }
}
