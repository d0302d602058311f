using System;
using System.Data;
using System.IO;
using zClassDbConnect;
using zClassMsSqlHdl;

namespace Examples
{
    /// <summary>
    /// 008 ClassDbConnect on a MariaDB server on 127.0.0.1:&lt;port&gt;: connects through connect.nsb, reads the
    /// schema of database "quelle", compares it with the renviNo definitions and updates the tables:
    /// tables without a definition are created in database "ziel", the others are altered in place.
    /// The example makes quelle itself: tblLogError without its column Funktion and with a column Notiz
    /// of its own, and tblBeispiel, which renviNo does not know.   Usage: 008 &lt;port&gt;
    /// </summary>
    public static class Part008
    {
        public static int Run(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: 008 <port>"); return 2; }
            string file = Part010.WriteConnectFile(Path.Combine(Path.GetTempPath(), "beispiel008"), args[0], "server", "quelle", "ziel");
            ClassDbConnect.defaultValues = new MsSqlValues() { ConnectFile = file, Key = Part010.Key, InitVector = Part010.InitVector, ConnectionName = "server" };
            using (ClassDbConnect server = new ClassDbConnect(false))
            {
                Console.WriteLine("connection: " + server.defaultConnectionTyp);
                foreach (string sql in new[] { "DROP DATABASE IF EXISTS quelle", "DROP DATABASE IF EXISTS ziel", "CREATE DATABASE quelle", "CREATE DATABASE ziel",
                    "CREATE TABLE quelle.tblLogError (ID_ErrLo INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Datum DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, ErKat_ID INT NOT NULL, Schweregrad TINYINT NOT NULL DEFAULT 3, Msg TEXT NOT NULL, Perso_ID INT NULL, Scanr_ID INT NULL, Zusatz TEXT NULL, Notiz VARCHAR(20) NULL)",
                    "CREATE TABLE quelle.tblBeispiel (ID_Bsp INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(50) NULL)" })
                    server.zFktSetData(sql);
            }

            ClassDbConnect quelle = new ClassDbConnect(new MsSqlValues() { ConnectFile = file, Key = Part010.Key, InitVector = Part010.InitVector, ConnectionName = "quelle" });
            ClassDbConnect ziel = new ClassDbConnect(new MsSqlValues() { ConnectFile = file, Key = Part010.Key, InitVector = Part010.InitVector, ConnectionName = "ziel" });
            bool isMySql = quelle.defaultConnectionTyp == ClassDbConnect.ConnectType.MySql;

            DataSet schema = quelle.fktGetBaseTableDefinition(quelle, null);
            Console.WriteLine("schema of quelle: " + schema.Tables["Tab"].Rows.Count + " tables, " + schema.Tables["Col"].Rows.Count + " columns");
            DataSet changes = quelle.fktGetChangeTablesFromClass(schema, quelle, false);
            Print("differences to renviNo:", changes);

            foreach (DataRow tab in changes.Tables["Tab"].Rows)
                quelle.fktUpdateTable(ref changes, tab, -1, isMySql, tab["Bemerkung"].ToString() == "fehlt" ? ziel : quelle, false);

            Print("differences after the update:", quelle.fktGetChangeTablesFromClass(quelle.fktGetBaseTableDefinition(quelle, null), quelle, false));
            Console.WriteLine("tables in ziel: " + string.Join(", ", ziel.fktGetTables()));
            ziel.zFktSetData("INSERT INTO tblBeispiel (Name) VALUES ('ohne ID')");
            foreach (DataRow row in ziel.zFktGetDataFromSQL("SELECT ID_Bsp, Name FROM tblBeispiel").Rows)
                Console.WriteLine("  ziel.tblBeispiel: " + row["ID_Bsp"] + " | " + row["Name"]);
            quelle.Dispose();
            ziel.Dispose();
            return 0;
        }

        private static void Print(string title, DataSet changes)
        {
            Console.WriteLine(title);
            foreach (DataRow tab in changes.Tables["Tab"].Rows)
            {
                Console.WriteLine("  " + tab["TableName"] + (tab["Bemerkung"].ToString() != "" ? " (" + tab["Bemerkung"] + ")" : ""));
                foreach (DataRow col in changes.Tables["Col"].Select("Tables_ID = " + tab["ID_Tables"]))
                    Console.WriteLine("    " + col["ColumnName"] + " " + col["ColumnType"] + "(" + col["ColumnLength"] + "): " + col["Bemerkung"]);
            }
        }
    }
}
