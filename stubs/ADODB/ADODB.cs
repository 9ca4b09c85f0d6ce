// Stand-in for the ADO (ADODB) COM interop: the disconnected Recordset the XML API builds its SQL query
// answers in (fields appended, rows added) and saves to a Stream in ADO's XML persistence format
// (the s:Schema / rs:data / z:row rowset). Only the members the API calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;

namespace ADODB
{
    public enum DataTypeEnum { adChar = 129, adDecimal = 14, adDBDate = 133, adDBTime = 134 }
    public enum FieldAttributeEnum { adFldIsNullable = 32 }
    public enum CursorTypeEnum { adOpenDynamic = 2 }
    public enum LockTypeEnum { adLockUnspecified = -1 }
    public enum PersistFormatEnum { adPersistXML = 1 }

    public class Field
    {
        public string Name;
        public DataTypeEnum Type;
        public int DefinedSize;
        public byte NumericScale;
        internal Recordset owner;
        internal int ordinal;

        public object Value
        {
            get { return owner.Current[ordinal]; }
            set { owner.Current[ordinal] = value; }
        }
    }

    public class Fields
    {
        private readonly Recordset owner;
        private readonly List<Field> list = new List<Field>();

        internal Fields(Recordset owner)
        {
            this.owner = owner;
        }

        public int Count => list.Count;

        public Field this[int index] => list[index];

        internal IEnumerable<Field> All => list;

        public void Append(string name, DataTypeEnum type, int definedSize, FieldAttributeEnum attributes, object value)
        {
            if (list.Any(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)))
                throw new System.Data.DataException("A field named " + name + " is already in the recordset.");
            list.Add(new Field { Name = name, Type = type, DefinedSize = definedSize, owner = owner, ordinal = list.Count });
        }
    }

    public class Recordset
    {
        private readonly List<object[]> rows = new List<object[]>();
        private bool open;

        public Recordset()
        {
            Fields = new Fields(this);
        }

        public Fields Fields { get; }

        internal object[] Current => rows.Count == 0 ? throw new InvalidOperationException("No current record.") : rows[rows.Count - 1];

        /// <summary>
        /// Open ignores every argument and only marks the recordset open, unlike ADO, which opens a
        /// cursor on the given source and connection.
        /// </summary>
        public void Open(object source, object activeConnection, CursorTypeEnum cursorType, LockTypeEnum lockType, int options)
        {
            open = true;
        }

        /// <summary>
        /// AddNew ignores its field list and values and appends an empty row, unlike ADO, which
        /// fills the new row with the values given.
        /// </summary>
        public void AddNew(object fieldList, object values)
        {
            if (!open)
                throw new InvalidOperationException("The recordset is not open.");
            rows.Add(new object[Fields.Count]);
        }

        public void Save(Stream destination, PersistFormatEnum format)
        {
            var xml = new StringBuilder();
            xml.Append("<xml xmlns:s='uuid:BDC6E3F0-6DA3-11d1-A2A3-00C04FB6B22' xmlns:dt='uuid:C2F41010-65B3-11d1-A29F-00AA00C14882' xmlns:rs='urn:schemas-microsoft-com:rowset' xmlns:z='#RowsetSchema'>\n");
            xml.Append("<s:Schema id='RowsetSchema'>\n<s:ElementType name='row' content='eltOnly' rs:updatable='true'>\n");
            foreach (Field f in Fields.All)
            {
                xml.AppendFormat("<s:AttributeType name='{0}' rs:number='{1}' rs:nullable='true' rs:write='true'>\n", Escape(f.Name), f.ordinal + 1);
                switch (f.Type)
                {
                    case DataTypeEnum.adDecimal:
                        xml.AppendFormat("<s:datatype dt:type='number' rs:dbtype='decimal' dt:maxLength='{0}' rs:scale='{1}' rs:precision='28' rs:fixedlength='true'/>\n", f.DefinedSize, f.NumericScale);
                        break;
                    case DataTypeEnum.adDBDate:
                        xml.Append("<s:datatype dt:type='date' dt:maxLength='6' rs:fixedlength='true'/>\n");
                        break;
                    case DataTypeEnum.adDBTime:
                        xml.Append("<s:datatype dt:type='time' dt:maxLength='6' rs:fixedlength='true'/>\n");
                        break;
                    default:
                        xml.AppendFormat("<s:datatype dt:type='string' rs:dbtype='str' dt:maxLength='{0}' rs:fixedlength='true'/>\n", f.DefinedSize);
                        break;
                }
                xml.Append("</s:AttributeType>\n");
            }
            xml.Append("<s:extends type='rs:rowbase'/>\n</s:ElementType>\n</s:Schema>\n<rs:data>\n");
            foreach (object[] row in rows)
            {
                xml.Append("<z:row");
                foreach (Field f in Fields.All)
                    if (row[f.ordinal] != null && !(row[f.ordinal] is DBNull))
                        xml.AppendFormat(" {0}='{1}'", Escape(f.Name), Escape(Convert.ToString(row[f.ordinal], System.Globalization.CultureInfo.InvariantCulture)));
                xml.Append("/>\n");
            }
            xml.Append("</rs:data>\n</xml>");
            destination.text = xml.ToString();
        }

        private static string Escape(string text)
        {
            return SecurityElement.Escape(text ?? string.Empty);
        }
    }

    public class Stream
    {
        internal string text = string.Empty;
        private int position;

        public int Size => text.Length;

        /// <summary>
        /// ReadText(-1) returns an empty string here, because the count is clamped to zero, unlike
        /// ADO, where -1 (adReadAll) reads the rest of the stream.
        /// </summary>
        public string ReadText(int count)
        {
            count = Math.Max(0, Math.Min(count, text.Length - position));
            string read = text.Substring(position, count);
            position += count;
            return read;
        }

        /// <summary>
        /// Close does nothing in this stub, unlike ADO, where a closed stream can no longer be read
        /// until it is opened again.
        /// </summary>
        public void Close()
        {
        }
    }
}
