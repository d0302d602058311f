using System;
using System.Data;
using System.IO;
using Xunit;
using zClassMySqlHdl;

namespace Tests
{
    public class Part010Tests
    {
        public static readonly byte[] Key = new MySqlHdl(null).hFktGetKeyBytes("Test-Schluessel1");
        public static readonly byte[] InitVector = new MySqlHdl(null).hFktGetInitVectorBytes("5465737449563132");

        /// <summary>
        /// connect.nsb in a new folder, written with MySqlHdl's own encryption: one entry per name, ServerTyp
        /// "MySql", the private MariaDB server, database = name ("server": none).
        /// </summary>
        public static string ConnectFile(params string[] names)
        {
            MySqlHdl writer = new MySqlHdl(null);
            DataTable table = writer.hFktGetNewConnectDataTable();
            foreach (string name in names)
                table.Rows.Add(name, "root", "", "127.0.0.1", name == "server" ? "" : name, "MySql", "2024-05-01", PrivateMariaDb.Port.ToString());
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            StringWriter xml = new StringWriter();
            ds.WriteXml(xml);
            string file = Path.Combine(Path.GetTempPath(), "backend-tests-" + Path.GetRandomFileName(), "connect.nsb");
            writer.hFktSaveCryptedFile(file, xml.ToString(), Key, InitVector);
            return file;
        }

        [Fact]
        public void ConnectFromTheEncryptedFileThenReadAndWriteWithTSqlRewriting()
        {
            using MySqlHdl my = new MySqlHdl(new MySqlValues() { ConnectFile = ConnectFile("server"), Key = Key, InitVector = InitVector, ConnectionName = "server" });
            Assert.True(my.connectionIsOpen);
            Assert.Equal(new DateTime(2024, 5, 1), my.lastDbCheck);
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
        }
    }
}
