using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Examples
{
    /// <summary>
    /// 011 renviNo: the definition of a table given by name and its SELECT texts; with a second name, the
    /// generator writes a definition file for a DataTable of that name (ID, Bezeichnung, Aktiv, Angelegt,
    /// Firma_ID with a foreign key to tblFirma).   Usage: 011 &lt;table&gt; [new table]
    /// </summary>
    public static class Part011
    {
        public static int Run(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: 011 <table> [new table]"); return 2; }
            string table = args[0];
            // When no chk_ definition exists for the name, the DataSet has no "Col" table. That is
            // the only check made before Tab row 0 is read.
            DataSet def = renviNo.renviNo.fktGetCheckDataSet(table);
            if (!def.Tables.Contains("Col")) { Console.WriteLine("no definition chk_" + table); return 1; }
            Console.WriteLine("definition of " + def.Tables["Tab"].Rows[0]["TableName"] + " (" + renviNo.renviNo.fktGetTableUserDescription(table) + "):");
            // true.Equals treats DBNull in isNullable or isPK as false, so such a column prints as
            // NOT NULL and without PK. An empty AutoInc means no identity; otherwise a start 1,
            // step 1 column prints as IDENTITY(1,1).
            foreach (DataRow col in def.Tables["Col"].Rows)
                Console.WriteLine("  " + col["ColumnName"] + " " + col["ColumnType"] + "(" + col["ColumnLength"] + ")" + (true.Equals(col["isNullable"]) ? " NULL" : " NOT NULL")
                    + (true.Equals(col["isPK"]) ? " PK " + col["PKname"] : "") + (col["AutoInc"].ToString() != "" ? " IDENTITY(" + col["AutoIncStart"] + "," + col["AutoInc"] + ")" : "")
                    + (col["DefaultValue"].ToString() != "" ? " DEFAULT " + col["DefaultValue"] : ""));
            foreach (DataRow fk in def.Tables["Ref"].Rows)
                Console.WriteLine("  " + fk["ConstraintName"] + ": " + fk["ColumnName"] + " -> " + fk["RefTableName"] + "." + fk["RefColumnName"]);
            Console.WriteLine("columns: " + renviNo.renviNo.fktGetAllColumnForSelect(table));
            // true asks for the MySQL form of the column list.
            Console.WriteLine("columns (MySQL): " + renviNo.renviNo.fktGetAllColumnForSelect(table, true));
            Console.WriteLine("query: " + renviNo.renviNo.fktGetTableSqlQuery(table));
            // false leaves out the project filter.
            Console.WriteLine("query without project filter: " + renviNo.renviNo.fktGetTableSqlQuery(table, false));

            if (args.Length > 1)
            {
                DataSet ds = new DataSet();
                // tblFirma exists only as the parent side of the relation. Its key column ID_Firma
                // is the foreign key target.
                DataTable firma = ds.Tables.Add("tblFirma");
                firma.PrimaryKey = new DataColumn[] { firma.Columns.Add("ID_Firma", typeof(int)) };
                DataTable dt = ds.Tables.Add(args[1]);
                // Replace removes every "tbl", not just a leading one: "tblKunde" gives
                // "ID_Kunde".
                DataColumn id = dt.Columns.Add("ID_" + args[1].Replace("tbl", ""), typeof(int));
                id.AutoIncrement = true;
                id.AllowDBNull = false;
                dt.PrimaryKey = new DataColumn[] { id };
                dt.Columns.Add("Bezeichnung", typeof(string)).MaxLength = 100;
                // New rows get Aktiv false instead of DBNull.
                dt.Columns.Add("Aktiv", typeof(bool)).DefaultValue = false;
                dt.Columns.Add("Angelegt", typeof(DateTime));
                // Relations.Add also adds a foreign key constraint on Firma_ID, named FK_<new
                // table>_tblFirma. Firma_ID is created inline as the child column.
                ds.Relations.Add("FK_" + args[1] + "_tblFirma", firma.Columns["ID_Firma"], dt.Columns.Add("Firma_ID", typeof(int)));

                renviNo.renviNo.fktGetTableCheck(dt, new List<string>(), true);
                // This path has to match where the generator writes. ReadAllText throws if nothing
                // was written there.
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ctlFiles", "chk_" + args[1] + ".cs");
                Console.WriteLine("written: " + file);
                Console.WriteLine(File.ReadAllText(file));
            }
            return 0;
        }
    }
}
