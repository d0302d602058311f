/*
 * Describes tblScanr, a table with an auto-increment key, several optional text columns and a
 * rowguid column, and builds table-qualified SELECT statements from that description. Each call to
 * a query builder first rebuilds the schema with fktGetTableDef, then joins the names from the Col
 * rows in order. The table defines no foreign keys, so only the Tab and Col tables of the returned
 * DataSet receive rows. No where clause is ever added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Data;
using System.Data.Sql;

namespace renviNo
{
    public static class chk_tblScanr
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string result = "";
            DataSet structDs = fktGetTableDef();
            List<string> eeListTables = new List<string>() { "*" };
            if (structDs.Tables.Contains("Col"))
            {
                eeListTables = new List<string>();
                // Names are read as strings through ToString and repeats are skipped, so the list
                // length equals the number of distinct names, nine here.
                for (int i = 0; i < structDs.Tables["Col"].Rows.Count; i++)
                {
                    string sColumnName = structDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (eeListTables.Contains(sColumnName) == false)
                    {
                        eeListTables.Add(sColumnName);
                    }
                }
            }
            // With the nine columns below, the text reads Select tblScanr.ID_Scanr,
            // tblScanr.Bezeichnung, ..., tblScanr.rowguid from tblScanr, followed by a space.
            result = (result + "Select tblScanr." + string.Join(", tblScanr.", eeListTables));


            result = (result ?? "") + " from tblScanr ";
            result = (result ?? "");//pro forma
            return result;
        }
        /// <summary>
        /// Returns the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string result = "";
            DataSet structDs = fktGetTableDef();
            List<string> eeListTables = new List<string>() { "*" };
            if (structDs.Tables.Contains("Col"))
            {
                eeListTables = new List<string>();
                for (int i = 0; i < structDs.Tables["Col"].Rows.Count; i++)
                {
                    string sColumnName = structDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (eeListTables.Contains(sColumnName) == false)
                    {
                        eeListTables.Add(sColumnName);
                    }
                }
            }
            result = (result + "Select tblScanr." + string.Join(", tblScanr.", eeListTables));


            result = (result ?? "") + " from tblScanr ";
            result = (result ?? "");//pro forma
            return result;
        }
        public static DataSet fktGetTableDef()
        {
            // A new schema set is built on each call. The Tab row is added before its ID_Tables
            // value is copied into the column rows.
            DataSet structDs = new zClassDsEmptyTableDef();
            DataRow dr = structDs.Tables["Tab"].NewRow();
            dr["TableName"] = "tblScanr";
            structDs.Tables["Tab"].Rows.Add(dr);
            DataRow drCol;
            // This is primary key PK_tblScanr, and it carries the only AutoIncStart and AutoInc
            // values. isNullable is written here as False/True in mixed case, unlike the
            // upper-case FALSE/TRUE in the report table definitions.
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_Scanr";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblScanr";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            drCol["AutoIncStart"] = 140000000;
            drCol["AutoInc"] = 1;
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "False";
            structDs.Tables["Col"].Rows.Add(drCol);
            // Sprache through MacBt are all nullable VARCHAR columns of length 50. Only ID_Scanr,
            // Bezeichnung and rowguid are declared non-nullable, and rowguid has a default.
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Sprache";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Zeitzone";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SerienNr";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Typ";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MacWlan";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MacBt";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            // rowguid defaults to SQL Server's newsequentialid(), which generates GUIDs in
            // increasing order on that machine, so inserts need not supply a value.
            drCol["ColumnName"] = "rowguid";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "(newsequentialid())";
            structDs.Tables["Col"].Rows.Add(drCol);






            return structDs;
        }
        public static List<string> eeListReferenceTables = new List<string>() { "" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
