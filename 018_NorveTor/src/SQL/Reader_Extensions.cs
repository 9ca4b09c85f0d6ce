/*
 * Turns one column of the reader's current row into display text. The column's field type name,
 * upper-cased, picks a typed nullable getter, and each branch writes text only when a value is
 * present, so a null leaves the empty string. Type names that match no case also return the empty
 * string.
 */
using System;

namespace NorveTor.SQL
{
	/// <summary>
	/// This class contains extension methods for the SQL Reader
	/// </summary>
	public static class Reader_Extensions
    {
		public static string GetValueAsString(this Reader reader, int index)
		{
			string value = string.Empty;
			// Only Type.Name is matched, so the namespace plays no part in choosing a branch.
			Type type = reader.GetFieldType(index);

			switch (type.Name.ToUpper())
			{
				case "BYTE":
				case "BYTE?":
				{
					byte? _Byte = reader.GetByte_Nullable(index);
					if (_Byte.HasValue) value = _Byte.ToString();
				}
				break;

				case "BOOL":
				case "BOOLEAN":
				case "BOOL?":
				{
					bool? _Bool = reader.GetBoolean_Nullable(index);
					// Booleans are written as numbers, so true gives "1" and false gives "0".
					if (_Bool.HasValue) value = Convert.ToInt16(_Bool).ToString();
				}
				break;

				case "DATETIME":
				case "DATETIME?":
				{ 
					DateTime? dt = reader.GetDateTime_Nullable(index);
					if (dt.HasValue)
					{
						// A value at exactly midnight drops its time part, so a date at 00:00
						// gives only the short date in the current culture.
						if (dt.Value.TimeOfDay == TimeSpan.Zero)
							value = dt.Value.ToShortDateString();
						else
							value = dt.ToString();
					}
				}
				break;

				case "DATETIMEOFFSET":
				case "DATETIMEOFFSET?":
				{
					DateTimeOffset? dto = reader.GetDateTimeOffset_Nullable(index);
					if (dto.HasValue) value = dto.ToString();
				}
				break;

				case "DECIMAL?":
				case "DECIMAL":
				{
					decimal? _Decimal = reader.GetDecimal_Nullable(index);
					if (_Decimal.HasValue) value = _Decimal.ToString();
				}
				break;

				case "DOUBLE?":
				case "DOUBLE":
				{
					double? _Double = reader.GetDouble_Nullable(index);
					if (_Double.HasValue) value = _Double.ToString();
				}
				break;

				case "GUID":
				case "GUID?":
				{
					Guid? _Guid = reader.GetGuid_Nullable(index);
					// Guids are upper-cased, so the hex letters come out as A to F.
					if (_Guid.HasValue) value = _Guid.ToString().ToUpper();
				}
				break;

				case "INT16":
				case "INT16?":
				{
					Int16? value_Nullable = reader.GetInt16_Nullable(index);
					if (value_Nullable.HasValue) value = value_Nullable.ToString();
				}
				break;

				case "INT32":
				case "INT32?":
				{
					Int32? value_Nullable = reader.GetInt32_Nullable(index);
					if (value_Nullable.HasValue) value = value_Nullable.ToString();
				}
				break;

				case "INT64":
				case "INT64?":
				{
					Int64? value_Nullable = reader.GetInt64_Nullable(index);
					if (value_Nullable.HasValue) value = value_Nullable.ToString();
				}
				break;

				case "ROWVERSION":
				case "BYTE[]":
				{
					byte[] bytes = reader.GetRowVersion(index);
					// BitConverter joins bytes with hyphens and Replace strips them, so bytes 0x00
					// and 0x1A give "001A".
					if (bytes != null) value = BitConverter.ToString(bytes).Replace("-","");
				}
				break;

				case "SINGLE?":
				case "SINGLE":
				{
					float? value_Nullable = reader.GetSingle_Nullable(index);
					if (value_Nullable.HasValue) value = value_Nullable.ToString();
				}
				break;

				case "STRING":
				value = reader.GetString(index);
				break;

				case "TIMESPAN":
				case "TIMESPAN?":
				{
					TimeSpan? value_Nullable = reader.GetTimespan_Nullable(index);
					if (value_Nullable.HasValue) value = value_Nullable.ToString();
				}
				break;
			}

			// A column of type Char upper-cases to CHAR, which no case matches, so it returns the
			// empty string.
			return value;
		}
	}
}
