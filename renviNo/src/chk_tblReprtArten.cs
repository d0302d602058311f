/*
 * Describes the tblReprtArten table as a DataSet and builds a SELECT over its columns. The SELECT
 * can be limited to one AufGw_ID value plus the rows that have no AufGw_ID. fktGetTableDef fills a
 * zClassDsEmptyTableDef instance with one Tab row, five Col rows and two Ref rows. Both query
 * builders call it and qualify each Col name with tblReprtArten, and they produce identical text.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace renviNo
{
    public static class chk_tblReprtArten
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string value = "";
            DataSet ds_tblReprtArten = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };

            if (ds_tblReprtArten.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < ds_tblReprtArten.Tables["Col"].Rows.Count; i++)
                {
                    string tmpSpalte = ds_tblReprtArten.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(tmpSpalte)) columns.Add(tmpSpalte);
                }
            }
            value = "Select tblReprtArten." + String.Join(", tblReprtArten.", columns);
            value = value + " from tblReprtArten ";
            // The placeholder text is read from eeAufGwPlaceholder each time the query is built,
            // and the caller must bind a parameter with that name. The IS NULL branch can match
            // because AufGw_ID is nullable in the definition below.
            if (addAufGwWhere) value = value + " where AufGw_ID = " + eeAufGwPlaceholder + " or AufGw_ID is null ";

            return value;
        }

        /// <summary>
        /// Builds text identical to fktGetSqlQuery, including the optional AufGw filter.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string value = "";
            DataSet ds_tblReprtArten = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };

            if (ds_tblReprtArten.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < ds_tblReprtArten.Tables["Col"].Rows.Count; i++)
                {
                    string tmpSpalte = ds_tblReprtArten.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(tmpSpalte)) columns.Add(tmpSpalte);
                }
            }
            value = "Select tblReprtArten." + String.Join(", tblReprtArten.", columns);
            value = value + " from tblReprtArten ";
            if (addAufGwWhere) value = value + " where AufGw_ID = " + eeAufGwPlaceholder + " or AufGw_ID is null ";

            return value;
        }
        /// <summary>
        /// Builds a new DataSet on each call; the order of the Col rows is the column order of both
        /// queries.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // only returns a DataSet, which represents the table structure of the table tblReprtArten

            DataSet tableDef = new zClassDsEmptyTableDef();
            // define tblReprtArten columns
            DataRow newRow_Tab = tableDef.Tables["Tab"].NewRow();
            newRow_Tab["TableName"] = "tblReprtArten";
            tableDef.Tables["Tab"].Rows.Add(newRow_Tab);

            DataRow newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "ID_RptAr";
            newRow_Col["isPK"] = "True";
            newRow_Col["PKname"] = "PK_tblReprtArten";
            newRow_Col["ColumnType"] = "INT";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 10;
            newRow_Col["isNullable"] = "False";
            // Only the key column gets a seed and a step. Read that way, 16000000 and 1 give
            // 16000000, 16000001, and so on.
            newRow_Col["AutoIncStart"] = 16000000;
            newRow_Col["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "Name";
            newRow_Col["ColumnType"] = "VARCHAR";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 50;
            newRow_Col["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "AufGw_ID";
            newRow_Col["ColumnType"] = "INT";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 10;
            // Nullable, so the IS NULL branch of the queries here can match. The tblReprtArQue
            // queries filter on this column name through their join.
            newRow_Col["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "DvDok_ID_Tmpla";
            // A UNIQUEIDENTIFIER column; the second Ref row below links it to tblDvDok.ID_DvDok.
            newRow_Col["ColumnType"] = "UNIQUEIDENTIFIER";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 0;
            newRow_Col["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "KonfigXml";
            newRow_Col["ColumnType"] = "XML";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 0;
            newRow_Col["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

 //  define tblReprtArten references

  DataRow newRow_Ref = tableDef.Tables["Ref"].NewRow();

                    // AufGw_ID points to tblAuftrGwerk.ID_AufGw, the same target that
                    // tblQueryAufGw uses for its AufGw_ID.
                    newRow_Ref["Tables_ID"] = newRow_Tab["ID_Tables"];
                    newRow_Ref["ConstraintName"] = "FK_tblReprtArten_tblAuftrGwerk";
                    newRow_Ref["ColumnName"] = "AufGw_ID";
                    newRow_Ref["RefTableName"] = "tblAuftrGwerk";
                    newRow_Ref["RefColumnName"] = "ID_AufGw";
                    tableDef.Tables["Ref"].Rows.Add(newRow_Ref);

                newRow_Ref = tableDef.Tables["Ref"].NewRow();

                    newRow_Ref["Tables_ID"] = newRow_Tab["ID_Tables"];
                    newRow_Ref["ConstraintName"] = "FK_tblReprtArten_tblDvDok";
                    newRow_Ref["ColumnName"] = "DvDok_ID_Tmpla";
                    newRow_Ref["RefTableName"] = "tblDvDok";
                    newRow_Ref["RefColumnName"] = "ID_DvDok";
                    tableDef.Tables["Ref"].Rows.Add(newRow_Ref);

            return tableDef;
        }
/// <summary>
/// This list is kept by hand and names the same two tables as the Ref rows; a change to one does
/// not update the other.
/// </summary>
public static List<string> eeListReferenceTables = new List<string>(){ "tblAuftrGwerk", "tblDvDok" };
/// <summary>
/// Both query builders read this each time they run, so reassigning it changes the parameter name
/// written into the SQL and the name the caller must bind.
/// </summary>
public static string eeAufGwPlaceholder = "@AufGwID";
public static string eeTableNameUserDescription = null;
public static string eeColumnDefinition = null;

    }
}
