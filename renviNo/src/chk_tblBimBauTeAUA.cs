/*
 * Describes the columns of table tblBimBauTeAUA as rows of a schema DataSet and derives SELECT
 * text from that description. fktGetTableDef builds a new DataSet on every call, with one "Tab"
 * row for the table and one "Col" row per column, linked through Tables_ID. Both query methods
 * call it, read the ColumnName values in row order and join them into a list of columns prefixed
 * with the table name. Nothing is kept between calls, so a column row added in fktGetTableDef
 * shows up in both queries with no other edits.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    /// <summary>
    /// Methoden für die Tabelle tblBimBauTeAUA
    /// Tabellenbeschreibung: Ausbauleistungen
    /// </summary>
    public static class chk_tblBimBauTeAUA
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
            // "*" is only the fallback for a DataSet without a "Col" table. With the schema built
            // below, the explicit column names replace it.
            List<string> columns = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                columns = new List<string> { };
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    var currentName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name already collected is skipped, so a column row entered twice gives one
                    // SELECT item, and the first occurrence keeps its position.
                    if (columns.Contains(currentName) == false) columns.Add(currentName);
                }
            }
            // The literal prefix qualifies the first name, and the separator qualifies each later
            // one. With the seven columns below, the text reads "Select
            // tblBimBauTeAUA.ID_tblBimBauTeAUA, tblBimBauTeAUA.Baugrundstabilisierung, ..." and
            // ends with "tblBimBauTeAUA.BelagTyp".
            zSql = "Select tblBimBauTeAUA." + String.Join(", tblBimBauTeAUA.", columns);
            zSql = zSql ?? "";
            // The result ends with a space after the table name, so anything a caller appends is
            // already separated from it.
            zSql = zSql + " from tblBimBauTeAUA ";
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
            // Runs the same steps as fktGetSqlQuery and so returns the same string. A change meant
            // for both queries has to be made in each method.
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

            zSql = "Select tblBimBauTeAUA." + String.Join(", tblBimBauTeAUA.", columns);
            zSql = zSql ?? "";
            zSql = zSql + " from tblBimBauTeAUA ";
            zSql = zSql ?? "";
            return zSql;
        }
        
        
        /// <summary>
        /// liefert das sqlquerydesigner Tabellenschema in dem DataSet zurück
        /// </summary>
        /// <returns> DataSet</returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            // Starts from an empty schema DataSet that must contain the tables "Tab" and "Col"
            // with every column name assigned below. A missing table or column makes the indexer
            // calls fail.
            var ds = new zClassDsEmptyTableDef();
            var dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblBimBauTeAUA";
            // The table row is added before any column row reads ID_Tables, so each Col row copies
            // the value the row holds once it is in "Tab".
            ds.Tables["Tab"].Rows.Add(dr);

            // NewRow only creates a detached row with the Col layout. It becomes part of the
            // schema, and of the SELECT list, only through Rows.Add. Rows are read back in
            // insertion order, so the key column comes first in the query.
            var dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "ID_tblBimBauTeAUA";
            dc["isPK"] = "True";
            dc["PKname"] = "PK_tblBimBauTeAUA";
            dc["ColumnType"] = "INT";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "False";
            dc["AutoIncStart"] = 901000000;
            dc["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(dc);
            
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "Baugrundstabilisierung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            // The Rows.Add call sits at the end of this line, after DefaultValue. Removing the
            // line, or splitting it carelessly, drops this column from the schema and from both
            // queries.
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "HöheTragschicht";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "TragschichtMaterial";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "PflasterbelagKantenschnittLänge";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "BelagPreiskategorie";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "BelagTyp";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);

                        
            // The result holds one Tab row and seven Col rows: the INT key plus six nullable
            // VARCHAR columns of length 50 whose DefaultValue is the text "(NULL)".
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
