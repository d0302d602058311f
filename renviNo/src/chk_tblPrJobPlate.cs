/*
 * Describes the tblPrJobPlate table as rows in a DataSet and builds a SELECT statement from those
 * rows. fktGetTableDef returns a fresh set with one Tab row, four Col rows and two Ref rows.
 * fktGetSqlQuery and fktGetAlternateSqlQuery each rebuild it, collect the column names in
 * insertion order and join them, each qualified with the table name. Only the public static fields
 * outlive a call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
    public static class chk_tblPrJobPlate
    {
        /// <summary>
        /// Holds the same two names as the RefTableName values of the Ref rows in fktGetTableDef,
        /// sorted by name.
        /// </summary>
        static public System.Collections.Generic.List<String> eeListReferenceTables = new System.Collections.Generic.List<String>(new string[]{"tblPlate","tblPrJob"});
        static public string eeAufGwPlaceholder = ("@AufGwID");
        /// <summary>
        /// Both start as null and the class itself never sets them.
        /// </summary>
        static public System.String eeTableNameUserDescription = null;
        static public System.String eeColumnDefinition = null;
        #region "fktGetSqlQuery"
        /// <summary>
        /// For the current definition this returns "Select tblPrJobPlate.PrJob_ID,
        /// tblPrJobPlate.Plate_ID, tblPrJobPlate.AnzGedruckt, tblPrJobPlate.AnzFehldruck from
        /// tblPrJobPlate ", ending in a space.
        /// </summary>
        static public System.String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string query = "";
            System.Data.DataSet tableDef = fktGetTableDef();
            // Left as "*" only when no Col table exists, giving "Select tblPrJobPlate.*" before
            // the from clause.
            System.Collections.Generic.List<string> lstColumns = new System.Collections.Generic.List<string>(new string[] { "*" });

            if (tableDef.Tables.Contains("Col"))
            {
                lstColumns = new System.Collections.Generic.List<string>();
                // Insertion order of the Col rows becomes the column order of the SELECT.
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Adds each name once, at the place it first appears, so a repeated Col row
                    // does not repeat a column.
                    if (!lstColumns.Contains(col))
                        lstColumns.Add(col);
                }
            }
            // The prefix goes only between names in Join, so the literal qualifies the first
            // column; an empty list leaves "Select tblPrJobPlate.".
            query = "Select tblPrJobPlate." + String.Join(", tblPrJobPlate.", lstColumns);
            {
                var withBlock = query;
                if ((withBlock != null))
                    query = withBlock;
                else
                    query = "";
            }
            query = query + " from tblPrJobPlate ";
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
        /// Takes the same steps as fktGetSqlQuery and returns the same string for the current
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
            query = "Select tblPrJobPlate." + String.Join(", tblPrJobPlate.", lstColumns);
            {
                var withBlock = query;
                if ((withBlock != null))
                    query = withBlock;
                else
                    query = "";
            }
            query = query + " from tblPrJobPlate ";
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
        /// Builds a new definition per call, with each Col and Ref row tied to the single Tab row
        /// through ID_Tables.
        /// </summary>
        static public System.Data.DataSet fktGetTableDef()
        {
            // The Tab, Col and Ref tables are looked up by name and must be present, because a
            // missing name yields null from the indexer.
            System.Data.DataSet tableDef = new zClassDsEmptyTableDef();
            System.Data.DataRow row;
            System.Data.DataRow tabRow;

            row = tableDef.Tables["Tab"].NewRow();
            row["TableName"] = "tblPrJobPlate";
            tableDef.Tables["Tab"].Rows.Add(row);
            // Referenced by every later row for its ID_Tables, which is read after the row is
            // added to Tab.
            tabRow = row;

            row = tableDef.Tables["Col"].NewRow();
            row["ColumnName"] = "PrJob_ID";
            // PrJob_ID and Plate_ID both carry isPK "True" and one shared PKname, so they form a
            // two-column key; flags are stored as strings.
            row["isPK"] = "True";
            row["PKname"] = "PK_tblPrJobPlate";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = tabRow["ID_Tables"];
            // The INT key has a length of 10, while the UNIQUEIDENTIFIER key and the SMALLINT
            // counters have 0.
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(row);

            row = tableDef.Tables["Col"].NewRow();
            row["ColumnName"] = "Plate_ID";
            row["isPK"] = "True";
            row["PKname"] = "PK_tblPrJobPlate";
            row["ColumnType"] = "UNIQUEIDENTIFIER";
            row["Tables_ID"] = tabRow["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(row);

            // The counter columns sit outside the key and allow nulls.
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

            // Links Plate_ID to tblPlate.ID_Plate; the following row links PrJob_ID to
            // tblPrJob.ID_PrJob.
            row = tableDef.Tables["Ref"].NewRow();
            row["Tables_ID"] = tabRow["ID_Tables"];
            row["ConstraintName"] = "FK_tblPrJobPlate_tblPlate";
            row["ColumnName"] = "Plate_ID";
            row["RefTableName"] = "tblPlate";
            row["RefColumnName"] = "ID_Plate";
            tableDef.Tables["Ref"].Rows.Add(row);

            row = tableDef.Tables["Ref"].NewRow();
            row["Tables_ID"] = tabRow["ID_Tables"];
            row["ConstraintName"] = "FK_tblPrJobPlate_tblPrJob";
            row["ColumnName"] = "PrJob_ID";
            row["RefTableName"] = "tblPrJob";
            row["RefColumnName"] = "ID_PrJob";
            tableDef.Tables["Ref"].Rows.Add(row);

            // Returned without AcceptChanges, so all added rows are still in the Added state.
            return tableDef;
        }
        #endregion

    }
    
}
