using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo 
{
    /// <summary>
    /// Static description of tblBimRechnungenLvPos. Each position belongs to exactly one
    /// tblBimAuBauTe row and carries an optional quantity, price and remark.
    /// </summary>
    public static class chk_tblBimRechnungenLvPos
    {

        /// <summary>
        /// Must match the RefTableName of the single Ref row in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblBimAuBauTe" };

        /// <summary>
        /// Placeholder name for aufGw filtering. The query methods here do not add it to the SQL.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Retrieves a SQL query string to select specific columns from the tblBimRechnungenLvPos table.
        /// </summary>
        /// <param name="addAufGwWhere">Determines whether to include a WHERE clause for aufGw filtering. Currently not implemented.</param>
        /// <param name="param">Reserved for future query parameters. Currently not implemented.</param>
        /// <returns>A string containing the SQL query for selecting the specified columns from the tblBimRechnungenLvPos table.</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Produces "Select tblBimRechnungenLvPos.ID_BimReLvPos, …,
            // tblBimRechnungenLvPos.Bemerkung from tblBimRechnungenLvPos ". That is six columns,
            // in the order they were added, ending with a trailing space.
            String strSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            // Fallback used only when the definition has no Col table. It yields "Select
            // tblBimRechnungenLvPos.*".
            List<string> listUseCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) {
                listUseCols = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) {
                    string sCN = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps the first occurrence of each column name, so a repeated definition row
                    // does not create a duplicate select column.
                    if (!listUseCols.Contains(sCN)) {
                        listUseCols.Add(sCN);
                    }
                }
            }

            strSqlQuery = "Select tblBimRechnungenLvPos." + String.Join
                            (", tblBimRechnungenLvPos.", listUseCols);

            strSqlQuery = strSqlQuery ?? "";
            strSqlQuery = strSqlQuery + " from tblBimRechnungenLvPos ";
            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// Retrieves an alternate SQL query string to select specific columns from the tblBimRechnungenLvPos table.
        /// </summary>
        /// <param name="addAufGwWhere">Determines whether to include a WHERE clause for aufGw filtering. Currently not implemented.</param>
        /// <param name="param">Reserved for future query parameters. Currently not implemented.</param>
        /// <returns>A string containing the alternate SQL query for selecting the specified columns from the tblBimRechnungenLvPos table.</returns>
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

            strSqlQuery = "Select tblBimRechnungenLvPos." + String.Join
                            (", tblBimRechnungenLvPos.", listUseCols);

            strSqlQuery = strSqlQuery ?? "";
            strSqlQuery = strSqlQuery + " from tblBimRechnungenLvPos ";
            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// Retrieves the table definition for tblBimRechnungenLvPos, including its columns and references.
        /// </summary>
        /// <returns>A DataSet containing the table definition for tblBimRechnungenLvPos.</returns>
        public static DataSet fktGetTableDef()
        {
            // Relies on zClassDsEmptyTableDef providing the "Tab", "Col" and "Ref" tables.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drTab;
            drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblBimRechnungenLvPos";
            // The Tab row must be added before ID_Tables is copied into the column and reference
            // rows below.
            ds.Tables["Tab"].Rows.Add(drTab);

            DataRow drColumn;

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_BimReLvPos";
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblBimRechnungenLvPos";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            // Identity seed 918000000 with step 1.
            drColumn["AutoIncStart"] = 918000000;
            drColumn["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "tblBimAuBauTe_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            // Not nullable, so every position must name its tblBimAuBauTe row.
            drColumn["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Menge";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            // A length of 0 is used for FLOAT columns, which carry no declared length here.
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Preis";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Bemerkung";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            // Remarks hold at most 200 characters.
            drColumn["ColumnLength"] = 200;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);


            DataRow drRef;

            // Links tblBimAuBauTe_ID to ID_tblBimAuBauTe.
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimRechnungenLvPos_tblBimAuBauTe";
            drRef["ColumnName"] = "tblBimAuBauTe_ID";
            drRef["RefTableName"] = "tblBimAuBauTe";
            drRef["RefColumnName"] = "ID_tblBimAuBauTe";
            ds.Tables["Ref"].Rows.Add(drRef);

            return ds;
        }

    }
}
