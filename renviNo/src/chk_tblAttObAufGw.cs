/*
 * Describes the link table tblAttObAufGw, whose two columns together form its primary key and each
 * reference another table, as rows in a table-definition DataSet, and builds a select statement
 * from that description. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, two
 * Col rows and two Ref rows. Both query builders call it and join the column names behind the
 * tblAttObAufGw. prefix. The two builders return the same text here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;


namespace renviNo
{
    /// <summary> Query SS_FEASY.tblAttObAufGw</summary>
    public static class chk_tblAttObAufGw
    {
        /// <summary>
        /// Returns 'Select tblAttObAufGw.AttOb_ID, tblAttObAufGw.AufGw_ID from tblAttObAufGw ' for
        /// the current definition; the trailing space keeps any appended text separate.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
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


            // Join places ', tblAttObAufGw.' only between names, so the literal prefix before it
            // qualifies the first column: two names give exactly one separator.
            strSQL = "Select tblAttObAufGw." + string.Join(", tblAttObAufGw.", arColumnNames);
            strSQL = strSQL ?? "";

            strSQL += " from tblAttObAufGw ";
            strSQL = strSQL ?? "";

            return strSQL;
        }

        /// <summary>
        /// Same steps as fktGetSqlQuery and, for this definition, the same result.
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


            strSQL = "Select tblAttObAufGw." + string.Join(", tblAttObAufGw.", arColumnNames);
            strSQL = strSQL ?? "";

            strSQL += " from tblAttObAufGw ";
            strSQL = strSQL ?? "";

            return strSQL;
        }

        /// <summary>
        /// A new definition is created per call, so the caller can change the returned DataSet
        /// without side effects on later calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTabDef = new zClassDsEmptyTableDef();

            DataRow drTmp;

            DataRow drTab;
            drTab = dsTabDef.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblAttObAufGw";
            // The Tab row is added before the others because each Col and Ref row copies its
            // ID_Tables into Tables_ID.
            dsTabDef.Tables["Tab"].Rows.Add(drTab);

            #region Definiere die Tabellen-Spalten

            DataRow drCol;

            #region ... [Col] AttOb_ID
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AttOb_ID";
            // Both columns carry isPK True and the same PKname, which describes one primary key
            // made of the pair: (5, 7) and (5, 8) can coexist, but a second (5, 7) cannot.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblAttObAufGw";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            // Neither key column has AutoIncStart or AutoInc fields; both hold values that the Ref
            // rows below tie to other tables.
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] AufGw_ID
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblAttObAufGw";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #endregion

            #region Ausgangs-Beziehungen (Foreing-Key) in diese Tabelle

            #region ... [Ref] FK_tblAttObAufGw_tblAttOb
            // AttOb_ID refers to tblAttOb.ID_AttOb and AufGw_ID to tblAuftrGwerk.ID_AufGw, so each
            // key column is also a foreign key.
            drTmp = dsTabDef.Tables["Ref"].NewRow();
            drTmp["Tables_ID"] = drTab["ID_Tables"];
            drTmp["ConstraintName"] = "FK_tblAttObAufGw_tblAttOb";
            drTmp["ColumnName"] = "AttOb_ID";
            drTmp["RefTableName"] = "tblAttOb";
            drTmp["RefColumnName"] = "ID_AttOb";
            dsTabDef.Tables["Ref"].Rows.Add(drTmp);
            #endregion
            #region ... [Ref] FK_tblAttObAufGw_tblAuftrGwerk
            drTmp = dsTabDef.Tables["Ref"].NewRow();
            drTmp["Tables_ID"] = drTab["ID_Tables"];
            drTmp["ConstraintName"] = "FK_tblAttObAufGw_tblAuftrGwerk";
            drTmp["ColumnName"] = "AufGw_ID";
            drTmp["RefTableName"] = "tblAuftrGwerk";
            drTmp["RefColumnName"] = "ID_AufGw";
            dsTabDef.Tables["Ref"].Rows.Add(drTmp);
            #endregion
            #endregion

            return dsTabDef;
        }

        /// <summary>
        /// Lists the same two tables the Ref rows point to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAttOb", "tblAuftrGwerk" }; // Defines the Tables AccessTab may used directly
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
