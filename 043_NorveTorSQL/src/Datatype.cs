/*
 * Catalogs SQL Server column types as static singleton instances, each recording its SQL name, a
 * Category flag, the CLR type name it maps to, deprecated and preferred markers, and optional
 * scale, precision and length limits. An implicit conversion from string picks an instance by SQL
 * name or by several CLR-style aliases. Category values combine as flags, so ComparisonOperator
 * can test compatibility with a bitwise AND. Instances are created only here, through the private
 * constructor.
 */
using System;

namespace NorveTor.SQL
{
    public class Datatype
    {
        /// <summary>
        /// Each category is one bit, so masks combine with |; Any = 63 = 1+2+4+8+16+32 sets all
        /// six.
        /// </summary>
        [Flags]
        public enum Category : int { ExactNumeric = 1, ApproximateNumeric = 2, Temporal = 4, Textual = 8, Binary = 16, Other = 32, Any = 63 }

        /// <summary>
        /// The positional arguments are SQL name, category, CLR type name, deprecated and
        /// preferred, then optional maximum scale, precision and length; limits that are not given
        /// stay null.
        /// </summary>
        public static readonly Datatype Bigint = new Datatype("bigint", Category.ExactNumeric, "System.Int64", false, true);
        public static readonly Datatype Bit = new Datatype("bit", Category.ExactNumeric, "System.Boolean", false, true);
        /// <summary>
        /// The two 38s fill MaximumScale and MaximumPrecision, in that order, matching SQL Server's
        /// upper bound of 38 for both.
        /// </summary>
        public static readonly Datatype Decimal = new Datatype("decimal", Category.ExactNumeric, "System.Decimal", false, true, 38, 38);
        public static readonly Datatype Int = new Datatype("int", Category.ExactNumeric, "System.Int32", false, true);
        /// <summary>
        /// Money, Numeric and SmallMoney share System.Decimal with Decimal, so converting the
        /// string 'System.Decimal' always yields Decimal.
        /// </summary>
        public static readonly Datatype Money = new Datatype("money", Category.ExactNumeric, "System.Decimal", false, false);
        public static readonly Datatype Numeric = new Datatype("numeric", Category.ExactNumeric, "System.Decimal", false, false);
        public static readonly Datatype SmallInt = new Datatype("smallint", Category.ExactNumeric, "System.Int16", false, true);
        public static readonly Datatype SmallMoney = new Datatype("smallmoney", Category.ExactNumeric, "System.Decimal", false, false);
        public static readonly Datatype TinyInt = new Datatype("tinyint", Category.ExactNumeric, "System.Byte", false, true);

        public static readonly Datatype Float = new Datatype("float", Category.ApproximateNumeric, "System.Double", false, true);
        public static readonly Datatype Real = new Datatype("real", Category.ApproximateNumeric, "System.Single", false, true);

        public static readonly Datatype Date = new Datatype("date", Category.Temporal, "System.DateTime", true, false);
        public static readonly Datatype DateTime2 = new Datatype("datetime2", Category.Temporal, "System.DateTime", false, true);
        public static readonly Datatype DateTime = new Datatype("datetime", Category.Temporal, "System.DateTime", true, false);
        public static readonly Datatype DateTimeOffset = new Datatype("datetimeoffset", Category.Temporal, "System.DateTimeOffset", false, true);
        public static readonly Datatype SmallDateTime = new Datatype("smalldatetime", Category.Temporal, "System.DateTime", true, false);
        public static readonly Datatype Time = new Datatype("time", Category.Temporal, "System.TimeSpan", false, true);

        /// <summary>
        /// Lengths are per-type maximums: 8000 for char, varchar and binary, 4000 for nchar, and
        /// 2147483647 (int.MaxValue) for the large types. ntext uses 1073741823, which is half of
        /// int.MaxValue rounded down.
        /// </summary>
        public static readonly Datatype Char = new Datatype("char", Category.Textual, "System.String", true, false, null, null, 8000);
        public static readonly Datatype Text = new Datatype("text", Category.Textual, "System.String", true, false, null, null, 2147483647);
        public static readonly Datatype Varchar = new Datatype("varchar", Category.Textual, "System.String", true, false, null, null, 8000);

        public static readonly Datatype NChar = new Datatype("nchar", Category.Textual, "System.String", true, false, null, null, 4000);
        public static readonly Datatype NText = new Datatype("ntext", Category.Textual, "System.String", true, false, null, null, 1073741823);
        public static readonly Datatype NVarchar = new Datatype("nvarchar", Category.Textual, "System.String", false, true, null, null, 2147483647);

        public static readonly Datatype Binary = new Datatype("binary", Category.Binary, "System.Byte[]", false, false, null, null, 8000);
        public static readonly Datatype Image = new Datatype("image", Category.Binary, "System.Byte[]", true, false, null, null, 2147483647);
        public static readonly Datatype VarBinary = new Datatype("varbinary", Category.Binary, "System.Byte[]", false, true, null, null, 2147483647);

        /// <summary>
        /// Timestamp maps to System.Byte[] like the binary types but is categorized as Other, so
        /// only operators whose mask includes Other or Any match it.
        /// </summary>
        public static readonly Datatype UniqueIdentifier = new Datatype("uniqueidentifier", Category.Other, "System.Guid", false, true);
        public static readonly Datatype Timestamp = new Datatype("timestamp", Category.Other, "System.Byte[]", false, true);

        /// <summary>
        /// Lowercases with the invariant culture and strips spaces, so 'System.Int64', 'INT64' and
        /// 'long' all give Bigint, and 'Date Time 2' gives DateTime2. A null string fails at
        /// ToLowerInvariant.
        /// </summary>
        public static implicit operator Datatype(string datatype)
        {
            switch (datatype.ToLowerInvariant().Replace(" ", string.Empty))
            {
                case @"varchar":
                    {
                        return Varchar;
                    }
                case @"nvarchar":
                    {
                        return NVarchar;
                    }
                case @"bigint":
                case @"int64":
                case @"system.int64":
                case @"long":
                    {
                        return Bigint;
                    }
                case @"boolean":
                case @"bool":
                case @"bit":
                case @"system.boolean":
                    {
                        return Bit;
                    }
                case @"decimal":
                case @"system.decimal":
                    {
                        return Decimal;
                    }
                case @"int32":
                case @"system.int32":
                case @"int":
                    {
                        return Int;
                    }
                case @"money":
                    {
                        return Money;
                    }
                case @"numeric":
                    {
                        return Numeric;
                    }
                case @"smallint":
                case @"short":
                case @"int16":
                case @"system.int16":
                    {
                        return SmallInt;
                    }
                case @"smallmoney":
                    {
                        return SmallMoney;
                    }
                // 'int8' and 'byte' map to tinyint, whose CLR type here is System.Byte.
                case @"tinyint":
                case @"byte":
                case @"int8":
                    {
                        return TinyInt;
                    }
                case @"float":
                    {
                        return Float;
                    }
                case @"real":
                    {
                        return Real;
                    }
                case @"date":
                case @"system.date":
                    {
                        return Date;
                    }
                // The CLR name 'System.DateTime' selects datetime2, not datetime, even though
                // Date, DateTime and SmallDateTime also record System.DateTime; only the bare
                // 'datetime' gives DateTime.
                case @"datetime2":
                case @"system.datetime":
                    {
                        return DateTime2;
                    }
                case @"datetime":
                    {
                        return DateTime;
                    }
                case @"datetimeoffset":
                    {
                        return DateTimeOffset;
                    }
                case @"smalldatetime":
                    {
                        return SmallDateTime;
                    }
                // 'System.TimeSpan' maps to time, matching the CLR type recorded for it.
                case @"time":
                case @"system.timespan":
                    {
                        return Time;
                    }
                case @"uniqueidentifier":
                    {
                        return UniqueIdentifier;
                    }
                case @"timestamp":
                    {
                        return Timestamp;
                    }
            }
            // Reached for any name not listed above, for example 'char', 'varbinary' or
            // 'System.String'.
            throw new NotImplementedException("Unknown NorveTor.SQL.Datatype.");
        }

        /// <summary>
        /// Private, so the static fields above are the only instances and can be compared by
        /// reference.
        /// </summary>
        private Datatype(string sqlDatatype, Category category, string cSharpDatatype, bool deprecated, bool preferred, int? maxScale = null, int? maxPrecision = null, int? maxLength = null)
        {
            SQLDatatype = sqlDatatype;
            Type = category;
            CSharpDatatype = cSharpDatatype;
            Deprecated = deprecated;
            Preferred = preferred;
            MaximumScale = maxScale;
            MaximumPrecision = maxPrecision;
            MaximumLength = maxLength;
        }

        /// <summary>
        /// The lowercase SQL name, for example 'nvarchar'.
        /// </summary>
        public string SQLDatatype { get; private set; }

        /// <summary>
        /// A single Category bit per instance, which is tested against
        /// ComparisonOperator.CompatibleDatatypes.
        /// </summary>
        public Category Type { get; private set; }

        /// <summary>
        /// The full CLR type name as text, for example 'System.Int64'; several entries share one
        /// name.
        /// </summary>
        public string CSharpDatatype { get; private set; }

        /// <summary>
        /// Deprecated and Preferred are set per entry as listed; this class reads neither of them.
        /// </summary>
        public bool Deprecated { get; private set; }

        public bool Preferred { get; private set; }

        /// <summary>
        /// Null unless given. Only Decimal sets scale and precision, and only the textual and
        /// binary entries set a length.
        /// </summary>
        public int? MaximumScale { get; private set; }

        public int? MaximumPrecision { get; private set; }

        public int? MaximumLength { get; private set; }
    }
}
