// SQL Server stand-in: MARS, the session multiplexing protocol (MS-SMP) that System.Data.SqlClient speaks
// once pre-login has agreed on it. Each client session (SID) carries its own TDS messages; the stand-in
// answers them in order on one PostgreSQL connection, each reply on the session that asked.
using System;
using System.IO;

namespace SqlServerStub
{
    /// <summary>The TDS bytes of every session's DATA packets, read in arrival order; writes go out on WriteSid.</summary>
    public class SmpStream : Stream
    {
        private const byte Smid = 0x53, Syn = 0x01, Ack = 0x02, Fin = 0x04, Data = 0x08;
        private const int HeaderLength = 16, Window = 4;
        private readonly Stream _inner;
        private readonly uint[] _sent = new uint[65536], _received = new uint[65536];
        private byte[] _pending = new byte[0];
        private int _pendingAt;

        /// <summary>The session of the DATA packet read last.</summary>
        public int ReadSid { get; private set; }
        /// <summary>The session that writes go to.</summary>
        public int WriteSid { get; set; }

        public SmpStream(Stream inner) { _inner = inner; }

        public override int Read(byte[] buffer, int offset, int count)
        {
            while (_pendingAt >= _pending.Length)
            {
                var header = new byte[HeaderLength];
                if (!ReadExactly(header, HeaderLength)) return 0;
                if (header[0] != Smid) throw new IOException("Not an SMP packet.");
                byte flags = header[1];
                int sid = BitConverter.ToUInt16(header, 2);
                int length = BitConverter.ToInt32(header, 4);
                var payload = new byte[length - HeaderLength];
                if (!ReadExactly(payload, payload.Length)) return 0;
                if ((flags & Data) == 0) continue; // SYN opens a session, ACK moves the client's window, FIN closes it
                _received[sid] = BitConverter.ToUInt32(header, 8);
                lock (_inner) Send(Ack, sid, 0, new byte[0]); // grant the client room for more
                ReadSid = sid;
                _pending = payload;
                _pendingAt = 0;
            }
            int n = Math.Min(count, _pending.Length - _pendingAt);
            Buffer.BlockCopy(_pending, _pendingAt, buffer, offset, n);
            _pendingAt += n;
            return n;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            var payload = new byte[count];
            Buffer.BlockCopy(buffer, offset, payload, 0, count);
            lock (_inner) Send(Data, WriteSid, ++_sent[WriteSid], payload);
        }

        private void Send(byte flags, int sid, uint seq, byte[] payload)
        {
            var packet = new byte[HeaderLength + payload.Length];
            packet[0] = Smid;
            packet[1] = flags;
            BitConverter.GetBytes((ushort)sid).CopyTo(packet, 2);
            BitConverter.GetBytes(packet.Length).CopyTo(packet, 4);
            BitConverter.GetBytes(flags == Ack ? _sent[sid] : seq).CopyTo(packet, 8);
            BitConverter.GetBytes(_received[sid] + Window).CopyTo(packet, 12);
            Buffer.BlockCopy(payload, 0, packet, HeaderLength, payload.Length);
            _inner.Write(packet, 0, packet.Length);
            _inner.Flush();
        }

        private bool ReadExactly(byte[] buffer, int count)
        {
            int done = 0;
            while (done < count)
            {
                int n = _inner.Read(buffer, done, count - done);
                if (n <= 0) return false;
                done += n;
            }
            return true;
        }

        public override void Flush() => _inner.Flush();
        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
