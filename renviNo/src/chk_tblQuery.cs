/*
 * Describes the tblQuery table as a DataSet and builds a plain SELECT over it. fktGetTableDef adds
 * one Tab row, nine Col rows and one Ref row to a zClassDsEmptyTableDef instance. Both query
 * builders call it and list the Col names in definition order, each qualified with tblQuery.
 * Neither builder adds a join or a WHERE clause.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace renviNo
{
    public static class chk_tblQuery
    {
        /// <summary>
        /// Example: returns "Select tblQuery.ID_Query, tblQuery.Name, tblQuery.Abfrage, ...,
        /// tblQuery.Placeholder from tblQuery ". If the DataSet had no Col table, the list would
        /// stay "*" and give "Select tblQuery.*".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string value = "";
            DataSet ds_tblQuery = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };

            if (ds_tblQuery.Tables.Contains("Col"))
            {
                // The Col table replaces the "*" fallback; a column name that repeats is added
                // only once, so the SELECT never names a column twice.
                columns = new List<string>();
                for (int i = 0; i < ds_tblQuery.Tables["Col"].Rows.Count; i++)
                {
                    string tmpSpalte = ds_tblQuery.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(tmpSpalte)) columns.Add(tmpSpalte);
                }
            }
            value = "Select tblQuery." + String.Join(", tblQuery.", columns);
            value = value + " from tblQuery ";

            return value;
        }

        /// <summary>
        /// Builds text identical to fktGetSqlQuery, so callers get the same statement from either
        /// method.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string value = "";
            DataSet ds_tblQuery = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };

            if (ds_tblQuery.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < ds_tblQuery.Tables["Col"].Rows.Count; i++)
                {
                    string tmpSpalte = ds_tblQuery.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(tmpSpalte)) columns.Add(tmpSpalte);
                }
            }
            value = "Select tblQuery." + String.Join(", tblQuery.", columns);
            value = value + " from tblQuery ";

            return value;
        }
        /// <summary>
        /// Builds a new DataSet on each call. The order in which Col rows are added is the column
        /// order of both queries.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // only returns a DataSet, which represents the table structure of the table tblQuery

            DataSet tableDef = new zClassDsEmptyTableDef();
            // define tblQuery columns
            DataRow newRow_Tab = tableDef.Tables["Tab"].NewRow();
            newRow_Tab["TableName"] = "tblQuery";
            tableDef.Tables["Tab"].Rows.Add(newRow_Tab);

            DataRow newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "ID_Query";
            // Flags are stored as strings. This definition uses upper-case "TRUE" and "FALSE",
            // except FldTypCount's "False", while the other definitions use "True" and "False".
            newRow_Col["isPK"] = "TRUE";
            newRow_Col["PKname"] = "PK__tblQuery__CEDDB526E05362FF";
            newRow_Col["ColumnType"] = "INT";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 10;
            newRow_Col["isNullable"] = "FALSE";
            // Only the key column gets a seed and a step, both 1, so read that way the generated
            // keys run 1, 2, 3.
            newRow_Col["AutoIncStart"] = 1;
            newRow_Col["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "Name";
            newRow_Col["ColumnType"] = "VARCHAR";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 50;
            newRow_Col["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "Abfrage";
            newRow_Col["ColumnType"] = "VARCHAR";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 0;
            newRow_Col["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "Hinweis";
            newRow_Col["ColumnType"] = "VARCHAR";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 250;
            newRow_Col["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            // Maske_ID is a VARCHAR of length 5, and the Ref row below links it to
            // tblMaske.ID_Maske.
            newRow_Col["ColumnName"] = "Maske_ID";
            newRow_Col["ColumnType"] = "VARCHAR";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 5;
            newRow_Col["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "Art";
            newRow_Col["ColumnType"] = "VARCHAR";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 5;
            newRow_Col["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "Namespace";
            newRow_Col["ColumnType"] = "VARCHAR";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 50;
            newRow_Col["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "FldTypCount";
            newRow_Col["ColumnType"] = "INT";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 10;
            newRow_Col["isNullable"] = "False";
            // FldTypCount is the only non-key column that is not nullable. Its default is stored
            // as the text "(0)", parentheses included.
            newRow_Col["DefaultValue"] = "(0)";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "Placeholder";
            newRow_Col["ColumnType"] = "VARCHAR";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 0;
            newRow_Col["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

 //  define tblQuery references

  DataRow newRow_Ref = tableDef.Tables["Ref"].NewRow();

                    // Ties Maske_ID to tblMaske.ID_Maske; it is the only Ref row for this table.
                    newRow_Ref["Tables_ID"] = newRow_Tab["ID_Tables"];
                    newRow_Ref["ConstraintName"] = "FK_tblQuery_tblMaske";
                    newRow_Ref["ColumnName"] = "Maske_ID";
                    newRow_Ref["RefTableName"] = "tblMaske";
                    newRow_Ref["RefColumnName"] = "ID_Maske";
                    tableDef.Tables["Ref"].Rows.Add(newRow_Ref);

            return tableDef;
        }
/// <summary>
/// This list is kept by hand, apart from the Ref rows in fktGetTableDef. It names tblAuftrGwerk as
/// well as tblMaske.
/// </summary>
public static List<string> eeListReferenceTables = new List<string>(){ "tblMaske", "tblAuftrGwerk" };
public static string eeAufGwPlaceholder = "@AufGwID";
public static string eeTableNameUserDescription = null;
public static string eeColumnDefinition = null;

    }
}
