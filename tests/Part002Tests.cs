using System;
using System.Data.SqlClient;
using System.IO;
using RenbeZa.norviRia;
using Xunit;

namespace Tests
{
    public class Part002Tests
    {
        [Fact]
        public void ConnectionFileIsReadWholeFromTheGivenPath()
        {
            string path = Path.Combine(Path.GetTempPath(), "connect-" + Path.GetRandomFileName() + ".cyribex");
            ConnectionFile.Write(path, "sqlserver-host.example.local,14330", "Kostenberechnung_Datenbank",
                "a_user_name_longer_than_16", "a password that is longer than sixteen bytes", "False", "True", "True");
            try
            {
                var builder = new SqlConnectionStringBuilder(new zClassDbsSQL(path).Connection.ConnectionString);
                Assert.Equal("sqlserver-host.example.local,14330", builder.DataSource);
                Assert.Equal("Kostenberechnung_Datenbank", builder.InitialCatalog);
                Assert.Equal("a_user_name_longer_than_16", builder.UserID);
                Assert.Equal("a password that is longer than sixteen bytes", builder.Password);
                Assert.False(builder.Encrypt);
                Assert.True(builder.TrustServerCertificate);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void SelectInsertProcedureAndTransactionRunOnTheServer()
        {
            var db = new zClassDbsSQL(PrivateSqlServer.WriteConnectionFile("part002"));
            Assert.True(db.zFktVerbindungTesten());
            Assert.InRange(db.zFktGetSQLDateTime(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

            db.zFktSetData("CREATE TABLE tblTest002 (ID int IDENTITY(1,1) PRIMARY KEY, Name nvarchar(50) NOT NULL, Menge int NULL)");
            int id = 0;
            Assert.Equal(1, db.zFktSetData("INSERT INTO tblTest002 (Name, Menge) VALUES (N'Kran', 2)", null, ref id, 30));
            Assert.Equal(1, id);
            Assert.Equal(1, db.zFktSetData("INSERT INTO tblTest002 (Name, Menge) VALUES (N'Bagger', 5)", "einfuegen", ref id, 30));
            Assert.Equal(2, id);

            var rows = db.zFktGetDataFromSQL("SELECT ID, Name, Menge FROM tblTest002 ORDER BY ID");
            Assert.Equal(new object[] { 2, "Bagger", 5 }, rows.Rows[1].ItemArray);
        }
    }
}
