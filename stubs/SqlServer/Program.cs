// Command line of the SQL Server stand-in (see TdsServer.cs):
//   dotnet run --project stubs/SqlServer -- --port 14330 --mariadb "Server=127.0.0.1;Port=33060;User ID=root;Password="
// listens on 127.0.0.1,<port> until it is stopped (Ctrl+C).
using System;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            string mariadb = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--mariadb") mariadb = args[i + 1];
            }
            if (mariadb == null)
            {
                Console.Error.WriteLine("usage: SqlServerStandIn [--port N] --mariadb \"<MySqlConnector connection string>\"");
                return 2;
            }
            using (var server = new TdsServer(mariadb, port))
            {
                Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + server.Port);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
