using System;
using System.Data;
using RenbeZa.norviRia;
using valriRex;

namespace Examples
{
    /// <summary>
    /// valriRex (zClassLogError) on the SQL Server stand-in, itself on a MariaDB server on
    /// 127.0.0.1:&lt;port&gt;: writes the message into tblLogError under the category Doxis4 (602) and reads
    /// the row back.   Usage: 005 &lt;MariaDB port&gt; &lt;message&gt; [&lt;Zusatz&gt; [&lt;Schweregrad&gt;]]
    /// </summary>
    public static class Part005
    {
        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: 005 <MariaDB port> <message> [<Zusatz> [<Schweregrad>]]");
                return 2;
            }
            zClassDbsSQL db = Database(StandIn.ConnectionFile(int.Parse(args[0]), "beispiel005"));
            new zClassLogError(db, CYRIBEXProg.Doxis4).zFktLogError(args[1], args.Length > 3 ? int.Parse(args[3]) : 3, args.Length > 2 ? args[2] : null);
            DataRow row = LetzterEintrag(db);
            foreach (DataColumn col in row.Table.Columns)
                Console.WriteLine(col.ColumnName + ": " + (row[col] is DBNull ? "NULL" : row[col]));
            return 0;
        }

        /// <summary>
        /// 002's database object for the connection file, with tblLogKateg and tblLogError (011's definitions)
        /// and the categories the parts log under: 601 (015's UNCConnect) and 602 (Doxis4).
        /// </summary>
        public static zClassDbsSQL Database(string connectionFile)
        {
            zClassDbsSQL db = new zClassDbsSQL(connectionFile);
            StandIn.CreateTables(db, renviNo.chk_tblLogKateg.fktGetTableDef(), renviNo.chk_tblLogError.fktGetTableDef());
            foreach (var kategorie in new[] { (601, "UNCConnect"), (CYRIBEXProg.Doxis4, "Doxis4") })
                if (db.zFktGetDataFromSQL("SELECT ID_ErKat FROM tblLogKateg WHERE ID_ErKat = " + kategorie.Item1).Rows.Count == 0)
                    db.zFktSetData("INSERT INTO tblLogKateg (ID_ErKat, Bezeichnung) VALUES (" + kategorie.Item1 + ", '" + kategorie.Item2 + "')");
            return db;
        }

        public static DataRow LetzterEintrag(zClassDbsSQL db) =>
            db.zFktGetDataFromSQL("SELECT TOP 1 * FROM tblLogError ORDER BY ID_ErrLo DESC").Rows[0];
    }
}
