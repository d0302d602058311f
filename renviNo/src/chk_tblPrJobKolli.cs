/*
 * Describes the tblPrJobKolli table in memory and turns that description into a SELECT statement.
 * fktGetTableDef fills a fresh DataSet with one Tab row, four Col rows and two Ref rows.
 * fktGetSqlQuery and fktGetAlternateSqlQuery each call it anew, read the ColumnName values from
 * Col and join them into a column list qualified with the table name. Apart from the public static
 * fields, no state is shared between calls, so each query build works on its own copy of the
 * definition.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
    public static class chk_tblPrJobKolli
    {
        /// <summary>
        /// Holds the same table names as the RefTableName values of the two Ref rows built in
        /// fktGetTableDef, in alphabetical order.
        /// </summary>
        static public System.Collections.Generic.List<String> eeListReferenceTables = new System.Collections.Generic.List<String>(new string[]{"tblKolli","tblPrJob"});
        static public string eeAufGwPlaceholder = ("@AufGwID");
        /// <summary>
        /// Both start as null and the class never assigns them, so any value they hold is set from
        /// outside this class.
        /// </summary>
        static public System.String eeTableNameUserDescription = null;
        static public System.String eeColumnDefinition = null;
        #region "fktGetSqlQuery"
        /// <summary>
        /// Derives the column list from a freshly built definition rather than from a fixed string;
        /// for the current definition the result is "Select tblPrJobKolli.PrJob_ID,
        /// tblPrJobKolli.Kolli_ID, tblPrJobKolli.AnzGedruckt, tblPrJobKolli.AnzFehldruck from
        /// tblPrJobKolli ", ending in a space.
        /// </summary>
        static public System.String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string query = "";
            System.Data.DataSet tableDef = fktGetTableDef();
            // "*" is the fallback when the definition has no Col table, which yields "Select
            // tblPrJobKolli.*" before the from clause.
            System.Collections.Generic.List<string> lstColumns = new System.Collections.Generic.List<string>(new string[] { "*" });

            if (tableDef.Tables.Contains("Col"))
            {
                lstColumns = new System.Collections.Generic.List<string>();
                // Rows are read in insertion order, so the SELECT lists the columns in the order
                // fktGetTableDef adds them.
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name that appears twice in Col is listed once, at its first position; for
                    // example PrJob_ID, Kolli_ID, PrJob_ID would give two columns.
                    if (!lstColumns.Contains(col))
                        lstColumns.Add(col);
                }
            }
            // Join puts the prefix only between items, so the leading "tblPrJobKolli." qualifies
            // the first column; an empty list would leave a bare "Select tblPrJobKolli.".
            query = "Select tblPrJobKolli." + String.Join(", tblPrJobKolli.", lstColumns);
            {
                var withBlock = query;
                if ((withBlock != null))
                    query = withBlock;
                else
                    query = "";
            }
            query = query + " from tblPrJobKolli ";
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
        /// Runs the same steps as fktGetSqlQuery, so for the current definition both return
        /// identical text.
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
            query = "Select tblPrJobKolli." + String.Join(", tblPrJobKolli.", lstColumns);
            {
                var withBlock = query;
                if ((withBlock != null))
                    query = withBlock;
                else
                    query = "";
            }
            query = query + " from tblPrJobKolli ";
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
        /// Builds a new definition on each call: one Tab row naming the table, a Col row per column
        /// with type, length, nullability and key data, and a Ref row per foreign key.
        /// </summary>
        static public System.Data.DataSet fktGetTableDef()
        {
            // Tab, Col and Ref are fetched from this DataSet by name; the DataTableCollection
            // indexer returns null for a missing name, so all three must exist here.
            System.Data.DataSet tableDef = new zClassDsEmptyTableDef();
            System.Data.DataRow row;
            System.Data.DataRow tabRow;

            row = tableDef.Tables["Tab"].NewRow();
            row["TableName"] = "tblPrJobKolli";
            tableDef.Tables["Tab"].Rows.Add(row);
            // Kept so the Col and Ref rows can copy its ID_Tables; the value is read after the row
            // is added to Tab, so they get whatever that column holds at that point.
            tabRow = row;

            row = tableDef.Tables["Col"].NewRow();
            row["ColumnName"] = "PrJob_ID";
            // PrJob_ID and Kolli_ID both carry isPK "True" and the same PKname, so together they
            // make up one two-column key; the flags are stored as the strings "True" and "False".
            row["isPK"] = "True";
            row["PKname"] = "PK_tblPrJobKolli_1";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = tabRow["ID_Tables"];
            // The INT column carries a length of 10, while the UNIQUEIDENTIFIER and SMALLINT
            // columns carry 0.
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(row);

            row = tableDef.Tables["Col"].NewRow();
            row["ColumnName"] = "Kolli_ID";
            row["isPK"] = "True";
            row["PKname"] = "PK_tblPrJobKolli_1";
            row["ColumnType"] = "UNIQUEIDENTIFIER";
            row["Tables_ID"] = tabRow["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(row);

            // The two counter columns have no key data and allow nulls.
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

            // Each Ref row ties a column of this table to a column of the referenced table:
            // Kolli_ID to tblKolli.ID_Kolli here, PrJob_ID to tblPrJob.ID_PrJob in the next row.
            row = tableDef.Tables["Ref"].NewRow();
            row["Tables_ID"] = tabRow["ID_Tables"];
            row["ConstraintName"] = "FK_tblPrJobKolli_tblKolli";
            row["ColumnName"] = "Kolli_ID";
            row["RefTableName"] = "tblKolli";
            row["RefColumnName"] = "ID_Kolli";
            tableDef.Tables["Ref"].Rows.Add(row);

            row = tableDef.Tables["Ref"].NewRow();
            row["Tables_ID"] = tabRow["ID_Tables"];
            row["ConstraintName"] = "FK_tblPrJobKolli_tblPrJob";
            row["ColumnName"] = "PrJob_ID";
            row["RefTableName"] = "tblPrJob";
            row["RefColumnName"] = "ID_PrJob";
            tableDef.Tables["Ref"].Rows.Add(row);

            // AcceptChanges is not called, so every added row is still in the Added state when the
            // caller receives the DataSet.
            return tableDef;
        }
        #endregion

    }
    
}
