/*
 * Describes the table tblMeeRaume in code and builds from it a select statement, which by default
 * is filtered on one AufGw_ID. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row,
 * five Col rows and two Ref rows. Both query methods call it, list the ColumnName values, and
 * append a where clause built from eeAufGwPlaceholder when addAufGwWhere is true. The INT key
 * ID_MeRau is the column that tblMeePlanu links its MeRau_ID to.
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
    ///  Class zur Datenbank-Table tblMeeRaume
    /// </summary>
    public static class chk_tblMeeRaume
    {
        /// <summary>
		/// gibt den Sql-Query zum Ausgeben der Daten einer Table zurück.<br/>
		/// "Select tblMeeRaume.[Spalten] from tblMeeRaume where AufGw_ID = @AufGwID"
        /// </summary>
        /// <returns>String mit dem Sql-Querry</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";


            // The definition is rebuilt on every call, so the select list follows the five Col
            // rows below.
            DataSet TableDef = fktGetTableDef();

            // The star would only remain for a DataSet without a Col table. fktGetTableDef always
            // writes into Col, so this list is replaced.
            List<string> colNames = new List<string>() { "*" };
            if (TableDef.Tables.Contains("Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < TableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = TableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Names are taken once each, in the order of the Col rows.
                    if (!colNames.Contains(col)) colNames.Add(col);
                }
            }
            // With the columns below, the result is Select tblMeeRaume.ID_MeRau,
            // tblMeeRaume.Bezeichnung, tblMeeRaume.Ort, tblMeeRaume.AufGw_ID,
            // tblMeeRaume.Firma_ID.
            sqlQuery = "Select tblMeeRaume." + string.Join(", tblMeeRaume.", colNames);


            sqlQuery += " from tblMeeRaume ";
            // AufGw_ID is declared not nullable in this table, so with the filter on, every
            // returned row carries the bound value. The caller must supply the parameter under the
            // name that eeAufGwPlaceholder holds at call time, by default @AufGwID.
            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }
        /// <summary>
		/// gibt den Sql-Query zum Ausgeben der Daten einer Table zurück.<br/>
		/// "Select tblMeeRaume.[Spalten] from tblMeeRaume where AufGw_ID = @AufGwID"
        /// </summary>
        /// <returns>String mit dem Sql-Querry</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same string as fktGetSqlQuery, including the optional where clause.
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
            sqlQuery = "Select tblMeeRaume." + string.Join(", tblMeeRaume.", colNames);


            sqlQuery += " from tblMeeRaume ";
            // Passing false leaves only from tblMeeRaume with a trailing space, so the query then
            // selects every row.
            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }
        /// <summary>
		/// gibt die Definition der Table (Tab, Col, Ref) zurück.
        /// </summary>
        /// <returns>DataSet mit der Tabellendefinition</returns>
        public static DataSet fktGetTableDef()
        {

            // Each call creates a new DataSet, so a caller may change the returned rows without
            // affecting later results.
            DataSet TableDef = new zClassDsEmptyTableDef();
            DataRow tmpRow = TableDef.Tables["Tab"].NewRow();
            tmpRow["TableName"] = "tblMeeRaume";
            TableDef.Tables["Tab"].Rows.Add(tmpRow);

            DataRow tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "ID_MeRau";
            tmpRowCol["isPK"] = "TRUE";
            tmpRowCol["PKname"] = "PK_tblMeeRaume";
            tmpRowCol["ColumnType"] = "INT";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 10;
            tmpRowCol["isNullable"] = "FALSE";
            // ID_MeRau is the only column in these table definitions given AutoIncStart and
            // AutoInc, here 149000000 and 1. Every other Col row leaves both unset.
            tmpRowCol["AutoIncStart"] = 149000000;
            tmpRowCol["AutoInc"] = 1;
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            // Bezeichnung is required and allows a length of 200.
            tmpRowCol["ColumnName"] = "Bezeichnung";
            tmpRowCol["ColumnType"] = "VARCHAR";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 200;
            tmpRowCol["isNullable"] = "FALSE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "Ort";
            tmpRowCol["ColumnType"] = "VARCHAR";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            // Ort here allows 500, while the Ort column of tblMeePlanu allows 200.
            tmpRowCol["ColumnLength"] = 500;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "AufGw_ID";
            tmpRowCol["ColumnType"] = "INT";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 10;
            // AufGw_ID is required here, whereas the same column in tblMeePlanu may be NULL.
            tmpRowCol["isNullable"] = "FALSE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "Firma_ID";
            tmpRowCol["ColumnType"] = "INT";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 10;
            // Firma_ID may be NULL, so a row can leave its reference to tblFirma empty.
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            DataRow tmpRowRef = TableDef.Tables["Ref"].NewRow();
            tmpRowRef["Tables_ID"] = tmpRow["ID_Tables"];
            // The first reference links Firma_ID to tblFirma.ID_Firma.
            tmpRowRef["ConstraintName"] = "FK_tblFirma_tblMeeRaume";
            tmpRowRef["ColumnName"] = "Firma_ID";
            tmpRowRef["RefTableName"] = "tblFirma";
            tmpRowRef["RefColumnName"] = "ID_Firma";
            TableDef.Tables["Ref"].Rows.Add(tmpRowRef);
            // --------------------
            tmpRowRef = TableDef.Tables["Ref"].NewRow();
            tmpRowRef["Tables_ID"] = tmpRow["ID_Tables"];
            // The second reference links AufGw_ID to tblAuftrGwerk.ID_AufGw, the same target that
            // tblMeePlanu uses for its AufGw_ID.
            tmpRowRef["ConstraintName"] = "FK_tblAuftrGwerk_tblMeeRaume";
            tmpRowRef["ColumnName"] = "AufGw_ID";
            tmpRowRef["RefTableName"] = "tblAuftrGwerk";
            tmpRowRef["RefColumnName"] = "ID_AufGw";
            TableDef.Tables["Ref"].Rows.Add(tmpRowRef);
            // The two RefTableName values, tblFirma and then tblAuftrGwerk, match
            // eeListReferenceTables in the order the Ref rows were added.
            return TableDef;
        }

        /// <summary>
        /// Liste der referenzierten Tabellen
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblFirma", "tblAuftrGwerk" };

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
