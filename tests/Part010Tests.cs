using System;
using System.IO;
using Xunit;
using zClassMySqlHdl;

namespace Tests
{
    public class Part010Tests
    {
        public static readonly byte[] Key = Examples.Part010.Key;
        public static readonly byte[] InitVector = Examples.Part010.InitVector;

        /// <summary>connect.nsb (examples/Part010.cs) in a new folder for the private MariaDB server.</summary>
        public static string ConnectFile(params string[] names) =>
            Examples.Part010.WriteConnectFile(Path.Combine(Path.GetTempPath(), "backend-tests-" + Path.GetRandomFileName()), PrivateMariaDb.Port.ToString(), names);

        [Fact]
        public void ConnectFromTheEncryptedFileThenReadAndWriteWithTSqlRewriting()
        {
            using MySqlHdl my = new MySqlHdl(new MySqlValues() { ConnectFile = ConnectFile("server"), Key = Key, InitVector = InitVector, ConnectionName = "server" });
            Assert.True(my.connectionIsOpen);
            Assert.InRange(my.lastDbCheck, DateTime.Now.AddMinutes(-1), DateTime.Now);
            my.fktSetSqlData("CREATE DATABASE IF NOT EXISTS [test010]");
            Assert.Contains("test010", my.fktGetDatabases());
            Assert.True(my.fktChangeDataBase("test010"));

            my.fktSetSqlData("CREATE TABLE [dbo].[tblTest] ([ID_Test] INT AUTO_INCREMENT PRIMARY KEY, [Name] VARCHAR(20))");
            Assert.Equal(1, my.fktSetSqlData("INSERT INTO dbo.[tblTest] ([Name]) VALUES ('eins')"));
            Assert.Equal(1L, Convert.ToInt64(my.fktGetDataFromSQL("SELECT SCOPE_IDENTITY()").Rows[0][0]));
            Assert.Equal(new[] { "tblTest" }, my.fktGetTables());
            Assert.Equal("eins", my.fktGetDataFromSQL("SELECT [Name] FROM [dbo].[tblTest] WHERE [ID_Test] = 1").Rows[0]["Name"]);

            my.fktSetSqlData("CREATE FUNCTION fnPlusEins(x INT) RETURNS INT DETERMINISTIC RETURN x + 1");
            Assert.Equal(42L, Convert.ToInt64(my.zFktGetSkalarFromProc("fnPlusEins", new object[] { 41 })));
            Assert.Equal("", my.lastMessage);

            Assert.Equal(0, my.fktSetSqlData("INSERT INTO [tblFehlt] VALUES (1)"));
            Assert.StartsWith("Failed to writ Data: ", my.lastMessage);
        }

        [Fact]
        public void AWrongKeyOrAnUnknownNameOpensNoConnection()
        {
            string file = ConnectFile("server");
            using MySqlHdl wrongKey = new MySqlHdl(new MySqlValues() { ConnectFile = file, Key = new MySqlHdl(null).hFktGetKeyBytes("Anderer-Schluess"), InitVector = InitVector, ConnectionName = "server" });
            Assert.True(wrongKey.foundConFile);
            Assert.False(wrongKey.connectionIsOpen);
            using MySqlHdl unknown = new MySqlHdl(new MySqlValues() { ConnectFile = file, Key = Key, InitVector = InitVector, ConnectionName = "anders" });
            Assert.False(unknown.connectionIsOpen);
            Assert.Empty(unknown.fktGetTables());
            Assert.Empty(unknown.fktGetDatabases());
            using MySqlHdl down = new MySqlHdl(new MySqlValues() { ConnectFile = Examples.Part010.WriteConnectFile(Path.GetDirectoryName(file), "1", "server"), Key = Key, InitVector = InitVector, ConnectionName = "server" });
            Assert.False(down.connectionIsOpen);
            Assert.Empty(down.fktGetDatabases());
            Assert.Empty(down.fktGetTables());
        }
    }
}
