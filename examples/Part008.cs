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
    /// The example makes quelle itself: tblLogError without its columns Funktion and Schweregrad (NOT NULL,
    /// default 3) and with a column Notiz of its own, and tblBeispiel, which renviNo does not know. With
    /// "sqlserver" the same runs on SQL Server, here the stand-in (stubs/SqlServer) on that MariaDB server.
    /// Usage: 008 &lt;port&gt; [sqlserver]
    /// </summary>
    public static class Part008
    {
        public static int Run(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: 008 <port> [sqlserver]"); return 2; }
            bool sqlServer = args.Length > 1 && args[1] == "sqlserver";
            string folder = Path.Combine(Path.GetTempPath(), "beispiel008");
            string file = sqlServer ? WriteMsSqlConnectFile(folder, StandIn.Server(int.Parse(args[0])).Port, "server", "quelle", "ziel")
                : Part010.WriteConnectFile(folder, args[0], "server", "quelle", "ziel");
            ClassDbConnect.defaultValues = new MsSqlValues() { ConnectFile = file, Key = Part010.Key, InitVector = Part010.InitVector, ConnectionName = "server" };
            using (ClassDbConnect server = new ClassDbConnect(false))
            {
                Console.WriteLine("connection: " + server.defaultConnectionTyp);
                foreach (string sql in new[] { "DROP DATABASE IF EXISTS quelle", "DROP DATABASE IF EXISTS ziel", "CREATE DATABASE quelle", "CREATE DATABASE ziel" })
                    server.zFktSetData(sql);
            }

            ClassDbConnect quelle = new ClassDbConnect(new MsSqlValues() { ConnectFile = file, Key = Part010.Key, InitVector = Part010.InitVector, ConnectionName = "quelle" });
            foreach (string sql in sqlServer ? new[] {
                    "CREATE TABLE tblLogError (ID_ErrLo INT IDENTITY(1,1) NOT NULL, Datum DATETIME NOT NULL DEFAULT GETDATE(), ErKat_ID INT NOT NULL, Msg VARCHAR(max) NOT NULL, Perso_ID INT NULL, Scanr_ID INT NULL, Zusatz VARCHAR(max) NULL, Notiz VARCHAR(20) NULL, CONSTRAINT PK_tblLogError PRIMARY KEY (ID_ErrLo))",
                    "CREATE TABLE tblBeispiel (ID_Bsp INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name VARCHAR(50) NULL)" } : new[] {
                    "CREATE TABLE tblLogError (ID_ErrLo INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Datum DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, ErKat_ID INT NOT NULL, Msg TEXT NOT NULL, Perso_ID INT NULL, Scanr_ID INT NULL, Zusatz TEXT NULL, Notiz VARCHAR(20) NULL)",
                    "CREATE TABLE tblBeispiel (ID_Bsp INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(50) NULL)" })
                quelle.zFktSetData(sql);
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

        /// <summary>Writes connect.nsb into folder with one "MSSql" entry per name on the SQL Server at 127.0.0.1,port.</summary>
        public static string WriteMsSqlConnectFile(string folder, int port, params string[] names)
        {
            MsSqlHdl writer = new MsSqlHdl((MsSqlValues)null);
            DataTable table = writer.hFktGetNewConnectDataTable();
            foreach (string name in names)
                table.Rows.Add(name, "sa", "stand-in", "127.0.0.1", name == "server" ? "" : name, "MSSql", DateTime.Now.ToString("s"), port.ToString());
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            StringWriter xml = new StringWriter();
            ds.WriteXml(xml);
            string file = Path.Combine(folder, "connect.nsb");
            writer.hFktSaveCryptedFile(file, xml.ToString(), Part010.Key, Part010.InitVector);
            return file;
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
