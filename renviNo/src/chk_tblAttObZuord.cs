/*
 * Describes tblAttObZuord, with its eighteen columns and five foreign keys, as rows in a
 * table-definition DataSet, and builds a distinct select that adds descriptive columns from four
 * joined tables. fktGetTableDef returns a new zClassDsEmptyTableDef on each call. Both query
 * builders call it, wrap every ColumnName in quote characters and then append the same fixed
 * joined columns and left outer joins. The builders differ only in that quoting: fktGetSqlQuery
 * uses square brackets and fktGetAlternateSqlQuery uses backticks. The ee fields are public static
 * and writable, shared by all code in the process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;


namespace renviNo
{
    /// <summary> Query SS_FEASY.tblAttObZuord</summary>
    public static class chk_tblAttObZuord
    {
        /// <summary>
        /// The result starts 'Select distinct tblAttObZuord.[ID_AOZuo], tblAttObZuord.[Kurztext],
        /// ...' over all eighteen Col rows, then adds eight aliased columns and four joins.
        /// distinct compares whole result rows, joined columns included, so two rows are merged
        /// only when every selected value matches.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQL = "";
            DataSet dsTabDef = fktGetTableDef();

            List<string> arColumnNames = new List<string>() { "*" };
            if (dsTabDef.Tables.Contains("Col"))
            {
                // The list starts empty once Col exists, so only names from the definition get
                // quoted; List.Contains skips exact repeats.
                arColumnNames = new List<string>();
                for (int i_Col = 0; i_Col < dsTabDef.Tables["Col"].Rows.Count; i_Col++)
                {
                    string ColumnName = dsTabDef.Tables["Col"].Rows[i_Col]["ColumnName"].ToString();
                    if (!arColumnNames.Contains(ColumnName)) arColumnNames.Add(ColumnName);
                }
            }


            // Join's separator '], tblAttObZuord.[' closes one bracketed name and opens the next,
            // so the literal '[' before the call and ']' after it finish the first and last names:
            // two names give tblAttObZuord.[ID_AOZuo], tblAttObZuord.[Kurztext].
            strSQL = "Select distinct tblAttObZuord.[" + string.Join("], tblAttObZuord.[", arColumnNames) + "]";
            // These eight columns come from the joined tables and are renamed: the RohLv aliases
            // take values from tblBimLv and tblBimLvVerz, the ProLv aliases from tblBimAuBauTe and
            // tblBimAu. The leading commas continue the select list built above.
            strSQL += " ,tblBimLv.TLNr as RohLvTlNr ,tblBimLv.Kurzbezeichnung as RohLvKb ,tblBimLv.Langtext as RohLvLt,tblBimLvVerz.TypText as RohLv " +
                " ,tblBimAuBauTe.Teilleistungsnummer as ProLvTlNr, tblBimAuBauTe.Kurztext_Ansatz as ProLvKb,tblBimAuBauTe.Bezeichnung as ProLvLt,tblBimAu.Bezeichnung as ProLv ";

            strSQL += " from tblAttObZuord ";
            // Left outer joins keep every tblAttObZuord row; when tblBimLv_ID or tblBimAuBauTe_ID
            // is null or has no match, the joined alias columns come back as null. The join
            // conditions use unqualified names, so each must be unique among the tables already
            // joined; tblBimLvVerz_ID and tblBimAu_ID are not columns of tblAttObZuord and are
            // resolved from the other joined tables.
            strSQL += " left outer join tblbimLv on ID_tblBimLv = tblBimLv_ID " +
                 " left outer join tblBimLvVerz on ID_tblBimLvVerz = tblBimLvVerz_ID  " +
                 " left outer join tblBimAuBauTe on ID_tblBimAuBauTe = tblBimAuBauTe_ID " +
                 " left outer join tblBimAu on ID_tblBimAu = tblBimAu_ID ";

            // The returned text has no where clause and ends with a space after the last join, so
            // further text can be appended directly.
            return strSQL;
        }

        /// <summary>
        /// Returns the same query as fktGetSqlQuery except that the table's own columns are quoted
        /// with backticks, for example 'Select distinct tblAttObZuord.`ID_AOZuo`,
        /// tblAttObZuord.`Kurztext`, ...'; the joined columns and join clauses are identical and
        /// unquoted.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQL = "";
            DataSet dsTabDef = fktGetTableDef();

            List<string> arColumnNames = new List<string>() { "*" };
            if (dsTabDef.Tables.Contains("Col"))
            {
                arColumnNames = new List<string>();
                for (int i_Col = 0; i_Col < dsTabDef.Tables["Col"].Rows.Count; i_Col++)
                {
                    string ColumnName = dsTabDef.Tables["Col"].Rows[i_Col]["ColumnName"].ToString();
                    if (!arColumnNames.Contains(ColumnName)) arColumnNames.Add(ColumnName);
                }
            }

            // Backticks take the place of the brackets; the separator and the surrounding literals
            // pair them up the same way.
            strSQL = "Select distinct tblAttObZuord.`" + string.Join("`, tblAttObZuord.`", arColumnNames) + "`";
            strSQL += " ,tblBimLv.TLNr as RohLvTlNr ,tblBimLv.Kurzbezeichnung as RohLvKb ,tblBimLv.Langtext as RohLvLt,tblBimLvVerz.TypText as RohLv " +
                " ,tblBimAuBauTe.Teilleistungsnummer as ProLvTlNr, tblBimAuBauTe.Kurztext_Ansatz as ProLvKb,tblBimAuBauTe.Bezeichnung as ProLvLt,tblBimAu.Bezeichnung as ProLv ";

            strSQL += " from tblAttObZuord ";
            strSQL += " left outer join tblbimLv on ID_tblBimLv = tblBimLv_ID " +
                 " left outer join tblBimLvVerz on ID_tblBimLvVerz = tblBimLvVerz_ID  " +
                 " left outer join tblBimAuBauTe on ID_tblBimAuBauTe = tblBimAuBauTe_ID " +
                 " left outer join tblBimAu on ID_tblBimAu = tblBimAu_ID ";

            return strSQL;
        }

        /// <summary>
        /// Each call builds a new definition; the eighteen Col rows are added in the order both
        /// select lists use, and the five Ref rows follow.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTabDef = new zClassDsEmptyTableDef();

            DataRow drTmp;

            DataRow drTab;
            // The Tab row goes in first, and every Col and Ref row copies its ID_Tables into
            // Tables_ID.
            drTab = dsTabDef.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblAttObZuord";
            dsTabDef.Tables["Tab"].Rows.Add(drTab);

            #region Definiere die Tabellen-Spalten

            DataRow drCol;

            #region ... [Col] ID_AOZuo
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_AOZuo";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblAttObZuord";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            // ID_AOZuo is the only key column and records a start value of 959000000 with step 1
            // in AutoIncStart and AutoInc.
            drCol["AutoIncStart"] = 959000000;
            drCol["AutoInc"] = 1;
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Kurztext
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Kurztext";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            // Kurztext and removeLnk are the only non-key columns marked not nullable; every other
            // column further down is nullable.
            drCol["isNullable"] = "False";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] TLNr
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "TLNr";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Einheit
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Einheit";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Bemerkung
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bemerkung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Faktor
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Faktor";
            // ColumnLength is 0 for these FLOAT columns, as for the BIT column below, while the
            // VARCHAR columns carry sizes from 10 to 200.
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Varia1
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Varia1";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Varia2
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Varia2";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Varia3
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Varia3";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Varia4
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Varia4";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] AttOb_ID
            // AttOb_ID, BGwrk_ID, tblBimAuBauTe_ID, tblBimLv_ID and HRaKa_ID are the columns the
            // Ref rows map to other tables; because all are nullable, a row can leave any of these
            // links empty.
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AttOb_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] BGwrk_ID
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BGwrk_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] tblBimAuBauTe_ID
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "tblBimAuBauTe_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] tblBimLv_ID
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "tblBimLv_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] HRaKa_ID
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "HRaKa_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Column
            drCol = dsTabDef.Tables["Col"].NewRow();
            // The name Column is a reserved word in T-SQL; the query builders quote every column
            // name, and that quoting also covers this one.
            drCol["ColumnName"] = "Column";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Value
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Value";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] removeLnk
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "removeLnk";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // removeLnk is a non-nullable BIT whose DefaultValue (0) is written in the
            // parenthesised form SQL Server uses for default definitions.
            drCol["DefaultValue"] = "(0)";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #endregion

            #region Ausgangs-Beziehungen (Foreing-Key) in diese Tabelle

            #region ... [Ref] FK_tblAttObZuord_tblAttOb
            // Each Ref row maps a local column to a referenced key, for example AttOb_ID to
            // tblAttOb.ID_AttOb; the five rows cover AttOb_ID, tblBimAuBauTe_ID, tblBimLv_ID,
            // BGwrk_ID and HRaKa_ID in that order.
            drTmp = dsTabDef.Tables["Ref"].NewRow();
            drTmp["Tables_ID"] = drTab["ID_Tables"];
            drTmp["ConstraintName"] = "FK_tblAttObZuord_tblAttOb";
            drTmp["ColumnName"] = "AttOb_ID";
            drTmp["RefTableName"] = "tblAttOb";
            drTmp["RefColumnName"] = "ID_AttOb";
            dsTabDef.Tables["Ref"].Rows.Add(drTmp);
            #endregion
            #region ... [Ref] FK_tblAttObZuord_tblBimAuBauTe
            // tblBimAuBauTe_ID maps to tblBimAuBauTe.ID_tblBimAuBauTe, the same pair the third
            // left outer join compares.
            drTmp = dsTabDef.Tables["Ref"].NewRow();
            drTmp["Tables_ID"] = drTab["ID_Tables"];
            drTmp["ConstraintName"] = "FK_tblAttObZuord_tblBimAuBauTe";
            drTmp["ColumnName"] = "tblBimAuBauTe_ID";
            drTmp["RefTableName"] = "tblBimAuBauTe";
            drTmp["RefColumnName"] = "ID_tblBimAuBauTe";
            dsTabDef.Tables["Ref"].Rows.Add(drTmp);
            #endregion
            #region ... [Ref] FK_tblAttObZuord_tblBimLv
            // This constraint matches the tblBimLv_ID = ID_tblBimLv condition that the query
            // builders use for their first left outer join.
            drTmp = dsTabDef.Tables["Ref"].NewRow();
            drTmp["Tables_ID"] = drTab["ID_Tables"];
            drTmp["ConstraintName"] = "FK_tblAttObZuord_tblBimLv";
            drTmp["ColumnName"] = "tblBimLv_ID";
            drTmp["RefTableName"] = "tblBimLv";
            drTmp["RefColumnName"] = "ID_tblBimLv";
            dsTabDef.Tables["Ref"].Rows.Add(drTmp);
            #endregion
            #region ... [Ref] FK_tblAttObZuord_tblBimGwerk
            // BGwrk_ID maps to tblBimGwerk.ID_BGwrk; this target table, like tblHobRaumeKateg in
            // the next row, appears in the definition but not in the query joins.
            drTmp = dsTabDef.Tables["Ref"].NewRow();
            drTmp["Tables_ID"] = drTab["ID_Tables"];
            drTmp["ConstraintName"] = "FK_tblAttObZuord_tblBimGwerk";
            drTmp["ColumnName"] = "BGwrk_ID";
            drTmp["RefTableName"] = "tblBimGwerk";
            drTmp["RefColumnName"] = "ID_BGwrk";
            dsTabDef.Tables["Ref"].Rows.Add(drTmp);
            #endregion
            #region ... [Ref] FK_tblAttObZuord_tblHobRaumeKateg
            drTmp = dsTabDef.Tables["Ref"].NewRow();
            drTmp["Tables_ID"] = drTab["ID_Tables"];
            drTmp["ConstraintName"] = "FK_tblAttObZuord_tblHobRaumeKateg";
            drTmp["ColumnName"] = "HRaKa_ID";
            drTmp["RefTableName"] = "tblHobRaumeKateg";
            drTmp["RefColumnName"] = "ID_HRaKa";
            dsTabDef.Tables["Ref"].Rows.Add(drTmp);
            #endregion
            #endregion

            return dsTabDef;
        }

        /// <summary>
        /// Holds four table names, each of which is also a RefTableName among the Ref rows above.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAttOb", "tblBimAuBauTe", "tblBimGwerk", "tblHobRaumeKateg" }; // Defines the Tables AccessTab may used directly
        public static string eeAufGwPlaceholder = "@AufGwID"; // AuftragsgruppenWhere 
        /// <summary> Benutzerdefinierter Tabellenname. </summary>
        public static string eeTableNameUserDescription = null;

        /// <summary> Zusätzliche Spaltenbeschreibung.
        ///  Die Spaltenbeschreibung setzt sich aus dem Spaltennamen
        /// dem Benutzerdefinierter Kurztext bzw. falls vorhanden Eigenschaft "Ueberschrift" (Beschriftung in der Auswahlliste) sowie dem dem Entitiy (u.a. *gewerkUser) und Langtext zusammen
        /// Die hier einzutragenden Informationen werden in die bestehenden Informationen eingebunden und vor dem Speichern noch komplett escaped
        /// Daher dürfen hier KEINE Sonderzeichen verwendet werden notwendige müssen durch xml Schemata ersetzt werden ( https://entwickler.in/sonderzeichen/xml-sonderzeichen.html ) wenn diese enthalten sind.
        /// </summary>
        public static string eeColumnDefinition = null;
    }
}
