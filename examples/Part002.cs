using System;
using System.Data;
using RenbeZa.norviRia;

namespace Examples
{
    /// <summary>
    /// RenbeZa.norviRia (zClassDbsSQL) on the SQL Server stand-in, itself on a MariaDB server on
    /// 127.0.0.1:&lt;port&gt;: connection test and server time, then for each share name given one row in
    /// tblCnfigCnect (inserted ID back), a count raised in a named transaction, a select, and a procedure
    /// with parameters and its return status.   Usage: 002 &lt;MariaDB port&gt; &lt;share&gt; [&lt;share&gt; ...]
    /// </summary>
    public static class Part002
    {
        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: 002 <MariaDB port> <share> [<share> ...]");
                return 2;
            }
            zClassDbsSQL db = Database(StandIn.ConnectionFile(int.Parse(args[0]), "beispiel002"));
            Console.WriteLine("Verbindung: " + db.zFktVerbindungTesten() + ", Serverzeit: " + db.zFktGetSQLDateTime().ToString("s"));
            for (int i = 1; i < args.Length; i++)
            {
                int id = Eintragen(db, args[i]);
                Console.WriteLine("eingefügt: " + args[i] + " -> ID_CfgCo " + id);
            }
            foreach (DataRow row in db.zFktGetDataFromSQL("SELECT ID_CfgCo, ConnID, Zähler FROM tblCnfigCnect ORDER BY ID_CfgCo").Rows)
                Console.WriteLine("  " + row["ID_CfgCo"] + " | " + row["ConnID"] + " | " + row["Zähler"]);
            DataTable found = db.zFktGetDataFromProc("prcCnfigCnectSuche", new object[] { Environment.UserName, 2 });
            Console.WriteLine("prcCnfigCnectSuche('" + Environment.UserName + "', 2): " + found.Rows.Count + " Zeile(n), Status "
                + db.zFktGetReturnFromProc("prcCnfigCnectSuche", "'" + Environment.UserName + "', 2"));
            return 0;
        }

        /// <summary>
        /// 002's database object for the connection file, with tblCnfigCnect (011's definition) and the
        /// procedure prcCnfigCnectSuche(@Benutzer, @MinZaehler): the user's rows counted at least so often; status:
        /// their number.
        /// </summary>
        public static zClassDbsSQL Database(string connectionFile)
        {
            zClassDbsSQL db = new zClassDbsSQL(connectionFile);
            StandIn.CreateTables(db, renviNo.chk_tblCnfigCnect.fktGetTableDef());
            // Procedures on the stand-in are written in MariaDB's dialect; @return_status is T-SQL's RETURN.
            db.zFktSetData("CREATE PROCEDURE IF NOT EXISTS prcCnfigCnectSuche(IN Benutzer VARCHAR(100), IN MinZaehler INT) BEGIN "
                + "SELECT ID_CfgCo, ConnID, Zähler FROM tblCnfigCnect WHERE ClientUser = Benutzer AND Zähler >= MinZaehler ORDER BY ID_CfgCo; "
                + "SET @return_status = FOUND_ROWS(); END");
            return db;
        }

        /// <summary>Inserts the share with count 1 and returns its ID; then raises the count in a transaction.</summary>
        public static int Eintragen(zClassDbsSQL db, string share)
        {
            int id = 0;
            db.zFktSetData("INSERT INTO tblCnfigCnect (ConnID, Zähler, ClientPC, ClientUser) VALUES ('" + share.Replace("'", "''") + "', 1, '"
                + Environment.MachineName + "', '" + Environment.UserName + "')", null, ref id, 30);
            int unused = 0;
            db.zFktSetData("UPDATE tblCnfigCnect SET Zähler = Zähler + 1 WHERE ID_CfgCo = " + id, "zaehlen", ref unused, 30);
            return id;
        }
    }
}
