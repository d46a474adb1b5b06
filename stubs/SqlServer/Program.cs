// Stand-in for Microsoft SQL Server: listens on 127.0.0.1 and speaks the part of TDS 7.4 that
// Mono's System.Data.SqlClient uses, keeping the data in a SQLite file.
// Usage: SqlServer <port> <database file> <schema script>
using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;

namespace SqlServer;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("usage: SqlServer <port> <database file> <schema script>");
            return 2;
        }
        string connectionString = new SqliteConnectionStringBuilder { DataSource = args[1], Pooling = false }.ToString();
        if (!File.Exists(args[1]))
        {
            using var engine = new Engine(connectionString);
            engine.CreateDatabase(File.ReadAllText(args[2]));
        }
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("SqlServer stand-in listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Session(client, connectionString).Run()) { IsBackground = true }.Start();
        }
    }
}
