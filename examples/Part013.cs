using System;
using System.Collections.Generic;
using System.Linq;
using RenbeZa.norviRia;
using zClassPlanNr;

namespace Examples
{
    /// <summary>
    /// zClassPlanNr: plan numbers on 002's zClassDbsSQL, the connection 003 hands in, on the SQL Server
    /// stand-in, itself on a MariaDB server on 127.0.0.1:&lt;port&gt;, database beispiel013 (002's connection
    /// file is written for it). "setup" builds the tables 013 reads from 011's definitions and fills one
    /// order (100200, trade 32) with the numbering scheme
    /// Projekt_Gewerk_BauGrCube_DccA1_GebäudeGeschoss_Fläche_PLlfdNr_Revision, e.g.
    /// 100200_32_0105_B_B02_F01_PL001_00.
    /// Usage: 013 revision &lt;text&gt; &lt;length&gt;   or   013 &lt;MariaDB port&gt; setup |
    /// schemes &lt;AufGw_ID&gt; | test &lt;AufGw_ID&gt; &lt;plan number&gt; | search &lt;text&gt; [AufGw_ID] |
    /// new &lt;AuftragNr&gt; &lt;GewerkNr&gt; &lt;BauGr&gt; &lt;Cube&gt; &lt;position&gt; | ids &lt;AufGw_ID&gt; &lt;plan number&gt;
    /// </summary>
    public static class Part013
    {
        public static int Run(string[] args)
        {
            // The revision job needs neither port nor database, so it is checked before args[0] is
            // parsed as a port.
            if (args.Length == 3 && args[0] == "revision")
            {
                Console.WriteLine("fktConvertRevision: '" + ClassPlanNumber.fktConvertRevision(args[1], int.Parse(args[2])) + "'");
                return 0;
            }
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: 013 revision <text> <length> | 013 <MariaDB port> setup | schemes <AufGw_ID> | test <AufGw_ID> <plan number>"
                    + " | search <text> [AufGw_ID] | new <AuftragNr> <GewerkNr> <BauGr> <Cube> <position> | ids <AufGw_ID> <plan number>");
                return 2;
            }
            // Every other job opens beispiel013. The jobs index args without checking their count,
            // so a missing argument throws.
            zClassDbsSQL db = new zClassDbsSQL(StandIn.ConnectionFile(int.Parse(args[0]), "beispiel013"));
            // The handler is static and is attached before the constructor, so messages raised
            // while building plan are printed too.
            ClassPlanNumber.evPlanEvent += (s, e) => Console.WriteLine("evPlanEvent " + e.MessageType + ": " + e.Message);
            ClassPlanNumber plan = new ClassPlanNumber(db);
            switch (args[1])
            {
                case "setup":
                    Console.WriteLine("AufGw_ID: " + Setup(db));
                    break;
                case "schemes":
                    foreach (planValues scheme in plan.fktGetPlanValuesList(args[2]))
                    {
                        Console.WriteLine("scheme of AufGw_ID " + scheme.eeDefinitionAufGw + ": " + scheme.eeStuctureRegex);
                        Print(scheme);
                    }
                    break;
                case "test":
                    // The first call only shows whether a scheme matched. The second, with
                    // returnError: true, lists each part with its error message.
                    Console.WriteLine("scheme found: " + (plan.fktTestPlanNumber(args[3], args[2]).Count > 0));
                    Print(plan.fktTestPlanNumber(args[3], args[2], returnError: true));
                    break;
                case "search":
                    // Without an AufGw_ID, null is passed and the search is not bound to one
                    // project-trade.
                    Console.WriteLine("fktSearchPlanNumber: '" + plan.fktSearchPlanNumber(args[2], args.Length > 3 ? args[3] : null) + "'");
                    break;
                case "new":
                    Console.WriteLine("fktGetPlanNumber: " + plan.fktGetPlanNumber(args[2], args[3], args[4], args[5], args[6]));
                    break;
                case "ids":
                    planValues pv = plan.fktTestPlanNumber(args[3], args[2]);
                    foreach (KeyValuePair<string, object> id in plan.fktGetIdObject(pv))
                        Console.WriteLine("  " + id.Key + " = " + (id.Value ?? "null"));
                    // Only the first hierarchy entry is used. hier is null when the scheme has
                    // none, and then both hierarchy calls are skipped.
                    planValue hier = pv.FirstOrDefault(v => v.entryDefinition == ClassPlanNumber.planDefinitions.Hierarchy);
                    if (hier != null)
                    {
                        Console.WriteLine("fktGetPnHierIds: " + string.Join(",", plan.fktGetPnHierIds(pv, hier.entryHiearchyTypId)));
                        Console.WriteLine("fktSetPnHierIds: " + string.Join(",", plan.fktSetPnHierIds(pv, hier.entryHiearchyTypId)));
                    }
                    break;
                default:
                    Console.Error.WriteLine("unknown job " + args[1]);
                    return 2;
            }
            return 0;
        }

        private static void Print(planValues parts)
        {
            foreach (planValue v in parts)
                Console.WriteLine("  " + v.entryName.PadRight(9) + v.entryDefinition.ToString().PadRight(15) + "'" + v.entryValue + "' " + v.errorMessage);
        }

        /// <summary>
        /// Creates the tables 013 reads from 011's definitions (columns, types, NULL, identity, defaults,
        /// primary key; no foreign keys) and the example order; returns its AufGw_ID.
        /// </summary>
        public static int Setup(zClassDbsSQL db)
        {
            // The tables are created without foreign keys, so dropping and recreating them in this
            // order cannot fail on references.
            foreach (string table in new[] { "tblAuftr", "tblGwerk", "tblAuftrGwerk", "tblPNStr", "tblPNEin", "tblBauGr", "tblCuben", "tblDccA1", "tblDccA1AufGw",
                "tblPNHTy", "tblPNHir", "tblHobBaute", "tblHobBaAbs", "tblHobEtage", "tblHobFlche" })
            {
                // Dropping first restarts every identity, so a fresh setup returns the same IDs
                // each time.
                db.zFktSetData("DROP TABLE IF EXISTS [" + table + "]");
                StandIn.CreateTables(db, foreignKeys: false, allNullable: false, renviNo.renviNo.fktGetCheckDataSet(table));
            }
            int auftr = Insert(db, "INSERT INTO tblAuftr (Proje_ID, AuftragNr, Vorhaben) VALUES (1, '100200', 'Wohnhaus Lindenweg')");
            int gwerk = Insert(db, "INSERT INTO tblGwerk (GewerkeNr, Beschreibung) VALUES ('32', 'Rohbau')");
            int aufGw = Insert(db, "INSERT INTO tblAuftrGwerk (Auftr_ID, Gwerk_ID, reduceDCCA1) VALUES (" + auftr + ", " + gwerk + ", 1)");
            db.zFktSetData("INSERT INTO tblBauGr (Nr, Bezeichnung, AufGw_ID) VALUES ('01', 'Keller', " + aufGw + ")");
            db.zFktSetData("INSERT INTO tblCuben (Nr, Bezeichnung, AufGw_ID) VALUES ('05', 'Achse 5', " + aufGw + ")");
            // DccA1 keys are given letters, not identities. Only B is assigned to the order.
            db.zFktSetData("INSERT INTO tblDccA1 (ID_DccA1, BeschDe) VALUES ('A', 'Allgemein'), ('B', 'Bau'), ('E', 'Elektro')");
            db.zFktSetData("INSERT INTO tblDccA1AufGw (DccA1_ID, AufGw_ID) VALUES ('B', " + aufGw + ")");
            db.zFktSetData("INSERT INTO tblPNHTy (AufGw_ID, Name, LevelTiefe) VALUES (" + aufGw + ", 'Bauabschnitt', 1)");
            int hirTy = Insert(db, "INSERT INTO tblPNHTy (AufGw_ID, Name, LevelTiefe) VALUES (" + aufGw + ", 'Gebaeude', 2)");
            // Building B at level 0 with child 02 at level 1 yields the B02 of the example number.
            int hirB = Insert(db, "INSERT INTO tblPNHir (PNHTy_ID, PNHir_ID_parent, Level, Sort, Nummer) VALUES (" + hirTy + ", null, 0, 1, 'B')");
            db.zFktSetData("INSERT INTO tblPNHir (PNHTy_ID, PNHir_ID_parent, Level, Sort, Nummer) VALUES (" + hirTy + ", " + hirB + ", 1, 2, '02')");
            int baute = Insert(db, "INSERT INTO tblHobBaute (Bez, AufGw_ID, Nr) VALUES ('Haus 1', " + aufGw + ", 'H1')");
            int baAbs = Insert(db, "INSERT INTO tblHobBaAbs (Bez, Hbaut_ID, Nr) VALUES ('Abschnitt A', " + baute + ", 'A')");
            int etage = Insert(db, "INSERT INTO tblHobEtage (Bez, HBaAb_ID, Nr) VALUES ('Erdgeschoss', " + baAbs + ", 'EG')");
            db.zFktSetData("INSERT INTO tblHobFlche (AufGw_ID, Bez, Nr, HEtag_ID) VALUES (" + aufGw + ", 'Flur', 'F01', " + etage + ")");

            int str = Insert(db, "INSERT INTO tblPNStr (AufGw_ID, Bezeichnung) VALUES (" + aufGw + ", 'Ausführungsplan')");
            // The text "null" makes the first entry's PNEin_ID_parent SQL NULL. Each later entry
            // points to the one before, which fixes the order of the parts.
            object parent = "null";
            // Name, Laenge, Regex, the flag column set to 1 (null: fixed text from Text), Text
            foreach (string[] e in new[] {
                new[] { "Projekt", "6", "[0-9]", "istAuftragNr", null }, new[] { "_", "1", "[_]", "istTrenner", null },
                new[] { "Gewerk", "2", "[0-9]", "istAufGw", null }, new[] { "_", "1", "[_]", "istTrenner", null },
                new[] { "BauGr", "2", "[0-9]", "istBauGr", null }, new[] { "Cube", "2", "[0-9]", "istCube", null }, new[] { "_", "1", "[_]", "istTrenner", null },
                new[] { "DccA1", "1", "[A-Z]", "istDCCA1", null }, new[] { "_", "1", "[_]", "istTrenner", null },
                new[] { "Gebaeude", "1", "[A-Z]", "istHiearchy", "0" }, new[] { "Geschoss", "2", "[0-9]", "istHiearchy", "1" }, new[] { "_", "1", "[_]", "istTrenner", null },
                new[] { "Flaeche", "3", "[0-9A-Z]", "istHobFlche", null }, new[] { "_", "1", "[_]", "istTrenner", null },
                new[] { "Plan", "2", "[A-Z]", null, "PL" }, new[] { "lfdNr", "3", "[0-9]", "istLfdNr", null }, new[] { "_", "1", "[_]", "istTrenner", null },
                new[] { "Revision", "2", "[0-9]", "istRevision", null } })
            {
                // The named flag column is added to the column list and set to 1. Without a flag,
                // Text holds e[4] and startPosition is 1. Hierarchy entries get type hirTy and
                // level e[4]: Gebaeude 0, Geschoss 1. The lengths sum to 33, the length of
                // 100200_32_0105_B_B02_F01_PL001_00.
                bool hierarchy = e[3] == "istHiearchy";
                parent = Insert(db, "INSERT INTO tblPNEin (PNStr_ID, PNEin_ID_parent, Name, Laenge, Regex, Trennzeichen, Text, startPosition, PNHTy_ID, PNHirLevel"
                    + (e[3] == null ? "" : ", " + e[3]) + ") VALUES (" + str + ", " + parent + ", '" + e[0] + "', " + e[1] + ", '" + e[2] + "', '_', "
                    + (e[3] == null ? "'" + e[4] + "', 1" : "null, 0") + ", " + (hierarchy ? hirTy + ", " + e[4] : "null, 0") + (e[3] == null ? "" : ", 1") + ")");
            }
            return aufGw;
        }

        private static int Insert(zClassDbsSQL db, string sql)
        {
            // The identity query runs in the same batch, so it returns the ID of this insert.
            return Convert.ToInt32(db.zFktGetSkalarFromSQL(sql + "; SELECT SCOPE_IDENTITY()"));
        }
    }
}
