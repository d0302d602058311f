/*
 * Describes the table tblMeeKalender in code and builds a select statement from that description.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row and three Col rows: a
 * UNIQUEIDENTIFIER key and two VARCHAR columns. Both query methods call it and read the ColumnName
 * values back to form the column list. No Ref rows are added, and neither query method adds a
 * where clause. The static fields at the end are public and not readonly, so one value is shared
 * by every caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Collections.Generic;
using System.Reflection.Emit;
using System.Linq;
using System.Linq.Expressions;

namespace renviNo
{
    /// <summary>
    ///  Class zur Datenbank-Table tblMeeKalender
    /// </summary>
    public static class chk_tblMeeKalender
    {
        /// <summary>
		/// gibt den Sql-Query zum Ausgeben der Daten einer Table zurück.<br/>
		/// "Select tblMeeKalender.[Spalten] from tblMeeKalender"
        /// </summary>
        /// <returns>String mit dem Sql-Querry</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";


            // The definition is rebuilt on every call, so the column list always follows
            // fktGetTableDef as it stands.
            DataSet TableDef = fktGetTableDef();

            // The star is only a fallback for a DataSet without a Col table. fktGetTableDef writes
            // into Col through the indexer, so when it returns normally that table exists and this
            // list is replaced.
            List<string> colNames = new List<string>() { "*" };
            if (TableDef.Tables.Contains("Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < TableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = TableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Names keep their row order, and a repeated name is taken once, so a second
                    // Col row with an earlier name would not produce a duplicate select column.
                    if (!colNames.Contains(col)) colNames.Add(col);
                }
            }
            // Join puts the prefix before every name after the first, and the literal gives the
            // first name its prefix. With the three columns below, the result is Select
            // tblMeeKalender.ID_MeKal, tblMeeKalender.Name, tblMeeKalender.Beschreibung.
            sqlQuery = "Select tblMeeKalender." + string.Join(", tblMeeKalender.", colNames);


            // The returned string ends with from tblMeeKalender and a space, so a caller can
            // append a further clause directly.
            sqlQuery += " from tblMeeKalender ";

            return sqlQuery;
        }
        /// <summary>
		/// gibt den Sql-Query zum Ausgeben der Daten einer Table zurück.<br/>
		/// "Select tblMeeKalender.[Spalten] from tblMeeKalender"
        /// </summary>
        /// <returns>String mit dem Sql-Querry</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same string as fktGetSqlQuery, step for step.
            string sqlQuery = "";


            DataSet TableDef = fktGetTableDef();

            List<string> colNames = new List<string>() { "*" };
            if (TableDef.Tables.Contains("Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < TableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = TableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colNames.Contains(col)) colNames.Add(col);
                }
            }
            sqlQuery = "Select tblMeeKalender." + string.Join(", tblMeeKalender.", colNames);


            sqlQuery += " from tblMeeKalender ";

            return sqlQuery;
        }
        /// <summary>
		/// gibt die Definition der Table (Tab, Col) zurück.
        /// </summary>
        /// <returns>DataSet mit der Tabellendefinition</returns>
        public static DataSet fktGetTableDef()
        {

            // Each call creates a new DataSet, so a caller may change the returned rows without
            // affecting later results.
            DataSet TableDef = new zClassDsEmptyTableDef();
            DataRow tmpRow = TableDef.Tables["Tab"].NewRow();
            tmpRow["TableName"] = "tblMeeKalender";
            TableDef.Tables["Tab"].Rows.Add(tmpRow);

            DataRow tmpRowCol = TableDef.Tables["Col"].NewRow();
            // ID_MeKal is the only key column. tblMeePlanu links its MeKal_ID, also
            // UNIQUEIDENTIFIER, to this column.
            tmpRowCol["ColumnName"] = "ID_MeKal";
            tmpRowCol["isPK"] = "TRUE";
            tmpRowCol["PKname"] = "PK_tblMeeKalender";
            tmpRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            // Every Col row copies ID_Tables from the Tab row, which ties it to that single table
            // entry.
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 0;
            tmpRowCol["isNullable"] = "FALSE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "Name";
            tmpRowCol["ColumnType"] = "VARCHAR";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            // Name allows a length of 100 and Beschreibung 500, while the fixed-size key carries
            // 0.
            tmpRowCol["ColumnLength"] = 100;
            tmpRowCol["isNullable"] = "FALSE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "Beschreibung";
            tmpRowCol["ColumnType"] = "VARCHAR";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 500;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // The DataSet comes back with Tab and Col filled, and no rows have been added to Ref.
            return TableDef;
        }

        /// <summary>
        /// Liste der referenzierten Tabellen
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "" };

        /// <summary>
        /// Platzhalter für AufGw_ID
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Benutzerdefinierte Beschreibung der Tabelle (string, null möglich)
        /// </summary>
        public static string eeTableNameUserDescription = null;

        /// <summary>
        /// praktisch das "Create Table", string
        /// </summary>
        public static string eeColumnDefinition = null;
    }
}
