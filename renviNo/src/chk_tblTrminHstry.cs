/*
 * Describes the table tblTrminHstry and builds a select that adds a status label from joined
 * tables. fktGetTableDef supplies twelve column definitions and four foreign keys. Both query
 * methods turn those columns into the select list. They then left-join tblTrmin,
 * tblStatuPlanDetail, tblStatu and tblFirma. When addAufGwWhere is true, the result filters on the
 * "@AufGwID" token and can append UNION branches for a given Perso_ID or Firma_ID from the
 * sqlQueryParameter.
 */
using System.Data;
using System.Collections.Generic;
using System;


namespace renviNo {
	public static class chk_tblTrminHstry {

		// Standard List
		public static List<string> eeListReferenceTables = new List<string> { "tblTrmin", "tblStatuPlanDetail", "tblTrminZiele", "tblPerso" };
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		/// <summary>
		/// The result has one to three SELECT parts. The first filters on the AufGw token, and the
		/// optional Perso and Firma parts are joined with UNION. When addAufGwWhere is false,
		/// neither the where clause nor the UNION parts are added, so every history row is
		/// returned.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			// A null param makes both IDs null through the ?. operator, so only the AufGw filter
			// remains.
			object eeParamPerso_ID = param?.Perso_ID;
			object eeParamFirma_ID = param?.Firma_ID;
			string eeParamQueryName = param?.queryName;
			string fktReturnGetSqlQuery = "";
			DataSet epTableDef = fktGetTableDef();
			List<string> epColList = new List<string> { "*" };
			DataRow epRow;

			// If there were no Col table, the list would stay "*", giving "tblTrminHstry.*".
			if (epTableDef.Tables.Contains("Col")) {
				epColList = new List<string>();
				for (int i = 0; i < epTableDef.Tables["Col"].Rows.Count; i++) {
					string ColName = epTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!epColList.Contains(ColName)) epColList.Add(ColName);
				}
			}
			fktReturnGetSqlQuery = "Select tblTrminHstry." + string.Join(", tblTrminHstry.", epColList);
			// Adds a computed column StatusBezeichnung that joins the status name and the company
			// name with " - ". For example, "Offen" and "Muster" become "Offen - Muster".
			fktReturnGetSqlQuery += " ,(CONCAT( tblStatu.Bezeichnung,(CONCAT(' - ', tblFirma.Name)))) as StatusBezeichnung ";
			fktReturnGetSqlQuery += " from tblTrminHstry ";
			// Outer joins keep history rows whose appointment, plan detail, status or company has
			// no match. The missing columns come back as NULL.
			fktReturnGetSqlQuery += " left outer join tblTrmin on ID_Trmin = tblTrminHstry.Trmin_ID ";
			fktReturnGetSqlQuery += " left outer join tblStatuPlanDetail on ID_StaDe = StaDe_ID ";
			fktReturnGetSqlQuery += " left outer join tblStatu on ID_Statu = Statu_ID ";
			// The company is reached through the plan detail's Firma_ID, not through the
			// appointment.
			fktReturnGetSqlQuery += " left outer join tblFirma on ID_Firma = tblStatuPlanDetail.Firma_ID ";
			// Everything below, including the UNION parts, depends on this flag.
			if (addAufGwWhere) {
				// The AufGw filter is checked on the joined tblTrmin row. A history row without a
				// matching appointment has NULL there and fails the comparison.
				fktReturnGetSqlQuery += " where tblTrmin.AufGw_ID = " + chk_tblTrminHstry.eeAufGwPlaceholder + " ";
				// Each UNION part repeats the same select list and joins, because UNION needs the
				// same number and order of columns in every part. UNION also removes duplicate
				// rows from the combined result.
				if (eeParamPerso_ID != null) {
					fktReturnGetSqlQuery += " union ";
					fktReturnGetSqlQuery += " Select tblTrminHstry." + string.Join(", tblTrminHstry.", epColList);
					fktReturnGetSqlQuery += " ,(CONCAT( tblStatu.Bezeichnung,(CONCAT(' - ', tblFirma.Name)))) as StatusBezeichnung ";
					fktReturnGetSqlQuery += " from tblTrminHstry ";
					fktReturnGetSqlQuery += " left outer join tblTrmin on ID_Trmin = tblTrminHstry.Trmin_ID ";
					fktReturnGetSqlQuery += " left outer join tblStatuPlanDetail on ID_StaDe = StaDe_ID ";
					fktReturnGetSqlQuery += " left outer join tblStatu on ID_Statu = Statu_ID ";
					fktReturnGetSqlQuery += " left outer join tblFirma on ID_Firma = tblStatuPlanDetail.Firma_ID ";
					// The ID is written into the SQL text via ToString. For example, Perso_ID 5
					// yields "where AufGw_ID is null and tblTrmin.Perso_ID = 5 and
					// tblTrmin.Firma_ID is null".
					fktReturnGetSqlQuery += " where AufGw_ID is null and tblTrmin.Perso_ID = " + eeParamPerso_ID?.ToString() + " and tblTrmin.Firma_ID is null ";
				}
				// This check is independent of the Perso check. With both IDs set, the result is
				// three SELECTs joined by two UNIONs.
				if (eeParamFirma_ID != null) {
					fktReturnGetSqlQuery += " union ";
					fktReturnGetSqlQuery += " Select tblTrminHstry." + string.Join(", tblTrminHstry.", epColList);
					fktReturnGetSqlQuery += " ,(CONCAT( tblStatu.Bezeichnung,(CONCAT(' - ', tblFirma.Name)))) as StatusBezeichnung ";
					fktReturnGetSqlQuery += " from tblTrminHstry ";
					fktReturnGetSqlQuery += " left outer join tblTrmin on ID_Trmin = tblTrminHstry.Trmin_ID ";
					fktReturnGetSqlQuery += " left outer join tblStatuPlanDetail on ID_StaDe = StaDe_ID ";
					fktReturnGetSqlQuery += " left outer join tblStatu on ID_Statu = Statu_ID ";
					fktReturnGetSqlQuery += " left outer join tblFirma on ID_Firma = tblStatuPlanDetail.Firma_ID ";
					// For example, Firma_ID 7 ends the text with "tblTrmin.Perso_ID is null and
					// tblTrmin.Firma_ID = 7". This part returns appointments tied to the company
					// alone, without a person.
					fktReturnGetSqlQuery += " where AufGw_ID is null and tblTrmin.Perso_ID is null and tblTrmin.Firma_ID = " + eeParamFirma_ID?.ToString();
				}
			}

			return fktReturnGetSqlQuery;
		}

		/// <summary>
		/// Produces the same text as fktGetSqlQuery by the same steps, including the optional UNION
		/// parts.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			object eeParamPerso_ID = param?.Perso_ID;
			object eeParamFirma_ID = param?.Firma_ID;
			string eeParamQueryName = param?.queryName;
			string fktReturnGetSqlQuery = "";
			DataSet epTableDef = fktGetTableDef();
			List<string> epColList = new List<string> { "*" };
			DataRow epRow;

			if (epTableDef.Tables.Contains("Col")) {
				epColList = new List<string>();
				for (int i = 0; i < epTableDef.Tables["Col"].Rows.Count; i++) {
					string ColName = epTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!epColList.Contains(ColName)) epColList.Add(ColName);
				}
			}
			fktReturnGetSqlQuery = "Select tblTrminHstry." + string.Join(", tblTrminHstry.", epColList);
			fktReturnGetSqlQuery += " ,(CONCAT( tblStatu.Bezeichnung,(CONCAT(' - ', tblFirma.Name)))) as StatusBezeichnung ";
			fktReturnGetSqlQuery += " from tblTrminHstry ";
			fktReturnGetSqlQuery += " left outer join tblTrmin on ID_Trmin = tblTrminHstry.Trmin_ID ";
			fktReturnGetSqlQuery += " left outer join tblStatuPlanDetail on ID_StaDe = StaDe_ID ";
			fktReturnGetSqlQuery += " left outer join tblStatu on ID_Statu = Statu_ID ";
			fktReturnGetSqlQuery += " left outer join tblFirma on ID_Firma = tblStatuPlanDetail.Firma_ID ";
			if (addAufGwWhere) {
				fktReturnGetSqlQuery += " where tblTrmin.AufGw_ID = " + chk_tblTrminHstry.eeAufGwPlaceholder + " ";
				if (eeParamPerso_ID != null) {
					fktReturnGetSqlQuery += " union ";
					fktReturnGetSqlQuery += " Select tblTrminHstry." + string.Join(", tblTrminHstry.", epColList);
					fktReturnGetSqlQuery += " ,(CONCAT( tblStatu.Bezeichnung,(CONCAT(' - ', tblFirma.Name)))) as StatusBezeichnung ";
					fktReturnGetSqlQuery += " from tblTrminHstry ";
					fktReturnGetSqlQuery += " left outer join tblTrmin on ID_Trmin = tblTrminHstry.Trmin_ID ";
					fktReturnGetSqlQuery += " left outer join tblStatuPlanDetail on ID_StaDe = StaDe_ID ";
					fktReturnGetSqlQuery += " left outer join tblStatu on ID_Statu = Statu_ID ";
					fktReturnGetSqlQuery += " left outer join tblFirma on ID_Firma = tblStatuPlanDetail.Firma_ID ";
					fktReturnGetSqlQuery += " where AufGw_ID is null and tblTrmin.Perso_ID = " + eeParamPerso_ID?.ToString() + " and tblTrmin.Firma_ID is null ";
				}
				if (eeParamFirma_ID != null) {
					fktReturnGetSqlQuery += " union ";
					fktReturnGetSqlQuery += " Select tblTrminHstry." + string.Join(", tblTrminHstry.", epColList);
					fktReturnGetSqlQuery += " ,(CONCAT( tblStatu.Bezeichnung,(CONCAT(' - ', tblFirma.Name)))) as StatusBezeichnung ";
					fktReturnGetSqlQuery += " from tblTrminHstry ";
					fktReturnGetSqlQuery += " left outer join tblTrmin on ID_Trmin = tblTrminHstry.Trmin_ID ";
					fktReturnGetSqlQuery += " left outer join tblStatuPlanDetail on ID_StaDe = StaDe_ID ";
					fktReturnGetSqlQuery += " left outer join tblStatu on ID_Statu = Statu_ID ";
					fktReturnGetSqlQuery += " left outer join tblFirma on ID_Firma = tblStatuPlanDetail.Firma_ID ";
					fktReturnGetSqlQuery += " where AufGw_ID is null and tblTrmin.Perso_ID is null and tblTrmin.Firma_ID = " + eeParamFirma_ID?.ToString();
				}
			}

			return fktReturnGetSqlQuery;
		}

		/// <summary>
		/// Returns a new DataSet on each call. One Tab row is added first, and every Col and Ref
		/// row copies its ID_Tables.
		/// </summary>
		public static DataSet fktGetTableDef() {
			DataSet epTableDef = new zClassDsEmptyTableDef();
			DataRow epRow1 = epTableDef.Tables["Tab"].NewRow();
			DataRow epRow;

			epRow1["TableName"] = "tblTrminHstry";
			epTableDef.Tables["Tab"].Rows.Add(epRow1);


			// tblTrminHstry Spalten
			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "ID_TrHst";
			epRow["isPK"] = "True";
			epRow["PKname"] = "PK_tblTrminHstry";
			epRow["ColumnType"] = "INT";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 10;
			// Flags such as isPK and isNullable are written as text values, not as booleans.
			epRow["isNullable"] = "False";
			// Only the key column ID_TrHst carries AutoIncStart and AutoInc.
			epRow["AutoIncStart"] = 650000000;
			epRow["AutoInc"] = 1;
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "TrZie_ID";
			epRow["ColumnType"] = "INT";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 10;
			epRow["isNullable"] = "True";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "StaDe_ID";
			epRow["ColumnType"] = "INT";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 10;
			epRow["isNullable"] = "True";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "ZeitwertSoll";
			epRow["ColumnType"] = "SMALLDATETIME";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			// Date and bit columns are given a ColumnLength of 0, while INT columns use 10.
			epRow["ColumnLength"] = 0;
			epRow["isNullable"] = "False";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "Trmin_ID";
			epRow["ColumnType"] = "INT";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 10;
			epRow["isNullable"] = "False";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "aktuell";
			epRow["ColumnType"] = "BIT";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 0;
			epRow["isNullable"] = "False";
			// DefaultValue holds a SQL default expression as text. Here the bit column defaults to
			// 0.
			epRow["DefaultValue"] = "((0))";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "DatumErstellung";
			epRow["ColumnType"] = "SMALLDATETIME";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 0;
			epRow["isNullable"] = "False";
			// getdate() makes the database fill in the current date and time when a row is
			// inserted without this value.
			epRow["DefaultValue"] = "(getdate())";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "ZeitwertSollEnde";
			epRow["ColumnType"] = "SMALLDATETIME";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 0;
			epRow["isNullable"] = "True";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "Dauer";
			epRow["ColumnType"] = "INT";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 10;
			epRow["isNullable"] = "True";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "MSProjectID";
			epRow["ColumnType"] = "VARCHAR";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 50;
			epRow["isNullable"] = "True";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "Perso_ID";
			epRow["ColumnType"] = "INT";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 10;
			epRow["isNullable"] = "True";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "Grund";
			epRow["ColumnType"] = "VARCHAR";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 120;
			epRow["isNullable"] = "TRUE";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			// Referenzen
			epRow = epTableDef.Tables["Ref"].NewRow();
			// The four Ref rows describe foreign keys from Trmin_ID, StaDe_ID, TrZie_ID and
			// Perso_ID to their tables. These match the eeListReferenceTables entries.
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ConstraintName"] = "FK_tblTrminHstry_tblTrmin";
			epRow["ColumnName"] = "Trmin_ID";
			epRow["RefTableName"] = "tblTrmin";
			epRow["RefColumnName"] = "ID_Trmin";
			epTableDef.Tables["Ref"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Ref"].NewRow();
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ConstraintName"] = "FK_tblTrminHstry_tblStatuPlanDetail";
			epRow["ColumnName"] = "StaDe_ID";
			epRow["RefTableName"] = "tblStatuPlanDetail";
			epRow["RefColumnName"] = "ID_StaDe";
			epTableDef.Tables["Ref"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Ref"].NewRow();
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ConstraintName"] = "FK_tblTrminHstry_tblTrminZiele";
			epRow["ColumnName"] = "TrZie_ID";
			epRow["RefTableName"] = "tblTrminZiele";
			epRow["RefColumnName"] = "ID_TrZie";
			epTableDef.Tables["Ref"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Ref"].NewRow();
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ConstraintName"] = "FK_tblTrminHstry_tblPerso";
			epRow["ColumnName"] = "Perso_ID";
			epRow["RefTableName"] = "tblPerso";
			epRow["RefColumnName"] = "ID_Perso";
			epTableDef.Tables["Ref"].Rows.Add(epRow);

			return epTableDef;
		}

	}

}
