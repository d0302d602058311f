/*
 * Describes tblPlNBeAufGw, which pairs a tblPlNBe key with an AufGw_ID under its own key column,
 * as rows in a table-definition DataSet. Both query builders call fktGetTableDef and list its
 * columns in the order the Col rows were added. Two Ref rows tie PlNBe_ID to ID_PlNBe, the key
 * described in chk_tblPlNBe, and AufGw_ID to tblAuftrGwerk. The queries select from this one
 * table, with no WHERE clause.
 */
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblPlNBeAufGw
    {
        /// <summary>
        /// The Col rows are added key-last, so the result is "Select tblPlNBeAufGw.PlNBe_ID,
        /// tblPlNBeAufGw.AufGw_ID, tblPlNBeAufGw.ID_PlNAG from tblPlNBeAufGw ". Moving a Col row in
        /// fktGetTableDef moves that column in the SELECT.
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
            fktGetSqlQuery = "Select tblPlNBeAufGw." + string.Join(", tblPlNBeAufGw.", columns);
            fktGetSqlQuery = fktGetSqlQuery ?? "";
            fktGetSqlQuery += " from tblPlNBeAufGw ";
            fktGetSqlQuery = fktGetSqlQuery ?? "";
            return fktGetSqlQuery;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery. Like it, it ignores addAufGwWhere and does not
        /// filter on AufGw_ID.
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
            sql = "Select tblPlNBeAufGw." + string.Join(", tblPlNBeAufGw.", columns);
            sql = sql ?? "";
            sql += " from tblPlNBeAufGw ";
            sql = sql ?? "";
            return sql;
        }
        /// <summary>
        /// Builds a new DataSet per call, with one Tab row, three Col rows and two Ref rows, all
        /// tied together through the Tab row's ID_Tables.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet output = new zClassDsEmptyTableDef();

            // ------------------
            // Table Begin: tblPlNBeAufGw
            // ------------------
            System.Data.DataRow dNewRow = output.Tables["Tab"].NewRow();
            dNewRow["TableName"] = "tblPlNBeAufGw";
            output.Tables["Tab"].Rows.Add(dNewRow);

            System.Data.DataRow cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "PlNBe_ID";
            cNewRow["ColumnType"] = "INT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "False";
            output.Tables["Col"].Rows.Add(cNewRow);

            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "AufGw_ID";
            cNewRow["ColumnType"] = "INT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "False";
            output.Tables["Col"].Rows.Add(cNewRow);

            // The key column comes last among the Col rows. It is the only row here with isPK set
            // and with AutoIncStart, at 103000000 and a step of 1.
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "ID_PlNAG";
            cNewRow["isPK"] = "True";
            cNewRow["PKname"] = "PK_tblPlNBeAufGw";
            cNewRow["ColumnType"] = "INT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "False";
            cNewRow["AutoIncStart"] = 103000000;
            cNewRow["AutoInc"] = 1;
            output.Tables["Col"].Rows.Add(cNewRow);


            // Each Ref row names the local column, the referenced table and that table's key. The
            // PlNBe_ID entry points at ID_PlNBe, which chk_tblPlNBe marks as the key of tblPlNBe.
            System.Data.DataRow foreignKeysRow = output.Tables["Ref"].NewRow();
            foreignKeysRow["Tables_ID"] = dNewRow["ID_Tables"];
            foreignKeysRow["ConstraintName"] = "FK_tblPlNBeAufGw_tblAuftrGwerk";
            foreignKeysRow["ColumnName"] = "AufGw_ID";
            foreignKeysRow["RefTableName"] = "tblAuftrGwerk";
            foreignKeysRow["RefColumnName"] = "ID_AufGw";
            output.Tables["Ref"].Rows.Add(foreignKeysRow);

            foreignKeysRow = output.Tables["Ref"].NewRow();
            foreignKeysRow["Tables_ID"] = dNewRow["ID_Tables"];
            foreignKeysRow["ConstraintName"] = "FK_tblPlNBeAufGw_tblPlNBe";
            foreignKeysRow["ColumnName"] = "PlNBe_ID";
            foreignKeysRow["RefTableName"] = "tblPlNBe";
            foreignKeysRow["RefColumnName"] = "ID_PlNBe";
            output.Tables["Ref"].Rows.Add(foreignKeysRow);
            // ------------------
            // Table End: tblPlNBeAufGw
            // ------------------

            return output;
        }

        /// <summary>
        /// Lists the same two tables as the RefTableName values of the Ref rows, in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>
        {
            "tblAuftrGwerk",
            "tblPlNBe"
        };

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
