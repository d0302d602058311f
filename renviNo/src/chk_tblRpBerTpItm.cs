/*
 * Describes the tblRpBerTpItm table in memory and builds the select text that reads it.
 * fktGetTableDef fills a zClassDsEmptyTableDef with one Tab row naming the table, one Col row per
 * column and one Ref row per foreign key. Both query builders call fktGetTableDef and take their
 * select list from the ColumnName values of its Col rows, so a column added there also appears in
 * both queries. The static ee fields carry matching metadata: the referenced tables, the parameter
 * name used in the where clause, and two descriptions that stay null for this table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblRpBerTpItm
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet tableDef = fktGetTableDef();
            // Starts with * so that a definition without a Col table still gives a usable select
            // list, "Select tblRpBerTpItm.*". When Col exists, this list is replaced by the
            // defined names.
            List<string> listCol = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                listCol = new List<string>();
                for (int iCol = 0; iCol < tableDef.Tables["Col"].Rows.Count; iCol++)
                {
                    string colname = tableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    // Skips a name already collected, so a column defined twice appears once in
                    // the select list. Order follows the Col rows, which means the key ID_RBTIt
                    // comes first.
                    if (!listCol.Contains(colname)) listCol.Add(colname);
                }
            }

            // The literal prefixes the first name and Join puts the separator between the others.
            // For example, ID_RBTIt and RBTEt_ID give "Select tblRpBerTpItm.ID_RBTIt,
            // tblRpBerTpItm.RBTEt_ID".
            sqlQuery = "Select tblRpBerTpItm." + String.Join(", tblRpBerTpItm.", listCol);
            sqlQuery = sqlQuery ?? "";

            // Each appended piece begins or ends with a space, so keywords never run into the
            // column list or into each other.
            sqlQuery += " from tblRpBerTpItm ";
            // RBTEt_ID is this table's non-null column, and ID_RBTEt is the column its first Ref
            // row points to in tblRpBerTpEnt. The second join continues from there to
            // tblRpBerTempl through names not defined for this table.
            sqlQuery += " left outer join tblRpBerTpEnt on ID_RBTEt = RBTEt_ID";
            sqlQuery += " left outer join tblRpBerTempl on ID_RBTpl = RBTpl_ID ";
            // AufGw_ID is not one of the columns fktGetTableDef defines for tblRpBerTpItm. The
            // parameter name written here is the same text eeAufGwPlaceholder holds.
            sqlQuery += " where AufGw_ID = @AufGwID ";

            return sqlQuery;
        }

        /// <summary>
        /// Left null here, while chk_tblRpDat sets a name.
        /// </summary>
        public static string eeTableNameUserDescription = null; // gibt den Namen der Tabelle aus Sicht des Users an
        /// <summary>
        /// Holds the same two tables that the Ref rows in fktGetTableDef point to: tblRpBerTpEnt
        /// for RBTEt_ID and tblStdTx for StdTx_ID.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(){"tblRpBerTpEnt", "tblStdTx"};
        public static string eeAufGwPlaceholder = "@AufGwID"; // Parameter Name im Query für AufGwID
        /// <summary>
        /// Builds text identical to fktGetSqlQuery, with the same column list, joins and filter.
        /// Editing only one of the two builders makes their results differ.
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

            sqlQuery = "Select tblRpBerTpItm." + String.Join(", tblRpBerTpItm.", listCol);
            sqlQuery = sqlQuery ?? "";

            sqlQuery += " from tblRpBerTpItm ";
            sqlQuery += " left outer join tblRpBerTpEnt on ID_RBTEt = RBTEt_ID";
            sqlQuery += " left outer join tblRpBerTempl on ID_RBTpl = RBTpl_ID ";
            sqlQuery += " where AufGw_ID = @AufGwID ";

            return sqlQuery;
        }

        public static string eeColumnDefinition = null; // gibt Definition der Tabellenfelder an, zB nicht editierbar
        /// <summary>
        /// Builds a new data set on every call, so a caller can change the result without affecting
        /// later calls. Rows go into three tables: Tab holds the table name, Col holds one row per
        /// column in select-list order, and Ref holds one row per foreign key.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet asmlaResult1 = new zClassDsEmptyTableDef();
            DataRow drtempTab = asmlaResult1.Tables["Tab"].NewRow();

            drtempTab["TableName"] = "tblRpBerTpItm";
            // The Tab row is added before any Col or Ref row reads its ID_Tables. Each of those
            // rows therefore takes the value the Tab row holds once it is in its table.
            asmlaResult1.Tables["Tab"].Rows.Add(drtempTab);

            DataRow drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // Only this key row sets isPK, PKname, AutoIncStart (8200000) and AutoInc (1). Every
            // later column row leaves these fields unset.
            drTempCol["ColumnName"] = "ID_RBTIt";
            drTempCol["isPK"] = "True";
            drTempCol["PKname"] = "PK_tblRpBerTpItm";
            drTempCol["ColumnType"] = "INT";
            // Every Col and Ref row below copies Tables_ID from the Tab row this way, which ties
            // it to tblRpBerTpItm.
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 10;
            drTempCol["isNullable"] = "FALSE";
            drTempCol["AutoIncStart"] = 8200000;
            drTempCol["AutoInc"] = 1;
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // Non-null column used by the first Ref row and by the first join in both queries.
            drTempCol["ColumnName"] = "RBTEt_ID";
            drTempCol["ColumnType"] = "INT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 10;
            drTempCol["isNullable"] = "FALSE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // Sort is an optional INT with no default.
            drTempCol["ColumnName"] = "Sort";
            drTempCol["ColumnType"] = "INT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 10;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // Bezeichnung is the only VARCHAR column here that is not nullable.
            drTempCol["ColumnName"] = "Bezeichnung";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "False";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "exportBez";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "FALSE";
            // Defaults are stored as SQL expression text in parentheses, here 0 for a non-null
            // bit.
            drTempCol["DefaultValue"] = "(0)";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "Nummer";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "exportNum";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "FALSE";
            drTempCol["DefaultValue"] = "(0)";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // Nullable column that the second Ref row links to tblStdTx.ID_StdTx. Neither query
            // joins tblStdTx.
            drTempCol["ColumnName"] = "StdTx_ID";
            drTempCol["ColumnType"] = "INT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 10;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "Text";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "Placeholder";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // Chk1 to Chk4 each repeat the same three columns: a nullable text, a non-null Check
            // bit defaulting to 0, and a non-null export bit defaulting to 0.
            drTempCol["ColumnName"] = "Chk1Text";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "Chk1Check";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "FALSE";
            drTempCol["DefaultValue"] = "(0)";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "exportChk1";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "FALSE";
            drTempCol["DefaultValue"] = "(0)";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "Chk2Text";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "Chk2Check";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "FALSE";
            drTempCol["DefaultValue"] = "(0)";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "exportChk2";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "FALSE";
            drTempCol["DefaultValue"] = "(0)";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "Chk3Text";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "Chk3Check";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "FALSE";
            drTempCol["DefaultValue"] = "(0)";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "exportChk3";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "FALSE";
            drTempCol["DefaultValue"] = "(0)";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "Chk4Text";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "Chk4Check";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "FALSE";
            drTempCol["DefaultValue"] = "(0)";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "exportChk4";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "FALSE";
            drTempCol["DefaultValue"] = "(0)";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // toIndex follows the same non-null bit pattern with a default of 0.
            drTempCol["ColumnName"] = "toIndex";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "FALSE";
            drTempCol["DefaultValue"] = "(0)";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "isActiv";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "FALSE";
            // isActiv is the only bit in this table whose default is 1.
            drTempCol["DefaultValue"] = "(1)";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            // References
            DataRow drTempRef = asmlaResult1.Tables["Ref"].NewRow();
            drTempRef["Tables_ID"] = drtempTab["ID_Tables"];
            // ColumnName names the column in this table, while RefTableName and RefColumnName give
            // the column it points to.
            drTempRef["ConstraintName"] = "FK_tblRpBerTpEnt_tblRpBerTpItm";
            drTempRef["ColumnName"] = "RBTEt_ID";
            drTempRef["RefTableName"] = "tblRpBerTpEnt";
            drTempRef["RefColumnName"] = "ID_RBTEt";
            asmlaResult1.Tables["Ref"].Rows.Add(drTempRef);

            drTempRef = asmlaResult1.Tables["Ref"].NewRow();
            drTempRef["Tables_ID"] = drtempTab["ID_Tables"];
            drTempRef["ConstraintName"] = "FK_tblStdTx_tblRpBerTpItm";
            drTempRef["ColumnName"] = "StdTx_ID";
            drTempRef["RefTableName"] = "tblStdTx";
            drTempRef["RefColumnName"] = "ID_StdTx";
            asmlaResult1.Tables["Ref"].Rows.Add(drTempRef);

            return asmlaResult1;
        }

    }
}
