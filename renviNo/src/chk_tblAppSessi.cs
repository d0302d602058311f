/*
 * Describes the table tblAppSessi, with eight columns and one foreign key to tblLogin, as rows in
 * a table-definition DataSet, and turns that description into a select statement. fktGetTableDef
 * builds a fresh zClassDsEmptyTableDef on each call; fktGetSqlQuery and fktGetAlternateSqlQuery
 * each call it and list every Col row's ColumnName, so adding, removing or reordering a Col block
 * changes both queries. The ee fields at the end are public static and not readonly, so any
 * assignment is seen by all code in the process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;


namespace renviNo
{
    /// <summary> Query SS_FEASY.tblAppSessi</summary>
    public static class chk_tblAppSessi
    {
        /// <summary>
        /// Result for the current definition: 'Select tblAppSessi.ID_ASess, tblAppSessi.Session,
        /// tblAppSessi.Zeitwert, tblAppSessi.Login_ID, tblAppSessi.PushToken, tblAppSessi.OSIndex,
        /// tblAppSessi.lastLogin, tblAppSessi.appVersion from tblAppSessi '.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQL = "";
            DataSet dsTabDef = fktGetTableDef();

            List<string> arColumnNames = new List<string>() { "*" };
            // The * fallback is replaced by explicit names only when the definition has a Col
            // table.
            if (dsTabDef.Tables.Contains("Col"))
            {
                arColumnNames = new List<string>();
                for (int i_Col = 0; i_Col < dsTabDef.Tables["Col"].Rows.Count; i_Col++)
                {
                    string ColumnName = dsTabDef.Tables["Col"].Rows[i_Col]["ColumnName"].ToString();
                    // A repeated ColumnName is added once, at its first position, which keeps
                    // duplicate columns out of the select list.
                    if (!arColumnNames.Contains(ColumnName)) arColumnNames.Add(ColumnName);
                }
            }


            // Names are not bracketed, so each ColumnName goes into the SQL exactly as written in
            // the definition.
            strSQL = "Select tblAppSessi." + string.Join(", tblAppSessi.", arColumnNames);
            strSQL = strSQL ?? "";

            strSQL += " from tblAppSessi ";
            strSQL = strSQL ?? "";

            return strSQL;
        }

        /// <summary>
        /// Builds the same select as fktGetSqlQuery; the two results match only as long as both
        /// bodies are kept in step.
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


            strSQL = "Select tblAppSessi." + string.Join(", tblAppSessi.", arColumnNames);
            strSQL = strSQL ?? "";

            strSQL += " from tblAppSessi ";
            strSQL = strSQL ?? "";

            return strSQL;
        }

        public static DataSet fktGetTableDef()
        {
            // A new DataSet is created per call, so changes a caller makes to the returned
            // definition do not reach other callers.
            DataSet dsTabDef = new zClassDsEmptyTableDef();

            DataRow drTmp;

            DataRow drTab;
            drTab = dsTabDef.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblAppSessi";
            // The Tab row must be added first, because every Col and Ref row copies its ID_Tables
            // value into Tables_ID.
            dsTabDef.Tables["Tab"].Rows.Add(drTab);

            #region Definiere die Tabellen-Spalten

            DataRow drCol;

            #region ... [Col] ID_ASess
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_ASess";
            // isPK, isNullable and the other flags are stored as text such as True and False.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblAppSessi";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            // ID_ASess records a start value of 79000000 and a step of 1 in AutoIncStart and
            // AutoInc; no other column here has these fields.
            drCol["AutoIncStart"] = 79000000;
            drCol["AutoInc"] = 1;
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Session
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Session";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            // For VARCHAR columns ColumnLength holds the declared size, for example 50 for Session
            // and 1000 for PushToken, while INT columns carry 10 and the date and TINYINT columns
            // 0.
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "False";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Zeitwert
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Zeitwert";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Login_ID
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Login_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] PushToken
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "PushToken";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 1000;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] OSIndex
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "OSIndex";
            drCol["ColumnType"] = "TINYINT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            // OSIndex is the only column here with a DefaultValue, written as ((0)), the
            // parenthesised form in which SQL Server reports default definitions.
            drCol["DefaultValue"] = "((0))";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] lastLogin
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "lastLogin";
            drCol["ColumnType"] = "DATETIME";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] appVersion
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "appVersion";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #endregion

            #region Ausgangs-Beziehungen (Foreing-Key) in diese Tabelle

            #region ... [Ref] FK_tblAppSessi_tblLogin
            // The single Ref row ties Login_ID to tblLogin.ID_Login, and tblLogin is also the only
            // name in eeListReferenceTables below.
            drTmp = dsTabDef.Tables["Ref"].NewRow();
            drTmp["Tables_ID"] = drTab["ID_Tables"];
            drTmp["ConstraintName"] = "FK_tblAppSessi_tblLogin";
            drTmp["ColumnName"] = "Login_ID";
            drTmp["RefTableName"] = "tblLogin";
            drTmp["RefColumnName"] = "ID_Login";
            dsTabDef.Tables["Ref"].Rows.Add(drTmp);
            #endregion
            #endregion

            return dsTabDef;
        }

        public static List<string> eeListReferenceTables = new List<string>() { "tblLogin" }; // Defines the Tables AccessTab may used directly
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
