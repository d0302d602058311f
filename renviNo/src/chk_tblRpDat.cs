/*
 * Describes the tblRpDat table and builds a select over all of its twenty defined columns. Unlike
 * chk_tblRpBerTpItm and chk_tblRpBerValue, both builders here add no join and no where clause, so
 * the text reads every row of tblRpDat. eeAufGwPlaceholder is null to match. fktGetTableDef
 * supplies the column list and three foreign-key rows linking Rprts_ID, RptEt_ID and ItmEt_ID to
 * their tables. It also sets the only user-facing table name among these classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblRpDat
    {
        /// <summary>
        /// Produces "Select tblRpDat.ID_RpDat, tblRpDat.Rprts_ID, ... tblRpDat.emptyValue from
        /// tblRpDat ", with the columns in definition order. The text has no parameters, so it can
        /// run without supplied values.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet tableDef = fktGetTableDef();
            List<string> listCol = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                listCol = new List<string>();
                for (int iCol = 0; iCol < tableDef.Tables["Col"].Rows.Count; iCol++)
                {
                    string colname = tableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    // Keeps the first occurrence of each name, so repeated Col rows do not repeat
                    // a column. If there is no Col table, the list stays *.
                    if (!listCol.Contains(colname)) listCol.Add(colname);
                }
            }

            sqlQuery = "Select tblRpDat." + String.Join(", tblRpDat.", listCol);
            sqlQuery = sqlQuery ?? "";

            sqlQuery += " from tblRpDat ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }

        /// <summary>
        /// Set here, while chk_tblRpBerTpItm and chk_tblRpBerValue leave it null.
        /// </summary>
        public static string eeTableNameUserDescription = "FormularDaten"; // gibt den Namen der Tabelle aus Sicht des Users an
        /// <summary>
        /// Names tblRprts, tblRptEt and tblItmEt, the targets of the three Ref rows, and also
        /// tblStdTx.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(){"tblStdTx", "tblRprts", "tblRptEt", "tblItmEt"};
        /// <summary>
        /// Null because neither builder writes a parameter into its query text.
        /// </summary>
        public static string eeAufGwPlaceholder = null; // Parameter Name im Query für AufGwID
        /// <summary>
        /// Builds text identical to fktGetSqlQuery: the same twenty columns, with no join and no
        /// filter.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet tableDef = fktGetTableDef();
            List<string> listCol = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                listCol = new List<string>();
                for (int iCol = 0; iCol < tableDef.Tables["Col"].Rows.Count; iCol++)
                {
                    string colname = tableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!listCol.Contains(colname)) listCol.Add(colname);
                }
            }

            sqlQuery = "Select tblRpDat." + String.Join(", tblRpDat.", listCol);
            sqlQuery = sqlQuery ?? "";

            sqlQuery += " from tblRpDat ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }

        public static string eeColumnDefinition = null; // gibt Definition der Tabellenfelder an, zB nicht editierbar
        public static DataSet fktGetTableDef()
        {
            // Each call creates a new data set, so callers never share or change one another's
            // result.
            DataSet asmlaResult1 = new zClassDsEmptyTableDef();
            DataRow drtempTab = asmlaResult1.Tables["Tab"].NewRow();

            drtempTab["TableName"] = "tblRpDat";
            // Added before the Col and Ref rows read its ID_Tables value.
            asmlaResult1.Tables["Tab"].Rows.Add(drtempTab);

            DataRow drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // Only this key row sets isPK, PKname, AutoIncStart (7000000) and AutoInc (1).
            drTempCol["ColumnName"] = "ID_RpDat";
            drTempCol["isPK"] = "True";
            drTempCol["PKname"] = "PK_tblRpDat";
            drTempCol["ColumnType"] = "INT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 10;
            drTempCol["isNullable"] = "FALSE";
            drTempCol["AutoIncStart"] = 7000000;
            drTempCol["AutoInc"] = 1;
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // Rprts_ID is the only non-null link column. The first Ref row ties it to
            // tblRprts.ID_Rprts.
            drTempCol["ColumnName"] = "Rprts_ID";
            drTempCol["ColumnType"] = "INT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 10;
            drTempCol["isNullable"] = "FALSE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "RptEt_ID";
            drTempCol["ColumnType"] = "INT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // ItmEt_ID has a Ref row pointing to tblItmEt. The next column, ParItmEt_ID, has no
            // Ref row, so the definition records no target for it.
            drTempCol["ColumnName"] = "ItmEt_ID";
            drTempCol["ColumnType"] = "INT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 10;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "ParItmEt_ID";
            drTempCol["ColumnType"] = "INT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 10;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // CtlTyp, CtlName, Placeholder and DataSourceTyp all use VARCHAR with length 500. The
            // four DataSourceValue columns and DataEnableColumn use -1 instead.
            drTempCol["ColumnName"] = "CtlTyp";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 500;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "CtlName";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 500;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "Placeholder";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 500;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "DataSourceTyp";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 500;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "DataSourceValue1";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "DataSourceValue2";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "DataSourceValue3";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "DataSourceValue4";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "DataEnableColumn";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "DefType";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 50;
            drTempCol["isNullable"] = "False";
            // DefType is the only non-null text column here. Its default is the SQL string literal
            // 'RpDat', stored with its quotes and parentheses.
            drTempCol["DefaultValue"] = "('RpDat')";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "isDateFormat";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "TRUE";
            // This default is written with double parentheses, ((0)), where the other defaults use
            // single ones. It still holds the value 0.
            drTempCol["DefaultValue"] = "((0))";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "specFormat";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 50;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // transValue and emptyValue are optional VARCHAR columns with length 200 and no
            // default.
            drTempCol["ColumnName"] = "transValue";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 200;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "emptyValue";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 200;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            // References
            DataRow drTempRef = asmlaResult1.Tables["Ref"].NewRow();
            drTempRef["Tables_ID"] = drtempTab["ID_Tables"];
            // Three Ref rows follow, for Rprts_ID, RptEt_ID and ItmEt_ID. Each gives a constraint
            // name, the local column, and the referenced table and column.
            drTempRef["ConstraintName"] = "FK_tblRprts_tblRpDat";
            drTempRef["ColumnName"] = "Rprts_ID";
            drTempRef["RefTableName"] = "tblRprts";
            drTempRef["RefColumnName"] = "ID_Rprts";
            asmlaResult1.Tables["Ref"].Rows.Add(drTempRef);

            drTempRef = asmlaResult1.Tables["Ref"].NewRow();
            drTempRef["Tables_ID"] = drtempTab["ID_Tables"];
            drTempRef["ConstraintName"] = "FK_tblRptEt_tblRpDat";
            drTempRef["ColumnName"] = "RptEt_ID";
            drTempRef["RefTableName"] = "tblRptEt";
            drTempRef["RefColumnName"] = "ID_RptEt";
            asmlaResult1.Tables["Ref"].Rows.Add(drTempRef);

            drTempRef = asmlaResult1.Tables["Ref"].NewRow();
            drTempRef["Tables_ID"] = drtempTab["ID_Tables"];
            drTempRef["ConstraintName"] = "FK_tblItmEt_tblRpDat";
            drTempRef["ColumnName"] = "ItmEt_ID";
            drTempRef["RefTableName"] = "tblItmEt";
            drTempRef["RefColumnName"] = "ID_ItmEt";
            asmlaResult1.Tables["Ref"].Rows.Add(drTempRef);

            return asmlaResult1;
        }

    }
}
