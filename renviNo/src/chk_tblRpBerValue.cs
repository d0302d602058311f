/*
 * Describes the tblRpBerValue table and builds the select text that reads it. fktGetTableDef fills
 * a zClassDsEmptyTableDef with the table name, five column rows and one foreign-key row. Both
 * query builders take their select list from those column rows, join tblRprtsBeric and filter by
 * @AufGwID, the text held in eeAufGwPlaceholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblRpBerValue
    {
        /// <summary>
        /// Yields "Select tblRpBerValue.ID_RBVal, tblRpBerValue.RpBer_ID,
        /// tblRpBerValue.Placeholder, tblRpBerValue.Value, tblRpBerValue.found from tblRpBerValue
        /// left outer join ...", with the columns in the order fktGetTableDef adds them. If there
        /// is no Col table, the list falls back to *.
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
                    if (!listCol.Contains(colname)) listCol.Add(colname);
                }
            }

            sqlQuery = "Select tblRpBerValue." + String.Join(", tblRpBerValue.", listCol);
            sqlQuery = sqlQuery ?? "";

            sqlQuery += " from tblRpBerValue ";
                // The space before "left" comes from the end of the previous piece. The join pairs
                // RpBer_ID with tblRprtsBeric.ID_RpBer, the same link the Ref row records.
                sqlQuery += "left outer join tblRprtsBeric on ID_RpBer = RpBer_ID " ;
             // AufGw_ID is not among this table's defined columns. The filter text must match
             // eeAufGwPlaceholder.
             sqlQuery += " where AufGw_ID = @AufGwID ";

            return sqlQuery;
        }

        public static string eeTableNameUserDescription = null; // gibt den Namen der Tabelle aus Sicht des Users an
        /// <summary>
        /// Names the single table the Ref row points to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(){"tblRprtsBeric"};
        public static string eeAufGwPlaceholder = "@AufGwID"; // Parameter Name im Query für AufGwID
        /// <summary>
        /// Builds text identical to fktGetSqlQuery, so a change to one builder alone makes the two
        /// differ.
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

            sqlQuery = "Select tblRpBerValue." + String.Join(", tblRpBerValue.", listCol);
            sqlQuery = sqlQuery ?? "";

            sqlQuery += " from tblRpBerValue ";
                sqlQuery += "left outer join tblRprtsBeric on ID_RpBer = RpBer_ID " ;
             sqlQuery += " where AufGw_ID = @AufGwID ";

            return sqlQuery;
        }

        public static string eeColumnDefinition = null; // gibt Definition der Tabellenfelder an, zB nicht editierbar
        /// <summary>
        /// Returns a new data set on each call, holding one Tab row, five Col rows and one Ref row.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet asmlaResult1 = new zClassDsEmptyTableDef();
            DataRow drtempTab = asmlaResult1.Tables["Tab"].NewRow();

            drtempTab["TableName"] = "tblRpBerValue";
            asmlaResult1.Tables["Tab"].Rows.Add(drtempTab);

            DataRow drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // Only the key row carries isPK, PKname, AutoIncStart (9300000) and AutoInc (1).
            drTempCol["ColumnName"] = "ID_RBVal";
            drTempCol["isPK"] = "True";
            drTempCol["PKname"] = "PK_tblRpBerValue";
            drTempCol["ColumnType"] = "INT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 10;
            drTempCol["isNullable"] = "FALSE";
            drTempCol["AutoIncStart"] = 9300000;
            drTempCol["AutoInc"] = 1;
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            // RpBer_ID is non-null, so every row has a value to match in the join.
            drTempCol["ColumnName"] = "RpBer_ID";
            drTempCol["ColumnType"] = "INT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 10;
            drTempCol["isNullable"] = "FALSE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "Placeholder";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "Value";
            drTempCol["ColumnType"] = "VARCHAR";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = -1;
            drTempCol["isNullable"] = "TRUE";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            drTempCol = asmlaResult1.Tables["Col"].NewRow();
            drTempCol["ColumnName"] = "found";
            drTempCol["ColumnType"] = "BIT";
            drTempCol["Tables_ID"] = drtempTab["ID_Tables"];
            drTempCol["ColumnLength"] = 0;
            drTempCol["isNullable"] = "FALSE";
            // found is a non-null bit whose default, written as SQL text, is 1.
            drTempCol["DefaultValue"] = "(1)";
            asmlaResult1.Tables["Col"].Rows.Add(drTempCol);

            // References
            DataRow drTempRef = asmlaResult1.Tables["Ref"].NewRow();
            drTempRef["Tables_ID"] = drtempTab["ID_Tables"];
            drTempRef["ConstraintName"] = "FK_tblRprtsBeric_tblRpBerValue";
            drTempRef["ColumnName"] = "RpBer_ID";
            drTempRef["RefTableName"] = "tblRprtsBeric";
            drTempRef["RefColumnName"] = "ID_RpBer";
            asmlaResult1.Tables["Ref"].Rows.Add(drTempRef);

            return asmlaResult1;
        }

    }
}
