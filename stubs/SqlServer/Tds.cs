// SQL Server stand-in: the TDS wire format (packets, tokens, data types) that System.Data.SqlClient speaks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStub
{
    /// <summary>Reads and writes TDS messages (one or more packets) on a client socket.</summary>
    public class TdsChannel
    {
        public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;

        private Stream _stream;
        public int PacketSize = 4096;
        private byte _packetId;
        private SmpStream _smp;

        public TdsChannel(Stream stream) { _stream = stream; }

        /// <summary>The MARS session of the message read last (0 without MARS).</summary>
        public int Sid { get; private set; }

        /// <summary>From here on the messages travel in MARS sessions.</summary>
        public void StartMars() { _stream = _smp = new SmpStream(_stream); }

        /// <summary>Reads packets up to the end-of-message bit. Returns false when the client has gone.</summary>
        public bool ReadMessage(out byte type, out byte status, out byte[] data)
        {
            var body = new MemoryStream();
            type = 0; status = 0; data = null;
            bool first = true;
            while (true)
            {
                var header = new byte[8];
                if (!ReadExactly(header, 8)) return false;
                int length = (header[2] << 8) | header[3];
                if (first) { type = header[0]; status = header[1]; first = false; Sid = _smp?.ReadSid ?? 0; }
                var payload = new byte[length - 8];
                if (!ReadExactly(payload, payload.Length)) return false;
                body.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            data = body.ToArray();
            return true;
        }

        private bool ReadExactly(byte[] buffer, int count)
        {
            int done = 0;
            while (done < count)
            {
                int n = _stream.Read(buffer, done, count - done);
                if (n <= 0) return false;
                done += n;
            }
            return true;
        }

        public void WriteMessage(byte type, byte[] payload) => WriteMessage(type, payload, Sid);

        public void WriteMessage(byte type, byte[] payload, int sid)
        {
            lock (this)
            {
                if (_smp != null) _smp.WriteSid = sid;
                WritePackets(type, payload);
            }
        }

        private void WritePackets(byte type, byte[] payload)
        {
            int chunk = PacketSize - 8;
            int offset = 0;
            do
            {
                int n = Math.Min(chunk, payload.Length - offset);
                bool last = offset + n >= payload.Length;
                var packet = new byte[n + 8];
                // Only the end-of-message bit is ever set in the status byte, and the SPID bytes
                // 4-5 and the window byte 7 stay 0, whereas SQL Server puts the session's SPID
                // into every reply packet.
                packet[0] = type;
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = ++_packetId;
                Buffer.BlockCopy(payload, offset, packet, 8, n);
                _stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < payload.Length);
            _stream.Flush();
        }
    }

    /// <summary>A column or parameter type as TDS describes it.</summary>
    public class TdsType
    {
        public byte Type;
        public int Length;      // declared length (bytes), 0xFFFF for MAX types
        public byte Precision, Scale;
        public bool IsPlp => Length == 0xFFFF && (Type == 0xE7 || Type == 0xA7 || Type == 0xA5) || Type == 0xF1;

        /// <summary>
        /// Every character column and parameter is described with this one fixed collation, whereas
        /// SQL Server sends the collation of the actual column or database.
        /// </summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

        public static TdsType Int(int size) => new TdsType { Type = 0x26, Length = size };
        public static TdsType Bit() => new TdsType { Type = 0x68, Length = 1 };
        public static TdsType Float(int size) => new TdsType { Type = 0x6D, Length = size };
        /// <summary>
        /// Numeric always declares precision 38, and WriteValue always sends the 17-byte form,
        /// whereas SQL Server describes the column's own precision and sends the length that
        /// matches it.
        /// </summary>
        public static TdsType Numeric(byte scale) => new TdsType { Type = 0x6C, Length = 17, Precision = 38, Scale = scale };
        public static TdsType NVarChar(int chars) => new TdsType { Type = 0xE7, Length = chars > 4000 ? 0xFFFF : chars * 2 };
        public static TdsType VarBinary() => new TdsType { Type = 0xA5, Length = 0xFFFF };
        public static TdsType DateTime() => new TdsType { Type = 0x6F, Length = 8 };
        public static TdsType DateTime2() => new TdsType { Type = 0x2A, Scale = 7 };
        public static TdsType Date() => new TdsType { Type = 0x28 };
        public static TdsType Time() => new TdsType { Type = 0x29, Scale = 7 };
        public static TdsType Guid() => new TdsType { Type = 0x24, Length = 16 };

        /// <summary>Writes TYPE_INFO.</summary>
        public void WriteInfo(TdsWriter w)
        {
            w.Byte(Type);
            switch (Type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: w.Byte((byte)Length); break;
                case 0x6A: case 0x6C: w.Byte((byte)Length); w.Byte(Precision); w.Byte(Scale); break;
                case 0x28: break;
                case 0x29: case 0x2A: case 0x2B: w.Byte(Scale); break;
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: w.UShort((ushort)Length); w.Bytes(Collation); break;
                case 0xA5: case 0xAD: w.UShort((ushort)Length); break;
                default: throw new NotSupportedException("TDS type 0x" + Type.ToString("X2"));
            }
        }

        /// <summary>Reads TYPE_INFO (as sent in RPC parameters).</summary>
        public static TdsType ReadInfo(TdsReader r)
        {
            var t = new TdsType { Type = r.Byte() };
            switch (t.Type)
            {
                case 0x1F: break;
                case 0x30: case 0x32: t.Length = 1; break;
                case 0x34: t.Length = 2; break;
                case 0x38: case 0x3A: case 0x3B: case 0x7A: t.Length = 4; break;
                case 0x3C: case 0x3D: case 0x3E: case 0x7F: t.Length = 8; break;
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: t.Length = r.Byte(); break;
                case 0x6A: case 0x6C: t.Length = r.Byte(); t.Precision = r.Byte(); t.Scale = r.Byte(); break;
                case 0x28: break;
                case 0x29: case 0x2A: case 0x2B: t.Scale = r.Byte(); break;
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: t.Length = r.UShort(); r.Skip(5); break;
                case 0xA5: case 0xAD: t.Length = r.UShort(); break;
                case 0x23: case 0x63: t.Length = r.Int(); r.Skip(5); break;
                case 0x22: t.Length = r.Int(); break;
                case 0xF1: if (r.Byte() != 0) { r.BVarChar(); r.BVarChar(); r.UsVarChar(); } break;
                default: throw new NotSupportedException("TDS parameter type 0x" + t.Type.ToString("X2"));
            }
            return t;
        }

        private static readonly DateTime BaseDateTime = new DateTime(1900, 1, 1);

        /// <summary>Reads one value of this type; DBNull for NULL.</summary>
        public object ReadValue(TdsReader r)
        {
            switch (Type)
            {
                case 0x1F: return DBNull.Value;
                case 0x30: return (int)r.Byte();
                case 0x32: return r.Byte() != 0;
                case 0x34: return (int)r.Short();
                case 0x38: return r.Int();
                case 0x7F: return r.Long();
                case 0x3B: return (double)r.Float();
                case 0x3E: return r.Double();
                case 0x3C: return ReadMoney(r, 8);
                case 0x7A: return ReadMoney(r, 4);
                case 0x3D: return ReadDateTime(r, 8);
                case 0x3A: return ReadDateTime(r, 4);
            }
            if (Type == 0xF1 || IsPlp)
            {
                byte[] bytes = r.Plp();
                if (bytes == null) return DBNull.Value;
                // Every MAX type other than varbinary, varchar(max) included, is decoded as UTF-16
                // here, whereas SQL Server reads non-Unicode data in the code page of its
                // collation.
                return Type == 0xA5 ? bytes : (object)Encoding.Unicode.GetString(bytes);
            }
            switch (Type)
            {
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                {
                    int len = r.UShort();
                    if (len == 0xFFFF) return DBNull.Value;
                    byte[] bytes = r.Bytes(len);
                    if (Type == 0xE7 || Type == 0xEF) return Encoding.Unicode.GetString(bytes);
                    // Non-Unicode text is decoded as Latin-1 whatever collation the client sent,
                    // since ReadInfo skips the five collation bytes, whereas SQL Server uses that
                    // collation's code page.
                    if (Type == 0xA7 || Type == 0xAF) return Encoding.Latin1.GetString(bytes);
                    return bytes;
                }
                case 0x23: case 0x63: case 0x22:
                {
                    int len = r.Int();
                    if (len == -1) return DBNull.Value;
                    byte[] bytes = r.Bytes(len);
                    if (Type == 0x63) return Encoding.Unicode.GetString(bytes);
                    if (Type == 0x23) return Encoding.Latin1.GetString(bytes);
                    return bytes;
                }
            }
            int n = r.Byte();
            if (n == 0) return DBNull.Value;
            switch (Type)
            {
                case 0x26: return n == 1 ? r.Byte() : n == 2 ? r.Short() : n == 4 ? r.Int() : (object)r.Long();
                case 0x68: return r.Byte() != 0;
                case 0x6D: return n == 4 ? r.Float() : r.Double();
                case 0x6E: return ReadMoney(r, n);
                case 0x6F: return ReadDateTime(r, n);
                case 0x24: return new Guid(r.Bytes(16));
                case 0x6A: case 0x6C:
                {
                    bool positive = r.Byte() == 1;
                    byte[] m = r.Bytes(n - 1);
                    var m16 = new byte[16];
                    Buffer.BlockCopy(m, 0, m16, 0, m.Length);
                    // Only the low 12 bytes of the magnitude reach the .NET decimal, which holds
                    // 96 bits, so any higher bytes of a value sent by the client are dropped here,
                    // whereas SQL Server keeps all 16 bytes of a 38-digit value.
                    var d = new decimal(BitConverter.ToInt32(m16, 0), BitConverter.ToInt32(m16, 4), BitConverter.ToInt32(m16, 8), !positive, Scale);
                    return d;
                }
                case 0x28: return new DateTime(1, 1, 1).AddDays(ReadUInt(r, 3));
                case 0x29: return new TimeSpan(ReadTimeTicks(r, n));
                case 0x2A:
                {
                    long ticks = ReadTimeTicks(r, n - 3);
                    return new DateTime(1, 1, 1).AddDays(ReadUInt(r, 3)).AddTicks(ticks);
                }
                case 0x2B:
                {
                    long ticks = ReadTimeTicks(r, n - 5);
                    var utc = new DateTime(1, 1, 1).AddDays(ReadUInt(r, 3)).AddTicks(ticks);
                    short offset = r.Short();
                    return new DateTimeOffset(utc.AddMinutes(offset), TimeSpan.FromMinutes(offset));
                }
            }
            throw new NotSupportedException("TDS value type 0x" + Type.ToString("X2"));
        }

        private long ReadTimeTicks(TdsReader r, int len)
        {
            long v = ReadUInt(r, len);
            for (int i = Scale; i < 7; i++) v *= 10;
            return v;
        }

        private static long ReadUInt(TdsReader r, int len)
        {
            long v = 0;
            for (int i = 0; i < len; i++) v |= (long)r.Byte() << (8 * i);
            return v;
        }

        private static decimal ReadMoney(TdsReader r, int len)
        {
            if (len == 4) return r.Int() / 10000m;
            long hi = r.Int();
            long lo = (uint)r.Int();
            return ((hi << 32) | lo) / 10000m;
        }

        private static DateTime ReadDateTime(TdsReader r, int len)
        {
            if (len == 4) return BaseDateTime.AddDays(r.UShort()).AddMinutes(r.UShort());
            int days = r.Int();
            uint ticks = (uint)r.Int();
            return BaseDateTime.AddDays(days).AddTicks((long)Math.Round(ticks * (10000000.0 / 300)));
        }

        /// <summary>Writes one value of this type (value already converted to the matching .NET type).</summary>
        public void WriteValue(TdsWriter w, object v)
        {
            bool isNull = v == null || v is DBNull;
            if (IsPlp)
            {
                if (isNull) { w.Long(-1); return; }
                byte[] bytes = v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                w.Long(bytes.Length);
                if (bytes.Length > 0) { w.Int(bytes.Length); w.Bytes(bytes); }
                w.Int(0);
                return;
            }
            switch (Type)
            {
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                {
                    if (isNull) { w.UShort(0xFFFF); return; }
                    byte[] bytes = v as byte[] ?? (Type == 0xA7 || Type == 0xAF
                        ? Encoding.Latin1.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))
                        : Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
                    w.UShort((ushort)bytes.Length); w.Bytes(bytes);
                    return;
                }
            }
            if (isNull) { w.Byte(0); return; }
            switch (Type)
            {
                case 0x26:
                    w.Byte((byte)Length);
                    long l = Convert.ToInt64(v);
                    if (Length == 1) w.Byte((byte)l); else if (Length == 2) w.Short((short)l); else if (Length == 4) w.Int((int)l); else w.Long(l);
                    return;
                case 0x68: w.Byte(1); w.Byte((byte)(Convert.ToBoolean(v) ? 1 : 0)); return;
                case 0x6D:
                    w.Byte((byte)Length);
                    if (Length == 4) w.Float(Convert.ToSingle(v)); else w.Double(Convert.ToDouble(v));
                    return;
                case 0x6E:
                {
                    long units = (long)Math.Round(Convert.ToDecimal(v) * 10000m);
                    w.Byte((byte)Length);
                    if (Length == 4) w.Int((int)units); else { w.Int((int)(units >> 32)); w.Int((int)units); }
                    return;
                }
                case 0x6F:
                {
                    DateTime dt = Convert.ToDateTime(v);
                    w.Byte(8);
                    w.Int((dt.Date - BaseDateTime).Days);
                    w.Int((int)Math.Round(dt.TimeOfDay.Ticks * 300.0 / 10000000));
                    return;
                }
                case 0x24: w.Byte(16); w.Bytes(((Guid)v).ToByteArray()); return;
                case 0x6A: case 0x6C:
                {
                    decimal d = Math.Round(Convert.ToDecimal(v), Scale) + new decimal(0, 0, 0, false, Scale);
                    int[] bits = decimal.GetBits(d);
                    w.Byte(17); w.Byte((byte)(d < 0 ? 0 : 1));
                    w.Int(bits[0]); w.Int(bits[1]); w.Int(bits[2]); w.Int(0);
                    return;
                }
                case 0x28:
                    w.Byte(3); WriteUInt(w, (Convert.ToDateTime(v).Date - System.DateTime.MinValue).Days, 3); return;
                case 0x29:
                {
                    long ticks = v is TimeSpan ts ? ts.Ticks : Convert.ToDateTime(v).TimeOfDay.Ticks;
                    w.Byte(5); WriteUInt(w, ScaleTicks(ticks), 5); return;
                }
                case 0x2A:
                {
                    DateTime dt = Convert.ToDateTime(v);
                    w.Byte(8); WriteUInt(w, ScaleTicks(dt.TimeOfDay.Ticks), 5); WriteUInt(w, (dt.Date - System.DateTime.MinValue).Days, 3); return;
                }
            }
            throw new NotSupportedException("TDS value type 0x" + Type.ToString("X2"));
        }

        private long ScaleTicks(long ticks)
        {
            for (int i = Scale; i < 7; i++) ticks /= 10;
            return ticks;
        }

        private static void WriteUInt(TdsWriter w, long v, int len)
        {
            for (int i = 0; i < len; i++) w.Byte((byte)(v >> (8 * i)));
        }
    }

    public class TdsReader
    {
        private readonly byte[] _d;
        public int Pos;
        public TdsReader(byte[] d, int pos = 0) { _d = d; Pos = pos; }
        public bool AtEnd => Pos >= _d.Length;
        public byte Peek() => _d[Pos];
        public byte Byte() => _d[Pos++];
        public short Short() { short v = BitConverter.ToInt16(_d, Pos); Pos += 2; return v; }
        public ushort UShort() { ushort v = BitConverter.ToUInt16(_d, Pos); Pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(_d, Pos); Pos += 4; return v; }
        public long Long() { long v = BitConverter.ToInt64(_d, Pos); Pos += 8; return v; }
        public float Float() { float v = BitConverter.ToSingle(_d, Pos); Pos += 4; return v; }
        public double Double() { double v = BitConverter.ToDouble(_d, Pos); Pos += 8; return v; }
        public void Skip(int n) { Pos += n; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(_d, Pos, b, 0, n); Pos += n; return b; }
        public string BVarChar() { int n = Byte(); return Encoding.Unicode.GetString(Bytes(n * 2)); }
        public string UsVarChar() { int n = UShort(); return Encoding.Unicode.GetString(Bytes(n * 2)); }

        /// <summary>Partially length-prefixed bytes; null for NULL.</summary>
        public byte[] Plp()
        {
            long total = Long();
            if (total == -1) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int n = Int();
                if (n == 0) break;
                ms.Write(Bytes(n), 0, n);
            }
            return ms.ToArray();
        }
    }

    /// <summary>Builds the token stream of one reply.</summary>
    public class TdsWriter
    {
        private readonly MemoryStream _ms = new MemoryStream();
        public byte[] ToArray() => _ms.ToArray();
        public int Length => (int)_ms.Length;

        public void Byte(byte b) => _ms.WriteByte(b);
        public void Bytes(byte[] b) => _ms.Write(b, 0, b.Length);
        public void Short(short v) => Bytes(BitConverter.GetBytes(v));
        public void UShort(ushort v) => Bytes(BitConverter.GetBytes(v));
        public void Int(int v) => Bytes(BitConverter.GetBytes(v));
        public void Long(long v) => Bytes(BitConverter.GetBytes(v));
        public void Float(float v) => Bytes(BitConverter.GetBytes(v));
        public void Double(double v) => Bytes(BitConverter.GetBytes(v));
        public void BVarChar(string s) { s = s ?? ""; Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { s = s ?? ""; UShort((ushort)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        private void WithLength(Action<TdsWriter> body)
        {
            var inner = new TdsWriter();
            body(inner);
            UShort((ushort)inner.Length);
            Bytes(inner.ToArray());
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Byte(0xE3);
            WithLength(w => { w.Byte(type); w.BVarChar(newValue); w.BVarChar(oldValue); });
        }

        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            WithLength(w =>
            {
                w.Byte(type);
                w.Byte((byte)newValue.Length); w.Bytes(newValue);
                w.Byte((byte)oldValue.Length); w.Bytes(oldValue);
            });
        }

        public void LoginAck(uint tdsVersion, string program, byte[] version)
        {
            Byte(0xAD);
            WithLength(w =>
            {
                w.Byte(1);
                w.Byte((byte)(tdsVersion >> 24)); w.Byte((byte)(tdsVersion >> 16)); w.Byte((byte)(tdsVersion >> 8)); w.Byte((byte)tdsVersion);
                w.BVarChar(program);
                w.Bytes(version);
            });
        }

        /// <summary>ERROR (0xAA) or INFO (0xAB) token.</summary>
        public void Message(bool error, int number, byte state, byte severity, string text, string server, string proc, int line)
        {
            Byte(error ? (byte)0xAA : (byte)0xAB);
            WithLength(w =>
            {
                w.Int(number); w.Byte(state); w.Byte(severity);
                w.UsVarChar(text); w.BVarChar(server); w.BVarChar(proc ?? ""); w.Int(line);
            });
        }

        public void ColMetadata(IList<(string Name, TdsType Type)> cols)
        {
            Byte(0x81);
            UShort((ushort)cols.Count);
            foreach (var c in cols)
            {
                Int(0);              // user type
                // All columns get these same fixed flags, whereas SQL Server reports each column's
                // own nullability and other flags.
                UShort(0x0009);      // nullable, updateable unknown
                c.Type.WriteInfo(this);
                BVarChar(c.Name);
            }
        }

        public void Row(IList<(string Name, TdsType Type)> cols, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < cols.Count; i++) cols[i].Type.WriteValue(this, values[i]);
        }

        public const ushort DoneMore = 0x1, DoneError = 0x2, DoneCount = 0x10, DoneAttn = 0x20;

        /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
        public void Done(byte token, ushort status, ushort curCmd, long count)
        {
            Byte(token); UShort(status); UShort(curCmd); Long(count);
        }

        public void ReturnStatus(int value) { Byte(0x79); Int(value); }

        public void ReturnValue(ushort ordinal, string name, TdsType type, object value)
        {
            Byte(0xAC);
            UShort(ordinal);
            BVarChar(name);
            Byte(1);
            Int(0);
            UShort(0x0009);
            type.WriteInfo(this);
            type.WriteValue(this, value);
        }
    }
}
