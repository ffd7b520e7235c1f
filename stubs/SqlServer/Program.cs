// SQL Server stand-in: a small TDS server for the sites' System.Data.SqlClient. It listens on a
// loopback port and runs each stored-procedure call as a call of the same-named MariaDB procedure.
// This file starts the listener and serves each client session on its own thread.
namespace Belvalia.Stubs.SqlServer
{
    using System;
    using System.Globalization;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using MySqlConnector;

    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = 14330;
            string mysql = null;
            bool trace = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length)
                {
                    port = int.Parse(args[++i], CultureInfo.InvariantCulture);
                }
                else if (args[i] == "--mysql" && i + 1 < args.Length)
                {
                    mysql = args[++i];
                }
                else if (args[i] == "--trace")
                {
                    trace = true;
                }
                else
                {
                    mysql = null;
                    break;
                }
            }
            if (mysql == null)
            {
                Console.Error.WriteLine("usage: SqlServer --mysql \"<MariaDB connection string>\" [--port 14330] [--trace]");
                return 2;
            }

            // varchar parameters arrive in code page 1252, the code page of the collation announced at login
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            // CHAR(36) columns stay strings
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(mysql);
            builder.GuidFormat = MySqlGuidFormat.None;

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0}", port);
            int sessionId = 50;
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                sessionId = sessionId == 0x7FFF ? 51 : sessionId + 1;
                TdsSession session = new TdsSession(client, builder.ConnectionString, sessionId, trace);
                Thread thread = new Thread(session.Run);
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}
