/*
 * Describes the tblRptEt table as an in-memory schema and builds SELECT statements from it.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, one Col row per column and
 * one Ref row per foreign key. Both query builders call it afresh and turn its Col rows into a
 * column list, so the queries follow the schema and share no state with it. The two builders
 * differ only in how they quote column names. Static fields beside them list the referenced tables
 * and a few per-table settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Data;
using System.Data.Sql;

namespace renviNo
{
    public static class chk_tblRptEt
    {
        /// <summary>
        /// Returns a SQL Server-style statement with every column name in square brackets, which
        /// lets a column called Order, a reserved word, appear in the list. With the eight columns
        /// defined below, the result reads Select [ID_RptEt], [Bezeichnung], ..., [Order] from
        /// tblRptEt, followed by one trailing space.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string result = "";
            DataSet structDs = fktGetTableDef();
            List<string> eeListTables = new List<string>() { "*" };
            // Column names are taken in the order the Col rows were added. A name already seen is
            // skipped, so each column appears once even if the definition repeats it.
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
            // string.Join puts a closing and an opening bracket between names, and the outer
            // literals add the first opening bracket and the last closing one.
            result = (result + "Select [" + string.Join(@"], [", eeListTables) + "]");


            result = (result ?? "") + " from tblRptEt ";
            result = (result ?? "");//pro forma
            return result;
        }
        /// <summary>
        /// Builds the same column list as fktGetSqlQuery but wraps each name in backticks, the
        /// quoting MySQL uses. The result is Select `ID_RptEt`, `Bezeichnung`, ..., `Order` from
        /// tblRptEt.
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
            result = (result + "Select `" + string.Join(@"`, `", eeListTables) + "`");


            result = (result ?? "") + " from tblRptEt ";
            result = (result ?? "");//pro forma
            return result;
        }
        /// <summary>
        /// Builds a new DataSet on every call, so callers may change the returned rows without
        /// affecting later calls or the generated queries.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet structDs = new zClassDsEmptyTableDef();
            // The table row is added before its ID_Tables value is read. Every Col and Ref row
            // then copies that value into Tables_ID to tie it to this table.
            DataRow dr = structDs.Tables["Tab"].NewRow();
            dr["TableName"] = "tblRptEt";
            structDs.Tables["Tab"].Rows.Add(dr);
            DataRow drCol;
            // This is the key column: isPK and PKname mark it as primary key PK_tblRptEt, and it
            // is the only column here with AutoIncStart and AutoInc values. isNullable is stored
            // as the text FALSE or TRUE rather than as a boolean.
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_RptEt";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblRptEt";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 3000000;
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
            // RptEtVor_ID is the only nullable column, so a row may leave this self-reference
            // empty. The first Ref row below ties it to ID_RptEt of this same table.
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "RptEtVor_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "CtlTyp";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 500;
            drCol["isNullable"] = "FALSE";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "CtlStart";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "FALSE";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "CtlEnd";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 2000;
            drCol["isNullable"] = "FALSE";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            // Order is a reserved word in SQL, which is why fktGetSqlQuery brackets every name.
            drCol["ColumnName"] = "Order";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "FALSE";
            structDs.Tables["Col"].Rows.Add(drCol);

            // Each Ref row gives the constraint name, the local column, and the referenced table
            // and column. tblRptEt has two such rows: one pointing back to itself and one pointing
            // to tblRprts.
            DataRow drRef;
            drRef = structDs.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblRptEt_tblRptEt";
            drRef["ColumnName"] = "RptEtVor_ID";
            drRef["RefTableName"] = "tblRptEt";
            drRef["RefColumnName"] = "ID_RptEt";
            structDs.Tables["Ref"].Rows.Add(drRef);
            drRef = structDs.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblRprts_tblRptEt";
            drRef["ColumnName"] = "Rprts_ID";
            drRef["RefTableName"] = "tblRprts";
            drRef["RefColumnName"] = "ID_Rprts";
            structDs.Tables["Ref"].Rows.Add(drRef);










            return structDs;
        }
        /// <summary>
        /// This list is kept by hand, apart from the Ref rows, and holds the same two table names
        /// those rows reference. To keep the two matching, the table of any new foreign key belongs
        /// here too.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblRptEt", "tblRprts" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
