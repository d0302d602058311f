using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using zClassDbConnect;
using zClassMsSqlHdl;
using zClassPlanNumber;

namespace Examples
{
    /// <summary>
    /// 014 ClassPlanNumber through 008 on a MariaDB server on 127.0.0.1:&lt;port&gt;: database "plan014" gets the
    /// tables it needs from their renviNo definitions (tblPNEin without its column PNHirLevel), one project
    /// 170522 / trade 32 and the scheme Auftrag_Gewerk_LfdNr-Revision; the construction's table check adds
    /// the column back; then the plan number is tested, searched in a text and a revision converted.
    /// Usage: 014 &lt;port&gt; [plan number]
    /// </summary>
    public static class Part014
    {
        public static int Run(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: 014 <port> [plan number]"); return 2; }
            // The default fits the scheme built below: 170522 (6) _ 32 (2) _ 0007 (4) - 03 (2).
            string planNumber = args.Length > 1 ? args[1] : "170522_32_0007-03";
            // Two entries: "server" without a database for the DROP/CREATE, and "plan014" for
            // everything after.
            string file = Part010.WriteConnectFile(Path.Combine(Path.GetTempPath(), "beispiel014"), args[0], "server", "plan014");
            // defaultValues is static, and every ClassDbConnect(false) created afterwards connects
            // with it.
            ClassDbConnect.defaultValues = new MsSqlValues() { ConnectFile = file, Key = Part010.Key, InitVector = Part010.InitVector, ConnectionName = "server" };
            using (ClassDbConnect server = new ClassDbConnect(false))
            {
                // plan014 cannot be opened before it exists, so it is dropped and created through
                // the "server" entry.
                server.zFktSetData("DROP DATABASE IF EXISTS plan014");
                server.zFktSetData("CREATE DATABASE plan014");
            }
            // This changes the shared object in place, so every ClassDbConnect created after this
            // line connects to plan014.
            ClassDbConnect.defaultValues.ConnectionName = "plan014";
            using (ClassDbConnect con = new ClassDbConnect(false))
            {
                foreach (string table in new[] { "tblFirma", "tblDvCon", "tblWebStatuKateg", "tblAuftr", "tblGwerk", "tblAuftrGwerk", "tblPNStr", "tblPNEin" })
                    CreateFromDefinition(con, table);
                // PNHirLevel is dropped so the table check during construction has a column to add
                // back. The fixed IDs make the scheme AufGw_ID 1, and its entries chain through
                // parents 1 to 6.
                foreach (string sql in new[] { "ALTER TABLE tblPNEin DROP COLUMN PNHirLevel",
                    "INSERT INTO tblAuftr (ID_Auftr, Proje_ID, AuftragNr, Vorhaben) VALUES (1, 1, '170522', 'Beispiel')",
                    "INSERT INTO tblGwerk (ID_Gwerk, GewerkeNr, Beschreibung) VALUES (1, '32', 'Stahlbau')",
                    "INSERT INTO tblAuftrGwerk (ID_AufGw, Auftr_ID, Gwerk_ID) VALUES (1, 1, 1)",
                    "INSERT INTO tblPNStr (ID_PNStr, AufGw_ID, Bezeichnung) VALUES (1, 1, 'Zeichnungsnummer')",
                    "INSERT INTO tblPNEin (ID_PNEin, PNStr_ID, PNEin_ID_parent, Name, Laenge, istAuftragNr) VALUES (1, 1, NULL, 'Auftrag', 6, 1)",
                    "INSERT INTO tblPNEin (ID_PNEin, PNStr_ID, PNEin_ID_parent, Name, Laenge, istTrenner, Trennzeichen) VALUES (2, 1, 1, 'Trenner', 1, 1, '_')",
                    "INSERT INTO tblPNEin (ID_PNEin, PNStr_ID, PNEin_ID_parent, Name, Laenge, istAufGw) VALUES (3, 1, 2, 'Gewerk', 2, 1)",
                    "INSERT INTO tblPNEin (ID_PNEin, PNStr_ID, PNEin_ID_parent, Name, Laenge, istTrenner, Trennzeichen) VALUES (4, 1, 3, 'Trenner', 1, 1, '_')",
                    "INSERT INTO tblPNEin (ID_PNEin, PNStr_ID, PNEin_ID_parent, Name, Laenge, istLfdNr) VALUES (5, 1, 4, 'LfdNr', 4, 1)",
                    "INSERT INTO tblPNEin (ID_PNEin, PNStr_ID, PNEin_ID_parent, Name, Laenge, istTrenner, Trennzeichen) VALUES (6, 1, 5, 'Trenner', 1, 1, '-')",
                    "INSERT INTO tblPNEin (ID_PNEin, PNStr_ID, PNEin_ID_parent, Name, Laenge, istRevision) VALUES (7, 1, 6, 'Revision', 2, 1)" })
                    con.zFktSetData(sql);
                Console.WriteLine("tables: " + string.Join(", ", con.fktGetTables()));
            }

            ClassPlanNumber.evPlanEvent += (sender, e) => Console.WriteLine("event " + e.MessageType + ": " + e.Message);
            using (ClassPlanNumber plan = new ClassPlanNumber())
            using (ClassDbConnect con = new ClassDbConnect(false))
            {
                // plan is constructed before this check, so its table check has already run.
                Console.WriteLine("tblPNEin.PNHirLevel after the table check: " + (con.fktGetTableColumnInformation("tblPNEin").Select("COLUMN_NAME = 'PNHirLevel'").Length == 1 ? "there" : "missing"));
                planValues scheme = plan.fktGetPlanValues(1);
                Console.WriteLine("scheme of project-trade 1: " + scheme.Count + " entries, structure " + scheme.eeStuctureRegex);
                planValues tested = plan.fktTestPlanNumber(planNumber, 1);
                Console.WriteLine("test " + planNumber + ":");
                foreach (KeyValuePair<ClassPlanNumber.planDefinitions, object> part in tested._getPlanValues())
                    Console.WriteLine("  " + part.Key + " = " + part.Value);
                Console.WriteLine("  without revision: " + tested.eePlanNrWithoutRevision + ", revision: " + tested.eePlanRevision);
                Console.WriteLine("search in \"Plan " + planNumber + ".pdf\": " + plan.fktSearchPlanNumber("Plan " + planNumber + ".pdf", 1));
                Console.WriteLine("revision C as 2 digits: " + plan.fktConvertRevision("C", 2));
            }
            return 0;
        }

        /// <summary>
        /// Creates table from its renviNo definition with 008's fktUpdateTable, the way it creates a table
        /// marked missing ("fehlt").
        /// </summary>
        public static void CreateFromDefinition(ClassDbConnect con, string table)
        {
            DataSet def = renviNo.renviNo.fktGetCheckDataSet(table);
            DataRow tab = def.Tables["Tab"].Rows[0];
            // "fehlt" marks the table as missing, so fktUpdateTable creates it instead of altering
            // it.
            tab["Bemerkung"] = "fehlt";
            foreach (DataRow col in def.Tables["Col"].Rows)
            {
                // The DBNull flags are replaced before fktUpdateTable: isPK defaults to false and
                // isNullable to true.
                if (col["isPK"] == DBNull.Value) col["isPK"] = false;
                if (col["isNullable"] == DBNull.Value) col["isNullable"] = true;
            }
            // The MySql flag is true only when the connection type is MySql.
            con.fktUpdateTable(ref def, tab, -1, con.defaultConnectionTyp == ClassDbConnect.ConnectType.MySql, con, false);
        }
    }
}
