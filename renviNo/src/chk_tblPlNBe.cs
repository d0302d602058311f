/*
 * Describes the table tblPlNBe, with its key column and two text columns, as rows in a
 * table-definition DataSet and builds a plain SELECT over those columns. Both query builders call
 * fktGetTableDef and join its ColumnName values into the select list. Neither builder joins other
 * tables or adds a WHERE clause, whatever addAufGwWhere holds.
 */
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblPlNBe
    {
        /// <summary>
        /// With the three Col rows below, this returns "Select tblPlNBe.ID_PlNBe,
        /// tblPlNBe.Bezeichnung, tblPlNBe.Kennung from tblPlNBe ". Repeated names are listed once.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string fktGetSqlQuery = "";
            var tableDef = fktGetTableDef();
            var columns = new List<string>();
            columns.Add("*");
            if (tableDef.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int k = 0; k < tableDef.Tables["Col"].Rows.Count; k++)
                {
                    var item = tableDef.Tables["Col"].Rows[k]["ColumnName"].ToString();
                    if (!columns.Contains(item)) columns.Add(item);
                }
            }
            fktGetSqlQuery = "Select tblPlNBe." + string.Join(", tblPlNBe.", columns);
            fktGetSqlQuery = fktGetSqlQuery ?? "";
            fktGetSqlQuery += " from tblPlNBe ";
            fktGetSqlQuery = fktGetSqlQuery ?? "";
            return fktGetSqlQuery;
        }

        /// <summary>
        /// Builds the same text as fktGetSqlQuery, so the two return equal strings.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            var tableDef = fktGetTableDef();
            var columns = new List<string>();
            columns.Add("*");
            if (tableDef.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int k = 0; k < tableDef.Tables["Col"].Rows.Count; k++)
                {
                    var item = tableDef.Tables["Col"].Rows[k]["ColumnName"].ToString();
                    if (!columns.Contains(item)) columns.Add(item);
                }
            }
            sql = "Select tblPlNBe." + string.Join(", tblPlNBe.", columns);
            sql = sql ?? "";
            sql += " from tblPlNBe ";
            sql = sql ?? "";
            return sql;
        }
        /// <summary>
        /// Fills one Tab row and three Col rows, and no Ref rows. Each Col row is tied to the Tab
        /// row through the ID_Tables value the Tab row holds after it is added.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet output = new zClassDsEmptyTableDef();

            // ------------------
            // Table Begin: tblPlNBe
            // ------------------
            System.Data.DataRow dNewRow = output.Tables["Tab"].NewRow();
            dNewRow["TableName"] = "tblPlNBe";
            output.Tables["Tab"].Rows.Add(dNewRow);

            // The key row alone carries isPK, PKname, AutoIncStart and AutoInc. Here AutoIncStart
            // is 101000000 with a step of 1.
            System.Data.DataRow cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "ID_PlNBe";
            cNewRow["isPK"] = "True";
            cNewRow["PKname"] = "PK_tblPlNBe";
            cNewRow["ColumnType"] = "INT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "False";
            cNewRow["AutoIncStart"] = 101000000;
            cNewRow["AutoInc"] = 1;
            output.Tables["Col"].Rows.Add(cNewRow);

            // A new row is taken for each column, since adding the same DataRow to a table twice
            // throws.
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Bezeichnung";
            cNewRow["ColumnType"] = "VARCHAR";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 50;
            cNewRow["isNullable"] = "False";
            output.Tables["Col"].Rows.Add(cNewRow);

            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Kennung";
            cNewRow["ColumnType"] = "VARCHAR";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            // ------------------
            // Table End: tblPlNBe
            // ------------------

            return output;
        }

        /// <summary>
        /// Holds one element, although fktGetTableDef adds no Ref rows, so any code that loops over
        /// this list sees one entry.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>
        {
            ""
        };

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
