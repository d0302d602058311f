using System;
using System.Data;
using System.IO;
using zClassMySqlHdl;

namespace Examples
{
    /// <summary>
    /// 010 MySqlHdl on a MariaDB server on 127.0.0.1:&lt;port&gt; (user root, no password): writes connect.nsb
    /// with MySqlHdl's own encryption, opens it, lists databases and tables, writes and reads with its
    /// T-SQL rewriting and calls a function.   Usage: 010 &lt;port&gt; [database]
    /// </summary>
    public static class Part010
    {
        /// <summary>
        /// 009 and 014 read connect files with this same pair, so changing either value here
        /// changes how every example writes and reads connect.nsb.
        /// </summary>
        public static readonly byte[] Key = new MySqlHdl(null).hFktGetKeyBytes("Beispiel-Schl-16");
        public static readonly byte[] InitVector = new MySqlHdl(null).hFktGetInitVectorBytes("4265697370494e56");

        /// <summary>
        /// Writes connect.nsb into folder with one "MySql" entry per name; each entry's database is its name
        /// ("server": none). Returns the file.
        /// </summary>
        public static string WriteConnectFile(string folder, string port, params string[] names)
        {
            // This instance is built without connection values and serves only for the table
            // layout and the encryption helpers.
            MySqlHdl writer = new MySqlHdl(null);
            DataTable table = writer.hFktGetNewConnectDataTable();
            foreach (string name in names)
                table.Rows.Add(name, "root", "", "127.0.0.1", name == "server" ? "" : name, "MySql", DateTime.Now.ToString("s"), port);
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            StringWriter xml = new StringWriter();
            // The DataSet's XML, not the bare table, is what gets encrypted.
            ds.WriteXml(xml);
            string file = Path.Combine(folder, "connect.nsb");
            // The file can only be read with the same Key and InitVector passed here.
            writer.hFktSaveCryptedFile(file, xml.ToString(), Key, InitVector);
            return file;
        }

        public static int Run(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: 010 <port> [database]"); return 2; }
            string database = args.Length > 1 ? args[1] : "beispiel010";
            // Only the "server" entry is written. The example database is created after
            // connecting.
            string file = WriteConnectFile(Path.Combine(Path.GetTempPath(), "beispiel010"), args[0], "server");
            Console.WriteLine("connect.nsb: " + file);

            using (MySqlHdl my = new MySqlHdl(new MySqlValues() { ConnectFile = file, Key = Key, InitVector = InitVector, ConnectionName = "server" }))
            {
                Console.WriteLine("connection open: " + my.connectionIsOpen + ", last check " + my.lastDbCheck.ToString("s"));
                if (!my.connectionIsOpen) return 1;
                // The T-SQL brackets are left to MySqlHdl's rewriting. IF NOT EXISTS keeps
                // repeated runs working.
                my.fktSetSqlData("CREATE DATABASE IF NOT EXISTS [" + database + "]");
                Console.WriteLine("databases: " + string.Join(", ", my.fktGetDatabases()));
                // This switch has to come before the CREATE TABLE so the table lands in the new
                // database and not the server connection's default.
                my.fktChangeDataBase(database);

                // The table survives between runs, so each run adds one more row and the listing
                // grows.
                my.fktSetSqlData("CREATE TABLE IF NOT EXISTS [dbo].[tblBeispiel] ([ID_Bsp] INT AUTO_INCREMENT PRIMARY KEY, [Name] VARCHAR(50))");
                int rows = my.fktSetSqlData("INSERT INTO [dbo].[tblBeispiel] ([Name]) VALUES ('Eintrag vom " + DateTime.Now.ToString("s") + "')");
                // SCOPE_IDENTITY() goes through the same rewriting and is read on the same
                // connection right after the insert.
                Console.WriteLine("inserted: " + rows + ", SCOPE_IDENTITY() = " + my.fktGetDataFromSQL("SELECT SCOPE_IDENTITY()").Rows[0][0]);
                Console.WriteLine("tables: " + string.Join(", ", my.fktGetTables()));
                foreach (DataRow row in my.fktGetDataFromSQL("SELECT [ID_Bsp], [Name] FROM [dbo].[tblBeispiel] ORDER BY [ID_Bsp]").Rows)
                    Console.WriteLine("  " + row["ID_Bsp"] + " | " + row["Name"]);

                // IF NOT EXISTS keeps an older body of fnVerdoppeln if one is already there. With
                // this body, 21 gives 42.
                my.fktSetSqlData("CREATE FUNCTION IF NOT EXISTS fnVerdoppeln(x INT) RETURNS INT DETERMINISTIC RETURN x * 2");
                Console.WriteLine("fnVerdoppeln(21) = " + my.zFktGetSkalarFromProc("fnVerdoppeln", new object[] { 21 }));
                if (my.lastMessage != "") Console.WriteLine("last message: " + my.lastMessage);
            }
            return 0;
        }
    }
}
