/*
 * Describes tblQueryAufGw, whose key is made of two columns, Query_ID and AufGw_ID, each
 * referencing another table, and builds a plain SELECT over it. fktGetTableDef fills a
 * zClassDsEmptyTableDef instance with one Tab row, two Col rows and two Ref rows. Both query
 * builders take their column list from those Col rows and add no join or WHERE clause.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace renviNo
{
    public static class chk_tblQueryAufGw
    {
        /// <summary>
        /// Returns "Select tblQueryAufGw.Query_ID, tblQueryAufGw.AufGw_ID from tblQueryAufGw ".
        /// This is two columns in definition order, with no filter.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string value = "";
            DataSet ds_tblQueryAufGw = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };

            if (ds_tblQueryAufGw.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < ds_tblQueryAufGw.Tables["Col"].Rows.Count; i++)
                {
                    string tmpSpalte = ds_tblQueryAufGw.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(tmpSpalte)) columns.Add(tmpSpalte);
                }
            }
            value = "Select tblQueryAufGw." + String.Join(", tblQueryAufGw.", columns);
            value = value + " from tblQueryAufGw ";

            return value;
        }

        /// <summary>
        /// Builds text identical to fktGetSqlQuery from the same Col rows.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string value = "";
            DataSet ds_tblQueryAufGw = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };

            if (ds_tblQueryAufGw.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < ds_tblQueryAufGw.Tables["Col"].Rows.Count; i++)
                {
                    string tmpSpalte = ds_tblQueryAufGw.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(tmpSpalte)) columns.Add(tmpSpalte);
                }
            }
            value = "Select tblQueryAufGw." + String.Join(", tblQueryAufGw.", columns);
            value = value + " from tblQueryAufGw ";

            return value;
        }
        /// <summary>
        /// Builds a new DataSet per call. Adding a Col row here adds a column to both SELECT
        /// statements.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // only returns a DataSet, which represents the table structure of the table tblQueryAufGw

            DataSet tableDef = new zClassDsEmptyTableDef();
            // define tblQueryAufGw columns
            DataRow newRow_Tab = tableDef.Tables["Tab"].NewRow();
            newRow_Tab["TableName"] = "tblQueryAufGw";
            tableDef.Tables["Tab"].Rows.Add(newRow_Tab);

            DataRow newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "Query_ID";
            newRow_Col["isPK"] = "True";
            newRow_Col["PKname"] = "PK_tblQueryAufGw";
            newRow_Col["ColumnType"] = "INT";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 10;
            newRow_Col["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "AufGw_ID";
            // Both columns have isPK "True" and the same PKname, so together they form one
            // composite key. A query can be linked to many AufGw_ID values, but each pair can
            // occur only once.
            newRow_Col["isPK"] = "True";
            newRow_Col["PKname"] = "PK_tblQueryAufGw";
            newRow_Col["ColumnType"] = "INT";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 10;
            newRow_Col["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

 //  define tblQueryAufGw references

  DataRow newRow_Ref = tableDef.Tables["Ref"].NewRow();

                    // Query_ID points to tblQuery.ID_Query, the key column defined in
                    // chk_tblQuery. The second Ref row links AufGw_ID to tblAuftrGwerk.ID_AufGw in
                    // the same way.
                    newRow_Ref["Tables_ID"] = newRow_Tab["ID_Tables"];
                    newRow_Ref["ConstraintName"] = "FK_tblQueryAufGw_tblQuery";
                    newRow_Ref["ColumnName"] = "Query_ID";
                    newRow_Ref["RefTableName"] = "tblQuery";
                    newRow_Ref["RefColumnName"] = "ID_Query";
                    tableDef.Tables["Ref"].Rows.Add(newRow_Ref);

                newRow_Ref = tableDef.Tables["Ref"].NewRow();

                    newRow_Ref["Tables_ID"] = newRow_Tab["ID_Tables"];
                    newRow_Ref["ConstraintName"] = "FK_tblQueryAufGw_tblAuftrGwerk";
                    newRow_Ref["ColumnName"] = "AufGw_ID";
                    newRow_Ref["RefTableName"] = "tblAuftrGwerk";
                    newRow_Ref["RefColumnName"] = "ID_AufGw";
                    tableDef.Tables["Ref"].Rows.Add(newRow_Ref);

            return tableDef;
        }
/// <summary>
/// This list is kept by hand and names the same two tables as the Ref rows; a change to one does
/// not update the other.
/// </summary>
public static List<string> eeListReferenceTables = new List<string>(){ "tblQuery", "tblAuftrGwerk" };
public static string eeAufGwPlaceholder = "@AufGwID";
public static string eeTableNameUserDescription = null;
public static string eeColumnDefinition = null;

    }
}
