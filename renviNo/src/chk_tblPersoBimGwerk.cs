/*
 * Describes tblPersoBimGwerk, a table keyed by the pair Perso_ID and BGwrk_ID with a rowguid
 * column, and with references from those two columns to tblPerso and tblBimGwerk. Both query
 * methods take the column list from fktGetTableDef and return the same plain select over the
 * table, with no joins and no where clause.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo {
    public static class chk_tblPersoBimGwerk {
        /// <summary>
        /// Names the two tables that the "Ref" rows below reference.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblBimGwerk", "tblPerso" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null; //"PersoBimGwerk";
        public static string eeColumnDefinition = null;

        /// <summary>
        /// With the current definition the result is "Select tblPersoBimGwerk.Perso_ID,
        /// tblPersoBimGwerk.BGwrk_ID, tblPersoBimGwerk.rowguid from tblPersoBimGwerk ".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string strTemp = "";
            DataSet dsTemp = fktGetTableDef();
            List<string> lstColumns = new List<string>() { "*" };
            // Only if the DataSet has no "Col" table does the list stay "*", which gives a select
            // of tblPersoBimGwerk.*.
            if (dsTemp.Tables.Contains("Col")) {
                lstColumns = new List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++) {
                    string strWork = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated ColumnName is added once, and first-seen order is kept.
                    if (lstColumns.Contains(strWork) == false)
                        lstColumns.Add(strWork);
                }
            }

            strTemp = "Select tblPersoBimGwerk."; //Punkt ist wichtig, bei tblPersoBimGwerk sonst macht es aus PersoBimGwerk.PersoBimGwerk_ID (also der Tabellenname wird auch in den Selects verwendet)
            strTemp += string.Join(", tblPersoBimGwerk.", lstColumns); //Achtung! Kein gesplittetes lstColumn sondern das Ganze!
            strTemp += "";

            strTemp += " from tblPersoBimGwerk ";

            return strTemp;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery.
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

            strTemp = "Select tblPersoBimGwerk."; //Punkt ist wichtig, bei tblPersoBimGwerk sonst macht es aus PersoBimGwerk.PersoBimGwerk_ID (also der Tabellenname wird auch in den Selects verwendet)
            strTemp += string.Join(", tblPersoBimGwerk.", lstColumns); //Achtung! Kein gesplittetes lstColumn sondern das Ganze!
            strTemp += "";

            strTemp += " from tblPersoBimGwerk ";

            return strTemp;
        }

        public static DataSet fktGetTableDef() {
            DataSet dsTemp = new zClassDsEmptyTableDef();

            //Tabelle anlegen
            DataRow drTemp = dsTemp.Tables["Tab"].NewRow();
            drTemp["TableName"] = "tblPersoBimGwerk";
            dsTemp.Tables["Tab"].Rows.Add(drTemp);

            //   Spalten hinzufügen
            //    Spalte Perso_ID
            DataRow drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblPersoBimGwerk";
            drCol["ColumnType"] = "INT";
            // Ties the column row to the "Tab" row above through its ID_Tables value.
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            //    Spalte BGwrk_ID
            drCol = dsTemp.Tables["Col"].NewRow();
            // Shares the PKname PK_tblPersoBimGwerk with Perso_ID, so the two columns together
            // form the key; neither column has AutoInc values.
            drCol["ColumnName"] = "BGwrk_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblPersoBimGwerk";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            // rowguid
            drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "rowguid";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // The database fills rowguid with a GUID from SQL Server's newsequentialid() when an
            // insert gives no value.
            drCol["DefaultValue"] = "(newsequentialid())";
            dsTemp.Tables["Col"].Rows.Add(drCol);




            //  Referenz etc.
            DataRow drRef = dsTemp.Tables["Ref"].NewRow();
            // BGwrk_ID references tblBimGwerk.ID_BGwrk, and the next row makes Perso_ID reference
            // tblPerso.ID_Perso, so both halves of the key must name existing rows.
            drRef["Tables_ID"] = drTemp["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPersoBimGwerk_tblBimGwerk";
            drRef["ColumnName"] = "BGwrk_ID";
            drRef["RefTableName"] = "tblBimGwerk";
            drRef["RefColumnName"] = "ID_BGwrk";
            dsTemp.Tables["Ref"].Rows.Add(drRef);

            //  Referenz etc.
            drRef = dsTemp.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTemp["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPersoBimGwerk_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsTemp.Tables["Ref"].Rows.Add(drRef);

            return dsTemp;
        }
    }
}
