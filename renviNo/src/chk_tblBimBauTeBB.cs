/*
 * Builds an in-memory description of table tblBimBauTeBB and turns it into SELECT statements.
 * fktGetTableDef fills a fresh schema DataSet with a "Tab" row naming the table and sixteen "Col"
 * rows, the first being the INT key and the rest VARCHAR(50) columns. fktGetSqlQuery and
 * fktGetAlternateSqlQuery each call it, collect the distinct ColumnName values in row order and
 * join them with the table-name prefix. The order in which fktGetTableDef adds rows is therefore
 * the column order of both queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    /// <summary>
    /// Methoden für die Tabelle tblBimBauTeBB
    /// Tabellenbeschreibung: Baustoffe Boden
    /// </summary>
    public static class chk_tblBimBauTeBB
    {

        /// <summary>
        /// Tabelle mit einem SELECT-Befehl abfragen
        /// </summary>
        /// <param name="addAufGwWhere">Filter AufGwID hinzufügen?</param>
        /// <param name="param">ein Parameterobjekt vom Typ sqlQueryParameter. Optional enthält es ein Filter auf das Ergebnis (sqlWhere)</param>
        /// <returns>string</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string zSql = "";
            System.Data.DataSet ds = fktGetTableDef();
            // Stays "*" only when the DataSet lacks a "Col" table. Because fktGetTableDef always
            // adds the key row first, the rebuilt list has at least one name here.
            List<string> columns = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                columns = new List<string> { };
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    var currentName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // List.Contains compares strings exactly and case-sensitively. Names such as
                    // "NUTZESTRICHMATERIAL" and "NutzestrichGefälle" are distinct anyway, and a
                    // name repeated with different casing would be listed twice.
                    if (columns.Contains(currentName) == false) columns.Add(currentName);
                }
            }
            // Sixteen names joined with fifteen separators give "Select
            // tblBimBauTeBB.ID_tblBimBauTeBB, tblBimBauTeBB.Wärmedämmung, ...,
            // tblBimBauTeBB.PreiskategorieSockel".
            zSql = "Select tblBimBauTeBB." + String.Join(", tblBimBauTeBB.", columns);
            zSql = zSql ?? "";
            // The FROM clause ends with a space, so text appended to the returned string starts
            // separated from the table name.
            zSql = zSql + " from tblBimBauTeBB ";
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
            // Repeats the steps of fktGetSqlQuery and yields the same string. Both methods must be
            // edited together if their output is to stay identical.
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

            zSql = "Select tblBimBauTeBB." + String.Join(", tblBimBauTeBB.", columns);
            zSql = zSql ?? "";
            zSql = zSql + " from tblBimBauTeBB ";
            zSql = zSql ?? "";
            return zSql;
        }
        
        
        /// <summary>
        /// liefert das sqlquerydesigner Tabellenschema in dem DataSet zurück
        /// </summary>
        /// <returns> DataSet</returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            // Each call creates a new DataSet, so callers can change the returned rows without
            // affecting later calls.
            var ds = new zClassDsEmptyTableDef();
            var dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblBimBauTeBB";
            // Adding the table row before reading ID_Tables means each column row copies the value
            // that row holds once it is in "Tab". That value links all Col rows to this one table.
            ds.Tables["Tab"].Rows.Add(dr);

            var dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "ID_tblBimBauTeBB";
            dc["isPK"] = "True";
            dc["PKname"] = "PK_tblBimBauTeBB";
            dc["ColumnType"] = "INT";
            // Every column row, including the key, takes Tables_ID from the same Tab row dr.
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "False";
            // The key's counter metadata records a start of 903000000 and a step of 1, stored in
            // AutoIncStart and AutoInc.
            dc["AutoIncStart"] = 903000000;
            dc["AutoInc"] = 1;
            // The key row must be added before the other columns to stay first in the generated
            // SELECT list.
            ds.Tables["Col"].Rows.Add(dc);
            
            // From here on, each column follows one fixed pattern: a new row, name, VARCHAR type,
            // length 50, nullable flag "True", DefaultValue text "(NULL)", then Rows.Add at the
            // end of the last line.
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "Wärmedämmung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            // Rows.Add trails the DefaultValue assignment on this line. Without it the row stays
            // detached and the column disappears from the schema and the queries.
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "Trittschalldämmung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "Fussbodenheizung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "nurHöhenausgleichbeiFBH";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            // Column names are stored exactly as written, in upper or mixed case, and reach the
            // SQL text unchanged.
            dc["ColumnName"] = "NUTZESTRICHMATERIAL";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "NutzestrichGefälle";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "Abdichtung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "Estrichart";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "Estrichhöhe";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "BESCHICHTUNGMATERIAL";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "BeschichtungZulFarbton";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "BeschichtungRutschfest";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            // "Preiskategorie" and the later "PreiskategorieSockel" are separate entries, because
            // the duplicate check compares whole names.
            dc["ColumnName"] = "Preiskategorie";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "NatursteinTyp";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "PreiskategorieSockel";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);

                        
            // Returns one Tab row and sixteen Col rows in the order they were added.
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
