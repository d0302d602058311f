using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

//13.11.2020
// 02.12.2022 Access Kompatibilität


namespace renviNo
{
    /// <summary>
    /// Stellt die Klasse für die Tabelle der Gruppenrechte zu den Frontends zu Verfügung
    /// </summary>
    public static class chk_tblWinClGroup
    {

        /// <summary>
        /// Funktion liefert den SqlQuery zur Tabelle tblWinClGroup
        /// </summary>
        /// <param name="addAufGwWhere">Parameter entfällt in dieser Tabelle. Kann ruhig leer gelassen werden.</param>
        /// <param name="param">Optionale Parameter.</param>
        /// <returns>SqlQuery</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string query;
            // The select lists exactly the defined columns, here the two key columns and the three
            // rights flags.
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
            // The alternate query below builds the same text; per its own comment no quoting is
            // used for Access.
            query = "Select tblWinClGroup." + string.Join(", tblWinClGroup.", cols);
            query = query + "";

            query = query + " from tblWinClGroup ";
            query = query + "" + "";

            return query;
        }

        /// <summary>
        /// Funktion liefert einen alternativen DB-Spezifischen Sql-Query zur Tabelle tblWinClGroup
        /// </summary>
        /// <param name="addAufGwWhere">Parameter entfällt in dieser Tabelle. Kann ruhig leer gelassen werden.</param>
        /// <param name="param">Optionale Parameter.</param>
        /// <returns>SqlQuery</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // tblWinClGroup   // [ ] for Sqlserver und ` for MariaDb und keine für Access ( auch in diesem Projekt)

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
            query = "Select tblWinClGroup." + string.Join(", tblWinClGroup.", cols);
            query = query + "";
            query = query + " from tblWinClGroup " + "" + "";
            return query;
        }

        /// <summary>
        /// Funktion zum Abruf der Tabellenkonstruktion der Tabelle tblWinClGroup
        /// </summary>
        /// <returns>Tabellenkonstruktion</returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            // tblWinClGroup
            System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();
            DataRow drTab = dsTableDef.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblWinClGroup";
            dsTableDef.Tables["Tab"].Rows.Add(drTab);
            DataRow drCol = dsTableDef.Tables["Col"].NewRow();
            // WinFr_ID and Group_ID share PKname, so together they form one composite key: one
            // rights row per frontend and group.
            drCol["ColumnName"] = "WinFr_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWinClGroup";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Group_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWinClGroup";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            // Lesen, Write and Del default to 0, so a new rights row grants nothing until set.
            drCol["ColumnName"] = "Lesen";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // Logisch 0 entspricht hex 00, logisch 1 entspricht hex 01.
            drCol["DefaultValue"] = "((0))";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            // Write is not bracketed in the select, so an engine that reserves this word may
            // reject the query.
            drCol["ColumnName"] = "Write";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // Logisch 0 entspricht hex 00, logisch 1 entspricht hex 01.
            drCol["DefaultValue"] = "((0))";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Del";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // Logisch 0 entspricht hex 00, logisch 1 entspricht hex 01.
            drCol["DefaultValue"] = "((0))";
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            // Group_ID must exist in tblGroup and WinFr_ID in tblWinClFront.
            DataRow drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWinClGroup_tblGroup";
            drRef["ColumnName"] = "Group_ID";
            drRef["RefTableName"] = "tblGroup";
            drRef["RefColumnName"] = "ID_Group";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWinClGroup_tblWinClFront";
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
        public static List<string> eeListReferenceTables = new List<string>{"tblGroup", "tblWinClFront"};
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
