/*
 * Describes the tblPrJobLaArt table in memory and builds a SELECT statement from that description.
 * fktGetTableDef fills a new DataSet with one Tab row and two Col rows and adds no Ref rows. Both
 * query methods call it on every use, collect the ColumnName values in order and prefix each one
 * with the table name, so the returned text always matches the definition at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
    public static class chk_tblPrJobLaArt
    {
        /// <summary>
        /// Holds a single empty entry, and fktGetTableDef adds no Ref rows for this table.
        /// </summary>
        static public System.Collections.Generic.List<String> eeListReferenceTables = new System.Collections.Generic.List<String>(new string[]{""});
        static public string eeAufGwPlaceholder = ("@AufGwID");
        static public System.String eeTableNameUserDescription = null;
        static public System.String eeColumnDefinition = null;
        #region "fktGetSqlQuery"
        /// <summary>
        /// For the current definition this returns "Select tblPrJobLaArt.ID_PJLaA,
        /// tblPrJobLaArt.Bezeichnung from tblPrJobLaArt ", ending in a space.
        /// </summary>
        static public System.String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string query = "";
            System.Data.DataSet tableDef = fktGetTableDef();
            // Used only when the definition lacks a Col table, giving "Select tblPrJobLaArt.*".
            System.Collections.Generic.List<string> lstColumns = new System.Collections.Generic.List<string>(new string[] { "*" });

            if (tableDef.Tables.Contains("Col"))
            {
                lstColumns = new System.Collections.Generic.List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps only the first occurrence of a repeated column name, so the order of
                    // the first appearances is preserved.
                    if (!lstColumns.Contains(col))
                        lstColumns.Add(col);
                }
            }
            // The leading "tblPrJobLaArt." qualifies the first name, and the Join separator
            // qualifies each later one.
            query = "Select tblPrJobLaArt." + String.Join(", tblPrJobLaArt.", lstColumns);
            {
                var withBlock = query;
                if ((withBlock != null))
                    query = withBlock;
                else
                    query = "";
            }
            query = query + " from tblPrJobLaArt ";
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
        /// Follows exactly the steps of fktGetSqlQuery, so both methods return the same string.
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
            query = "Select tblPrJobLaArt." + String.Join(", tblPrJobLaArt.", lstColumns);
            {
                var withBlock = query;
                if ((withBlock != null))
                    query = withBlock;
                else
                    query = "";
            }
            query = query + " from tblPrJobLaArt ";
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
        /// Creates a fresh DataSet on each call, so a caller may change the returned rows without
        /// affecting later calls.
        /// </summary>
        static public System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet tableDef = new zClassDsEmptyTableDef();
            System.Data.DataRow row;
            System.Data.DataRow tabRow;

            row = tableDef.Tables["Tab"].NewRow();
            row["TableName"] = "tblPrJobLaArt";
            tableDef.Tables["Tab"].Rows.Add(row);
            // The Col rows copy ID_Tables from this row after it has been added to Tab, linking
            // each column to the table.
            tabRow = row;

            row = tableDef.Tables["Col"].NewRow();
            row["ColumnName"] = "ID_PJLaA";
            // ID_PJLaA is the only column with isPK set, so the key has a single column.
            row["isPK"] = "True";
            row["PKname"] = "PK_tblPrJobLaArt";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = tabRow["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            // Only this column carries AutoIncStart and AutoInc, with a step of 1.
            row["AutoIncStart"] = 104000000;
            row["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(row);

            row = tableDef.Tables["Col"].NewRow();
            row["ColumnName"] = "Bezeichnung";
            // Bezeichnung is the one VARCHAR column, limited to 50 and not nullable, so every row
            // needs a value for it.
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = tabRow["ID_Tables"];
            row["ColumnLength"] = 50;
            row["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(row);

            // AcceptChanges is not called, so the returned rows are still in the Added state.
            return tableDef;
        }
        #endregion

    }
    
}
