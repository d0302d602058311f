using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Examples;
using RenbeZa.norviRia;
using Xunit;

namespace Tests
{
    public class Part011Tests
    {
        [Fact]
        public void DefinitionAndSelectOfATableGivenByName()
        {
            DataSet def = renviNo.renviNo.fktGetCheckDataSet("tblLogError");
            Assert.Equal("tblLogError", def.Tables["Tab"].Rows[0]["TableName"]);
            DataRow id = def.Tables["Col"].Select("ColumnName = 'ID_ErrLo'").Single();
            Assert.True((bool)id["isPK"]);
            Assert.False((bool)id["isNullable"]);
            Assert.Equal("1", id["AutoIncStart"]);
            Assert.Equal("tblLogKateg", def.Tables["Ref"].Rows[0]["RefTableName"]);
            Assert.StartsWith("tblLogError.`ID_ErrLo`, tblLogError.`Datum`", renviNo.renviNo.fktGetAllColumnForSelect("tblLogError", true));
            Assert.StartsWith("Select tblLogError.ID_ErrLo, tblLogError.Datum,", renviNo.renviNo.fktGetTableSqlQuery("tblLogError"));

            Assert.Equal(0, renviNo.renviNo.fktGetCheckDataSet("tblGibtEsNicht").Tables.Count);
            Assert.Equal("*", renviNo.renviNo.fktGetAllColumnForSelect("tblGibtEsNicht"));
            Assert.Equal("", renviNo.renviNo.fktGetTableSqlQuery("tblGibtEsNicht"));
        }

        [Fact]
        public void EveryDefinitionAnswersTheLookupByItsTableName()
        {
            var tables = typeof(renviNo.zClassDsEmptyTableDef).Assembly.GetTypes()
                .Where(t => t.Namespace == "renviNo" && !t.IsNested && t.Name.StartsWith("chk_")).Select(t => t.Name.Substring(4)).ToList();
            Assert.Equal(660, tables.Count);
            foreach (string table in tables)
            {
                Assert.Equal(table, renviNo.renviNo.fktGetCheckDataSet(table).Tables["Tab"].Rows[0]["TableName"]);
                Assert.NotEqual("", renviNo.renviNo.fktGetTableSqlQuery(table, false));
                renviNo.renviNo.fktGetTableAlternateSqlQuery(table, false);
            }
        }

        /// <summary>
        /// The queries run on the SQL Server stand-in: datapoints by tblSenso without an ID list (all rows), and
        /// tblDvDokFile's alternate query, which reads its own table.
        /// </summary>
        [Fact]
        public void QueriesRunOnTheServer()
        {
            RenbeZa.norviRia.zClassDbsSQL db = new RenbeZa.norviRia.zClassDbsSQL(PrivateSqlServer.WriteConnectionFile("part011"));
            Examples.StandIn.CreateTables(db, false, true, renviNo.chk_datapoints.fktGetTableDef(), renviNo.chk_tblSenso.fktGetTableDef(), renviNo.chk_tblDvDokFile.fktGetTableDef());
            db.zFktSetData("INSERT INTO datapoints (name) VALUES ('Temperatur')");
            db.zFktSetData("INSERT INTO tblSenso (DtPnt_ID) SELECT id FROM datapoints");

            DataTable senso = db.zFktGetDataFromSQL(renviNo.chk_datapoints.fktGetSqlQuery(false, new renviNo.sqlQueryParameter() { DataIdTyp = "inSenso" }));
            Assert.Equal("Temperatur", senso.Rows.Cast<DataRow>().Single()["name"]);
            Assert.Equal(0, db.zFktGetDataFromSQL(renviNo.chk_tblDvDokFile.fktGetAlternateSqlQuery(false)).Rows.Count);
        }

        /// <summary>tblFiMsg's query, run on the SQL Server stand-in, gives the messages of the companies of one order.</summary>
        [Fact]
        public void CompanyMessagesAreFilteredByTheOrderOfTheCompany()
        {
            RenbeZa.norviRia.zClassDbsSQL db = Examples.Part002.Database(PrivateSqlServer.WriteConnectionFile("part011"));
            Examples.StandIn.CreateTables(db, false, true, new[] { "tblFirma", "tblFirmaAufGw", "tblFiMsg" }.Select(t => renviNo.renviNo.fktGetCheckDataSet(t)).ToArray());
            db.zFktSetData("INSERT INTO tblFirma (ID_Firma, Name) VALUES (30000000, 'Rohbau GmbH')");
            db.zFktSetData("INSERT INTO tblFirmaAufGw (AufGw_ID, Firma_ID) VALUES (7, 30000000)");
            db.zFktSetData("INSERT INTO tblFiMsg (Firma_ID, Message, Perso_ID_erstell, Datum) VALUES (30000000, 'Baustelle gesperrt', 1, GETDATE())");

            var adapter = new System.Data.SqlClient.SqlDataAdapter(renviNo.renviNo.fktGetTableSqlQuery("tblFiMsg"), db.Connection);
            adapter.SelectCommand.Parameters.AddWithValue("@AufGwID", 7);
            Assert.Equal(new object[] { "Baustelle gesperrt" }, db.zFktGetDataFromSQL(ref adapter).Rows.Cast<DataRow>().Select(r => r["Message"]));
        }

        [Fact]
        public void ForeignKeysOfMeetingPlansPointAtTheTablesThatHoldTheirKeys()
        {
            foreach (DataRow fk in renviNo.renviNo.fktGetCheckDataSet("tblMeePlanu").Tables["Ref"].Rows)
                Assert.Single(renviNo.renviNo.fktGetCheckDataSet(fk["RefTableName"].ToString()).Tables["Col"].Select("ColumnName = '" + fk["RefColumnName"] + "'"));
        }

        [Fact]
        public void MailAssignmentsAreReadForOneTradeContract()
        {
            zClassDbsSQL db = new zClassDbsSQL(PrivateSqlServer.WriteConnectionFile("part011"));
            StandIn.CreateTables(db, false, true, renviNo.chk_tblMailMsges.fktGetTableDef(), renviNo.chk_tblMailAssign.fktGetTableDef());
            db.zFktSetData("INSERT INTO tblMailMsges (ID_MaMsg, AufGw_ID, Perso_ID_Besitz) VALUES (1, 7, 5), (2, 8, 5)");
            db.zFktSetData("INSERT INTO tblMailAssign (ID_MaAss, MaMsg_ID, AufGw_ID) VALUES (1, 1, 7), (2, 2, 8)");

            DataTable rows = db.zFktGetDataFromSQL(renviNo.renviNo.fktGetTableSqlQuery("tblMailAssign").Replace("@AufGwID", "7"));

            Assert.Equal(1, rows.Rows.Cast<DataRow>().Single()["ID_MaAss"]);
        }

        [Fact]
        public void FormLinksAreReadForOneTradeContract()
        {
            zClassDbsSQL db = new zClassDbsSQL(PrivateSqlServer.WriteConnectionFile("part011"));
            StandIn.CreateTables(db, false, true, renviNo.chk_tblRprts.fktGetTableDef(), renviNo.chk_tblRptAG.fktGetTableDef());
            db.zFktSetData("INSERT INTO tblRptAG (Rprts_ID, AufGw_ID) VALUES (1, 7), (1, 8)");

            DataTable rows = db.zFktGetDataFromSQL(renviNo.renviNo.fktGetTableSqlQuery("tblRptAG").Replace("@AufGwID", "7"));

            Assert.Equal(7, rows.Rows.Cast<DataRow>().Single()["AufGw_ID"]);
        }

        [Fact]
        public void ForeignDeliveryNotesAreCreatedWithTheirForeignKeys()
        {
            zClassDbsSQL db = new zClassDbsSQL(PrivateSqlServer.WriteConnectionFile("part011"));
            StandIn.CreateTables(db, false, true, new[] { "tblDvCon", "tblAuftrGwerk", "tblPerso", "tblWebStatu", "tblAdres" }.Select(t => renviNo.renviNo.fktGetCheckDataSet(t)).ToArray());
            StandIn.CreateTables(db, true, true, renviNo.chk_tblVerLsFremd.fktGetTableDef());

            Assert.Equal(0, db.zFktGetDataFromSQL(renviNo.renviNo.fktGetTableSqlQuery("tblVerLsFremd", false)).Rows.Count);
        }

        /// <summary>Tables with their own AufGw_ID: the flag adds the filter on it with the placeholder, both queries.</summary>
        [Fact]
        public void TheAufGwFlagFiltersTheTablesThatHoldAnAufGwId()
        {
            foreach (string table in new[] { "tblFirmaFiKat", "tblPrJob", "tblPrint", "tblReprtTasks", "tblSynAufGw", "tblVmEinheit", "tblWebCntrlAdmin", "tblWebCtrlLog" })
            {
                Assert.EndsWith(" where " + table + ".AufGw_ID = @AufGwID", renviNo.renviNo.fktGetTableSqlQuery(table));
                Assert.EndsWith(" where " + table + ".AufGw_ID = @AufGwID", renviNo.renviNo.fktGetTableAlternateSqlQuery(table));
                Assert.DoesNotContain("where", renviNo.renviNo.fktGetTableSqlQuery(table, false) + renviNo.renviNo.fktGetTableAlternateSqlQuery(table, false));
            }
            Assert.Equal(renviNo.renviNo.fktGetTableSqlQuery("tblEventKategorie"), renviNo.renviNo.fktGetTableAlternateSqlQuery("tblEventKategorie"));
        }

        /// <summary>A folder whose own UI category and navigation entry lie under different management categories is one row, under its own category's.</summary>
        [Fact]
        public void AFolderIsOneRowUnderTheManagementCategoryOfItsOwnUiCategory()
        {
            zClassDbsSQL db = new zClassDbsSQL(PrivateSqlServer.WriteConnectionFile("part011"));
            StandIn.CreateTables(db, false, true, new[] { "tblFoldr", "tblWebUIKat", "tblWebNavig", "tblPerso", "tblFirma" }.Select(t => renviNo.renviNo.fktGetCheckDataSet(t)).ToArray());
            db.zFktSetData("INSERT INTO tblFoldr (ID_Foldr, Name) VALUES (1, 'Plaene')");
            db.zFktSetData("INSERT INTO tblWebUIKat (ID_UIKat, UIKat_ID, Name, Foldr_ID) VALUES (10, NULL, 'Verwaltung', NULL), (20, NULL, 'Technik', NULL), (11, 10, 'Plaene', 1)");
            db.zFktSetData("INSERT INTO tblWebNavig (ID_Navig, UIKat_ID, Foldr_ID) VALUES (1, 20, 1)");

            DataTable rows = db.zFktGetDataFromSQL(renviNo.renviNo.fktGetTableSqlQuery("tblFoldr", false));

            Assert.Equal("Verwaltung", rows.Rows.Cast<DataRow>().Single()["mngmnt"]);
        }

        /// <summary>A column named by a reserved word (tblWebCtrlLog.index) is bracketed in the select, as SQL Server needs it.</summary>
        [Fact]
        public void ReservedColumnNamesAreBracketedInTheSelect()
        {
            Assert.Contains("tblWebCtrlLog.[index]", renviNo.renviNo.fktGetTableSqlQuery("tblWebCtrlLog", false));
            Assert.Contains("tblWebCtrlLog.[index]", renviNo.renviNo.fktGetTableAlternateSqlQuery("tblWebCtrlLog", false));
        }

        [Fact]
        public void GeneratorWritesADefinitionFileOnlyForATableWithoutOne()
        {
            DataSet ds = new DataSet();
            DataTable firma = ds.Tables.Add("tblFirma");
            firma.PrimaryKey = new[] { firma.Columns.Add("ID_Firma", typeof(int)) };
            DataTable dt = ds.Tables.Add("tblTestGen");
            DataColumn id = dt.Columns.Add("ID_TestGen", typeof(int));
            id.AutoIncrement = true;
            dt.PrimaryKey = new[] { id };
            dt.Columns.Add("Name", typeof(string)).MaxLength = 40;
            dt.Columns.Add("Aktiv", typeof(bool)).DefaultValue = true;
            ds.Relations.Add("FK_tblTestGen_tblFirma", firma.Columns["ID_Firma"], dt.Columns.Add("Firma_ID", typeof(int)));
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ctlFiles", "chk_tblTestGen.cs");
            if (File.Exists(file)) File.Delete(file);

            DataSet def = renviNo.renviNo.fktGetTableCheck(dt, new List<string>(), true);

            Assert.Equal(new[] { "ID_TestGen", "Name", "Aktiv", "Firma_ID" }, def.Tables["Col"].Rows.Cast<DataRow>().Select(r => r["ColumnName"].ToString()));
            string text = File.ReadAllText(file);
            Assert.Contains("public static DataSet fktGetTableDef()", text);
            Assert.Contains("public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)", text);
            Assert.Contains("col[\"ColumnName\"] = \"Name\"; \r\n\t\t\tcol[\"ColumnType\"] = \"VARCHAR\"; \r\n\t\t\tcol[\"Tables_ID\"] = tr[\"ID_Tables\"]; \r\n\t\t\tcol[\"ColumnLength\"] = 40;", text);
            Assert.Contains("col[\"DefaultValue\"] = \"((1))\";", text);
            Assert.Contains("refr[\"RefTableName\"] = \"tblFirma\";", text);

            DataTable known = new DataTable("tblLogError");
            known.Columns.Add("ID_ErrLo", typeof(int));
            string knownFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ctlFiles", "chk_tblLogError.cs");
            renviNo.renviNo.fktGetTableCheck(known, new List<string>() { "tblLogError" }, true);
            Assert.False(File.Exists(knownFile));
        }
    }
}
