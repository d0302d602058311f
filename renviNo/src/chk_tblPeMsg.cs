/*
 * Describes tblPeMsg, whose rows point at tblPerso twice (through Perso_ID and Perso_ID_erstell),
 * and builds SELECT text over it. Both query methods read the column names from fktGetTableDef and
 * produce the same text: the tblPeMsg columns, joined to the person row and, when asked, filtered
 * through that person's tblPersoAufGw links by @AufGwID.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo {
    public static class chk_tblPeMsg {
        /// <summary>
        /// Holds only tblPerso, because both "Ref" rows below reference that table.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPerso" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null; //"PeMsg";
        public static string eeColumnDefinition = null;

        /// <summary>
        /// With the current definition the select list is ID_PeMsg, Perso_ID, Message, gesperrt,
        /// Perso_ID_erstell and Datum, each prefixed with "tblPeMsg.", followed by the from clause,
        /// the joins and the optional where.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string strTemp = "";
            DataSet dsTemp = fktGetTableDef();
            List<string> lstColumns = new List<string>() { "*" };
            if (dsTemp.Tables.Contains("Col")) {
                lstColumns = new List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++) {
                    string strWork = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips repeated names, so each column appears once in the select list.
                    if (lstColumns.Contains(strWork) == false)
                        lstColumns.Add(strWork);
                }
            }

            strTemp = "Select tblPeMsg."; //Punkt ist wichtig, bei tblPeMsg sonst macht es aus PeMsg.PeMsg_ID (also der Tabellenname wird auch in den Selects verwendet)
            strTemp += string.Join(", tblPeMsg.", lstColumns); //Achtung! Kein gesplittetes lstColumn sondern das Ganze!
            strTemp += "";

            strTemp += " from tblPeMsg ";
            // The inner join drops messages whose Perso_ID matches no tblPerso row. The left join
            // adds one output row per tblPersoAufGw link of that person, or one row with nulls if
            // there is none. tblPersoAufGw.Perso_ID is qualified because tblPeMsg has a Perso_ID
            // column too.
            strTemp += " join tblPerso on ID_Perso = Perso_ID " +
                                                        " left outer join tblPersoAufGw on ID_Perso = tblPersoAufGw.Perso_ID " +
                                                         "";
            // AufGw_ID here comes from the joined tblPersoAufGw. Only messages of persons linked
            // to @AufGwID are kept, and persons with no link drop out because their null AufGw_ID
            // never equals the value.
            if (addAufGwWhere) strTemp = strTemp + " where AufGw_ID = " + eeAufGwPlaceholder;

            return strTemp;
        }

        /// <summary>
        /// Builds exactly the same text as fktGetSqlQuery, joins and optional filter included.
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

            strTemp = "Select tblPeMsg."; //Punkt ist wichtig, bei tblPeMsg sonst macht es aus PeMsg.PeMsg_ID (also der Tabellenname wird auch in den Selects verwendet)
            strTemp += string.Join(", tblPeMsg.", lstColumns); //Achtung! Kein gesplittetes lstColumn sondern das Ganze!
            strTemp += "";

            strTemp += " from tblPeMsg ";
            strTemp += " join tblPerso on ID_Perso = Perso_ID " +
                                                         " left outer join tblPersoAufGw on ID_Perso = tblPersoAufGw.Perso_ID " +
                                                         "";
            if (addAufGwWhere) strTemp = strTemp + " where AufGw_ID = " + eeAufGwPlaceholder;

            return strTemp;
        }

        public static DataSet fktGetTableDef() {
            DataSet dsTemp = new zClassDsEmptyTableDef();

            // Tabelle anlegen
            DataRow drTemp = dsTemp.Tables["Tab"].NewRow();
            drTemp["TableName"] = "tblPeMsg";
            dsTemp.Tables["Tab"].Rows.Add(drTemp);

            //   Spalten hinzufügen
            //    Spalte PeMsg_ID
            DataRow drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_PeMsg";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblPeMsg";
            drCol["ColumnType"] = "INT";
            // Ties the column row to the "Tab" row above through its ID_Tables value.
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dsTemp.Tables["Col"].Rows.Add(drCol);

            //  Perso_ID
            drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            //  Message
            drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Message";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "FALSE";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            //  gesperrt
            drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "gesperrt";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // Defaults to 0; the MsgGesperrt expression in chk_tblPerso looks for rows of this
            // table where gesperrt is 1.
            drCol["DefaultValue"] = "(0)";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            //  Perso_ID_erstell
            drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_erstell";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            // datum
            drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Datum";
            drCol["ColumnType"] = "DATETIME";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            //  Referenz etc.
            DataRow drRef = dsTemp.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTemp["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPerso_tblPeMsg1";
            drRef["ColumnName"] = "Perso_ID_erstell"; //man kann nur einen Constraint mit Namen "FK_tblPerso_tblPeMsg1" pro Datenbank haben, also Namen etwas anders
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsTemp.Tables["Ref"].Rows.Add(drRef);

            //  Referenz etc.
            drRef = dsTemp.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTemp["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPerso_tblPeMsg";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsTemp.Tables["Ref"].Rows.Add(drRef);

            return dsTemp;
        }
    }
}
