using System;
using System.IO;
using Xunit;
using zClassMsSqlHdl;

namespace Tests
{
    public class Part009Tests
    {
        [Fact]
        public void SelectExecuteWithInsertedIdAndProcedureOnTheServer()
        {
            string file = Examples.Part008.WriteMsSqlConnectFile(Path.Combine(Path.GetTempPath(), "backend-tests-" + Path.GetRandomFileName()), PrivateSqlServer.Server.Port, "part009");

            using MsSqlHdl sql = new MsSqlHdl(new MsSqlValues() { ConnectFile = file, Key = Part010Tests.Key, InitVector = Part010Tests.InitVector, ConnectionName = "part009" });
            Assert.True(sql.connectionIsOpen);
            Assert.InRange(sql.lastDbCheck, DateTime.Now.AddMinutes(-1), DateTime.Now);
            sql.zFktSetData("CREATE TABLE tblTest009 (ID int IDENTITY(1,1) PRIMARY KEY, Name nvarchar(50) NOT NULL, Menge int NULL)");
            sql.zFktSetData("CREATE PROCEDURE prcTest009(IN Mindestens INT) BEGIN SELECT Name FROM tblTest009 WHERE Menge >= Mindestens; SET @return_status = 7; END");

            int id = 0;
            Assert.Equal(1, sql.zFktSetData("INSERT INTO tblTest009 (Name, Menge) VALUES (N'Kran', 2)", "einfuegen", ref id, 30));
            Assert.Equal(1, id);
            object newId = null;
            Assert.Equal(1, sql.zFktSetData("INSERT INTO tblTest009 (Name, Menge) VALUES (N'Bagger', 5)", null, ref newId, 30));
            Assert.Equal(2, Convert.ToInt32(newId));

            Assert.Equal(new object[] { 2, "Bagger", 5 }, sql.zFktGetDataFromSQL("SELECT ID, Name, Menge FROM tblTest009 ORDER BY ID").Rows[1].ItemArray);
            Assert.Equal("Bagger", sql.zFktGetDataFromProc("prcTest009", new object[] { 3 }).Rows[0]["Name"]);
            Assert.Equal(7, sql.zFktGetReturnFromProc("prcTest009", new object[] { 3 }));
            // The parameter lookup takes the name without schema and brackets, and an underscore in it is no wildcard.
            sql.zFktSetData("CREATE PROCEDURE prcTest009AB(IN Falsch INT) BEGIN SELECT 0; END");
            sql.zFktSetData("CREATE PROCEDURE prcTest009_B(IN Mindestens INT) BEGIN SELECT COUNT(*) FROM tblTest009 WHERE Menge >= Mindestens; END");
            Assert.Equal(1, Convert.ToInt32(sql.zFktGetSkalarFromProc("[dbo].[prcTest009_B]", new object[] { 3 })));
            Assert.Equal(2, Convert.ToInt32(sql.zFktGetSkalarFromSQL("SELECT COUNT(*) FROM tblTest009")));
            sql.zFktSetData("CREATE PROCEDURE prcTest009Neu(IN NameNeu VARCHAR(50)) BEGIN INSERT INTO tblTest009 (Name) VALUES (NameNeu); END");
            Assert.Equal(1, sql.zFktSetData("prcTest009Neu", new object[] { "Walze" }, "neu"));
            Assert.Equal(3, Convert.ToInt32(sql.zFktGetSkalarFromSQL("SELECT COUNT(*) FROM tblTest009")));
        }
    }
}
