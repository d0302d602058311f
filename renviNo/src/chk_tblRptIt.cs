/*
 * Describes tblRptIt, a three-column table with one foreign key to tblRprts, and builds a SELECT
 * for it from that description. fktGetTableDef creates a fresh schema DataSet on each call. Both
 * query builders call it and list the names from its Col rows, so adding a column there changes
 * the queries as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Data;
using System.Data.Sql;

namespace renviNo
{
    public static class chk_tblRptIt
    {
        /// <summary>
        /// Prefixes each name with the table name instead of quoting it, giving Select
        /// tblRptIt.ID_RptIt, tblRptIt.Bezeichnung, tblRptIt.Rprts_ID from tblRptIt with a trailing
        /// space. Qualified names stay unambiguous if another table is joined into the text.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string result = "";
            DataSet structDs = fktGetTableDef();
            List<string> eeListTables = new List<string>() { "*" };
            // Duplicates are dropped while first-seen order is kept, so a definition listing ID,
            // Bezeichnung, ID would still yield two columns.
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
            result = (result + "Select tblRptIt." + string.Join(", tblRptIt.", eeListTables));


            result = (result ?? "") + " from tblRptIt ";
            result = (result ?? "");//pro forma
            return result;
        }
        /// <summary>
        /// Builds exactly the same text as fktGetSqlQuery. Unlike the bracket and backtick pair in
        /// the tblRptEt definition, both forms here use table-qualified names.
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
            result = (result + "Select tblRptIt." + string.Join(", tblRptIt.", eeListTables));


            result = (result ?? "") + " from tblRptIt ";
            result = (result ?? "");//pro forma
            return result;
        }
        public static DataSet fktGetTableDef()
        {
            DataSet structDs = new zClassDsEmptyTableDef();
            DataRow dr = structDs.Tables["Tab"].NewRow();
            dr["TableName"] = "tblRptIt";
            structDs.Tables["Tab"].Rows.Add(dr);
            DataRow drCol;
            // This is the sole key column and the only one with auto-increment settings; isPK and
            // PKname mark it as primary key PK_tblRptIt.
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_RptIt";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblRptIt";
            drCol["ColumnType"] = "INT";
            // Tables_ID copies the ID_Tables value of the Tab row, which was added to its table
            // just above.
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 2000000;
            drCol["AutoInc"] = 1;
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "FALSE";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Rprts_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            structDs.Tables["Col"].Rows.Add(drCol);

            DataRow drRef;
            // The single Ref row links Rprts_ID to ID_Rprts in tblRprts, the table also named in
            // eeListReferenceTables.
            drRef = structDs.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblRprts_tblRptIt";
            drRef["ColumnName"] = "Rprts_ID";
            drRef["RefTableName"] = "tblRprts";
            drRef["RefColumnName"] = "ID_Rprts";
            structDs.Tables["Ref"].Rows.Add(drRef);










            return structDs;
        }
        /// <summary>
        /// A hand-kept list that mirrors the RefTableName values of the Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblRprts" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
