// Stand-in for Microsoft SQL Server: reading TDS request values and writing TDS response tokens.
using System.Text;

namespace SqlServer;

enum Kind { Int, BigInt, Bit, Guid, DateTime, Float, NVarChar, VarBinary }

sealed class TdsReader
{
    readonly byte[] d;
    public int Pos;

    public TdsReader(byte[] data) => d = data;

    public byte U8() => d[Pos++];
    public int U16() { int v = BitConverter.ToUInt16(d, Pos); Pos += 2; return v; }
    public int I32() { int v = BitConverter.ToInt32(d, Pos); Pos += 4; return v; }
    public byte[] Bytes(int n) { var b = d.AsSpan(Pos, n).ToArray(); Pos += n; return b; }
    public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

    // TYPE_INFO of the types the client sends: the type byte and, per type, its length and collation.
    public (byte Type, int Length) ReadTypeInfo()
    {
        byte t = U8();
        switch (t)
        {
            case 0x1F: return (t, 0);
            case 0x30: case 0x32: return (t, 1);
            case 0x34: return (t, 2);
            case 0x38: case 0x3A: case 0x3B: return (t, 4);
            case 0x3D: case 0x3E: case 0x7F: return (t, 8);
            case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6F: return (t, U8());
            case 0xA5: case 0xAD: return (t, U16());
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: { int len = U16(); Pos += 5; return (t, len); }
            case 0x22: return (t, I32());
            case 0x23: case 0x63: { int len = I32(); Pos += 5; return (t, len); }
            // Decimal, numeric, money, date, time, datetime2 and datetimeoffset parameters throw
            // here, though SQL Server accepts them.
            default: throw new NotSupportedException("TDS type 0x" + t.ToString("X2"));
        }
    }

    public object ReadValue((byte Type, int Length) ti)
    {
        byte t = ti.Type;
        switch (t)
        {
            case 0x1F: return null;
            case 0x30: case 0x32: case 0x34: case 0x38: case 0x3A: case 0x3B: case 0x3D: case 0x3E: case 0x7F:
                return Decode(t, Bytes(ti.Length));
            case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                if (ti.Length == 0xFFFF)
                    return ReadPlp(t);
                int len = U16();
                return len == 0xFFFF ? null : Decode(t, Bytes(len));
            case 0x22: case 0x23: case 0x63:
                int longLen = I32();
                return longLen == -1 ? null : Decode(t, Bytes(longLen));
            default:
                int n = U8();
                return n == 0 ? null : Decode(t, Bytes(n));
        }
    }

    object ReadPlp(byte t)
    {
        long total = BitConverter.ToInt64(d, Pos);
        Pos += 8;
        if (total == -1)
            return null;
        var data = new MemoryStream();
        for (int chunk = I32(); chunk != 0; chunk = I32())
            data.Write(Bytes(chunk));
        return Decode(t, data.ToArray());
    }

    static object Decode(byte t, byte[] b)
    {
        switch (t)
        {
            case 0x30: case 0x34: case 0x38: case 0x7F: case 0x26:
                return b.Length switch { 1 => (long)b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) };
            case 0x32: case 0x68:
                return b[0] != 0;
            case 0x3B: case 0x3E: case 0x6D:
                return b.Length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
            case 0x3A: case 0x3D: case 0x6F:
                if (b.Length == 4)
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2));
                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddTicks(BitConverter.ToUInt32(b, 4) * TimeSpan.TicksPerSecond / 300);
            case 0x24:
                return new Guid(b);
            case 0xE7: case 0xEF: case 0x63:
                return Encoding.Unicode.GetString(b);
            case 0xA7: case 0xAF: case 0x23:
                // Single-byte text is read as Latin-1 whatever collation came with it, whereas SQL
                // Server uses the collation's code page, and the common code page 1252 differs
                // from Latin-1 in bytes 0x80 to 0x9F.
                return Encoding.Latin1.GetString(b);
            default:
                return b;
        }
    }
}

sealed class TdsWriter
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    readonly MemoryStream ms = new MemoryStream();
    readonly BinaryWriter w;

    public TdsWriter() => w = new BinaryWriter(ms);

    public byte[] ToArray() { w.Flush(); return ms.ToArray(); }

    void BVarChar(string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

    // Writes a token whose body is preceded by its USHORT length.
    void Sized(byte token, Action<BinaryWriter> body)
    {
        var inner = new MemoryStream();
        using (var bw = new BinaryWriter(inner, Encoding.Unicode, true))
            body(bw);
        w.Write(token);
        w.Write((ushort)inner.Length);
        w.Write(inner.ToArray());
    }

    public void PreloginResponse()
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, terminator
        byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        int offset = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; i++)
        {
            w.Write((byte)i);
            w.Write((byte)(offset >> 8));
            w.Write((byte)offset);
            w.Write((byte)0);
            w.Write((byte)options[i].Length);
            offset += options[i].Length;
        }
        w.Write((byte)0xFF);
        foreach (var option in options)
            w.Write(option);
    }

    public void EnvChange(byte type, string newValue, string oldValue) => Sized(0xE3, b =>
    {
        b.Write(type);
        b.Write((byte)newValue.Length); b.Write(Encoding.Unicode.GetBytes(newValue));
        b.Write((byte)oldValue.Length); b.Write(Encoding.Unicode.GetBytes(oldValue));
    });

    public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue) => Sized(0xE3, b =>
    {
        b.Write(type);
        b.Write((byte)newValue.Length); b.Write(newValue);
        b.Write((byte)oldValue.Length); b.Write(oldValue);
    });

    public void LoginAck() => Sized(0xAD, b =>
    {
        b.Write((byte)1);
        b.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        const string name = "Microsoft SQL Server";
        b.Write((byte)name.Length); b.Write(Encoding.Unicode.GetBytes(name));
        b.Write(new byte[] { 15, 0, 0x07, 0xD0 });
    });

    public void Error(string message) => Sized(0xAA, b =>
    {
        b.Write(50000);
        b.Write((byte)1);
        b.Write((byte)16);
        b.Write((ushort)message.Length); b.Write(Encoding.Unicode.GetBytes(message));
        b.Write((byte)0);
        b.Write((byte)0);
        b.Write(1);
    });

    public void Done(byte token, ushort status, ushort command, long count)
    {
        w.Write(token);
        w.Write(status);
        w.Write(command);
        w.Write(count);
    }

    public void ReturnStatus(int value) { w.Write((byte)0x79); w.Write(value); }

    void TypeInfo(Kind kind)
    {
        switch (kind)
        {
            case Kind.Int: w.Write((byte)0x26); w.Write((byte)4); break;
            case Kind.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
            case Kind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
            case Kind.Guid: w.Write((byte)0x24); w.Write((byte)16); break;
            case Kind.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
            case Kind.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
            case Kind.NVarChar: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
            default: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
        }
    }

    void Value(Kind kind, object v)
    {
        if (kind == Kind.NVarChar || kind == Kind.VarBinary)
        {
            if (v == null)
            {
                w.Write(ulong.MaxValue);
                return;
            }
            byte[] b = kind == Kind.NVarChar ? Encoding.Unicode.GetBytes((string)v) : (byte[])v;
            w.Write((long)b.Length);
            if (b.Length > 0)
            {
                w.Write(b.Length);
                w.Write(b);
            }
            w.Write(0);
            return;
        }
        if (v == null)
        {
            w.Write((byte)0);
            return;
        }
        switch (kind)
        {
            case Kind.Int: w.Write((byte)4); w.Write((int)v); break;
            case Kind.BigInt: w.Write((byte)8); w.Write((long)v); break;
            case Kind.Bit: w.Write((byte)1); w.Write((bool)v ? (byte)1 : (byte)0); break;
            case Kind.Guid: w.Write((byte)16); w.Write(((Guid)v).ToByteArray()); break;
            case Kind.Float: w.Write((byte)8); w.Write((double)v); break;
            case Kind.DateTime:
                var dt = (DateTime)v;
                w.Write((byte)8);
                w.Write((int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays);
                w.Write((uint)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
                break;
        }
    }

    public void ColMetadata(List<Column> columns)
    {
        w.Write((byte)0x81);
        w.Write((ushort)columns.Count);
        foreach (var c in columns)
        {
            w.Write(0);
            // Every column is flagged nullable with user type 0, whereas SQL Server takes both
            // from the column's definition and marks a NOT NULL column as such.
            w.Write((ushort)0x0001);
            TypeInfo(c.Kind);
            BVarChar(c.Name);
        }
    }

    public void Row(List<Column> columns, object[] values)
    {
        w.Write((byte)0xD1);
        for (int i = 0; i < columns.Count; i++)
            Value(columns[i].Kind, values[i]);
    }

    public void ReturnValue(int ordinal, string name, object value)
    {
        // The type comes from the returned value rather than from the parameter's declared type as
        // in SQL Server, so a null goes back as nvarchar.
        Kind kind = Engine.KindOf(value);
        w.Write((byte)0xAC);
        w.Write((ushort)ordinal);
        BVarChar(name);
        w.Write((byte)0x01);
        w.Write(0);
        w.Write((ushort)0x0001);
        TypeInfo(kind);
        Value(kind, Engine.ToKind(kind, value));
    }
}
