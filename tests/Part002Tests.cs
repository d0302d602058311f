using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Examples;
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
            // The port after the comma and the user and password longer than 16 bytes check that
            // every value comes back whole.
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

        /// <summary>002 on the SQL Server stand-in, as examples/Part002.cs runs it (tblCnfigCnect from 011).</summary>
        [Fact]
        public void SelectInsertProcedureAndTransactionRunOnTheServer()
        {
            zClassDbsSQL db = Part002.Database(PrivateSqlServer.WriteConnectionFile("part002"));
            Assert.True(db.zFktVerbindungTesten());
            Assert.InRange(db.zFktGetSQLDateTime(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

            // The IDs come back from SCOPE_IDENTITY(), the counts were raised in a named transaction.
            Assert.Equal(1, Part002.Eintragen(db, @"\\nas01\plaene"));
            // The apostrophe in the path must reach the table unchanged.
            Assert.Equal(2, Part002.Eintragen(db, @"\\nas01\o'brien"));
            DataTable rows = db.zFktGetDataFromSQL("SELECT ID_CfgCo, ConnID, Zähler FROM tblCnfigCnect ORDER BY ID_CfgCo");
            // ItemArray compares ID, ConnID and Zähler of the second row in one step.
            Assert.Equal(new object[] { 2, @"\\nas01\o'brien", 2 }, rows.Rows[1].ItemArray);
            SqlDataAdapter adapter = new SqlDataAdapter("SELECT ConnID FROM tblCnfigCnect WHERE ID_CfgCo = @id", db.Connection);
            adapter.SelectCommand.Parameters.AddWithValue("@id", 1);
            Assert.Equal(@"\\nas01\plaene", db.zFktGetDataFromSQL(ref adapter).Rows[0][0]);

            // With 2 as the second argument the procedure returns the two rows; with 3 it returns
            // none.
            Assert.Equal(2, db.zFktGetDataFromProc("prcCnfigCnectSuche", new object[] { Environment.UserName, 2 }).Rows.Count);
            Assert.Equal(0, db.zFktGetDataFromProc("prcCnfigCnectSuche", new object[] { Environment.UserName, 3 }).Rows.Count);
            Assert.Equal(2, db.zFktGetReturnFromProc("prcCnfigCnectSuche", new object[] { Environment.UserName, 2 }));
            // This overload takes its arguments as one SQL fragment, so the user name is quoted
            // here.
            Assert.Equal(2, db.zFktGetReturnFromProc("prcCnfigCnectSuche", "'" + Environment.UserName + "', 2"));
        }

        /// <summary>
        /// zFktSetData(procedure, arguments, transaction name) opens the connection before it begins the
        /// transaction and commits; a statement the server refuses comes back as SqlException and writes nothing.
        /// </summary>
        [Fact]
        public void ProcedureRunsInANamedTransactionAndARefusedInsertWritesNothing()
        {
            zClassDbsSQL db = Part002.Database(PrivateSqlServer.WriteConnectionFile("part002b"));
            // The procedure is created first so it can be called by name on the next line.
            db.zFktSetData("CREATE PROCEDURE prcCnfigCnectNeu(IN ConnIdNeu VARCHAR(1000), IN Anzahl INT) BEGIN "
                + "INSERT INTO tblCnfigCnect (ConnID, Zähler) VALUES (ConnIdNeu, Anzahl); END");
            Assert.Equal(1, db.zFktSetData("prcCnfigCnectNeu", new object[] { "archiv", 4 }, "neu"));
            Assert.Equal(4, db.zFktGetDataFromSQL("SELECT Zähler FROM tblCnfigCnect WHERE ConnID = 'archiv'").Rows[0][0]);

            int id = 0;
            var e = Assert.Throws<SqlException>(() => db.zFktSetData("INSERT INTO tblCnfigCnect (ConnID, Zähler) VALUES (NULL, 1)", "neu", ref id, 30));
            // 515 is SQL Server's number for a NULL in a column that does not allow it.
            Assert.Equal(515, e.Number);
            // The refused insert leaves id at 0 and leaves only the one row the procedure wrote.
            Assert.Equal(0, id);
            Assert.Equal(1, db.zFktGetDataFromSQL("SELECT COUNT(*) AS n FROM tblCnfigCnect").Rows[0][0]);
        }
    }
}
