/*
 * Describes tblScanrAuftr, which pairs rows of tblScanr with rows of tblAuftrGwerk, and builds
 * SELECT statements for it that can be narrowed to one AufGw_ID. fktGetTableDef returns a fresh
 * schema with two key columns, a rowguid column and two foreign keys. The query builders read its
 * Col rows for the column list and then, unless told otherwise, append a where clause using the
 * parameter name held in eeAufGwPlaceholder. Because that field is static and writable, changing
 * it alters every query built afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Data;
using System.Data.Sql;

namespace renviNo
{
    public static class chk_tblScanrAuftr
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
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
            result = (result + "Select tblScanrAuftr." + string.Join(", tblScanrAuftr.", eeListTables));


            result = (result ?? "") + " from tblScanrAuftr ";
            result = (result ?? "");//pro forma
            // The filter is left as a named parameter, not a value, so the caller has to bind
            // @AufGwID, or whatever name the field holds, before running the statement.
            if (addAufGwWhere) result = result + (" where AufGw_ID = " + eeAufGwPlaceholder);
            return result;
        }
        /// <summary>
        /// Produces the same text as fktGetSqlQuery, including the optional filter.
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
            result = (result + "Select tblScanrAuftr." + string.Join(", tblScanrAuftr.", eeListTables));


            result = (result ?? "") + " from tblScanrAuftr ";
            result = (result ?? "");//pro forma
            if (addAufGwWhere) result = result + (" where AufGw_ID = " + eeAufGwPlaceholder);
            return result;
        }
        public static DataSet fktGetTableDef()
        {
            DataSet structDs = new zClassDsEmptyTableDef();
            DataRow dr = structDs.Tables["Tab"].NewRow();
            dr["TableName"] = "tblScanrAuftr";
            structDs.Tables["Tab"].Rows.Add(dr);
            DataRow drCol;
            // Scanr_ID and AufGw_ID both carry isPK and the same PKname, so together they form one
            // key. A given Scanr_ID and AufGw_ID pair can appear only once, while each value may
            // recur with other partners. Neither column has auto-increment values, since both come
            // from the referenced tables.
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Scanr_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblScanrAuftr";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblScanrAuftr";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "rowguid";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "(newsequentialid())";
            structDs.Tables["Col"].Rows.Add(drCol);

            DataRow drRef;
            // The two Ref rows tie each key column to its source table: AufGw_ID to
            // tblAuftrGwerk.ID_AufGw and Scanr_ID to tblScanr.ID_Scanr.
            drRef = structDs.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblScanrAuftr_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            structDs.Tables["Ref"].Rows.Add(drRef);
            drRef = structDs.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblScanrAuftr_tblScanr";
            drRef["ColumnName"] = "Scanr_ID";
            drRef["RefTableName"] = "tblScanr";
            drRef["RefColumnName"] = "ID_Scanr";
            structDs.Tables["Ref"].Rows.Add(drRef);









            return structDs;
        }
        /// <summary>
        /// Mirrors the RefTableName values of the two Ref rows above and has to be kept in step
        /// with them by hand.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblScanr" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
