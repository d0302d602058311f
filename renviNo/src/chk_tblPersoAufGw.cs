/*
 * Describes tblPersoAufGw, whose two key columns link a tblPerso row to a tblAuftrGwerk row, and
 * builds SELECT text over it. fktGetSqlQuery joins outward from the link to the person, the
 * company, tblAuftr, tblGwerk and tblProje to add readable name columns, and sorts by company and
 * person name. fktGetAlternateSqlQuery returns only the link's own columns. Both methods take
 * their column list from fktGetTableDef.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo {
    public static class chk_tblPersoAufGw {
        /// <summary>
        /// Lists both tables that the "Ref" rows below reference.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPerso", "tblAuftrGwerk" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null; //"PersoAufGw";
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string strTemp = "";
            DataSet dsTemp = fktGetTableDef();
            List<string> lstColumns = new List<string>() { "*" };
            if (dsTemp.Tables.Contains("Col")) {
                lstColumns = new List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++) {
                    string strWork = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (lstColumns.Contains(strWork) == false)
                        lstColumns.Add(strWork);
                }
            }

            strTemp = "Select tblPersoAufGw."; //Punkt ist wichtig, bei tblPersoAufGw sonst macht es aus PersoAufGw.PersoAufGw_ID (also der Tabellenname wird auch in den Selects verwendet)
            strTemp += string.Join(", tblPersoAufGw.", lstColumns); //Achtung! Kein gesplittetes lstColumn sondern das Ganze!
            // The nested ODBC {fn CONCAT} calls join two values at a time into the Auftrag column,
            // shaped "Bezeichnung - Vorhaben (AuftragNr) [GewerkeNr - Beschreibung]"; for example,
            // "P1", "Umbau", "42", "7" and "Dach" give "P1 - Umbau (42) [7 - Dach]".
            strTemp += " ,tblPerso.Name + ' ,' + Vorname as PersoName, tblFirma.Name as Firma, FirmaKuerzel, tblPerso.Firma_ID " +
                " , {fn CONCAT( {fn CONCAT(  {fn CONCAT({fn CONCAT(tblProje.Bezeichnung,' - ')},{fn CONCAT(tblAuftr.Vorhaben , ' (')})}  ," +
                "{fn CONCAT({fn CONCAT(tblAuftr.AuftragNr,') [')},{fn CONCAT(tblGwerk.GewerkeNr,' - ')})}  )}  ," +
                "{fn CONCAT(tblGwerk.Beschreibung,']')})} as Auftrag ";

            strTemp += " from tblPersoAufGw ";
            // Every join is a left outer join, so each link row is kept even when a referenced row
            // is missing; the joined tables supply PersoName, Firma and the parts of Auftrag.
            strTemp += " left outer join tblPerso on ID_Perso = Perso_ID " +
            " left outer join tblFirma on ID_Firma = Firma_ID" +
            " left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID " +
            " left outer join tblAuftr on ID_Auftr = Auftr_ID " +
            " left outer join tblGwerk on ID_Gwerk = Gwerk_ID " +
            " left outer join tblProje on ID_Proje = Proje_ID ";
            // Qualified with tblPersoAufGw so that the filter names the link table's own AufGw_ID
            // among all the joined tables.
            if (addAufGwWhere) strTemp = strTemp + " where tblPersoAufGw.AufGw_ID = " + eeAufGwPlaceholder;

            // Comes after the optional where so the text is valid SQL with or without the filter;
            // any clause added later must be placed before it.
            strTemp += " order by tblFirma.Name, tblPerso.Name ";

            return strTemp;
        }

        /// <summary>
        /// Has no joins, filter or ordering; with the current definition it returns "Select
        /// tblPersoAufGw.Perso_ID, tblPersoAufGw.AufGw_ID from tblPersoAufGw ".
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string strTemp = "";
            DataSet dsTemp = fktGetTableDef();
            List<string> lstColumns = new List<string>() { "*" };
            if (dsTemp.Tables.Contains("Col")) {
                lstColumns = new List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++) {
                    string strWork = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (lstColumns.Contains(strWork) == false)
                        lstColumns.Add(strWork);
                }
            }

            strTemp = "Select tblPersoAufGw."; //Punkt ist wichtig, bei tblPersoAufGw sonst macht es aus PersoAufGw.PersoAufGw_ID (also der Tabellenname wird auch in den Selects verwendet)
            strTemp += string.Join(", tblPersoAufGw.", lstColumns); //Achtung! Kein gesplittetes lstColumn sondern das Ganze!
            strTemp += "";

            strTemp += " from tblPersoAufGw ";

            return strTemp;
        }

        public static DataSet fktGetTableDef() {
            DataSet dsTemp = new zClassDsEmptyTableDef();

            //Tabelle anlegen
            DataRow drTemp = dsTemp.Tables["Tab"].NewRow();
            drTemp["TableName"] = "tblPersoAufGw";
            dsTemp.Tables["Tab"].Rows.Add(drTemp);

            //   Spalten hinzufügen
            //    Spalte Perso_ID
            DataRow drCol = dsTemp.Tables["Col"].NewRow();
            // Perso_ID and AufGw_ID both carry isPK with the same PKname, so the key is the pair
            // of them; neither column gets AutoInc values.
            drCol["ColumnName"] = "Perso_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblPersoAufGw";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            //    Spalte AufGw_ID
            drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblPersoAufGw";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTemp.Tables["Col"].Rows.Add(drCol);


            //  Referenz etc.
            DataRow drRef = dsTemp.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTemp["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPersoAufGw_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsTemp.Tables["Ref"].Rows.Add(drRef);

            //  Referenz etc.
            drRef = dsTemp.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTemp["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPersoAufGw_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsTemp.Tables["Ref"].Rows.Add(drRef);

            return dsTemp;
        }
    }
}
