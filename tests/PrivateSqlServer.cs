using System;
using System.IO;
using SqlServerStandIn;

namespace Tests
{
    /// <summary>
    /// The SQL Server stand-in (stubs/SqlServer) for the whole test run, in this process, on the private
    /// MariaDB server (PrivateMariaDb). Each test class uses its own database name; the stand-in creates it.
    /// </summary>
    public static class PrivateSqlServer
    {
        private static readonly Lazy<TdsServer> server = new Lazy<TdsServer>(() => new TdsServer(PrivateMariaDb.ConnectionString()));

        public static TdsServer Server => server.Value;

        /// <summary>A System.Data.SqlClient connection string for the database on the stand-in.</summary>
        public static string ConnectionString(string database) => Server.ConnectionString(database);

        /// <summary>Writes 002's seven-line connection file for the database on the stand-in; returns its path.</summary>
        public static string WriteConnectionFile(string database)
        {
            string path = Path.Combine(Path.GetTempPath(), "connect-" + database + "-" + Path.GetRandomFileName() + ".sec");
            ConnectionFile.Write(path, "127.0.0.1," + Server.Port, database, "sa", "stand-in", "False", "False", "True");
            return path;
        }
    }
}
