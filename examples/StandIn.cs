using System;
using System.Data;
using System.IO;
using System.Linq;
using RenbeZa.norviRia;
using SqlServerStandIn;

namespace Examples
{
    /// <summary>
    /// The SQL Server stand-in (stubs/SqlServer) for the examples and tests of the parts that use SQL Server:
    /// one per process, on a MariaDB server on 127.0.0.1:&lt;port&gt; (user root, no password), e.g. one
    /// started with stubs/mariadb/start.sh.
    /// </summary>
    public static class StandIn
    {
        private static TdsServer server;

        public static TdsServer Server(int mariaDbPort)
        {
            lock (typeof(StandIn))
                return server ??= new TdsServer("Server=127.0.0.1;Port=" + mariaDbPort + ";User ID=root;Password=");
        }

        /// <summary>Writes 002's seven-line connection file for the database on the stand-in; returns its path.</summary>
        public static string ConnectionFile(int mariaDbPort, string database)
        {
            string path = Path.Combine(Path.GetTempPath(), "connect-" + database + "-" + Environment.ProcessId + ".sec");
            Examples.ConnectionFile.Write(path, "127.0.0.1," + Server(mariaDbPort).Port, database, "sa", "stand-in", "False", "False", "True");
            return path;
        }

        /// <summary>
        /// Creates each table that is missing, as the definition (011's chk_&lt;table&gt;.fktGetTableDef(): Tab, Col,
        /// Ref) describes it, with a T-SQL CREATE TABLE sent through 002. Referenced tables come first; without
        /// foreignKeys the references are left out (for tables whose referenced tables are not all made), with
        /// allNullable every column takes NULL (for rows that leave NOT NULL columns out).
        /// </summary>
        public static void CreateTables(zClassDbsSQL db, params DataSet[] definitions) => CreateTables(db, true, false, definitions);

        public static void CreateTables(zClassDbsSQL db, bool foreignKeys, bool allNullable, params DataSet[] definitions)
        {
            foreach (DataSet def in definitions)
            {
                string table = def.Tables["Tab"].Rows[0]["TableName"].ToString();
                if (db.zFktGetDataFromSQL("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = '" + table + "'").Rows.Count > 0) continue;
                var cols = def.Tables["Col"].Rows.Cast<DataRow>().ToList();
                var lines = cols.Select(c =>
                {
                    string type = c["ColumnType"].ToString().ToUpperInvariant();
                    int length = c["ColumnLength"] is DBNull ? 0 : Convert.ToInt32(c["ColumnLength"]);
                    if (type.EndsWith("CHAR") || type == "VARBINARY") type += length < 1 ? "(max)" : "(" + length + ")";
                    string auto = c["AutoInc"].ToString() != "" ? " IDENTITY(" + c["AutoIncStart"] + "," + c["AutoInc"] + ")" : "";
                    string def = c["DefaultValue"].ToString() != "" ? " DEFAULT " + c["DefaultValue"].ToString().Replace("newsequentialid()", "newid()") : "";
                    return "[" + c["ColumnName"] + "] " + type + auto + (allNullable || Convert.ToBoolean(c["isNullable"]) ? " NULL" : " NOT NULL") + def;
                }).ToList();
                var keys = cols.Where(c => c["isPK"].ToString() == "True").ToList();
                if (keys.Count > 0)
                    lines.Add("CONSTRAINT [" + keys[0]["PKname"] + "] PRIMARY KEY (" + string.Join(", ", keys.Select(c => "[" + c["ColumnName"] + "]")) + ")");
                foreach (DataRow r in foreignKeys ? def.Tables["Ref"].Select() : new DataRow[0])
                    lines.Add("CONSTRAINT [" + r["ConstraintName"] + "] FOREIGN KEY ([" + r["ColumnName"] + "]) REFERENCES [" + r["RefTableName"] + "] ([" + r["RefColumnName"] + "])");
                db.zFktSetData("CREATE TABLE [" + table + "] (" + string.Join(", ", lines) + ")");
            }
        }
    }
}
