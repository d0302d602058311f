/*
 * Models the tblPrJobLagPl table as rows in a DataSet and builds a SELECT statement from them.
 * fktGetTableDef produces one Tab row, four Col rows and two Ref rows on each call. fktGetSqlQuery
 * and fktGetAlternateSqlQuery rebuild that definition every time, take the column names in
 * insertion order and join them, each prefixed with the table name. Only the public static fields
 * persist between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
    public static class chk_tblPrJobLagPl
    {
        /// <summary>
        /// Lists the same two tables that the Ref rows in fktGetTableDef reference, tblLagPl and
        /// tblPrJob, sorted by name.
        /// </summary>
        static public System.Collections.Generic.List<String> eeListReferenceTables = new System.Collections.Generic.List<String>(new string[]{"tblLagPl","tblPrJob"});
        static public string eeAufGwPlaceholder = ("@AufGwID");
        /// <summary>
        /// Both start as null and are never assigned in this class, so any value they hold comes
        /// from elsewhere.
        /// </summary>
        static public System.String eeTableNameUserDescription = null;
        static public System.String eeColumnDefinition = null;
        #region "fktGetSqlQuery"
        /// <summary>
        /// The output follows the Col rows; for the current definition it is "Select
        /// tblPrJobLagPl.PrJob_ID, tblPrJobLagPl.LagPl_ID, tblPrJobLagPl.AnzGedruckt,
        /// tblPrJobLagPl.AnzFehldruck from tblPrJobLagPl " with a trailing space.
        /// </summary>
        static public System.String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string query = "";
            System.Data.DataSet tableDef = fktGetTableDef();
            // Stays "*" only if the definition has no Col table, which makes the statement "Select
            // tblPrJobLagPl.*" plus the from clause.
            System.Collections.Generic.List<string> lstColumns = new System.Collections.Generic.List<string>(new string[] { "*" });

            if (tableDef.Tables.Contains("Col"))
            {
                lstColumns = new System.Collections.Generic.List<string>();
                // Walks the Col rows in the order they were added, which fixes the column order of
                // the SELECT.
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips a name already collected, so a repeated column is selected once, at
                    // its first position.
                    if (!lstColumns.Contains(col))
                        lstColumns.Add(col);
                }
            }
            // Join inserts ", tblPrJobLagPl." only between names, and the literal before it
            // qualifies the first; with zero names the text ends after the table prefix.
            query = "Select tblPrJobLagPl." + String.Join(", tblPrJobLagPl.", lstColumns);
            {
                var withBlock = query;
                if ((withBlock != null))
                    query = withBlock;
                else
                    query = "";
            }
            query = query + " from tblPrJobLagPl ";
            {
                var withBlock1 = query;
                if ((withBlock1 != null))
                    query = withBlock1;
                else
                    query = "";
            }
            return query;
        }
        #endregion
        #region AlternateQuery
        /// <summary>
        /// Executes the same steps as fktGetSqlQuery and returns the same text for the current
        /// definition.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string query = "";
            System.Data.DataSet tableDef = fktGetTableDef();
            System.Collections.Generic.List<string> lstColumns = new System.Collections.Generic.List<string>(new string[] { "*" });

            if (tableDef.Tables.Contains("Col"))
            {
                lstColumns = new System.Collections.Generic.List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstColumns.Contains(col))
                        lstColumns.Add(col);
                }
            }
            query = "Select tblPrJobLagPl." + String.Join(", tblPrJobLagPl.", lstColumns);
            {
                var withBlock = query;
                if ((withBlock != null))
                    query = withBlock;
                else
                    query = "";
            }
            query = query + " from tblPrJobLagPl ";
            {
                var withBlock1 = query;
                if ((withBlock1 != null))
                    query = withBlock1;
                else
                    query = "";
            }
            return query;
        }
        #endregion
        #region"fktGetTableDef"
        /// <summary>
        /// Each call returns a new definition: the Tab row names the table, each Col row gives a
        /// column's type, length, nullability and key membership, and each Ref row describes one
        /// foreign key.
        /// </summary>
        static public System.Data.DataSet fktGetTableDef()
        {
            // The Tab, Col and Ref tables are looked up by name and must exist in this DataSet,
            // since a missing name gives null from the indexer.
            System.Data.DataSet tableDef = new zClassDsEmptyTableDef();
            System.Data.DataRow row;
            System.Data.DataRow tabRow;

            row = tableDef.Tables["Tab"].NewRow();
            row["TableName"] = "tblPrJobLagPl";
            tableDef.Tables["Tab"].Rows.Add(row);
            // The Col and Ref rows copy ID_Tables from this row, reading it after the row has
            // joined Tab.
            tabRow = row;

            row = tableDef.Tables["Col"].NewRow();
            row["ColumnName"] = "PrJob_ID";
            // PrJob_ID and LagPl_ID share the same PKname and both carry isPK "True", so the key
            // spans two columns; flags are stored as strings.
            row["isPK"] = "True";
            row["PKname"] = "PK_tblPrJobLagPl";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = tabRow["ID_Tables"];
            // Both key columns are INT with a length of 10, while the SMALLINT counters below
            // carry 0.
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(row);

            row = tableDef.Tables["Col"].NewRow();
            row["ColumnName"] = "LagPl_ID";
            row["isPK"] = "True";
            row["PKname"] = "PK_tblPrJobLagPl";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = tabRow["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(row);

            // The two counter columns are outside the key and allow nulls.
            row = tableDef.Tables["Col"].NewRow();
            row["ColumnName"] = "AnzGedruckt";
            row["ColumnType"] = "SMALLINT";
            row["Tables_ID"] = tabRow["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(row);

            row = tableDef.Tables["Col"].NewRow();
            row["ColumnName"] = "AnzFehldruck";
            row["ColumnType"] = "SMALLINT";
            row["Tables_ID"] = tabRow["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(row);

            // Links LagPl_ID to tblLagPl.ID_LagPl; the next Ref row links PrJob_ID to
            // tblPrJob.ID_PrJob.
            row = tableDef.Tables["Ref"].NewRow();
            row["Tables_ID"] = tabRow["ID_Tables"];
            row["ConstraintName"] = "FK_tblPrJobLagPl_tblLagPl";
            row["ColumnName"] = "LagPl_ID";
            row["RefTableName"] = "tblLagPl";
            row["RefColumnName"] = "ID_LagPl";
            tableDef.Tables["Ref"].Rows.Add(row);

            row = tableDef.Tables["Ref"].NewRow();
            row["Tables_ID"] = tabRow["ID_Tables"];
            row["ConstraintName"] = "FK_tblPrJobLagPl_tblPrJob";
            row["ColumnName"] = "PrJob_ID";
            row["RefTableName"] = "tblPrJob";
            row["RefColumnName"] = "ID_PrJob";
            tableDef.Tables["Ref"].Rows.Add(row);

            // No AcceptChanges call is made, so all added rows are still in the Added state on
            // return.
            return tableDef;
        }
        #endregion

    }
    
}
