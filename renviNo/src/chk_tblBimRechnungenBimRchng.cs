using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo 
{
    /// <summary>
    /// Static description of tblBimRechnungenBimRchng, a link table that joins tblBimRchng rows to
    /// tblBimRechnungen rows. All members are static, so every caller shares the same field values.
    /// </summary>
    public static class chk_tblBimRechnungenBimRchng
    {

        /// <summary>
        /// Lists the tables this one points to. It matches the RefTableName values in the two Ref
        /// rows of fktGetTableDef, so change both places together.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblBimRchng", "tblBimRechnungen" };

        /// <summary>
        /// Named parameter that callers can bind when they filter by aufGw. The query methods in
        /// this class never put it into the SQL they return.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Retrieves a SQL query string to select specific columns from the tblBimRechnungenBimRchng table.
        /// </summary>
        /// <param name="addAufGwWhere">Determines whether to include a WHERE clause for aufGw filtering. Currently not implemented.</param>
        /// <param name="param">Reserved for future query parameters. Currently not implemented.</param>
        /// <returns>A string containing the SQL query for selecting the specified columns from the tblBimRechnungenBimRchng table.</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the select from the column definitions. For this table the result is "Select
            // tblBimRechnungenBimRchng.ID_BimReBimRchng, tblBimRechnungenBimRchng.tblBimRchng_ID,
            // tblBimRechnungenBimRchng.tblBimRechnungen_ID from tblBimRechnungenBimRchng ", with a
            // trailing space and no WHERE clause.
            String strSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            // "*" is the fallback when the definition has no Col table. It then gives "Select
            // tblBimRechnungenBimRchng.*".
            List<string> listUseCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) {
                listUseCols = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) {
                    string sCN = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Drops duplicate column names and keeps the first one, so the query never
                    // selects the same column twice. Column order follows the order in which the
                    // Col rows were added.
                    if (!listUseCols.Contains(sCN)) {
                        listUseCols.Add(sCN);
                    }
                }
            }

            // Join puts the table prefix before every column after the first. The literal before
            // the join supplies the prefix for the first column.
            strSqlQuery = "Select tblBimRechnungenBimRchng." + String.Join
                            (", tblBimRechnungenBimRchng.", listUseCols);

            strSqlQuery = strSqlQuery ?? "";
            strSqlQuery = strSqlQuery + " from tblBimRechnungenBimRchng ";
            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// Retrieves an alternate SQL query string to select specific columns from the tblBimRechnungenBimRchng table.
        /// </summary>
        /// <param name="addAufGwWhere">Determines whether to include a WHERE clause for aufGw filtering. Currently not implemented.</param>
        /// <param name="param">Reserved for future query parameters. Currently not implemented.</param>
        /// <returns>A string containing the alternate SQL query for selecting the specified columns from the tblBimRechnungenBimRchng table.</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same string as fktGetSqlQuery from the same definition.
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

            strSqlQuery = "Select tblBimRechnungenBimRchng." + String.Join
                            (", tblBimRechnungenBimRchng.", listUseCols);

            strSqlQuery = strSqlQuery ?? "";
            strSqlQuery = strSqlQuery + " from tblBimRechnungenBimRchng ";
            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// Retrieves the table definition for tblBimRechnungenBimRchng, including its columns and references.
        /// </summary>
        /// <returns>A DataSet containing the table definition for tblBimRechnungenBimRchng.</returns>
        public static DataSet fktGetTableDef()
        {
            // The code expects zClassDsEmptyTableDef to hold the tables "Tab", "Col" and "Ref".
            // Indexing a missing table returns null and throws on NewRow.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drTab;
            drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblBimRechnungenBimRchng";
            // The Tab row is added before ID_Tables is read. Every Col and Ref row then copies
            // whatever ID_Tables holds at that point.
            ds.Tables["Tab"].Rows.Add(drTab);

            DataRow drColumn;

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_BimReBimRchng";
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblBimRechnungenBimRchng";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            // Sets the identity seed and step for the key. New keys would start at 916000000 and
            // rise by 1.
            drColumn["AutoIncStart"] = 916000000;
            drColumn["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            // Both foreign keys are nullable, so a link row can exist with either side missing.
            drColumn["ColumnName"] = "tblBimRchng_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "tblBimRechnungen_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);


            DataRow drRef;

            // Each Ref row ties a local column to the key of another table. Its ColumnName must
            // match a ColumnName in the Col rows above.
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimRechnungenBimRchng_tblBimRchng";
            drRef["ColumnName"] = "tblBimRchng_ID";
            drRef["RefTableName"] = "tblBimRchng";
            drRef["RefColumnName"] = "ID_tblBimRchng";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimRechnungenBimRchng_tblBimRechnungen";
            drRef["ColumnName"] = "tblBimRechnungen_ID";
            drRef["RefTableName"] = "tblBimRechnungen";
            drRef["RefColumnName"] = "ID_BimRechnungen";
            ds.Tables["Ref"].Rows.Add(drRef);

            return ds;
        }

    }
}
