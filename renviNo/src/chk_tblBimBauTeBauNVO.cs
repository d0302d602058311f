using System;
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    /// <summary>
    /// Methoden für die Tabelle tblBimBauTeBauNVO
    /// Tabellenbeschreibung: BauNVO
    /// </summary>
    public static class chk_tblBimBauTeBauNVO
    {

        /// <summary>
        /// Tabelle mit einem SELECT-Befehl abfragen
        /// </summary>
        /// <param name="addAufGwWhere">Filter AufGwID hinzufügen?</param>
        /// <param name="param">ein Parameterobjekt vom Typ sqlQueryParameter. Optional enthält es ein Filter auf das Ergebnis (sqlWhere)</param>
        /// <returns>string</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // This class keeps the same pattern as the other table classes, and both query methods
            // must stay identical in body.
            string zSql = "";
            System.Data.DataSet ds = fktGetTableDef();
            // The asterisk applies only when no Col table exists; otherwise the explicit column
            // names are used.
            List<string> columns = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                columns = new List<string> { };
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    var currentName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A duplicate column name is skipped, and the first occurrence keeps its
                    // position.
                    if (columns.Contains(currentName) == false) columns.Add(currentName);
                }
            }
            // This gives "Select tblBimBauTeBauNVO.ID_tblBimBauTeBauNVO,
            // tblBimBauTeBauNVO.AnrechnungaufGR, tblBimBauTeBauNVO.AnrechnungaufGF".
            zSql = "Select tblBimBauTeBauNVO." + String.Join(", tblBimBauTeBauNVO.", columns);
            zSql = zSql ?? "";
            // The trailing space leaves room for a clause to be appended.
            zSql = zSql + " from tblBimBauTeBauNVO ";
            zSql = zSql ?? "";

            return zSql;
        }

        /// <summary>
        /// Tabelle mit einem alternativen SELECT-Befehl abfragen
        /// </summary>
        /// <param name="addAufGwWhere">Filter AufGwID hinzufügen?</param>
        /// <param name="param">ein Parameterobjekt vom Typ sqlQueryParameter. Optional enthält es ein Filter auf das Ergebnis (sqlWhere)</param>
        /// <returns>string</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string zSql = "";
            System.Data.DataSet ds = fktGetTableDef();
            List<string> columns = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                columns = new List<string> { };
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    var currentName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (columns.Contains(currentName) == false) columns.Add(currentName);
                }
            }

            // The result matches fktGetSqlQuery exactly.
            zSql = "Select tblBimBauTeBauNVO." + String.Join(", tblBimBauTeBauNVO.", columns);
            zSql = zSql ?? "";
            zSql = zSql + " from tblBimBauTeBauNVO ";
            zSql = zSql ?? "";
            return zSql;
        }
        
        
        /// <summary>
        /// liefert das sqlquerydesigner Tabellenschema in dem DataSet zurück
        /// </summary>
        /// <returns> DataSet</returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            // Each call returns a new schema dataset.
            var ds = new zClassDsEmptyTableDef();
            var dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblBimBauTeBauNVO";
            // The table row must be in Tab before the column rows copy its ID_Tables.
            ds.Tables["Tab"].Rows.Add(dr);

            var dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "ID_tblBimBauTeBauNVO";
            dc["isPK"] = "True";
            dc["PKname"] = "PK_tblBimBauTeBauNVO";
            dc["ColumnType"] = "INT";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "False";
            // Keys start at 902000000 with step 1. The first row gets 902000000 and the next
            // 902000001.
            dc["AutoIncStart"] = 902000000;
            dc["AutoInc"] = 1;
            // The key is added first, so it leads the SELECT column list.
            ds.Tables["Col"].Rows.Add(dc);
            
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "AnrechnungaufGR";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            // The two remaining columns are nullable VARCHAR(50) with the textual default
            // "(NULL)".
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "AnrechnungaufGF";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);

                        
            return ds;
        }



        #region changeable code

        //you can change these values
        /// <summary>
        /// Unabhängige Tabellen
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "" };
        /// <summary>
        /// Das Feld in der Tabelle, welches auf tblAufGw referenziert
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        // this values will generated at startup
        /// <summary>
        /// Betriebsinterne Tabellenbeschreibung
        /// </summary>
        public static string eeTableNameUserDescription = null;
        /// <summary>
        /// Informationen für den SQLDesigner zu den tabellarischen Spalten
        /// </summary>
        public static string eeColumnDefinition = null;
        #endregion




    }
}
