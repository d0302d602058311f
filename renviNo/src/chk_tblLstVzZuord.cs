/*
 * Describes tblLstVzZuord in memory and builds SELECT text that adds the owning AufGw_ID and
 * ID_LvPLv to each row. fktGetTableDef fills a new zClassDsEmptyTableDef with the table row, six
 * column rows and one foreign-key row, and both query builders read their column list from it. The
 * two builders produce identical SQL. Rows are reached through tblLstVzPLPos and tblLstVzPrjLv,
 * and with addAufGwWhere the eeAufGwPlaceholder text is left in the where clause for the caller to
 * bind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblLstVzZuord
    {

        /// <summary>
        /// Selects all defined columns, then walks from position to project list so that each
        /// assignment carries the AufGw_ID of its project list.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet ds = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {//falls die Columns in der Tabellendefinition vorhanden sind lade alle Columns  
                columns = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string col = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicates are dropped here, so each defined column appears once in the
                    // select.
                    if (!columns.Contains(col)) columns.Add(col);
                }
            }
            // With the six definition columns this gives "Select tblLstVzZuord.ID_LvZuo,
            // tblLstVzZuord.LvPPo_ID, ... tblLstVzZuord.assignID".
            sqlQuery = "Select tblLstVzZuord." + String.Join(", tblLstVzZuord.", columns);
            sqlQuery += " ,AufGw_ID, ID_LvPLv ";
            sqlQuery += " from tblLstVzZuord ";
            // Both joins are inner joins, so an assignment whose position or project list is
            // missing is not returned. The join columns are unqualified and rely on each name
            // existing in only one of the joined tables.
            sqlQuery += " join tblLstVzPLPos on ID_LvPPo = LvPPo_ID " +
                " join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID " +
                "";
            // There is no "or is null" branch, so only rows whose project list has the bound
            // AufGw_ID are returned.
            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }

        /// <summary>
        /// Builds the same text as fktGetSqlQuery for the same arguments.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet ds = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {//falls die Columns in der Tabellendefinition vorhanden sind lade alle Columns  
                columns = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string col = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(col)) columns.Add(col);
                }
            }
            sqlQuery = "Select tblLstVzZuord." + String.Join(", tblLstVzZuord.", columns);
            sqlQuery += " ,AufGw_ID, ID_LvPLv ";
            sqlQuery += " from tblLstVzZuord ";
            sqlQuery += " join tblLstVzPLPos on ID_LvPPo = LvPPo_ID " +
                " join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID " +
                "";
            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }

        /// <summary>
        /// Only the key column carries the PK and identity fields. Flags mix "FALSE" and "False"
        /// casing, and aktiv is the one column with a default.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow newRow;
            DataRow newColRow;

            newRow = ds.Tables["Tab"].NewRow();
            newRow["TableName"] = "tblLstVzZuord";
            ds.Tables["Tab"].Rows.Add(newRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "ID_LvZuo";
            newColRow["isPK"] = "TRUE"; //muessen all boolean Varibalen Col string vs String ;-)
            newColRow["PKname"] = "PK_tblLstVzZuord";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "FALSE";
            newColRow["AutoIncStart"] = 1996000000;
            newColRow["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "LvPPo_ID";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "AllplanSpalte";
            newColRow["ColumnType"] = "VARCHAR";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 200;
            newColRow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "AllplanText";
            newColRow["ColumnType"] = "VARCHAR";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 0;
            newColRow["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "aktiv";
            newColRow["ColumnType"] = "BIT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 0;
            newColRow["isNullable"] = "False";
            // The default is stored as SQL text, parentheses included.
            newColRow["DefaultValue"] = "(1)";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "assignID";
            newColRow["ColumnType"] = "UNIQUEIDENTIFIER";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 0;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            DataRow newRefRow;

            // The single foreign key links LvPPo_ID to the key of tblLstVzPLPos, which is the
            // table named in eeListReferenceTables.
            newRefRow = ds.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = newRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblLstVzPLPos_tblLstVzZuord";
            newRefRow["ColumnName"] = "LvPPo_ID";
            newRefRow["RefTableName"] = "tblLstVzPLPos";
            newRefRow["RefColumnName"] = "ID_LvPPo";
            ds.Tables["Ref"].Rows.Add(newRefRow);

            return ds;
        }

        public static List<string> eeListReferenceTables = new List<string> { "tblLstVzPLPos" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }


}
