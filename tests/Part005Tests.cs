using System;
using System.Data;
using Examples;
using RenbeZa.norviRia;
using valriRex;
using Xunit;

namespace Tests
{
    /// <summary>005 zClassLogError writing into tblLogError through 002 on the SQL Server stand-in (examples/Part005.cs).</summary>
    public class Part005Tests
    {
        private static readonly zClassDbsSQL db = Part005.Database(PrivateSqlServer.WriteConnectionFile("part005"));

        [Fact]
        public void MessageIsWrittenIntoTblLogErrorWithItsCallerAndNote()
        {
            // Both the message and the note contain apostrophes, which must be stored as given.
            new zClassLogError(db, CYRIBEXProg.Doxis4).zFktLogError("Datei 'plan.pdf' fehlt", CYRIBEXErrorLevel.Warning, "O'Neil");
            DataRow row = Part005.LetzterEintrag(db);
            Assert.Equal(CYRIBEXProg.Doxis4, row["ErKat_ID"]);
            // Funktion holds the calling method's name, so here it is the test's own name.
            Assert.Equal(nameof(MessageIsWrittenIntoTblLogErrorWithItsCallerAndNote), row["Funktion"]);
            Assert.Equal((byte)CYRIBEXErrorLevel.Warning, row["Schweregrad"]);
            Assert.Equal("Datei 'plan.pdf' fehlt", row["Msg"]);
            Assert.Equal("O'Neil", row["Zusatz"]);
            Assert.InRange((DateTime)row["Datum"], DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        /// <summary>A severity outside 0..4 is stored as 3; an exception is logged with its text, without a note.</summary>
        [Fact]
        public void ExceptionWithASeverityOutOfRangeIsLoggedAsAnError()
        {
            new zClassLogError(db, CYRIBEXProg.Doxis4).zFktLogError(new InvalidOperationException("kein Plan"), 7);
            DataRow row = Part005.LetzterEintrag(db);
            Assert.Equal(nameof(ExceptionWithASeverityOutOfRangeIsLoggedAsAnError), row["Funktion"]);
            // Severity 7 is outside 0..4, so it is stored as 3.
            Assert.Equal((byte)3, row["Schweregrad"]);
            Assert.StartsWith("System.InvalidOperationException: kein Plan", (string)row["Msg"]);
            // Without a note, Zusatz is NULL rather than an empty string.
            Assert.Equal(DBNull.Value, row["Zusatz"]);
        }
    }
}
