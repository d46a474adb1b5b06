// Stand-in for Microsoft SQL Server: one client connection speaking TDS 7.4 (PRELOGIN, LOGIN7,
// SQL batches, RPC, transaction requests, attention), answering from the SQLite engine.
using System.Net.Sockets;
using System.Text;

namespace SqlServer;

sealed class Session
{
    const int PacketSize = 4096;
    const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    const ushort More = 0x01, Error = 0x02, Count = 0x10, Attention = 0x20;

    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly string connectionString;
    Engine engine;
    byte packetId;

    public Session(TcpClient client, string connectionString)
    {
        this.client = client;
        this.connectionString = connectionString;
        stream = client.GetStream();
    }

    public void Run()
    {
        try
        {
            while (ReadMessage(out int type, out byte[] data))
                Handle(type, data);
        }
        catch (IOException) { }
        catch (SocketException) { }
        finally
        {
            engine?.Dispose();
            client.Close();
        }
    }

    bool ReadMessage(out int type, out byte[] data)
    {
        var message = new MemoryStream();
        var header = new byte[8];
        type = -1;
        while (true)
        {
            if (!ReadExactly(header))
            {
                data = null;
                return false;
            }
            type = header[0];
            var payload = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(payload))
            {
                data = null;
                return false;
            }
            message.Write(payload);
            if ((header[1] & 0x01) != 0)
                break;
        }
        data = message.ToArray();
        return true;
    }

    bool ReadExactly(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n == 0)
                return false;
            read += n;
        }
        return true;
    }

    void Send(TdsWriter w)
    {
        byte[] payload = w.ToArray();
        int offset = 0;
        do
        {
            int n = Math.Min(PacketSize - 8, payload.Length - offset);
            var packet = new byte[n + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(offset + n == payload.Length ? 0x01 : 0x00);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            packet[5] = 0x33;
            packet[6] = ++packetId;
            Array.Copy(payload, offset, packet, 8, n);
            stream.Write(packet);
            offset += n;
        } while (offset < payload.Length);
    }

    void Handle(int type, byte[] data)
    {
        var w = new TdsWriter();
        switch (type)
        {
            case 0x12:
                w.PreloginResponse();
                break;
            // Any LOGIN7 is accepted without its user name, password or database being read,
            // whereas SQL Server authenticates the login and opens the requested database.
            case 0x10:
                engine = new Engine(connectionString);
                w.EnvChange(1, "norlerio", "master");
                w.EnvChangeBytes(7, TdsWriter.Collation, Array.Empty<byte>());
                w.EnvChange(2, "us_english", "");
                w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
                w.LoginAck();
                w.Done(Done, 0, 0, 0);
                break;
            case 0x01:
                Batch(w, data);
                break;
            case 0x03:
                Rpc(w, data);
                break;
            case 0x0E:
                Transaction(w, data);
                break;
            case 0x06:
                w.Done(Done, Attention, 0, 0);
                break;
            default:
                w.Error("Unsupported TDS message type " + type);
                w.Done(Done, Error, 0, 0);
                break;
        }
        Send(w);
    }

    static int SkipAllHeaders(byte[] data) => BitConverter.ToInt32(data, 0);

    void Batch(TdsWriter w, byte[] data)
    {
        int start = SkipAllHeaders(data);
        string sql = Encoding.Unicode.GetString(data, start, data.Length - start);
        try
        {
            WriteResults(w, engine.Execute(sql, new Dictionary<string, object>()), Done);
            w.Done(Done, 0, 0, 0);
        }
        catch (Exception e)
        {
            w.Error(e.Message);
            w.Done(Done, Error, 0, 0);
        }
    }

    void Rpc(TdsWriter w, byte[] data)
    {
        var r = new TdsReader(data) { Pos = SkipAllHeaders(data) };
        int nameLength = r.U16();
        // Of the procedure IDs that stand in for a name, only 10 (sp_executesql) is known here,
        // while SQL Server also runs the others, such as sp_prepare and sp_execute.
        string name = nameLength == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "unknown") : r.Unicode(nameLength);
        r.U16();
        var parameters = new List<(string Name, byte Status, object Value)>();
        // Reading stops at a batch separator, and any later RPC in the same request is left
        // unanswered, while SQL Server runs each in turn.
        while (r.Pos < data.Length && data[r.Pos] != 0x80 && data[r.Pos] != 0xFF && data[r.Pos] != 0xFE)
        {
            string paramName = r.Unicode(r.U8());
            byte status = r.U8();
            parameters.Add((paramName, status, r.ReadValue(r.ReadTypeInfo())));
        }
        try
        {
            var named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            ProcResult result;
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                foreach (var p in parameters.Skip(2))
                    named[p.Name.ToLowerInvariant()] = p.Value;
                result = new ProcResult { Results = engine.Execute((string)parameters[0].Value, named) };
            }
            else
            {
                foreach (var p in parameters)
                    named[p.Name.ToLowerInvariant()] = p.Value;
                result = engine.Call(name, named, new List<object>());
            }
            WriteResults(w, result.Results, DoneInProc);
            w.ReturnStatus(result.Return);
            for (int i = 0; i < parameters.Count; i++)
            {
                if ((parameters[i].Status & 0x01) == 0)
                    continue;
                result.Outputs.TryGetValue(parameters[i].Name.ToLowerInvariant(), out object value);
                w.ReturnValue(i, parameters[i].Name, value ?? parameters[i].Value);
            }
            w.Done(DoneProc, 0, 0, 0);
        }
        catch (Exception e)
        {
            w.Error(e.Message);
            w.Done(DoneProc, Error, 0, 0);
        }
    }

    static void WriteResults(TdsWriter w, List<StatementResult> results, byte token)
    {
        foreach (var result in results)
        {
            if (result.Columns != null)
            {
                w.ColMetadata(result.Columns);
                foreach (var row in result.Rows)
                    w.Row(result.Columns, row);
                w.Done(token, (ushort)(More | Count), 0xC1, result.Rows.Count);
            }
            else if (result.Count >= 0)
                w.Done(token, (ushort)(More | Count), 0xC3, result.Count);
        }
    }

    void Transaction(TdsWriter w, byte[] data)
    {
        var r = new TdsReader(data) { Pos = SkipAllHeaders(data) };
        int request = r.U16();
        byte[] descriptor = BitConverter.GetBytes(1L);
        // Only begin (5), commit (7) and rollback (8) act here, so a savepoint request gets just a
        // DONE, and the isolation level that SQL Server would apply is never read.
        switch (request)
        {
            case 5:
                engine.Begin();
                w.EnvChangeBytes(8, descriptor, Array.Empty<byte>());
                break;
            case 7:
                engine.Commit();
                w.EnvChangeBytes(9, Array.Empty<byte>(), descriptor);
                break;
            case 8:
                engine.Rollback();
                w.EnvChangeBytes(10, Array.Empty<byte>(), descriptor);
                break;
        }
        w.Done(Done, 0, 0, 0);
    }
}
