/*
 * Describes the table tblPrintCheck as data and builds a select statement from it. fktGetTableDef
 * fills a new definition DataSet with the table row, three columns and one foreign key to
 * tblPrint. Both query builders list the columns in definition order and return "Select
 * tblPrintCheck.ID_PrChk, tblPrintCheck.Print_ID, tblPrintCheck.Message from tblPrintCheck ", with
 * no where clause for any arguments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblPrintCheck
    {

        /// <summary>
        /// erstellt den Select-Teil einer SQL-Query.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            string sqlQuery_return = "";
            DataSet dsDef = fktGetTableDef();

            List<string> lstAttributNames = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                // The list is rebuilt from the Col rows, and duplicate names are dropped, keeping
                // the first.
                lstAttributNames = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstAttributNames.Contains(colName)) lstAttributNames.Add(colName);
                }
            }

            sqlQuery_return =
                "Select tblPrintCheck."
                + string.Join(", tblPrintCheck.", lstAttributNames)
           ;

            sqlQuery_return = sqlQuery_return ?? "";
            sqlQuery_return += "" + " from tblPrintCheck "
               ;

            sqlQuery_return = sqlQuery_return ?? "";
            return sqlQuery_return;

        }

        /// <summary>
        /// erstellt den Select-Teil einer SQL-Query.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            // Builds the same string as fktGetSqlQuery by the same steps.
            string sqlQuery_return = "";
            DataSet dsDef = fktGetTableDef();

            List<string> lstAttributNames = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                lstAttributNames = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstAttributNames.Contains(colName)) lstAttributNames.Add(colName);
                }
            }

            sqlQuery_return =
                "Select tblPrintCheck."
                + string.Join(", tblPrintCheck.", lstAttributNames)
           ;

            sqlQuery_return = sqlQuery_return ?? "";
            sqlQuery_return += "" + " from tblPrintCheck "
               ;

            sqlQuery_return = sqlQuery_return ?? "";
            return sqlQuery_return;

        }


        /// <summary>
        /// Names the one table that the single Ref row points to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblPrint"
        };

        /// <summary>
        /// gibt einen leeren DataSet mit der entsprechenden Tabellenstruktur zurück
        /// </summary>
        public static DataSet fktGetTableDef()
        {

            DataSet dsReturn = new zClassDsEmptyTableDef();
            DataRow tblTab = dsReturn.Tables["Tab"].NewRow();
            tblTab["TableName"] = "tblPrintCheck";
            dsReturn.Tables["Tab"].Rows.Add(tblTab);
            DataRow tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "ID_PrChk";
            // The flags are written in upper case as "TRUE" and "FALSE", while chk_tblPrJob writes
            // "True" and "False". A reader of these strings meets both spellings.
            tblCol["isPK"] = "TRUE";
            tblCol["PKname"] = "PK_tblPrintCheck";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "FALSE";
            // Only the key column sets AutoIncStart and AutoInc, both 1 here.
            tblCol["AutoIncStart"] = 1;
            tblCol["AutoInc"] = 1;
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Print_ID";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Message";
            tblCol["ColumnType"] = "VARCHAR";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            // Message is the only VARCHAR column and stores -1 as its length. It is also not
            // nullable.
            tblCol["ColumnLength"] = -1;
            tblCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            DataRow tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            // The constraint name is stored as given and not derived from the table names. Here
            // the referenced table comes first, unlike the names in chk_tblPrJob.
            tblRef["ConstraintName"] = "FK_tblPrint_tblPrintCheck";
            tblRef["ColumnName"] = "Print_ID";
            tblRef["RefTableName"] = "tblPrint";
            tblRef["RefColumnName"] = "ID_Print";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);

            return dsReturn;
        }

        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }

}
