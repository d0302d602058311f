/*
 * Describes the table tblAttOb, with five columns and no foreign keys, as rows in a
 * table-definition DataSet and derives a select statement from it. fktGetTableDef returns a new
 * zClassDsEmptyTableDef filled with one Tab row and the Col rows. Both query builders call it and
 * join the ColumnName values, unquoted and prefixed with tblAttOb., in row order. In this class
 * the two builders produce the same string.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    /// <summary> Query SS_FEASY.tblAttOb</summary>
    public static class chk_tblAttOb
    {
        /// <summary>
        /// For the current definition this returns 'Select tblAttOb.ID_AttOb, tblAttOb.ObjektName,
        /// tblAttOb.Art, tblAttOb.Bemerkung, tblAttOb.CodeText from tblAttOb '.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQL = "";
            DataSet dsTabDef = fktGetTableDef();

            // The * entry survives only if the definition lacks a Col table; otherwise the list is
            // rebuilt from the Col rows.
            List<string> arColumnNames = new List<string>() { "*" };
            if (dsTabDef.Tables.Contains("Col"))
            {
                arColumnNames = new List<string>();
                for (int i_Col = 0; i_Col < dsTabDef.Tables["Col"].Rows.Count; i_Col++)
                {
                    string ColumnName = dsTabDef.Tables["Col"].Rows[i_Col]["ColumnName"].ToString();
                    // List.Contains uses ordinal string equality, so only exact repeats are
                    // skipped.
                    if (!arColumnNames.Contains(ColumnName)) arColumnNames.Add(ColumnName);
                }
            }


            // String concatenation with + never yields null, even when a piece is null, so strSQL
            // needs no null check afterwards.
            strSQL = "Select tblAttOb." + string.Join(", tblAttOb.", arColumnNames);

            strSQL += " from tblAttOb ";

            return strSQL;
        }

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


            strSQL = "Select tblAttOb." + string.Join(", tblAttOb.", arColumnNames);

            strSQL += " from tblAttOb ";

            return strSQL;
        }

        public static DataSet fktGetTableDef()
        {
            // Builds a fresh definition on every call; the Col rows are added in the order the
            // select list uses.
            DataSet dsTabDef = new zClassDsEmptyTableDef();

            DataRow drTab;
            drTab = dsTabDef.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblAttOb";
            // The Tab row is added first, and its ID_Tables value is copied into each Col row as
            // Tables_ID.
            dsTabDef.Tables["Tab"].Rows.Add(drTab);

            #region Definiere die Tabellen-Spalten

            DataRow drCol;

            #region ... [Col] ID_AttOb
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_AttOb";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblAttOb";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            // ID_AttOb, the only primary-key column, records a start value of 958000000 with step
            // 1 in AutoIncStart and AutoInc.
            drCol["AutoIncStart"] = 958000000;
            drCol["AutoInc"] = 1;
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] ObjektName
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ObjektName";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 50;
            // ObjektName is the only non-key column marked not nullable; Art, Bemerkung and
            // CodeText are nullable.
            drCol["isNullable"] = "False";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Art
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Art";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Bemerkung
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bemerkung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            // Bemerkung allows 200 characters, while the other VARCHAR columns allow 50.
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] CodeText
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "CodeText";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #endregion

            // No Ref rows are added, so the returned DataSet describes this table without outgoing
            // foreign keys.
            return dsTabDef;
        }

        public static List<string> eeListReferenceTables = new List<string>() { "" }; // Defines the Tables AccessTab may used directly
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
