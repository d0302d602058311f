using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo 
{
    /// <summary>
    /// Static description of tblBimStkLsBimAuBtPos, which links a tblBimStkLs row to a
    /// tblBimAuBauTeBimPos row and may also point to a tblBimPosPlan row.
    /// </summary>
    public static class chk_tblBimStkLsBimAuBtPos
    {

        /// <summary>
        /// Must match the three RefTableName values in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblBimPosPlan", "tblBimStkLs", "tblBimAuBauTeBimPos" };

        /// <summary>
        /// Placeholder name for aufGw filtering. The query methods here do not add it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Retrieves a SQL query string to select specific columns from the tblBimStkLsBimAuBtPos table.
        /// </summary>
        /// <param name="addAufGwWhere">Determines whether to include a WHERE clause for aufGw filtering. Currently not implemented.</param>
        /// <param name="param">Reserved for future query parameters. Currently not implemented.</param>
        /// <returns>A string containing the SQL query for selecting the specified columns from the tblBimStkLsBimAuBtPos table.</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Gives "Select tblBimStkLsBimAuBtPos.ID_tblBimStkLsBimAuBtPos,
            // …tblBimAuBauTeBimPos_ID, …tblBimStkLs_ID, …tblBimPosPlan_ID from
            // tblBimStkLsBimAuBtPos ".
            String strSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            // Falls back to "Select tblBimStkLsBimAuBtPos.*" only when the definition has no Col
            // table.
            List<string> listUseCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) {
                listUseCols = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) {
                    string sCN = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps the first occurrence of each name and preserves the definition order.
                    if (!listUseCols.Contains(sCN)) {
                        listUseCols.Add(sCN);
                    }
                }
            }

            strSqlQuery = "Select tblBimStkLsBimAuBtPos." + String.Join
                            (", tblBimStkLsBimAuBtPos.", listUseCols);

            strSqlQuery = strSqlQuery ?? "";
            strSqlQuery = strSqlQuery + " from tblBimStkLsBimAuBtPos ";
            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// Retrieves an alternate SQL query string to select specific columns from the tblBimStkLsBimAuBtPos table.
        /// </summary>
        /// <param name="addAufGwWhere">Determines whether to include a WHERE clause for aufGw filtering. Currently not implemented.</param>
        /// <param name="param">Reserved for future query parameters. Currently not implemented.</param>
        /// <returns>A string containing the alternate SQL query for selecting the specified columns from the tblBimStkLsBimAuBtPos table.</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Returns the same string as fktGetSqlQuery.
            String strSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> listUseCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) {
                listUseCols = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) {
                    string sCN = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listUseCols.Contains(sCN)) {
                        listUseCols.Add(sCN);
                    }
                }
            }

            strSqlQuery = "Select tblBimStkLsBimAuBtPos." + String.Join
                            (", tblBimStkLsBimAuBtPos.", listUseCols);

            strSqlQuery = strSqlQuery ?? "";
            strSqlQuery = strSqlQuery + " from tblBimStkLsBimAuBtPos ";
            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// Retrieves the table definition for tblBimStkLsBimAuBtPos, including its columns and references.
        /// </summary>
        /// <returns>A DataSet containing the table definition for tblBimStkLsBimAuBtPos.</returns>
        public static DataSet fktGetTableDef()
        {
            // Needs the "Tab", "Col" and "Ref" tables from zClassDsEmptyTableDef.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drTab;
            drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblBimStkLsBimAuBtPos";
            // Added before ID_Tables is copied into the rows below.
            ds.Tables["Tab"].Rows.Add(drTab);

            DataRow drColumn;

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_tblBimStkLsBimAuBtPos";
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblBimStkLsBimAuBtPos";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            // Identity seed 960000000 with step 1.
            drColumn["AutoIncStart"] = 960000000;
            drColumn["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "tblBimAuBauTeBimPos_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            // Both sides of the link are required. Only tblBimPosPlan_ID may be null.
            drColumn["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "tblBimStkLs_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "tblBimPosPlan_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);


            DataRow drRef;

            // One Ref row for each foreign-key column. Each ColumnName matches a Col row above.
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimStkLsBimAuBtPos_tblBimPosPlan";
            drRef["ColumnName"] = "tblBimPosPlan_ID";
            drRef["RefTableName"] = "tblBimPosPlan";
            drRef["RefColumnName"] = "ID_tblBimPosPlan";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimStkLsBimAuBtPos_tblBimStkLs";
            drRef["ColumnName"] = "tblBimStkLs_ID";
            drRef["RefTableName"] = "tblBimStkLs";
            drRef["RefColumnName"] = "ID_tblBimStkLs";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimStkLsBimAuBtPos_tblBimAuBauTeBimPos";
            drRef["ColumnName"] = "tblBimAuBauTeBimPos_ID";
            drRef["RefTableName"] = "tblBimAuBauTeBimPos";
            drRef["RefColumnName"] = "ID_tblBimAuBauTeBimPos";
            ds.Tables["Ref"].Rows.Add(drRef);

            return ds;
        }

    }
}
