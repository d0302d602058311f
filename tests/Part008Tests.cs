using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;
using zClassDbConnect;
using zClassMsSqlHdl;

namespace Tests
{
    public class Part008Tests
    {
        private static ClassDbConnect Connect(string file, string name) =>
            new ClassDbConnect(new MsSqlValues() { ConnectFile = file, Key = Part010Tests.Key, InitVector = Part010Tests.InitVector, ConnectionName = name });

        [Fact]
        public void SchemaIsComparedWithTheDefinitionsAndTheTablesAreUpdated()
        {
            string file = Part010Tests.ConnectFile("server", "quelle008", "ziel008");
            using (ClassDbConnect server = Connect(file, "server"))
            {
                Assert.Equal(ClassDbConnect.ConnectType.MySql, server.defaultConnectionTyp);
                foreach (string sql in new[] { "CREATE DATABASE quelle008", "CREATE DATABASE ziel008",
                    "CREATE TABLE quelle008.tblLogError (ID_ErrLo INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Datum DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, ErKat_ID INT NOT NULL, Notiz VARCHAR(20) NULL)",
                    "CREATE TABLE quelle008.tblTest (ID_Test INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(50) NULL, Schluessel CHAR(36) NULL)",
                    "CREATE TABLE quelle008.tblStatuExter (ID_StaEx INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Statu_ID INT NOT NULL, Firma_ID INT NOT NULL)",
                    "CREATE TABLE quelle008.tblBtbStnAuf (ID_StnAu CHAR(36) NOT NULL PRIMARY KEY)" })
                    server.zFktSetData(sql);
            }
            using ClassDbConnect quelle = Connect(file, "quelle008");
            using ClassDbConnect ziel = Connect(file, "ziel008");
            string error = "";
            quelle.fktCheckConnection(ref error);
            Assert.Equal("", error);

            DataSet schema = quelle.fktGetBaseTableDefinition(quelle, null);
            DataRow id = schema.Tables["Col"].Select("ColumnName = 'ID_Test'").Single();
            Assert.True((bool)id["isPK"]);
            Assert.Equal("1", id["AutoIncStart"]);

            DataSet changes = quelle.fktGetChangeTablesFromClass(schema, quelle, false);
            Assert.Equal("fehlt", changes.Tables["Tab"].Select("TableName = 'tblTest'").Single()["Bemerkung"]);
            int logError = (int)changes.Tables["Tab"].Select("TableName = 'tblLogError'").Single()["ID_Tables"];
            string Remark(string column) => changes.Tables["Col"].Select("Tables_ID = " + logError + " and ColumnName = '" + column + "'").Single()["Bemerkung"].ToString();
            Assert.Equal("fehlt in CNF", Remark("Notiz"));
            Assert.Equal("fehlt in DB", Remark("Msg"));
            Assert.Empty(changes.Tables["Col"].Select("Tables_ID = " + logError + " and ColumnName = 'ErKat_ID'"));

            foreach (DataRow tab in changes.Tables["Tab"].Rows)
                quelle.fktUpdateTable(ref changes, tab, -1, true, tab["Bemerkung"].ToString() == "fehlt" ? ziel : quelle, false);

            Assert.Contains("Msg", quelle.fktGetTableColumnInformation("tblLogError").Rows.Cast<DataRow>().Select(r => r["COLUMN_NAME"].ToString()));
            Assert.Equal(1, quelle.zFktSetData("INSERT INTO tblLogError (ErKat_ID, Msg) VALUES (602, 'ohne Datum')"));
            Assert.Equal(1, quelle.zFktSetData("INSERT INTO tblStatuExter (Statu_ID, Firma_ID, Bezeichnung) VALUES (1, 1, 'extern')"));
            Assert.Equal(1, quelle.zFktSetData("INSERT INTO tblBtbStnAuf (Aufbau) VALUES ('Aufbau')"));
            Assert.Equal(new[] { "tblTest" }, ziel.fktGetTables());
            Assert.Equal(1, ziel.zFktSetData("INSERT INTO tblTest (Name) VALUES ('ohne ID')"));
            Assert.Equal(1, ziel.zFktGetDataFromSQL("SELECT ID_Test FROM tblTest").Rows[0][0]);
        }

        [Fact]
        public void OnSqlServerTheSchemaIsComparedAndTheTablesAreUpdated()
        {
            string file = Examples.Part008.WriteMsSqlConnectFile(Path.Combine(Path.GetTempPath(), "backend-tests-" + Path.GetRandomFileName()), PrivateSqlServer.Server.Port, "quelle008s", "ziel008s");
            ClassDbConnect Open(string name) => new ClassDbConnect(new MsSqlValues() { ConnectFile = file, Key = Examples.Part010.Key, InitVector = Examples.Part010.InitVector, ConnectionName = name });
            using ClassDbConnect quelle = Open("quelle008s");
            using ClassDbConnect ziel = Open("ziel008s");
            Assert.Equal(ClassDbConnect.ConnectType.MSSql, quelle.defaultConnectionTyp);
            foreach (string sql in new[] { "CREATE TABLE tblLogError (ID_ErrLo INT IDENTITY(1,1) NOT NULL, ErKat_ID INT NOT NULL DEFAULT 0, Msg VARCHAR(max) NOT NULL, Notiz VARCHAR(20) NULL, CONSTRAINT PK_tblLogError PRIMARY KEY (ID_ErrLo))",
                "INSERT INTO tblLogError (Msg) VALUES ('alt')", "CREATE TABLE tblTestArt (ID_TestArt INT IDENTITY(1,1) NOT NULL PRIMARY KEY)",
                "CREATE TABLE tblTest (ID_Test INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name VARCHAR(50) NULL, TestArt_ID INT NULL, CONSTRAINT FK_tblTest_tblTestArt FOREIGN KEY (TestArt_ID) REFERENCES tblTestArt (ID_TestArt))" })
                quelle.zFktSetData(sql);

            DataSet schema = quelle.fktGetBaseTableDefinition(quelle, null);
            DataRow id = schema.Tables["Col"].Select("ColumnName = 'ID_Test'").Single();
            Assert.True((bool)id["isPK"]);
            Assert.Equal("1", id["AutoIncStart"]);
            Assert.Equal("tblTestArt", schema.Tables["Ref"].Rows.Cast<DataRow>().Single()["RefTableName"]);
            DataSet changes = quelle.fktGetChangeTablesFromClass(schema, quelle, false);
            Assert.Equal("fehlt", changes.Tables["Tab"].Select("TableName = 'tblTest'").Single()["Bemerkung"]);
            string[] Remarks(DataSet ds) => ds.Tables["Col"].Select("Tables_ID = " + ds.Tables["Tab"].Select("TableName = 'tblLogError'").Single()["ID_Tables"], "ColumnName")
                .Select(r => r["ColumnName"] + " " + r["Bemerkung"]).ToArray();
            Assert.Equal(new[] { "Datum fehlt in DB", "ErKat_ID ErKat_ID:DEF(|0)", "Funktion fehlt in DB", "Notiz fehlt in CNF", "Perso_ID fehlt in DB",
                "Scanr_ID fehlt in DB", "Schweregrad fehlt in DB", "Zusatz fehlt in DB" }, Remarks(changes));

            foreach (DataRow tab in changes.Tables["Tab"].Rows)
                quelle.fktUpdateTable(ref changes, tab, -1, false, tab["Bemerkung"].ToString() == "fehlt" ? ziel : quelle, false);

            Assert.Equal(new[] { "ErKat_ID ErKat_ID:DEF(|0)", "Notiz fehlt in CNF" }, Remarks(quelle.fktGetChangeTablesFromClass(quelle.fktGetBaseTableDefinition(quelle, null), quelle, false)));
            quelle.zFktSetData("INSERT INTO tblLogError (Msg) VALUES ('neu')");
            Assert.Equal(new[] { 3, 3 }, quelle.zFktGetDataFromSQL("SELECT Schweregrad FROM tblLogError ORDER BY ID_ErrLo").Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])));
            Assert.Equal(new[] { "tblTest", "tblTestArt" }, ziel.fktGetTables());
            Assert.Equal("FK_tblTest_tblTestArt", ziel.fktGetTableReference("tblTest").Rows.Cast<DataRow>().Single()["CONSTRAINT_NAME"]);
            Assert.Equal(1, ziel.zFktSetData("INSERT INTO tblTest (Name) VALUES ('ohne ID')"));
            // A second run creates tblTest in ziel again; the server refuses it and the caller learns so.
            DataSet again = quelle.fktGetChangeTablesFromClass(quelle.fktGetBaseTableDefinition(quelle, null), quelle, false);
            Assert.ThrowsAny<Exception>(() => quelle.fktUpdateTable(ref again, again.Tables["Tab"].Select("TableName = 'tblTest'").Single(), -1, false, ziel, false));
        }
    }
}
