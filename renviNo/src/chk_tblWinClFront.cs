/*
 * Describes the frontend table tblWinClFront in a DataSet and builds two SELECT statements from
 * that description. One uses SQL Server syntax; the other uses backtick quoting and LIMIT, as
 * MySQL and MariaDB accept. Both builders call fktGetTableDef, read the column names from its Col
 * table and sort by Beschreibung. Besides the table's own columns, they derive typ and feType by
 * splitting FrontEndTyp at its first dot and look up data in tblWinClButto. fktGetSqlQuery also
 * counts the tblWinClFunct rows for each frontend.
 */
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
    /// Stellt die Klasse für die Tabelle der Frontends zu Verfügung
    /// </summary>
    public static class chk_tblWinClFront
    {

        /// <summary>
        /// Funktion liefert den SqlQuery zur Tabelle tblWinClFront
        /// </summary>
        /// <param name="addAufGwWhere">Parameter entfällt in dieser Tabelle. Kann ruhig leer gelassen werden.</param>
        /// <param name="param">Optionale Parameter.</param>
        /// <returns>SqlQuery</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //24.03.2021 as feType ergänzt
            //09.07.2022 Sortierung nach Beschreibung ergänzt
            //31.08.2022 Automatischen Import entfernt.
            string query;
            // Rebuilding the definition here keeps the column list equal to the rows
            // fktGetTableDef adds. The star fallback is used only when no Col table exists.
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
            // Each name is wrapped in square brackets, the SQL Server identifier quoting, for
            // example tblWinClFront.[ID_WinFr], tblWinClFront.[Beschreibung], …,
            // tblWinClFront.[useOffline].
            query = " Select tblWinClFront.[" + string.Join("], tblWinClFront.[", cols) + "]";
            // The subqueries are matched on the current row's ID_WinFr. top 1 limits the button
            // lookup to one ID so it fits a single column, and COUNT(*) gives 0 for a frontend
            // with no rows in tblWinClFunct. typ keeps what stands before the first dot: for
            // FrontEndTyp abc.def, CHARINDEX returns 4, SUBSTRING(…,1,4) gives abc. and REPLACE
            // strips the dot to leave abc. feType starts at position 5 and gives def. Without a
            // dot, CHARINDEX is 0, so typ is empty and feType is the whole value, up to 100
            // characters.
            query = query + " ,(select top 1 ID_WcBut from tblWinClButto where ID_WinFr = WinFr_ID) as WcBut_ID " //27.02.2021 as WcBut_ID ergänzt
                + " ,(select COUNT(*) from tblWinClFunct where ID_WinFr = WinFr_ID) as FuncCount "
                + " ,(select top 1 ID_WcBut from tblWinClButto where ID_WinFr = WinFr_ID) as WcBut_ID "
                + " ,REPLACE(SUBSTRING(tblWinClFront.FrontEndTyp,1,(CHARINDEX('.',tblWinClFront.FrontEndTyp))),'.','') as typ "
                + " ,SUBSTRING(tblWinClFront.FrontEndTyp,(CHARINDEX('.',tblWinClFront.FrontEndTyp)+1),100) as feType "
                + "";
            query = query + " from tblWinClFront ";
            // Ordering by Beschreibung is the only clause after FROM; no filter is added.
            query = query + "" +
                            " " +
                            "" +
                            " ORDER BY Beschreibung " +
                            "";
            return query;
        }

        /// <summary>
        /// Funktion liefert einen alternativen DB-Spezifischen Sql-Query zur Tabelle tblWinClFront
        /// </summary>
        /// <param name="addAufGwWhere">Parameter entfällt in dieser Tabelle. Kann ruhig leer gelassen werden.</param>
        /// <param name="param">Optionale Parameter.</param>
        /// <returns>SqlQuery</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        { //02.12.2022
          //26.02.2021 as ButtonText ergänzt
          //24.03.2021 as feType ergänzt

            string query;
            // Same column collection as in fktGetSqlQuery; only the quoting and the derived
            // columns below differ.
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
            // Backticks take the place of the square brackets, for example
            // tblWinClFront.`ID_WinFr`.
            query = "Select " + "tblWinClFront." + "`" + string.Join("`, tblWinClFront.`", cols) + "`";
            // limit 0,1 takes the first matching row, like top 1 in fktGetSqlQuery, but here it
            // returns the Buttontext instead of the button ID. INSTR takes the string first and
            // the searched text second, the reverse of CHARINDEX. SUBSTRING without a length runs
            // to the end of the value, so abc.def again yields typ abc and feType def.
            query = query + " ,(select Buttontext from tblWinClButto where ID_WinFr = WinFr_ID  limit 0,1) as ButtonText "
                + " ,REPLACE(SUBSTRING(tblWinClFront.FrontEndTyp,1,(INSTR(tblWinClFront.FrontEndTyp,'.'))),'.','') as typ "
                + " ,SUBSTRING(tblWinClFront.FrontEndTyp,(INSTR(tblWinClFront.FrontEndTyp,'.')+1)) as feType "
                + "";
            query = query + " from tblWinClFront " + ""
                            + "" + "" +
                            " " +
                            " ORDER BY Beschreibung " + "";
            return query;
        }

        /// <summary>
        /// Funktion zum Abruf der Tabellenkonstruktion der Tabelle tblWinClFront
        /// </summary>
        /// <returns>Tabellenkonstruktion</returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();
            // The Tab row is added before its ID_Tables value is copied into every column and
            // reference row.
            DataRow drTab = dsTableDef.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblWinClFront";
            dsTableDef.Tables["Tab"].Rows.Add(drTab);
            DataRow drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_WinFr";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWinClFront";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";

            // The key is described as auto-increment, starting at 330000000 with a step of 1.
            drCol["AutoIncStart"] = 330000000;
            drCol["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Beschreibung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "GUID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // GUID is not nullable but has (newid()) as its default, so an insert may leave it
            // out.
            drCol["DefaultValue"] = "(newid())";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WinKa_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "FrontEndTyp";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "zurAuswahl";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // Logisch 0 entspricht hex 00, logisch 1 entspricht hex 01.
            drCol["DefaultValue"] = "((1))";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "errorKat";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "useOffline";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "((0))";
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            // WinKa_ID is the only foreign key; because it is nullable, a frontend can exist
            // without a matching row in tblWinClKateg.
            DataRow drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWinClFront_tblWinClKateg";
            drRef["ColumnName"] = "WinKa_ID";
            drRef["RefTableName"] = "tblWinClKateg";
            drRef["RefColumnName"] = "ID_WinKa";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

            return dsTableDef;
        }
        #region EE Ganz ans Ende der Klasse setzen EE
        /// <summary>
        /// Dynamische Liste beim Sql-Export der Tabelle vorhandene, referenzierte Tabellen
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>{"tblWinClKateg"};
        /// <summary>
        /// Dynamischer Platzhalter im Sql-Export der Tabelle. Zu ersetzen mit einer Konstanten ID.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null ;
        public static string eeColumnDefinition = null;
        #endregion EE

    }
}
