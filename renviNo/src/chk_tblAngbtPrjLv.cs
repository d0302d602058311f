/*
 * Describes the table tblAngbtPrjLv as rows in a table-definition DataSet and derives a plain
 * select statement from that description. fktGetTableDef fills a fresh zClassDsEmptyTableDef with
 * one Tab row, three Col rows and two Ref rows on every call, so a caller can change the returned
 * DataSet without affecting later calls. Both query builders call fktGetTableDef, read each Col
 * row's ColumnName in order and join the names into a qualified select list; in this class they
 * produce the same text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;


namespace renviNo
{
    /// <summary> Query SS_FEASY.tblAngbtPrjLv</summary>
    public static class chk_tblAngbtPrjLv
    {
        /// <summary>
        /// Builds the column list from the definition instead of using *, so the query names
        /// exactly the columns fktGetTableDef lists, in that order. For this table the result is
        /// 'Select tblAngbtPrjLv.ID_AgPrL, tblAngbtPrjLv.Angbt_ID, tblAngbtPrjLv.LvPLv_ID from
        /// tblAngbtPrjLv ', with a trailing space.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQL = "";
            DataSet dsTabDef = fktGetTableDef();

            // Starts as * so that a definition without a Col table still yields a select of every
            // column; it is replaced with an empty list as soon as Col exists.
            List<string> arColumnNames = new List<string>() { "*" };
            if (dsTabDef.Tables.Contains("Col"))
            {
                arColumnNames = new List<string>();
                for (int i_Col = 0; i_Col < dsTabDef.Tables["Col"].Rows.Count; i_Col++)
                {
                    string ColumnName = dsTabDef.Tables["Col"].Rows[i_Col]["ColumnName"].ToString();
                    // Skips a name already collected, keeping the first position of each;
                    // List.Contains compares ordinally, so names that differ only in case are both
                    // kept.
                    if (!arColumnNames.Contains(ColumnName)) arColumnNames.Add(ColumnName);
                }
            }


            strSQL = "Select tblAngbtPrjLv." + string.Join(", tblAngbtPrjLv.", arColumnNames);
            strSQL = strSQL ?? "";

            strSQL += " from tblAngbtPrjLv ";
            strSQL = strSQL ?? "";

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


            strSQL = "Select tblAngbtPrjLv." + string.Join(", tblAngbtPrjLv.", arColumnNames);
            strSQL = strSQL ?? "";

            strSQL += " from tblAngbtPrjLv ";
            strSQL = strSQL ?? "";

            return strSQL;
        }

        public static DataSet fktGetTableDef()
        {
            DataSet dsTabDef = new zClassDsEmptyTableDef();

            DataRow drTmp;

            DataRow drTab;
            // The Tab row is added before any Col or Ref row, and its ID_Tables value is copied
            // into each of them as Tables_ID to tie them to this table.
            drTab = dsTabDef.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblAngbtPrjLv";
            dsTabDef.Tables["Tab"].Rows.Add(drTab);

            #region Definiere die Tabellen-Spalten

            DataRow drCol;

            #region ... [Col] ID_AgPrL
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_AgPrL";
            // ID_AgPrL alone is marked as the primary key under the name PK_tblAngbtPrjLv; isPK
            // and isNullable are stored as text such as TRUE and FALSE, not as bool values.
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblAngbtPrjLv";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // Records a start value of 1 and a step of 1 in AutoIncStart and AutoInc; only the key
            // column carries these fields.
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] Angbt_ID
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Angbt_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region ... [Col] LvPLv_ID
            drCol = dsTabDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "LvPLv_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTabDef.Tables["Col"].Rows.Add(drCol);
            #endregion
            #endregion

            #region Ausgangs-Beziehungen (Foreing-Key) in diese Tabelle

            #region ... [Ref] FK_tblLstVzPrjLv_tblAngbtPrjLv
            // Each Ref row maps a column of this table to a referenced table and column: here
            // LvPLv_ID points to tblLstVzPrjLv.ID_LvPLv, and the next row maps Angbt_ID to
            // tblAngbt.ID_Angbt.
            drTmp = dsTabDef.Tables["Ref"].NewRow();
            drTmp["Tables_ID"] = drTab["ID_Tables"];
            drTmp["ConstraintName"] = "FK_tblLstVzPrjLv_tblAngbtPrjLv";
            drTmp["ColumnName"] = "LvPLv_ID";
            drTmp["RefTableName"] = "tblLstVzPrjLv";
            drTmp["RefColumnName"] = "ID_LvPLv";
            dsTabDef.Tables["Ref"].Rows.Add(drTmp);
            #endregion
            #region ... [Ref] FK_tblAngbt_tblAngbtPrjLv
            drTmp = dsTabDef.Tables["Ref"].NewRow();
            drTmp["Tables_ID"] = drTab["ID_Tables"];
            drTmp["ConstraintName"] = "FK_tblAngbt_tblAngbtPrjLv";
            drTmp["ColumnName"] = "Angbt_ID";
            drTmp["RefTableName"] = "tblAngbt";
            drTmp["RefColumnName"] = "ID_Angbt";
            dsTabDef.Tables["Ref"].Rows.Add(drTmp);
            #endregion
            #endregion

            return dsTabDef;
        }

        /// <summary>
        /// Holds the same two table names that the Ref rows above give as RefTableName.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblLstVzPrjLv", "tblAngbt" }; // Defines the Tables AccessTab may used directly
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
