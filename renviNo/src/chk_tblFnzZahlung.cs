/*
 * Describes the tblFnzZahlung table as rows of a table-definition DataSet and builds a select
 * statement over its columns. fktGetTableDef lists a GUID key, a required Bezeichnung text and
 * Betrag amount, optional IBAN, BIC and import identifiers, an ausImport flag that defaults to 0
 * and an optional Datum. It adds no Ref rows, so the definition declares no foreign keys. Both
 * query methods read the Col rows of that definition, so the select list follows the column rows
 * and their order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace renviNo
{
    public static class chk_tblFnzZahlung
    {

        //Functions ########################################################
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The column list starts as "*" and is replaced by the Col row names once the Col
            // table exists, which fktGetTableDef provides since it adds rows to it; a name seen
            // twice is added once.
            string strReturn = "";
            DataSet ds = fktGetTableDef();

            List<String> fieldList = new List<String> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                fieldList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    String str = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!fieldList.Contains(str)) fieldList.Add(str);
                }
            }

            // With the nine columns defined below, this produces "Select
            // tblFnzZahlung.ID_FnzZahlung, tblFnzZahlung.Bezeichnung, ... , tblFnzZahlung.Datum
            // from tblFnzZahlung " with no where clause.
            strReturn = "Select tblFnzZahlung." + string.Join(", tblFnzZahlung.", fieldList);
            strReturn = strReturn ?? "";
            strReturn += " from tblFnzZahlung ";
            strReturn = strReturn ?? "";

            return strReturn;
        }

        /// <summary>
        /// Produces exactly the text of fktGetSqlQuery; both read the same definition, so they stay
        /// aligned only while their string building is kept identical.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strReturn = "";
            DataSet ds = fktGetTableDef();

            List<String> fieldList = new List<String> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                fieldList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    String str = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!fieldList.Contains(str)) fieldList.Add(str);
                }
            }

            strReturn = "Select tblFnzZahlung." + string.Join(", tblFnzZahlung.", fieldList);
            strReturn = strReturn ?? "";
            strReturn += " from tblFnzZahlung ";
            strReturn = strReturn ?? "";

            return strReturn;
        }


        /// <summary>
        /// Creates an empty zClassDsEmptyTableDef and adds one Tab row, then Col rows in the order
        /// the select list will use. Every Col row copies the Tab row's ID_Tables, so it belongs to
        /// that table row.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsReturn = new zClassDsEmptyTableDef();
            DataRow rowTab = dsReturn.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblFnzZahlung";
            dsReturn.Tables["Tab"].Rows.Add(rowTab);

            DataRow rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_FnzZahlung";
            rowCol["isPK"] = "TRUE";
            rowCol["PKname"] = "PK_tblFnzZahlung";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            // ColumnLength differs by column here: 100 or 50 for the sized VARCHAR columns, 0 for
            // FLOAT, BIT and SMALLDATETIME, and -1 for the key and Bezeichnung.
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Bezeichnung";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Betrag";
            rowCol["ColumnType"] = "FLOAT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "IBAN";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 100;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "BIC";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 50;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "importID";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 100;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "importKontoID";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 100;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ausImport";
            rowCol["ColumnType"] = "BIT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            // DefaultValue holds the SQL default expression as text, here a 0 in the doubly
            // parenthesised form SQL Server uses for a bit default; an insert that omits ausImport
            // stores 0.
            rowCol["DefaultValue"] = "((0))";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Datum";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            // No Ref rows are added before returning, unlike the other table definitions, so this
            // definition names no referenced tables.
            return dsReturn;
        }

        //Lists ########################################################
        public static List<String> eeListReferenceTables = new List<String> { "" };

        //Constants and placeholder ########################################################
        public static string eeAufGwPlaceholder = "@AufGwID";

        //local variablen and objects ######################################################## 
        public static string eeTableNameUserDescription = null;
        /// <summary>
        /// Both description fields start null and are not set in this class.
        /// </summary>
        public static string eeColumnDefinition = null;

    }
}
