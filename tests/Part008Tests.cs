using System.Data;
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
                    "CREATE TABLE quelle008.tblLogError (ID_ErrLo INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ErKat_ID INT NOT NULL, Notiz VARCHAR(20) NULL)",
                    "CREATE TABLE quelle008.tblTest (ID_Test INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(50) NULL)" })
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
            Assert.Equal(new[] { "tblTest" }, ziel.fktGetTables());
            Assert.Equal(1, ziel.zFktSetData("INSERT INTO tblTest (Name) VALUES ('ohne ID')"));
            Assert.Equal(1, ziel.zFktGetDataFromSQL("SELECT ID_Test FROM tblTest").Rows[0][0]);
        }
    }
}
