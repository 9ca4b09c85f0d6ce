// Stand-in for the legacy file engine (the CodeBase-era dBASE/FoxPro tables of a version 19.8 company
// folder), which can't be had. It reads a table's .dbf file: the header, the field descriptors, the
// records with their deleted flag, and memo fields from the table's .fpt (FoxPro) or .dbt (dBASE III)
// file. It reads only; 063's CBFunctions hands it the reads whose data path names a folder that holds
// the table's file (019's Migrate Company Data).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace ZalriRix.DB.FileEngine
{
    /// <summary>A field descriptor of a .dbf table: name (lower case), type letter, length, decimals.</summary>
    public sealed class DbfField
    {
        public string Name;
        public char Type;
        public int Offset;
        public int Length;
        public int Decimals;
    }

    /// <summary>
    /// One .dbf table, read whole. Values come typed: text (trailing blanks dropped) for C and M,
    /// decimal for N, F and I, DateTime for D, bool for L; a blank number, date or logical is null.
    /// </summary>
    public sealed class DbfTable
    {
        private static readonly Encoding Ansi = GetAnsi();

        public string Name { get; private set; }
        public List<DbfField> Fields { get; } = new List<DbfField>();

        /// <summary>The records not flagged deleted, in file order; values in field order.</summary>
        public List<object[]> Records { get; } = new List<object[]>();

        /// <summary>The table's file in the folder (the name compared without case), or null.</summary>
        public static string FindFile(string folder, string table, string extension = ".dbf")
        {
            if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(table))
                return null;
            folder = folder.Replace('\\', Path.DirectorySeparatorChar);
            if (!Directory.Exists(folder))
                return null;
            string wanted = table.Trim() + extension;
            return Directory.GetFiles(folder).FirstOrDefault(f => string.Equals(Path.GetFileName(f), wanted, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads the table (its fields alone when records is false); FileNotFoundException when the folder holds no file for
        /// it, as the engine fails to open it.
        /// </summary>
        public static DbfTable Open(string folder, string table, bool records = true)
        {
            string file = FindFile(folder, table);
            if (file == null)
                throw new FileNotFoundException("The table '" + table + "' has no file in " + folder, table + ".dbf");
            var result = new DbfTable { Name = table.Trim().ToLowerInvariant() };
            result.Read(File.ReadAllBytes(file), folder, table, records);
            return result;
        }

        public int FieldIndex(string field)
        {
            string name = field.Trim().ToLowerInvariant();
            int dot = name.IndexOf('.');
            if (dot >= 0)
                name = name.Substring(dot + 1);
            return Fields.FindIndex(f => f.Name == name);
        }

        private void Read(byte[] data, string folder, string table, bool records)
        {
            int count = BitConverter.ToInt32(data, 4);
            int headerLength = BitConverter.ToUInt16(data, 8);
            int recordLength = BitConverter.ToUInt16(data, 10);
            int offset = 1;
            for (int p = 32; p + 32 <= headerLength && data[p] != 0x0D; p += 32)
            {
                int end = Array.IndexOf(data, (byte)0, p, 11);
                var field = new DbfField
                {
                    Name = Ansi.GetString(data, p, (end < 0 ? p + 11 : end) - p).Trim().ToLowerInvariant(),
                    Type = char.ToUpperInvariant((char)data[p + 11]),
                    Offset = offset,
                    Length = data[p + 16],
                    Decimals = data[p + 17]
                };
                offset += field.Length;
                Fields.Add(field);
            }

            if (!records)
                return;
            Memo memo = Fields.Any(f => f.Type == 'M') ? Memo.Open(folder, table) : null;
            for (int i = 0; i < count; i++)
            {
                int start = headerLength + i * recordLength;
                if (start + recordLength > data.Length || data[start] == 0x1A)
                    break;
                if (data[start] == (byte)'*')
                    continue; // deleted
                Records.Add(Fields.Select(f => Value(f, data, start + f.Offset, memo)).ToArray());
            }
        }

        private static object Value(DbfField field, byte[] data, int at, Memo memo)
        {
            string text = field.Type == 'I' || (field.Type == 'M' && field.Length == 4) ? null : Ansi.GetString(data, at, field.Length);
            switch (field.Type)
            {
                case 'N':
                case 'F':
                    text = text.Trim();
                    return text.Length == 0 || text.Trim('*').Length == 0 ? null : decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
                case 'I':
                    return (decimal)BitConverter.ToInt32(data, at);
                case 'D':
                    text = text.Trim();
                    return text.Length == 8 && DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date) ? date : null;
                case 'L':
                    text = text.Trim().ToUpperInvariant();
                    return text == "T" || text == "Y" ? true : text == "F" || text == "N" ? false : null;
                case 'M':
                    long block = text == null ? BitConverter.ToInt32(data, at) : long.TryParse(text.Trim(), out long b) ? b : 0;
                    return block > 0 && memo != null ? memo.Read(block) : string.Empty;
                default:
                    return text.TrimEnd(' ', '\0');
            }
        }

        private static Encoding GetAnsi()
        {
            try { return Encoding.GetEncoding(1252); }
            catch (Exception) { return Encoding.GetEncoding(28591); }
        }

        /// <summary>A memo file: FoxPro's .fpt (block size in its header, each block a type and a length) or dBASE III's .dbt (512-byte blocks, text ended by 0x1A).</summary>
        private sealed class Memo
        {
            private byte[] data;
            private bool fox;
            private int blockSize;

            public static Memo Open(string folder, string table)
            {
                string fpt = FindFile(folder, table, ".fpt"), dbt = fpt == null ? FindFile(folder, table, ".dbt") : null;
                if (fpt == null && dbt == null)
                    return null;
                var memo = new Memo { data = File.ReadAllBytes(fpt ?? dbt), fox = fpt != null };
                memo.blockSize = memo.fox ? (memo.data[6] << 8) | memo.data[7] : 512;
                return memo;
            }

            public string Read(long block)
            {
                long at = block * blockSize;
                if (at >= data.Length)
                    return string.Empty;
                if (fox)
                {
                    int length = (data[at + 4] << 24) | (data[at + 5] << 16) | (data[at + 6] << 8) | data[at + 7];
                    return Ansi.GetString(data, (int)at + 8, (int)Math.Min(length, data.Length - at - 8)).TrimEnd(' ', '\0');
                }
                int end = (int)at;
                while (end < data.Length && data[end] != 0x1A)
                    end++;
                return Ansi.GetString(data, (int)at, end - (int)at);
            }
        }
    }
}
