using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Examples;
using RenbeZa.norviRia;
using Xunit;
using zClassPlanNr;
using static zClassPlanNr.ClassPlanNumber;

namespace Tests
{
    /// <summary>
    /// 013: the plan-number jobs on 002's zClassDbsSQL over the SQL Server stand-in, with the tables and the
    /// order that examples/Part013.cs builds from 011's definitions (one database for the class).
    /// </summary>
    public class Part013Tests
    {
        /// <summary>
        /// Lazy builds the database once, on first use, and all tests share it; tests that change
        /// rows rebuild only their own tables.
        /// </summary>
        private static readonly Lazy<(zClassDbsSQL, int)> data = new Lazy<(zClassDbsSQL, int)>(() =>
        {
            var db = new zClassDbsSQL(PrivateSqlServer.WriteConnectionFile("part013"));
            return (db, Part013.Setup(db));
        });

        /// <summary>
        /// A new ClassPlanNumber on each use, so no state carries over in the object, only in the
        /// database.
        /// </summary>
        private static ClassPlanNumber Plan => new ClassPlanNumber(data.Value.Item1);
        private static string AufGw => data.Value.Item2.ToString();

        [Fact]
        public void SchemeOfTheOrderLoadsInChainOrderWithOrderAndTradeNumber()
        {
            var events = new List<string>();
            PlanEventHandler h = (s, e) => events.Add(e.MessageType + ": " + e.Message);
            evPlanEvent += h;
            // An unknown order gives an empty list and raises no event.
            try { Assert.Empty(Plan.fktGetPlanValuesList("999")); }
            finally { evPlanEvent -= h; }
            Assert.Empty(events);
            planValues scheme = Assert.Single(Plan.fktGetPlanValuesList(AufGw));
            // The order number and trade are literal; the revision group is optional.
            Assert.Equal("^100200_32_[0-9]{2}[0-9]{2}_[A-Z]{1}_[A-Z]{1}[0-9]{2}_[0-9A-Z]{3}_[A-Z]{2}[0-9]{3}(_[0-9]{2})?$", scheme.eeStuctureRegex);
            Assert.Equal(new[] { planDefinitions.Project, planDefinitions.Splitter, planDefinitions.ProjectKat, planDefinitions.Splitter,
                planDefinitions.BauGr, planDefinitions.Cube, planDefinitions.Splitter, planDefinitions.DCCA1, planDefinitions.Splitter,
                planDefinitions.Hierarchy, planDefinitions.Hierarchy, planDefinitions.Splitter, planDefinitions.HobFlche, planDefinitions.Splitter,
                planDefinitions.defFixText, planDefinitions.CurrentNumber, planDefinitions.Splitter, planDefinitions.Revision }, scheme.Select(v => v.entryDefinition));
        }

        [Fact]
        public void TestReportsEachPartThatIsNotInTheOrderAndRaisesNoEvent()
        {
            var events = new List<string>();
            PlanEventHandler h = (s, e) => events.Add(e.MessageType + ": " + e.Message);
            evPlanEvent += h;
            try
            {
                // A valid number comes back unchanged, revision included.
                Assert.Equal("100200_32_0105_B_B02_F01_PL001_00", Plan.fktTestPlanNumber("100200_32_0105_B_B02_F01_PL001_00", AufGw).eePlanNrWithRevision);
                Assert.All(Plan.fktTestPlanNumber("100200_32_0105_B_B02_F01_PL001_00", AufGw, returnError: true), v => Assert.Null(v.errorMessage));

                planValues wrong = Plan.fktTestPlanNumber("100200_32_0205_E_C02_F01_PL001", AufGw, returnError: true);
                // Errors come in the order of the parts; a bad value is reported without raising
                // an event.
                Assert.Equal(new[] { "BauGr nicht angelegt", "DccA1 nicht angelegt/erlaubt", "Gebaeude nicht angelegt" },
                    wrong.Where(v => v.errorMessage != null).Select(v => v.errorMessage));
                Assert.Empty(events);

                planValues unmatched = Plan.fktTestPlanNumber("100200_32_01_B_B02_F01X_PL001", AufGw, returnError: true);
                Assert.Equal(new[] { "Cube zu kurz", "Flaeche zu lang", "Revision fehlt" }, unmatched.Where(v => v.errorMessage != null).Select(v => v.errorMessage));
                // Without returnError a number with any error gives an empty list.
                Assert.Empty(Plan.fktTestPlanNumber("100200_32_01_B_B02_F01X_PL001", AufGw));

                planValues twoMissing = Plan.fktTestPlanNumber("100200_32_0105_B_B02_F01PL001", AufGw, returnError: true);
                Assert.Equal(new[] { "Flaeche zu lang", "Plan fehlt", "lfdNr fehlt", "Revision fehlt" }, twoMissing.Where(v => v.errorMessage != null).Select(v => v.errorMessage));
                Assert.Empty(events);
            }
            finally { evPlanEvent -= h; }
        }

        [Fact]
        public void TestReportsTextAfterTheLastPartAsTooLong()
        {
            // The revision allows two digits, so a third character is reported against the
            // revision.
            planValues tooLong = Plan.fktTestPlanNumber("100200_32_0105_B_B02_F01_PL001_003", AufGw, returnError: true);
            Assert.Equal(new[] { "Revision zu lang" }, tooLong.Where(v => v.errorMessage != null).Select(v => v.errorMessage));
            Assert.Empty(Plan.fktTestPlanNumber("100200_32_0105_B_B02_F01_PL001_003", AufGw));
        }

        [Fact]
        public void ExtractRegexWithoutRevisionLeavesTheRevisionOut()
        {
            planValues scheme = Plan.fktGetPlanValuesList(AufGw)[0];
            Assert.EndsWith("_03", Regex.Match("100200_32_0105_B_B02_F01_PL001_03", scheme.eeExtractRegex).Value);
            Assert.False(Regex.Match("100200_32_0105_B_B02_F01_PL001_03", scheme.eeExtractRegexWithoutRevision).Value.EndsWith("_03"));
        }

        [Fact]
        public void TransferSetsEachHierarchyPartByItsOwnTypeAndLevel()
        {
            planValues target = Plan.fktGetPlanValuesList(AufGw)[0];
            fktTransferPlanValues(Plan.fktTestPlanNumber("100200_32_0105_B_B02_F01_PL001_00", AufGw), ref target);
            // Both Hierarchy entries are set from B02: the letter for one level, the digits for
            // the other.
            Assert.Equal(new[] { "B", "02" }, target.Where(v => v.entryDefinition == planDefinitions.Hierarchy).Select(v => v.entryValue));
        }

        [Fact]
        public void SearchFindsTheNumberInFreeTextWithOrWithoutRevision()
        {
            Assert.Equal("100200_32_0105_B_B02_F01_PL001_03", Plan.fktSearchPlanNumber("Plan 100200_32_0105_B_B02_F01_PL001_03.pdf, Stand Mai", AufGw));
            // Without an order the number is found without its revision.
            Assert.Equal("100200_32_0105_B_B02_F01_PL001", Plan.fktSearchPlanNumber("Plan 100200_32_0105_B_B02_F01_PL001 freigegeben"));
            // Too short a number is not found and gives an empty string.
            Assert.Equal("", Plan.fktSearchPlanNumber("kein Plan 100200_32", AufGw));
        }

        [Fact]
        public void NewNumberTakesBauGrCubeAndPositionAndRevisionLettersCountFromA()
        {
            // BauGr 01 and Cube 05 give 0105; parts not given are zeros of their length, and the
            // revision is 00.
            Assert.Equal("100200_32_0105_0_000_000_PL007_00", Plan.fktGetPlanNumber("100200", "32", "01", "05", "PL007"));
            // Letters count from A as 00 in base 26: B is 01, AB is 26 + 2 - 1 = 27; lower case is
            // read as upper, digits are padded, a mix gives "".
            Assert.Equal(new[] { "00", "01", "00", "27", "03", "" }, new[] { "A", "B", "a", "AB", "3", "A1" }.Select(r => fktConvertRevision(r, 2)));
        }

        [Fact]
        public void NewNumberCutsThePositionFromTheMatchAndIsEmptyForAnUnknownOrder()
        {
            Assert.Equal("100200_32_0105_0_000_000_PL007_00", Plan.fktGetPlanNumber("100200", "32", "01", "05", "Nr PL007"));
            Assert.Equal("", Plan.fktGetPlanNumber("999", "32", "01", "05", "PL007"));
        }

        [Fact]
        public void NewCurrentNumberKeepsTheEarlierNumbersOfTheConnection()
        {
            zClassDbsSQL db = data.Value.Item1;
            foreach (string table in new[] { "tblDvCon", "tblDvConNumer" })
            {
                // Rebuilt so numbering starts from an empty table in the shared database.
                db.zFktSetData("DROP TABLE IF EXISTS [" + table + "]");
                StandIn.CreateTables(db, foreignKeys: false, allNullable: false, renviNo.renviNo.fktGetCheckDataSet(table));
            }
            string con = Guid.NewGuid().ToString();
            db.zFktSetData("INSERT INTO tblDvCon (ID_DvCon, Bezeichnung, AufGw_ID, KenZi_ID) VALUES ('" + con + "', 'Plan', " + AufGw + ", 1)");
            planValues pv = Plan.fktGetPlanValuesList(AufGw)[0];
            Plan.fktGetNewCurrentNumber(ref pv, con);
            // The second call continues from the number already stored for this connection, so 001
            // then 002.
            Plan.fktGetNewCurrentNumber(ref pv, con);
            Assert.Equal(new object[] { "001", "002" }, db.zFktGetDataFromSQL("SELECT DokNum FROM tblDvConNumer ORDER BY ID_DcNum").Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void PartsResolveToTheirIdsAndMissingHierarchyNodesAreCreatedOnce()
        {
            zClassDbsSQL db = data.Value.Item1;
            planValues pv = Plan.fktTestPlanNumber("100200_32_0105_B_B02_F01_PL001_00", AufGw);
            Dictionary<string, object> ids = Plan.fktGetIdObject(pv);
            Assert.Equal(db.zFktGetSkalarFromSQL("SELECT ID_BauGr FROM tblBauGr WHERE Nr = '01'"), ids["BauGr_ID"]);
            Assert.Equal(310000000, Convert.ToInt32(ids["BauGr_ID"]));   // tblBauGr's first row: IDENTITY(310000000,1) starts at its seed
            Assert.Equal(db.zFktGetSkalarFromSQL("SELECT ID_Cuben FROM tblCuben WHERE Nr = '05'"), ids["Cuben_ID"]);
            Assert.Equal(db.zFktGetSkalarFromSQL("SELECT ID_HFlch FROM tblHobFlche WHERE Nr = 'F01'"), ids["HFlch_ID"]);

            int hirTy = pv.First(v => v.entryDefinition == planDefinitions.Hierarchy).entryHiearchyTypId;
            List<object> found = Plan.fktGetPnHierIds(pv, hirTy);
            Assert.Equal(2, found.Count);
            // Setting ids for nodes that exist returns the same ids and creates nothing.
            Assert.Equal(found, Plan.fktSetPnHierIds(pv, hirTy));

            planValues neu = Plan.fktTestPlanNumber("100200_32_0105_B_B07_F01_PL002_00", AufGw);
            // With true, a number whose lower level is missing gives no ids at all.
            Assert.Empty(Plan.fktGetPnHierIds(neu, hirTy, true));
            List<object> made = Plan.fktSetPnHierIds(neu, hirTy);
            // The existing B node is reused; only 07 is created beneath it.
            Assert.Equal(found[0], made[0]);
            Assert.Equal(made, Plan.fktGetPnHierIds(neu, hirTy, true));
            Assert.Equal(made[1], db.zFktGetSkalarFromSQL("SELECT ID_PNHir FROM tblPNHir WHERE Nummer = '07' AND PNHir_ID_parent = " + made[0]));
        }
    }
}
