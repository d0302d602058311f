using System;
using System.Data;
using System.IO;
using zClassMsSqlHdl;

namespace Examples
{
    /// <summary>
    /// 009 MsSqlHdl on the SQL Server stand-in, itself on a MariaDB server on 127.0.0.1:&lt;port&gt;: writes
    /// connect.nsb with MsSqlHdl's own encryption, opens it, creates tblBeispiel and a procedure, inserts with
    /// the inserted ID, selects, and runs the procedure for rows and for its return value.
    /// Usage: 009 &lt;MariaDB port&gt; [database]
    /// </summary>
    public static class Part009
    {
        public static int Run(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: 009 <MariaDB port> [database]"); return 2; }
            string database = args.Length > 1 ? args[1] : "beispiel009";
            // The connect file gets the port that StandIn.Server reports for the given MariaDB
            // port, and its entry is keyed by the database name.
            string file = Part008.WriteMsSqlConnectFile(Path.Combine(Path.GetTempPath(), "beispiel009"), StandIn.Server(int.Parse(args[0])).Port, database);
            Console.WriteLine("connect.nsb: " + file);

            // The file is written and read with Part010's Key and InitVector. ConnectionName must
            // match the database name the file was written for.
            using (MsSqlHdl sql = new MsSqlHdl(new MsSqlValues() { ConnectFile = file, Key = Part010.Key, InitVector = Part010.InitVector, ConnectionName = database }))
            {
                Console.WriteLine("connection open: " + sql.connectionIsOpen + ", test: " + sql.zFktVerbindungTesten() + ", server time " + sql.zFktGetSQLDateTime().ToString("s"));
                // Returning here still disposes sql through the using block.
                if (!sql.connectionIsOpen) return 1;
                // Dropping before creating lets repeated runs start from an empty table, so IDs
                // begin at 1 again.
                sql.zFktSetData("DROP TABLE IF EXISTS tblBeispiel");
                sql.zFktSetData("CREATE TABLE tblBeispiel (ID_Bsp INT IDENTITY(1,1) PRIMARY KEY, Name NVARCHAR(50), Menge INT)");
                sql.zFktSetData("DROP PROCEDURE IF EXISTS prcBeispielMenge");
                // Besides its rows, the procedure leaves the count of rows with Menge >=
                // Mindestens in @return_status.
                sql.zFktSetData("CREATE PROCEDURE prcBeispielMenge(IN Mindestens INT) BEGIN SELECT Name, Menge FROM tblBeispiel WHERE Menge >= Mindestens ORDER BY Menge; SET @return_status = (SELECT COUNT(*) FROM tblBeispiel WHERE Menge >= Mindestens); END");

                foreach (string name in new[] { "Schraube", "Mutter", "Bolzen" })
                {
                    int id = 0;
                    // The names are pasted into the SQL text, so they must not contain a quote.
                    // The ID of the new row comes back through id.
                    int rows = sql.zFktSetData("INSERT INTO tblBeispiel (Name, Menge) VALUES (N'" + name + "', " + name.Length + ")", "Einfuegen", ref id, 30);
                    Console.WriteLine("inserted " + name + ": " + rows + " row, ID " + id);
                }
                // The newest two rows: Bolzen (ID 3), then Mutter (ID 2).
                foreach (DataRow row in sql.zFktGetDataFromSQL("SELECT TOP 2 ID_Bsp, Name, Menge FROM tblBeispiel ORDER BY ID_Bsp DESC").Rows)
                    Console.WriteLine("  " + row["ID_Bsp"] + " | " + row["Name"] + " | " + row["Menge"]);
                // The table is dropped and refilled on each run, so the count is 3.
                Console.WriteLine("count: " + sql.zFktGetSkalarFromSQL("SELECT COUNT(*) FROM tblBeispiel"));
                // 6 matches all three rows, ordered by Menge: Mutter 6, Bolzen 6, Schraube 8.
                foreach (DataRow row in sql.zFktGetDataFromProc("prcBeispielMenge", new object[] { 6 }).Rows)
                    Console.WriteLine("  prcBeispielMenge(6): " + row["Name"] + " | " + row["Menge"]);
                // With 7 only Schraube qualifies, so the count left in @return_status is 1.
                Console.WriteLine("return of prcBeispielMenge(7): " + sql.zFktGetReturnFromProc("prcBeispielMenge", new object[] { 7 }));
            }
            return 0;
        }
    }
}
