using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo 
{
    /// <summary>
    /// Static description of tblBimRechnungenPos. Each position belongs to exactly one
    /// tblBimRchngBimPos row and carries an optional quantity, price and remark.
    /// </summary>
    public static class chk_tblBimRechnungenPos
    {

        /// <summary>
        /// Must match the RefTableName of the Ref row in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblBimRchngBimPos" };

        /// <summary>
        /// Placeholder name for aufGw filtering. The query methods here do not insert it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Retrieves a SQL query string to select specific columns from the tblBimRechnungenPos table.
        /// </summary>
        /// <param name="addAufGwWhere">Determines whether to include a WHERE clause for aufGw filtering. Currently not implemented.</param>
        /// <param name="param">Reserved for future query parameters. Currently not implemented.</param>
        /// <returns>A string containing the SQL query for selecting the specified columns from the tblBimRechnungenPos table.</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Produces "Select tblBimRechnungenPos.ID_BimRePos,
            // tblBimRechnungenPos.tblBimRchngBimPos_ID, …Menge, …Preis, …Bemerkung from
            // tblBimRechnungenPos ", with no WHERE clause.
            String strSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            // When no Col table exists, the query falls back to "Select tblBimRechnungenPos.*".
            List<string> listUseCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) {
                listUseCols = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) {
                    string sCN = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names are skipped and the first position is kept, so the column
                    // order equals the order of the Col rows.
                    if (!listUseCols.Contains(sCN)) {
                        listUseCols.Add(sCN);
                    }
                }
            }

            strSqlQuery = "Select tblBimRechnungenPos." + String.Join
                            (", tblBimRechnungenPos.", listUseCols);

            strSqlQuery = strSqlQuery ?? "";
            strSqlQuery = strSqlQuery + " from tblBimRechnungenPos ";
            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// Retrieves an alternate SQL query string to select specific columns from the tblBimRechnungenPos table.
        /// </summary>
        /// <param name="addAufGwWhere">Determines whether to include a WHERE clause for aufGw filtering. Currently not implemented.</param>
        /// <param name="param">Reserved for future query parameters. Currently not implemented.</param>
        /// <returns>A string containing the alternate SQL query for selecting the specified columns from the tblBimRechnungenPos table.</returns>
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

            strSqlQuery = "Select tblBimRechnungenPos." + String.Join
                            (", tblBimRechnungenPos.", listUseCols);

            strSqlQuery = strSqlQuery ?? "";
            strSqlQuery = strSqlQuery + " from tblBimRechnungenPos ";
            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// Retrieves the table definition for tblBimRechnungenPos, including its columns and references.
        /// </summary>
        /// <returns>A DataSet containing the table definition for tblBimRechnungenPos.</returns>
        public static DataSet fktGetTableDef()
        {
            // Needs the "Tab", "Col" and "Ref" tables from zClassDsEmptyTableDef.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drTab;
            drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblBimRechnungenPos";
            // Added first so that ID_Tables can be copied into the rows that follow.
            ds.Tables["Tab"].Rows.Add(drTab);

            DataRow drColumn;

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_BimRePos";
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblBimRechnungenPos";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            // Identity seed 917000000 with step 1. The keys of each table in this group start at a
            // different seed.
            drColumn["AutoIncStart"] = 917000000;
            drColumn["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "tblBimRchngBimPos_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            // Required, so every position must name its tblBimRchngBimPos row.
            drColumn["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Menge";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            // Length 0 stands for FLOAT, which has no declared length.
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
            drColumn["ColumnLength"] = 200;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);


            DataRow drRef;

            // Links tblBimRchngBimPos_ID to ID_tblBimRchngBimPos.
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimRechnungenPos_tblBimRchngBimPos";
            drRef["ColumnName"] = "tblBimRchngBimPos_ID";
            drRef["RefTableName"] = "tblBimRchngBimPos";
            drRef["RefColumnName"] = "ID_tblBimRchngBimPos";
            ds.Tables["Ref"].Rows.Add(drRef);

            return ds;
        }

    }
}
