/*
 * Describes the tblGaebCheckPos table in code. fktGetTableDef builds a fallback definition DataSet
 * with one "Tab" row, 19 "Col" rows and 2 "Ref" rows. Both query builders call it to get the
 * column list for their SELECT, select every defined column qualified with the table name, add
 * AufGw_ID, left-join tblGaebCheck through GaebCheck_ID and, by default, filter on the
 * eeAufGwPlaceholder parameter. The public static fields after the methods carry the parent
 * tables, the placeholder name, a display name and a column definition string for other code to
 * read. Nothing is cached, so every call rebuilds the DataSet from scratch.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// All members are static, and the public fields are not readonly, so any caller can reassign
    /// them; a new eeAufGwPlaceholder changes every query built afterwards.
    /// </summary>
    public static class chk_tblGaebCheckPos
    {
        /// <summary>
        /// Liefert das SQL-Query für die Tabelle tblGaebCheckPos
        /// </summary>
        /// <returns>SQL-Query als String</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string mySqlQuery = "";

            // The column list comes from the hard-coded definition in fktGetTableDef, not from the
            // database, so a column added there also appears in this SELECT.
            DataSet tableDef = fktGetTableDef();
            // The "*" entry is only a fallback: fktGetTableDef writes rows into "Col" itself, so
            // once it returns the check below holds and the list is replaced.
            List<string> mySqlColList = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                mySqlColList = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string columnName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skipping names already in the list keeps each column once in the SELECT even
                    // if the definition held a duplicate row; the 19 names defined now are all
                    // distinct, so the order follows the rows.
                    if (!mySqlColList.Contains(columnName))
                    {
                        mySqlColList.Add(columnName);
                    }
                }
            }

            // string.Join puts the separator only between items, so the first prefix comes from
            // the literal: with ID_GaebCheckPos and GaebCheck_ID first, this gives "Select
            // tblGaebCheckPos.ID_GaebCheckPos, tblGaebCheckPos.GaebCheck_ID, ...".
            mySqlQuery = "Select tblGaebCheckPos." + string.Join(", tblGaebCheckPos.", mySqlColList);
            // AufGw_ID is not among the columns defined for tblGaebCheckPos and carries no table
            // prefix, so the database has to resolve it through the joined table.
            mySqlQuery += " , AufGw_ID ";
            // Each fragment starts with a space so the pieces never run together.
            mySqlQuery += " from tblGaebCheckPos ";
            // The left outer join keeps position rows that have no matching tblGaebCheck row, with
            // NULL in the columns taken from tblGaebCheck.
            mySqlQuery += " left outer join tblGaebCheck on ID_GaebCheck = GaebCheck_ID ";
            // The filter holds the parameter name, not a value, e.g. " where AufGw_ID = @AufGwId",
            // so the caller must bind or replace it before running; because NULL = value is never
            // true, the filter also drops rows the left join left without a tblGaebCheck match.
            // With false, rows for every AufGw_ID are returned.
            if (addAufGwWhere) mySqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return mySqlQuery;
        }

        /// <summary>
        /// Liefert das alternative SQL-Query für die Tabelle tblGaebCheckPos, wie sie in der überliegenden Tabelle ist.
        /// Das ist sinnvoll, wenn das eigentliche Query unübersichtlich ist, da man es hier optmieren kann.
        /// </summary>
        /// <returns>SQL-Query als String</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds exactly the same text as fktGetSqlQuery in separate code, so a change to one
            // does not reach the other and both must be edited to stay alike.
            string mySqlQuery = "";
            
            DataSet tableDef = fktGetTableDef();
            List<string> mySqlColList = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                mySqlColList = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string columnName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!mySqlColList.Contains(columnName))
                    {
                        mySqlColList.Add(columnName);
                    }
                }
            }

            mySqlQuery = "Select tblGaebCheckPos." + string.Join(", tblGaebCheckPos.", mySqlColList);
            mySqlQuery += " , AufGw_ID ";
            mySqlQuery += " from tblGaebCheckPos ";
            mySqlQuery += " left outer join tblGaebCheck on ID_GaebCheck = GaebCheck_ID ";
            if (addAufGwWhere) mySqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;
            
            return mySqlQuery;
        }

        /// <summary>
        /// Liefert einen leeres DataSet für die Tabelle tblGaebCheckPos als Tabellendefinition (falls TabellenDefinition fehlt.)
        /// </summary>
        /// <returns>DataSet mit den Tables: Tab, Ref, Col</returns>
        public static DataSet fktGetTableDef()
        {
            // zClassDsEmptyTableDef supplies the empty "Tab", "Col" and "Ref" tables; this method
            // fills them in the order table row, column rows, reference rows.
            DataSet dstTabelleErsatz = new zClassDsEmptyTableDef();

            // The table row comes first because every column and reference row copies its
            // ID_Tables value into Tables_ID to point back to it.
            DataRow drTable = dstTabelleErsatz.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblGaebCheckPos";
            dstTabelleErsatz.Tables["Tab"].Rows.Add(drTable);

            // Only this key column sets isPK, PKname and the AutoIncStart/AutoInc pair; the flags
            // are stored as the strings "True", "TRUE" or "FALSE", not as booleans.
            DataRow drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_GaebCheckPos";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblGaebCheckPos";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 808000000;
            drCol["AutoInc"] = -1;
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            // GaebCheck_ID is not nullable, so every position row needs a check; it is the column
            // both queries join on.
            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "GaebCheck_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            // GaebCheckPos_ID_parent is nullable so that top-level positions can have no parent;
            // the first "Ref" row below ties it to ID_GaebCheckPos of this same table, so
            // positions form a tree.
            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "GaebCheckPos_ID_parent";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Sort";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Nummer";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Kurztext";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            // BIT columns get length 0, and their defaults are stored as parenthesised SQL text
            // such as "(0)".
            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "istPosition";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "istAbfrage";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Frage";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Beschreibung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "jaCheck";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "neinCheck";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "nichtNoetig";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "nichtMoeglich";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "negiereErgebnis";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            // The three ...ZuChild flags default to (1), while every other BIT column here
            // defaults to (0).
            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "jaZuChild";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(1)";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "neinZuChild";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(1)";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "unnoetigZuChild";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(1)";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);
            // istIndexPos is added last, so it is the last column of the generated SELECT,
            // although eeColumnDefinition lists it right after istAbfrage.
            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "istIndexPos";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            // Self-reference: both the parent and the child row live in tblGaebCheckPos.
            DataRow drRef_Self = dstTabelleErsatz.Tables["Ref"].NewRow();
            drRef_Self["Tables_ID"] = drTable["ID_Tables"];
            drRef_Self["ConstraintName"] = "FK_tblGaebCheckPos_tblGaebCheckPos";
            drRef_Self["ColumnName"] = "GaebCheckPos_ID_parent";
            drRef_Self["RefTableName"] = "tblGaebCheckPos";
            drRef_Self["RefColumnName"] = "ID_GaebCheckPos";
            dstTabelleErsatz.Tables["Ref"].Rows.Add(drRef_Self);

            // This reference matches the join condition the query builders use, ID_GaebCheck =
            // GaebCheck_ID.
            DataRow drRef_tblGaebCheck = dstTabelleErsatz.Tables["Ref"].NewRow();
            drRef_tblGaebCheck["Tables_ID"] = drTable["ID_Tables"];
            drRef_tblGaebCheck["ConstraintName"] = "FK_tblGaebCheck_tblGaebCheckPos";
            drRef_tblGaebCheck["ColumnName"] = "GaebCheck_ID";
            drRef_tblGaebCheck["RefTableName"] = "tblGaebCheck";
            drRef_tblGaebCheck["RefColumnName"] = "ID_GaebCheck";
            dstTabelleErsatz.Tables["Ref"].Rows.Add(drRef_tblGaebCheck);

            return dstTabelleErsatz;
        }
        /// <summary>
        /// Tabellen, die von der Tabelle tblGaebCheckPos referenziert werden (Parents)
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblGaebCheckPos", "tblGaebCheck" };

        /// <summary>
        /// ersetze durch erg.AufGwPlaceholder 
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwId";

        /// <summary>
        /// Frendsprach-Tabellenname für die Tabelle tblGaebCheckPos
        /// </summary>
        public static string eeTableNameUserDescription = "Prüfpositionen zu GAEB-Daten";

        /// <summary>
        /// Eine Spaltendefinition für die Tabelle tblGaebCheckPos
        /// syntax der Spaltendefinition: Spaltenname
        /// </summary>
        /// <remarks>wenn zwei Bezeichnungen möglich sind, einfach |-Zeichen zwischen den Spaltenname setzen. 
        /// Für eine bevorzugte Schreibeweise in Englich Sprache, ergänze am Anfang und trennte durch : den Frendsprach Name.
        /// (andere/fremde Sprache nach 30 Zeichen!)</remarks>
        public static string eeColumnDefinition = "Sort:sort|Nummer|Kurztext|Frage|Beschreibung|istPosition|istAbfrage|istIndexPos|jaCheck|neinCheck|nichtNoetig|nichtMoeglich|negiereErgebnis|jaZuChild|neinZuChild|unnoetigZuChild";
    }
}
