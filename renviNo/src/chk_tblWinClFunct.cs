/*
 * Describes the table tblWinClFunct in a DataSet and builds two SELECT statements from that
 * description. Each row points through WinFr_ID to a frontend in tblWinClFront, and both queries
 * left-join that table to show its Beschreibung as FrontEnd. fktGetSqlQuery also derives typ and
 * feType from the frontend's FrontEndTyp and looks up one button ID in tblWinClButto;
 * fktGetAlternateSqlQuery stops at FrontEnd. Both read their column list from fktGetTableDef, so
 * the definition drives the SELECT.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

//13.11.2020
// 02.12.2022 Access Kompatibilität


namespace renviNo
{
    /// <summary>
    /// Stellt die Klasse für die Tabelle der Frontend-Knöpfe im Hauptmenü zu Verfügung
    /// </summary>
    public static class chk_tblWinClFunct
    {

        /// <summary>
        /// Funktion liefert den SqlQuery zur Tabelle tblWinClFunct
        /// </summary>
        /// <param name="addAufGwWhere">Parameter entfällt in dieser Tabelle. Kann ruhig leer gelassen werden.</param>
        /// <param name="param">Optionale Parameter.</param>
        /// <returns>SqlQuery</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //27.02.2021 WcBut_ID ergänzt
            //24.03.2021 Feld typ + feType ergänzt.
            string query;
            // Names come from the Col rows in definition order, giving ID_WcFun, WinFr_ID,
            // Bezeichnung, Ort, Beschreibung. Only a DataSet without a Col table leaves the star
            // in place.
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
            // The names are prefixed with tblWinClFunct because tblWinClFront, joined below, also
            // has a Beschreibung column, and the bare name would be ambiguous.
            query = "Select tblWinClFunct." + string.Join(", tblWinClFunct.", cols);

            // These columns come from the joined frontend, so they are null for a row whose
            // WinFr_ID is null or has no match. typ and feType split FrontEndTyp at the first dot:
            // abc.def gives abc and def.
            query = query + " ,tblWinClFront.Beschreibung as FrontEnd "
                + " ,(select top 1 ID_WcBut from tblWinClButto where ID_WinFr = tblWinClButto.WinFr_ID) as WcBut_ID "
                + " ,REPLACE(SUBSTRING(tblWinClFront.FrontEndTyp,1,(CHARINDEX('.',tblWinClFront.FrontEndTyp))),'.','') as typ "
                + " ,SUBSTRING(tblWinClFront.FrontEndTyp,(CHARINDEX('.',tblWinClFront.FrontEndTyp)+1),100) as feType "
                + ""
                + "";
            query = query + " from tblWinClFunct ";
            // The outer join keeps every row of tblWinClFunct, including those without a frontend.
            // The unqualified ID_WinFr resolves to tblWinClFront and WinFr_ID to tblWinClFunct,
            // since each name exists in only one of the two tables.
            query = query
                            + " left outer join tblWinClFront on ID_WinFr = WinFr_ID "
                            + "" + "";
            return query;
        }

        /// <summary>
        /// Funktion liefert einen alternativen DB-Spezifischen Sql-Query zur Tabelle tblWinClFunct
        /// </summary>
        /// <param name="addAufGwWhere">Parameter entfällt in dieser Tabelle. Kann ruhig leer gelassen werden.</param>
        /// <param name="param">Optionale Parameter.</param>
        /// <returns>SqlQuery</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //02.12.2022 Access Kompatibilität
            string query;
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
            query = "Select tblWinClFunct." + string.Join(", tblWinClFunct.", cols);

            // The alternate query selects the same own columns and FrontEnd but none of the
            // derived columns, so it uses no database-specific string functions.
            query = query + " ,tblWinClFront.Beschreibung as FrontEnd "
                + "";
            query = query + " from tblWinClFunct ";
            query = query
                            + " left outer join tblWinClFront on ID_WinFr = WinFr_ID "
                            + "" + "";
            return query;
        }

        /// <summary>
        /// Funktion zum Abruf der Tabellenkonstruktion der Tabelle tblWinClFunct
        /// </summary>
        /// <returns>Tabellenkonstruktion</returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();
            // The Tab row is added before its ID_Tables value is copied into each column row and
            // the reference row.
            DataRow drTab = dsTableDef.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblWinClFunct";
            dsTableDef.Tables["Tab"].Rows.Add(drTab);
            DataRow drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_WcFun";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblWinClFunct";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";

            // The key is described as auto-increment, starting at 1 with a step of 1.
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WinFr_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 300;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Ort";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 300;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Beschreibung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            // Beschreibung is the only column here with length -1; the other VARCHAR columns have
            // 300.
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            // The reference links WinFr_ID to tblWinClFront.ID_WinFr, the same pair the queries
            // join on. WinFr_ID is nullable, so a row may exist without a frontend.
            DataRow drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWinClFront_tblWinClFunct";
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
