using System.Collections.Generic;
using System.Data;
using Xunit;
using zClassDbConnect;
using zClassMsSqlHdl;
using zClassPlanNumber;

namespace Tests
{
    public class Part014Tests
    {
        /// <summary>connect.nsb values for a new database of that name on the private MariaDB server.</summary>
        private static MsSqlValues NewDatabase(string name)
        {
            // The connect file holds both names; "server" is used without a database to create it,
            // then the values switch to the new name.
            MsSqlValues values = new MsSqlValues() { ConnectFile = Part010Tests.ConnectFile("server", name), Key = Part010Tests.Key, InitVector = Part010Tests.InitVector, ConnectionName = "server" };
            // The server connection is disposed before any connection to the new database opens.
            using (ClassDbConnect server = new ClassDbConnect(values)) server.zFktSetData("CREATE DATABASE " + name);
            values.ConnectionName = name;
            return values;
        }

        [Fact]
        public void TablesAreCheckedOnConstructionAndPlanNumbersTestedThroughClassDbConnect()
        {
            MsSqlValues values = NewDatabase("plan014");
            using ClassDbConnect con = new ClassDbConnect(values);
            foreach (string table in new[] { "tblFirma", "tblDvCon", "tblWebStatuKateg", "tblAuftr", "tblGwerk", "tblAuftrGwerk", "tblPNStr", "tblPNEin" })
                Examples.Part014.CreateFromDefinition(con, table);
            // PNHirLevel is dropped so building ClassPlanNumber must add it back. ALTER reports 0
            // rows, hence the +1. The parts chain by PNEin_ID_parent: 4711, then "-", then three
            // digits.
            foreach (string sql in new[] { "ALTER TABLE tblPNEin DROP COLUMN PNHirLevel",
                "INSERT INTO tblAuftr (Proje_ID, AuftragNr, Vorhaben) VALUES (1, '4711', 'Test')",
                "INSERT INTO tblGwerk (GewerkeNr, Beschreibung) VALUES ('05', 'Test')",
                "INSERT INTO tblAuftrGwerk (Auftr_ID, Gwerk_ID) VALUES (1, 1)",
                "INSERT INTO tblPNStr (AufGw_ID, Bezeichnung) VALUES (1, 'Test')",
                "INSERT INTO tblPNEin (PNStr_ID, PNEin_ID_parent, Name, Laenge, istAuftragNr) VALUES (1, NULL, 'Auftrag', 4, 1)",
                "INSERT INTO tblPNEin (PNStr_ID, PNEin_ID_parent, Name, Laenge, istTrenner, Trennzeichen) VALUES (1, 1, 'Trenner', 1, 1, '-')",
                "INSERT INTO tblPNEin (PNStr_ID, PNEin_ID_parent, Name, Laenge, istLfdNr) VALUES (1, 2, 'LfdNr', 3, 1)" })
                Assert.Equal(1, con.zFktSetData(sql) + (sql.StartsWith("ALTER") ? 1 : 0));
            Assert.Empty(con.fktGetTableColumnInformation("tblPNEin").Select("COLUMN_NAME = 'PNHirLevel'"));

            var events = new List<string>();
            ClassPlanNumber.PlanEventHandler handler = (s, e) => events.Add(e.MessageType + ": " + e.Message);
            ClassPlanNumber.evPlanEvent += handler;
            // Building ClassPlanNumber checks the tables and adds the missing column without
            // raising an event.
            try
            {
                using ClassPlanNumber plan = new ClassPlanNumber(new ClassDbConnect(values));
                Assert.Empty(events);
                Assert.Single(con.fktGetTableColumnInformation("tblPNEin").Select("COLUMN_NAME = 'PNHirLevel'"));

                Assert.Equal("^4711-[0-9]{3}$", plan.fktGetPlanValues(1).eeStuctureRegex);
                planValues tested = plan.fktTestPlanNumber("4711-042", 1);
                Assert.Equal("4711", tested._getDefinitionText(ClassPlanNumber.planDefinitions.Project));
                Assert.Equal("042", tested._getDefinitionText(ClassPlanNumber.planDefinitions.CurrentNumber));
                // Another order number does not match the literal 4711.
                Assert.Empty(plan.fktTestPlanNumber("4712-042", 1));
                Assert.Equal("4711-042", plan.fktSearchPlanNumber("Datei 4711-042.pdf", 1));
                // Four digits where three are allowed give an error on the running number.
                Assert.Equal("LfdNr zu lang", plan.fktTestPlanNumber("4711-0423", 1, returnError: true).getValue(ClassPlanNumber.planDefinitions.CurrentNumber, ClassPlanNumber.planWsKatTyp.Empty, 0, 0).errorMessage);
                // c counts as the third letter, so 02.
                Assert.Equal("02", plan.fktConvertRevision("c", 2));

                foreach (string table in new[] { "tblHobBaute", "tblHobBaAbs", "tblHobEtage", "tblHobFlche" })
                    Examples.Part014.CreateFromDefinition(con, table);
                foreach (string sql in new[] { "INSERT INTO tblHobBaute (AufGw_ID, Bez, Nr) VALUES (1, 'Halle', 'H1')",
                    "INSERT INTO tblHobBaAbs (Hbaut_ID, Bez, Nr) VALUES ((SELECT ID_Hbaut FROM tblHobBaute), 'Nord', 'N')",
                    "INSERT INTO tblHobEtage (HBaAb_ID, Bez, Nr) VALUES ((SELECT ID_HBaAb FROM tblHobBaAbs), 'EG', 'E0')",
                    "INSERT INTO tblHobFlche (AufGw_ID, Bez, Nr, HEtag_ID) VALUES (1, 'Flur', 'F01', (SELECT ID_HEtag FROM tblHobEtage))" })
                    Assert.Equal(1, con.zFktSetData(sql));
                // A scheme holding only the area; eeDefinitionAufGw limits the lookup to order 1.
                planValue area = new planValue() { entryText = "F01", entryLength = 3 };
                area.setDef(ClassPlanNumber.planDefinitions.HobFlche);
                planValues areaOnly = new planValues() { area };
                areaOnly.eeDefinitionAufGw = 1;
                Assert.Equal(con.zFktGetDataFromSQL("SELECT ID_HFlch FROM tblHobFlche").Rows[0][0], plan.fktGetIdObject(areaOnly)["HFlch_ID"]);
            }
            finally { ClassPlanNumber.evPlanEvent -= handler; }
        }

        [Fact]
        public void TheExtractPatternWithoutRevisionLeavesTheRevisionOut()
        {
            planValues values = new planValues();
            foreach ((ClassPlanNumber.planDefinitions def, string text, string regex) in new[] { (ClassPlanNumber.planDefinitions.Project, "4711", ""),
                (ClassPlanNumber.planDefinitions.Splitter, "-", "[-]"), (ClassPlanNumber.planDefinitions.Revision, "", "[A-Z]") })
            {
                planValue entry = new planValue() { entryText = text, entryRegex = regex, entryLength = text.Length };
                entry.setDef(def);
                values.Add(entry);
            }
            // The splitter and revision become one optional group; the project text stays literal
            // since it has no regex.
            Assert.Equal("4711(-[A-Z]{1})?", values.eeExtractRegex);
            Assert.DoesNotContain("[A-Z]", values.eeExtractRegexWithoutRevision);
        }

        [Fact]
        public void ADatabaseWithoutTheBaseTablesIsReported()
        {
            MsSqlValues values = NewDatabase("leer014");
            var events = new List<string>();
            ClassPlanNumber.PlanEventHandler handler = (s, e) => events.Add(e.MessageType);
            ClassPlanNumber.evPlanEvent += handler;
            // With the base tables missing, construction reports Error|CheckDataBase as the
            // message type.
            try
            {
                using ClassPlanNumber plan = new ClassPlanNumber(new ClassDbConnect(values));
                Assert.Contains("Error|CheckDataBase", events);
            }
            finally { ClassPlanNumber.evPlanEvent -= handler; }
        }
    }
}
