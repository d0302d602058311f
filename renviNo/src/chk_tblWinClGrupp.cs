using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

//13.11.2020
//28.12.2020 Bereich zur Längsneugruppierung
// 02.12.2022 Access Kompatibilität


namespace renviNo
{
    /// <summary>
    /// Stellt die Klasse für die Tabelle der Gruppierung der Buttons zu Verfügung.
    /// </summary>
    public static class chk_tblWinClGrupp
    {

        /// <summary>
        /// Funktion liefert den SqlQuery zur Tabelle tblWinClGrupp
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
            // Standard and alternate queries are the same here, as the table has no joins and no
            // quoted names.
            query = "Select tblWinClGrupp." + string.Join(", tblWinClGrupp.", cols);
            query = query + "";

            query = query + " from tblWinClGrupp ";
            query = query + "" + "";

            return query;
        }

        /// <summary>
        /// Funktion liefert einen alternativen DB-Spezifischen Sql-Query zur Tabelle tblWinClGrupp
        /// </summary>
        /// <param name="addAufGwWhere">Parameter entfällt in dieser Tabelle. Kann ruhig leer gelassen werden.</param>
        /// <param name="param">Optionale Parameter.</param>
        /// <returns>SqlQuery</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {   // tblWinClGrupp

            // Columns are not quoted, matching the standard query.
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
            query = "Select tblWinClGrupp." + string.Join(", tblWinClGrupp.", cols);
            query = query + "";
            query = query + " from tblWinClGrupp " + "" + "";
            return query;
        }

        /// <summary>
        /// Funktion zum Abruf der Tabellenkonstruktion der Tabelle tblWinClGrupp
        /// </summary>
        /// <returns>Tabellenkonstruktion</returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            // tblWinClGrupp
            System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();
            DataRow drTab = dsTableDef.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblWinClGrupp";
            dsTableDef.Tables["Tab"].Rows.Add(drTab);
            DataRow drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_WcGru";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWinClGrupp";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";

            // Keys of this table start at 332000000 and count up by 1.
            drCol["AutoIncStart"] = 332000000;
            drCol["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsTableDef.Tables["Col"].NewRow();
            // Header is required; the button query returns it as Gruppe.
            drCol["ColumnName"] = "Header";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            return dsTableDef;
        }
        #region EE Ganz ans Ende der Klasse setzen EE
        /// <summary>
        /// Dynamische Liste beim Sql-Export der Tabelle vorhandene, referenzierte Tabellen
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>{""};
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
