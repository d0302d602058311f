/*
 * Describes the button table tblWinClButto in a DataSet and turns that description into SELECT
 * statements. fktGetTableDef fills a new zClassDsEmptyTableDef with one table row, one row per
 * column and one foreign-key row. Both query builders call it first and read the ColumnName values
 * from its Col table, so the selected columns follow the definition. fktGetSqlQuery adds the menu
 * tab and group headers through a chain of left joins, while fktGetAlternateSqlQuery selects only
 * the table's own columns. The static ee fields name the referenced table and the placeholder used
 * when the table is exported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

//13.11.2020
// 28.06.2022 Abfrage zu tblWinClMTabsGrupp
//01.12.2022 Access Kompatibilität


namespace renviNo
{
    /// <summary>
    /// Stellt die Klasse für die Tabelle der Button zu Verfügung
    /// </summary>
    public static class chk_tblWinClButto
    {

        /// <summary>
        /// Funktion liefert den SqlQuery zur Tabelle tblWinClButto
        /// </summary>
        /// <param name="addAufGwWhere">Parameter entfällt in dieser Tabelle. Kann ruhig leer gelassen werden.</param>
        /// <param name="param">Optionale Parameter.</param>
        /// <returns>SqlQuery</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string query;
            // The definition is rebuilt on every call, so a column added in fktGetTableDef shows
            // up in the query without further changes.
            System.Data.DataSet ds = fktGetTableDef();
            // The star is kept only when the DataSet has no Col table; otherwise the list is
            // replaced by the defined names.
            List<string> cols = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                cols = new List<string>();
                // Names are taken in row order, so the SELECT lists the columns in the order
                // fktGetTableDef adds them.
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string strColName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(strColName)) cols.Add(strColName); //Doppelte Spalten vermeiden.
                }
            }
            //28.06.2020 as MenueTab und as Gruppe ergänzt
            //Änderung in Prozedur: "strWinClButtons" auch Änderung in Db LocalDB
            query = "Select tblWinClButto." + string.Join(", tblWinClButto.", cols);
            // The columns are prefixed with the table name, so the six defined columns read Select
            // tblWinClButto.ID_WcBut, tblWinClButto.Buttontext, … tblWinClButto.isLargeButton. The
            // two joined headers are then exposed under the aliases MenueTab and Gruppe.
            query = query + " ,tblWinClMTabs.Header as MenueTab " + " ,tblWinClGrupp.Header as Gruppe ";

            query = query + " from tblWinClButto ";
            // The left joins keep buttons that belong to no group or no tab, and MenueTab and
            // Gruppe are then null. A button linked to two groups, or a group shown on two tabs,
            // yields one row per combination. The chain runs button, group link, group, tab link,
            // tab, so each join relies on the one before it.
            query = query + "left join tblWinClGruppButto on tblWinClButto.ID_WcBut = tblWinClGruppButto.WcBut_ID " +
                                " left join tblWinClGrupp on ID_WcGru = WcGru_ID " +
                                " left join tblWinClMTabsGrupp on ID_WcGru = tblWinClMTabsGrupp.WcGru_ID " +
                                " left join tblWinClMTabs on ID_WcTab = WcTab_ID " +
                                "";

            return query;
        }

        /// <summary>
        /// Funktion liefert einen alternativen DB-Spezifischen Sql-Query zur Tabelle tblWinClButto
        /// </summary>
        /// <param name="addAufGwWhere">Parameter entfällt in dieser Tabelle. Kann ruhig leer gelassen werden.</param>
        /// <param name="param">Optionale Parameter.</param>
        /// <returns>SqlQuery</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // tblWinClButto

            string query;
            // Same column collection as in fktGetSqlQuery, but the result below has no joins and
            // no extra aliases.
            System.Data.DataSet ds = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string strColName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(strColName)) cols.Add(strColName); //Doppelte Spalten vermeiden.
                }
            }
            query = "Select tblWinClButto." + string.Join(", tblWinClButto.", cols);
            query = query + " from tblWinClButto " + ""
                                + "";
            return query;
        }

        /// <summary>
        /// Funktion zum Abruf der Tabellenkonstruktion der Tabelle tblWinClButto
        /// </summary>
        /// <returns>Tabellenkonstruktion</returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            // tblWinClButto
            System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();
            // The Tab row is added before its ID_Tables value is copied into each column and
            // reference row, so all of them carry the value that row holds once it is in the
            // table.
            DataRow drTab = dsTableDef.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblWinClButto";
            dsTableDef.Tables["Tab"].Rows.Add(drTab);
            DataRow drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_WcBut";
            // The flags isPK and isNullable are stored as the strings True or False, not as
            // booleans.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWinClButto";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";

            // The key column is described as auto-increment, starting at 334000000 with a step of
            // 1.
            drCol["AutoIncStart"] = 334000000;
            drCol["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Buttontext";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WinFr_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SmallIcon";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "LargeIcon";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "isLargeButton";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // Logisch 0 entspricht hex 00, logisch 1 entspricht hex 01.
            drCol["DefaultValue"] = "((0))";
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            // The single foreign key ties WinFr_ID to tblWinClFront.ID_WinFr;
            // eeListReferenceTables names the same table.
            DataRow drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWinClButto_tblWinClFront";
            drRef["ColumnName"] = "WinFr_ID";
            drRef["RefTableName"] = "tblWinClFront";
            drRef["RefColumnName"] = "ID_WinFr";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

            return dsTableDef;
        }
        #region EE Ganz ans Ende der Klasse setzen EE
        /// <summary>
        /// Dynamische Liste beim Sql-Export der Tabelle vorhandene, referenzierte Tabellen
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>{"tblWinClFront"};
        /// <summary>
        /// Dynamischer Platzhalter im Sql-Export der Tabelle. Zu ersetzen mit einer Konstanten ID.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null ;
        public static string eeColumnDefinition = null;
        #endregion EE

    }
}
