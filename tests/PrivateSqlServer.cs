using Examples;
using SqlServerStandIn;

namespace Tests
{
    /// <summary>
    /// The SQL Server stand-in (stubs/SqlServer) for the test run: one in this process (Examples.StandIn) on the
    /// private MariaDB server (PrivateMariaDb). Each test class takes its own database name; the stand-in
    /// creates the database at the first login.
    /// </summary>
    public static class PrivateSqlServer
    {
        public static TdsServer Server => StandIn.Server(PrivateMariaDb.Port);

        /// <summary>Writes 002's seven-line connection file for the database on the stand-in; returns its path.</summary>
        public static string WriteConnectionFile(string database) => StandIn.ConnectionFile(PrivateMariaDb.Port, database);
    }
}
