using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

//13.11.2020
//28.12.2020 Bereich zur Längsneugruppierung
// 02.12.2022 Access Kompatibilität


namespace renviNo
{
    /// <summary>
    /// Stellt die Klasse für die Tabelle der Buttonzuordnung zu den Gruppen zu Verfügung.
    /// </summary>
    public static class chk_tblWinClGruppButto
    {

        /// <summary>
        /// Funktion liefert den SqlQuery zur Tabelle tblWinClGruppButto
        /// </summary>
        /// <param name="addAufGwWhere">Parameter entfällt in dieser Tabelle. Kann ruhig leer gelassen werden.</param>
        /// <param name="param">Optionale Parameter.</param>
        /// <returns>SqlQuery</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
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
            // Square brackets are needed here because Order is a reserved word; unquoted the
            // select fails.
            query = "Select tblWinClGruppButto.[" + string.Join("], tblWinClGruppButto.[", cols) + "]";
            query = query + "";

            query = query + " from tblWinClGruppButto ";
            query = query + "" + "";

            return query;
        }

        /// <summary>
        /// Funktion liefert einen alternativen DB-Spezifischen Sql-Query zur Tabelle tblWinClGruppButto
        /// </summary>
        /// <param name="addAufGwWhere">Parameter entfällt in dieser Tabelle. Kann ruhig leer gelassen werden.</param>
        /// <param name="param">Optionale Parameter.</param>
        /// <returns>SqlQuery</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {   // tblWinClGruppButto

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
            // Backticks quote Order for the other engine, in the same way.
            query = "Select tblWinClGruppButto." + "`" + string.Join("`, tblWinClGruppButto.`", cols) + "`";
            query = query + "";
            query = query + " from tblWinClGruppButto " + "" + "";
            return query;
        }

        /// <summary>
        /// Funktion zum Abruf der Tabellenkonstruktion der Tabelle tblWinClGruppButto
        /// </summary>
        /// <returns>Tabellenkonstruktion</returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            // tblWinClGruppButto
            System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();
            DataRow drTab = dsTableDef.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblWinClGruppButto";
            dsTableDef.Tables["Tab"].Rows.Add(drTab);
            DataRow drCol = dsTableDef.Tables["Col"].NewRow();
            // WcBut_ID and WcGru_ID share PKname, so a button can be in a given group only once
            // but may be in several groups.
            drCol["ColumnName"] = "WcBut_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWinClGruppButto";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WcGru_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWinClGruppButto";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            // Order is nullable with default NULL, so an assignment may have no position.
            drCol["ColumnName"] = "Order";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            // Both key columns are foreign keys; a button or group must exist before it is
            // assigned.
            DataRow drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWinClGruppButto_tblWinClButto";
            drRef["ColumnName"] = "WcBut_ID";
            drRef["RefTableName"] = "tblWinClButto";
            drRef["RefColumnName"] = "ID_WcBut";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWinClGruppButto_tblWinClGrupp";
            drRef["ColumnName"] = "WcGru_ID";
            drRef["RefTableName"] = "tblWinClGrupp";
            drRef["RefColumnName"] = "ID_WcGru";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

            return dsTableDef;
        }
        #region EE Ganz ans Ende der Klasse setzen EE
        /// <summary>
        /// Dynamische Liste beim Sql-Export der Tabelle vorhandene, referenzierte Tabellen
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>{"tblWinClButto", "tblWinClGrupp"};
        /// <summary>
        /// Dynamischer Platzhalter im Sql-Export der Tabelle. Zu ersetzen mit einer Konstanten ID.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Null means no user description or column definition is set for this table.
        /// </summary>
        public static string eeTableNameUserDescription = null ;
        public static string eeColumnDefinition = null;
        #endregion EE

    }
}
