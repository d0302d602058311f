/*
 * Describes tblPerso, the person table with a reference to tblFirma, and builds two SELECT texts
 * that add computed columns: PersoName, company fields, isTestLogin and MsgGesperrt, a flag taken
 * from tblPeMsg. The column list comes from fktGetTableDef. In both builders addAufGwWhere
 * switches on three parts together: an extra AufGw_ID output column, the join to tblFirmaAufGw and
 * the @AufGwID filter. fktGetAlternateSqlQuery always filters on BlankoCard = 0 and leaves out
 * adminFirma and isTestLogin.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo {
    public static class chk_tblPerso {
        /// <summary>
        /// tblFirma is the only table the "Ref" row below points to; the queries also read
        /// tblFirmaAufGw and tblPeMsg, which are not listed here.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblFirma"};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null; //"Personen";
		public static string eeColumnDefinition = null;

        /// <summary>
        /// With the current definition the select list starts "tblPerso.ID_Perso,
        /// tblPerso.Firma_ID, tblPerso.Name" and runs through tblPerso.printAsBlanco. The computed
        /// columns, the from clause, the joins and the optional where follow.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			string strTemp = "";
			DataSet dsTemp = fktGetTableDef();
            List<string> lstColumns = new List<string>() { "*" };
            if (dsTemp.Tables.Contains("Col")) {
                lstColumns = new List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++) {
                    string strWork = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated ColumnName is added only once.
                    if (lstColumns.Contains(strWork) == false)
                        lstColumns.Add(strWork);
                }
            }

			strTemp = "Select tblPerso.";
			strTemp += string.Join(", tblPerso.", lstColumns); //Achtung! Kein gesplittetes lstColumn sondern das Ganze!
            // PersoName is Name, then " ," and then Vorname; for example, Name "A" and Vorname "B"
            // give "A ,B". isTestLogin is 1 when Perso_ID_Test holds a value and 0 when it is
            // null. The tblFirma columns come from a left join, so they are null for a person
            // whose Firma_ID matches no company.
            strTemp += " ,tblPerso.Name + ' ,' + Vorname as PersoName, tblFirma.Name as Firma, tblFirma.FirmaKuerzel, tblFirma.isAdmin as adminFirma, " +
                                                                            "case when tblPerso.Perso_ID_Test is null then 0 else 1 end as isTestLogin " +
                                                                            " ";

            // Has to be appended before MsgGesperrt and the from clause so that it lands in the
            // select list. It reads tblFirmaAufGw, which is joined only under the same flag.
            if (addAufGwWhere)  strTemp += ", tblFirmaAufGw.AufGw_ID "; //für alle anderen Firmen

            // The subquery keeps only this person's messages with gesperrt = 1, so it returns 1 if
            // any such message exists and null otherwise, and null fails "= 1" and gives 0.
            // Example: a newer message with gesperrt 0 and an older one with gesperrt 1 still give
            // MsgGesperrt 1, because the older one passes the filter.
            strTemp += " ,(case when " +
                                                                                            "(select top 1 tblPeMsg.gesperrt from tblPeMsg " +
                                                                                             " where tblPeMsg.Perso_ID = ID_Perso and tblPeMsg.gesperrt = 1 " +
                                                                                             "order by Datum desc) = 1 " +
                                                                                        "then 1 else 0 end) as MsgGesperrt ";

			strTemp += " from tblPerso ";
            strTemp += " left outer join tblFirma on ID_Firma = Firma_ID "; //für alle anderen Firmen
            // The join and the filter are added together because the filtered AufGw_ID column
            // comes from tblFirmaAufGw, so a person is matched through the links of the person's
            // company.
            if (addAufGwWhere) {
                // tblFirmaAufGw.Firma_ID is qualified because tblPerso has a Firma_ID column as
                // well.
                strTemp += " left outer join tblFirmaAufGw on ID_Firma = tblFirmaAufGw.Firma_ID "; //für alle anderen Firmen
                strTemp = strTemp + " where AufGw_ID = " + eeAufGwPlaceholder; //für alle anderen Firmen
            }

			return strTemp;
        }

		/// <summary>
		/// Has the same shape as fktGetSqlQuery but leaves out adminFirma and isTestLogin, and
		/// keeps only rows with BlankoCard = 0.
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

			strTemp = "Select tblPerso."; //Punkt ist wichtig, bei tblPersoAufGw sonst macht es aus PersoAufGw.PersoAufGw_ID (also der Tabellenname wird auch in den Selects verwendet)
			strTemp += string.Join(", tblPerso.", lstColumns); //Achtung! Kein gesplittetes lstColumn sondern das Ganze!
            strTemp += " ,tblPerso.Name + ' ,' + Vorname as PersoName, tblFirma.Name as Firma, tblFirma.FirmaKuerzel "; ;
            if (addAufGwWhere) strTemp += ", tblFirmaAufGw.AufGw_ID "; //für alle anderen Firmen

            strTemp += " ,(case when " +
                                                                                            "(select top 1 tblPeMsg.gesperrt from tblPeMsg " +
                                                                                             " where tblPeMsg.Perso_ID = ID_Perso and tblPeMsg.gesperrt = 1 " +
                                                                                             "order by Datum desc) = 1 " +
                                                                                        "then 1 else 0 end) as MsgGesperrt ";
            strTemp += " from tblPerso ";
            strTemp += " left outer join tblFirma on ID_Firma = Firma_ID "; //für alle anderen Firmen
            if (addAufGwWhere) strTemp += " left outer join tblFirmaAufGw on ID_Firma = tblFirmaAufGw.Firma_ID "; //für alle anderen Firmen

            // This where clause is always present, so the optional filter is attached with "and"
            // rather than opening its own where; with the flag the text ends "where BlankoCard = 0
            // and AufGw_ID = @AufGwID".
            strTemp += " where BlankoCard = 0 ";                    
            if (addAufGwWhere) strTemp = strTemp + " and AufGw_ID = " + eeAufGwPlaceholder;

			return strTemp;
		}

        public static DataSet fktGetTableDef() {
			DataSet dsTemp = new zClassDsEmptyTableDef();

			// Tabelle anlegen
			DataRow drTemp = dsTemp.Tables["Tab"].NewRow();
			drTemp["TableName"] = "tblPerso";
			dsTemp.Tables["Tab"].Rows.Add(drTemp);

			//   Spalten hinzufügen
			//    Spalte Perso_ID
			DataRow drCol = dsTemp.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ID_Perso";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblPerso";
			drCol["ColumnType"] = "INT";
			// Ties the column row to the "Tab" row above through its ID_Tables value.
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
            drCol["AutoIncStart"] = 50000000;
            drCol["AutoInc"] = 1;
            dsTemp.Tables["Col"].Rows.Add(drCol);

			//  Firma_ID
			drCol = dsTemp.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Firma_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			dsTemp.Tables["Col"].Rows.Add(drCol);

			// Name
			drCol = dsTemp.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Name";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 50;
			drCol["isNullable"] = "False";
			dsTemp.Tables["Col"].Rows.Add(drCol);

			// Vorname
			drCol = dsTemp.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Vorname";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 50;
			drCol["isNullable"] = "False";
			dsTemp.Tables["Col"].Rows.Add(drCol);

			// Anrede
			drCol = dsTemp.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Anrede";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "True";
			dsTemp.Tables["Col"].Rows.Add(drCol);

			// Eintritt
			drCol = dsTemp.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Eintritt";
			drCol["ColumnType"] = "DATE";
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			dsTemp.Tables["Col"].Rows.Add(drCol);

			// Austritt
			drCol = dsTemp.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Austritt";
			drCol["ColumnType"] = "DATE";
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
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

			// Telefon1
			drCol = dsTemp.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Telefon1";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 25;
			drCol["isNullable"] = "True";
			dsTemp.Tables["Col"].Rows.Add(drCol);

			// Telefon2
			drCol = dsTemp.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Telefon2";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 25;
			drCol["isNullable"] = "True";
			dsTemp.Tables["Col"].Rows.Add(drCol);

			// Abwesend
			drCol = dsTemp.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Abwesend";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "False";
			drCol["DefaultValue"] = "((0))";
			dsTemp.Tables["Col"].Rows.Add(drCol);

			// Position
			drCol = dsTemp.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Position";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 50;
			drCol["isNullable"] = "True";
			dsTemp.Tables["Col"].Rows.Add(drCol);

		// Kürzel
		drCol = dsTemp.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Kürzel";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 5;
			drCol["isNullable"] = "True";
			dsTemp.Tables["Col"].Rows.Add(drCol);

			// ViewMode
			drCol = dsTemp.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ViewMode";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			drCol["DefaultValue"] = "((0))";
			dsTemp.Tables["Col"].Rows.Add(drCol);

			// BlankoCard
			drCol = dsTemp.Tables["Col"].NewRow();
			// Not nullable and defaults to 0; fktGetAlternateSqlQuery returns only persons whose
			// value is still 0.
			drCol["ColumnName"] = "BlankoCard";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTemp["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "False";
			drCol["DefaultValue"] = "((0))";
			dsTemp.Tables["Col"].Rows.Add(drCol);

            // externCreate
            drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "externCreate";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "((0))";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            // needFill
            drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "needFill";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "((0))";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            // isRealPerso
            drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "isRealPerso";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // Defaults to 1, unlike every other BIT column of this table, whose default is 0.
            drCol["DefaultValue"] = "((1))";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            // Perso_ID_Test
            drCol = dsTemp.Tables["Col"].NewRow();
            // Any non-null value here makes isTestLogin 1 in fktGetSqlQuery.
            drCol["ColumnName"] = "Perso_ID_Test";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "true";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            // printAsBlanco
            drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "printAsBlanco";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            //  Referenz
            DataRow drRef = dsTemp.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTemp["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblPerso_tblFirma";
			drRef["ColumnName"] = "Firma_ID";
			drRef["RefTableName"] = "tblFirma";
			drRef["RefColumnName"] = "ID_Firma";
			dsTemp.Tables["Ref"].Rows.Add(drRef);

			return dsTemp;
        }
    }
}
