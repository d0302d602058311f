/*
 * Holds the column description of table tblBimBauTeDB and produces SELECT text from it.
 * fktGetTableDef creates a new schema DataSet with one "Tab" row for the table and seventeen "Col"
 * rows, the INT key followed by sixteen nullable VARCHAR(50) columns. The two query methods each
 * call it, take the distinct ColumnName values in row order and qualify each with the table name.
 * Because the query text is derived and not written by hand, adding or removing a column row in
 * fktGetTableDef is the only edit the queries need.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    /// <summary>
    /// Methoden für die Tabelle tblBimBauTeDB
    /// Tabellenbeschreibung: Baustoffe Decke und Wand
    /// </summary>
    public static class chk_tblBimBauTeDB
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
            // The "*" default survives only if the DataSet has no "Col" table. Otherwise it is
            // discarded and the named columns are used.
            List<string> columns = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                columns = new List<string> { };
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    var currentName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps the first occurrence of each name. The check is exact and
                    // case-sensitive, so "ANSTRICHMATERIAL" and "AnstrichFarbtönung" are both
                    // kept, as they differ anyway.
                    if (columns.Contains(currentName) == false) columns.Add(currentName);
                }
            }
            // The prefix qualifies the first name and each separator qualifies the next. With
            // seventeen names the text runs "Select tblBimBauTeDB.ID_tblBimBauTeDB,
            // tblBimBauTeDB.ANSTRICHMATERIAL, ..., tblBimBauTeDB.GKAbhängung".
            zSql = "Select tblBimBauTeDB." + String.Join(", tblBimBauTeDB.", columns);
            zSql = zSql ?? "";
            // The trailing space after the table name keeps any text appended by a caller apart
            // from it.
            zSql = zSql + " from tblBimBauTeDB ";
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
            // Uses the same steps as fktGetSqlQuery and returns the same string. Keep both methods
            // in step when changing one.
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

            zSql = "Select tblBimBauTeDB." + String.Join(", tblBimBauTeDB.", columns);
            zSql = zSql ?? "";
            zSql = zSql + " from tblBimBauTeDB ";
            zSql = zSql ?? "";
            return zSql;
        }
        
        
        /// <summary>
        /// liefert das sqlquerydesigner Tabellenschema in dem DataSet zurück
        /// </summary>
        /// <returns> DataSet</returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            // The schema DataSet must already define the tables "Tab" and "Col" with every column
            // name used below. Otherwise the indexer calls fail.
            var ds = new zClassDsEmptyTableDef();
            var dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblBimBauTeDB";
            // The table row goes into "Tab" before ID_Tables is read, so the value copied into
            // each column row is the one the row holds once added.
            ds.Tables["Tab"].Rows.Add(dr);

            var dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "ID_tblBimBauTeDB";
            dc["isPK"] = "True";
            dc["PKname"] = "PK_tblBimBauTeDB";
            dc["ColumnType"] = "INT";
            // Tables_ID ties the column row to the single Tab row dr, and all seventeen rows get
            // the same value.
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "False";
            // The key's counter metadata records a start of 904000000 with a step of 1 in
            // AutoIncStart and AutoInc.
            dc["AutoIncStart"] = 904000000;
            dc["AutoInc"] = 1;
            // Added first, so the key is the first item of both generated SELECT lists.
            ds.Tables["Col"].Rows.Add(dc);
            
            // Each following block sets a column name, VARCHAR type, length 50, nullable "True"
            // and DefaultValue text "(NULL)", and appends the row with the Rows.Add call at the
            // end of its last line.
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "ANSTRICHMATERIAL";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "AnstrichFarbtönung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "PUTZ";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            // tblBimBauTeBB also has a column named Wärmedämmung. Each query prefixes names with
            // its own table, and the duplicate check only looks within one DataSet, so both keep
            // the column.
            dc["ColumnName"] = "Wärmedämmung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "GKDECKENBEKLEIDUNG";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "GKZulFeuerwiderstandsklasse";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "GKDeckenabschluss";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "Untergrundaufbereitung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            // Declared as VARCHAR like every other non-key column, so this value is stored as text
            // of at most 50 characters.
            dc["ColumnName"] = "SpachtelflächeFaktor";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            // Names with umlauts or of greater length are copied unchanged into the SELECT text,
            // so they must match the database column exactly.
            dc["ColumnName"] = "GKUnterkonstruktionfürBeplankung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "GKBeplankungTyp";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "GKZulhöherwertigeSpachtelung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "TAPETEMATERIAL";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "TAPETENANSTRICH";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "TapetenanstrichFarbtönung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);
            dc = ds.Tables["Col"].NewRow();
            dc["ColumnName"] = "GKAbhängung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = dr["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            // The Rows.Add call at the end of this line appends the last column. Leaving it out
            // would remove GKAbhängung from the schema and from both queries.
            dc["DefaultValue"] = "(NULL)";            ds.Tables["Col"].Rows.Add(dc);

                        
            // Returns one Tab row and seventeen Col rows, ordered as added, which is also the
            // SELECT order.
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
