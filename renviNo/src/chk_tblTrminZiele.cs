/*
 * Describes the table tblTrminZiele and builds a select over it that also returns the appointment
 * type name. fktGetTableDef defines three columns and no foreign keys. The query methods take the
 * column list from it and reach tblTrminArten through tblTrminHstry and tblTrmin. When
 * addAufGwWhere is true, they filter by the "@AufGwID" token and may append UNION parts for a
 * person or a company taken from the sqlQueryParameter.
 */
using System.Data;
using System.Collections.Generic;
using System;


namespace renviNo {
	public static class chk_tblTrminZiele {

		// Standard List
		public static List<string> eeListReferenceTables = new List<string> { "" };
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		/// <summary>
		/// Starts from the goals and follows their history rows to the appointment and its type.
		/// The appointment type name is added as trmArt. With addAufGwWhere false, the query has no
		/// where clause and no UNION parts.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			object eeParamPerso_ID = param?.Perso_ID;
			object eeParamFirma_ID = param?.Firma_ID;
			string eeParamQueryName = param?.queryName;
			string fktReturnGetSqlQuery = "";
			DataSet epTableDef = fktGetTableDef();
			List<string> epColList = new List<string> { "*" };
			DataRow epRow;

			// Without a Col table the list would stay "*", giving "tblTrminZiele.*".
			if (epTableDef.Tables.Contains("Col")) {
				epColList = new List<string>();
				for (int i = 0; i < epTableDef.Tables["Col"].Rows.Count; i++) {
					string ColName = epTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!epColList.Contains(ColName)) epColList.Add(ColName);
				}
			}
			fktReturnGetSqlQuery = "Select tblTrminZiele." + string.Join(", tblTrminZiele.", epColList);
			// trmArt is NULL for a goal that has no history row, no appointment or no type.
			fktReturnGetSqlQuery += ", tblTrminArten.Bezeichnung as trmArt ";
			fktReturnGetSqlQuery += " from tblTrminZiele ";
			// A goal that has several history rows appears once per history row. Only the UNION
			// parts below remove fully identical rows.
			fktReturnGetSqlQuery += " left outer join tblTrminHstry on ID_TrZie = tblTrminHstry.TrZie_ID ";
			fktReturnGetSqlQuery += " left outer join tblTrmin on ID_Trmin = Trmin_ID ";
			fktReturnGetSqlQuery += " left outer join tblTrminArten on tblTrminArten.ID_TrArt = tblTrmin.TrArt_ID ";
			if (addAufGwWhere) {
				// The AufGw filter applies to the joined rows. A goal whose join chain yields NULL
				// here fails the comparison and drops out.
				fktReturnGetSqlQuery += " where AufGw_ID = " + chk_tblTrminZiele.eeAufGwPlaceholder + " ";
				// The UNION parts repeat the select list and joins so that every part has the same
				// columns in the same order.
				if (eeParamPerso_ID != null) {
					fktReturnGetSqlQuery += " union ";
					fktReturnGetSqlQuery += "Select tblTrminZiele." + string.Join(", tblTrminZiele.", epColList);
					fktReturnGetSqlQuery += ", tblTrminArten.Bezeichnung as trmArt ";
					fktReturnGetSqlQuery += " from tblTrminZiele ";
					fktReturnGetSqlQuery += " left outer join tblTrminHstry on ID_TrZie = tblTrminHstry.TrZie_ID ";
					fktReturnGetSqlQuery += " left outer join tblTrmin on ID_Trmin = Trmin_ID ";
					fktReturnGetSqlQuery += " left outer join tblTrminArten on tblTrminArten.ID_TrArt = tblTrmin.TrArt_ID ";
					// The ID goes into the text via ToString. For example, Perso_ID 5 gives
					// "tblTrmin.Perso_ID = 5 and tblTrmin.Firma_ID is null".
					fktReturnGetSqlQuery += " where AufGw_ID is null and tblTrmin.Perso_ID = " + eeParamPerso_ID?.ToString() + " and tblTrmin.Firma_ID is null  ";
				}
				// Checked independently of Perso_ID. With both IDs set, the result has three
				// SELECTs, and with param null it has one.
				if (eeParamFirma_ID != null) {
					fktReturnGetSqlQuery += " union ";
					fktReturnGetSqlQuery += "Select tblTrminZiele." + string.Join(", tblTrminZiele.", epColList);
					fktReturnGetSqlQuery += ", tblTrminArten.Bezeichnung as trmArt ";
					fktReturnGetSqlQuery += " from tblTrminZiele ";
					fktReturnGetSqlQuery += " left outer join tblTrminHstry on ID_TrZie = tblTrminHstry.TrZie_ID ";
					fktReturnGetSqlQuery += " left outer join tblTrmin on ID_Trmin = Trmin_ID ";
					fktReturnGetSqlQuery += " left outer join tblTrminArten on tblTrminArten.ID_TrArt = tblTrmin.TrArt_ID ";
					// For example, Firma_ID 7 selects goals of appointments that have no AufGw and
					// no person, whose Firma_ID is 7.
					fktReturnGetSqlQuery += " where AufGw_ID is null and tblTrmin.Perso_ID is null and tblTrmin.Firma_ID = " + eeParamFirma_ID?.ToString();
				}
			}

			return fktReturnGetSqlQuery;
		}

		/// <summary>
		/// Produces the same text as fktGetSqlQuery by the same steps.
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
			fktReturnGetSqlQuery = "Select tblTrminZiele." + string.Join(", tblTrminZiele.", epColList);
			fktReturnGetSqlQuery += ", tblTrminArten.Bezeichnung as trmArt ";
			fktReturnGetSqlQuery += " from tblTrminZiele ";
			fktReturnGetSqlQuery += " left outer join tblTrminHstry on ID_TrZie = tblTrminHstry.TrZie_ID ";
			fktReturnGetSqlQuery += " left outer join tblTrmin on ID_Trmin = Trmin_ID ";
			fktReturnGetSqlQuery += " left outer join tblTrminArten on tblTrminArten.ID_TrArt = tblTrmin.TrArt_ID ";
			if (addAufGwWhere) {
				fktReturnGetSqlQuery += " where AufGw_ID = " + chk_tblTrminZiele.eeAufGwPlaceholder + " ";
				if (eeParamPerso_ID != null) {
					fktReturnGetSqlQuery += " union ";
					fktReturnGetSqlQuery += "Select tblTrminZiele." + string.Join(", tblTrminZiele.", epColList);
					fktReturnGetSqlQuery += ", tblTrminArten.Bezeichnung as trmArt ";
					fktReturnGetSqlQuery += " from tblTrminZiele ";
					fktReturnGetSqlQuery += " left outer join tblTrminHstry on ID_TrZie = tblTrminHstry.TrZie_ID ";
					fktReturnGetSqlQuery += " left outer join tblTrmin on ID_Trmin = Trmin_ID ";
					fktReturnGetSqlQuery += " left outer join tblTrminArten on tblTrminArten.ID_TrArt = tblTrmin.TrArt_ID ";
					fktReturnGetSqlQuery += " where AufGw_ID is null and tblTrmin.Perso_ID = " + eeParamPerso_ID?.ToString() + " and tblTrmin.Firma_ID is null  ";
				}
				if (eeParamFirma_ID != null) {
					fktReturnGetSqlQuery += " union ";
					fktReturnGetSqlQuery += "Select tblTrminZiele." + string.Join(", tblTrminZiele.", epColList);
					fktReturnGetSqlQuery += ", tblTrminArten.Bezeichnung as trmArt ";
					fktReturnGetSqlQuery += " from tblTrminZiele ";
					fktReturnGetSqlQuery += " left outer join tblTrminHstry on ID_TrZie = tblTrminHstry.TrZie_ID ";
					fktReturnGetSqlQuery += " left outer join tblTrmin on ID_Trmin = Trmin_ID ";
					fktReturnGetSqlQuery += " left outer join tblTrminArten on tblTrminArten.ID_TrArt = tblTrmin.TrArt_ID ";
					fktReturnGetSqlQuery += " where AufGw_ID is null and tblTrmin.Perso_ID is null and tblTrmin.Firma_ID = " + eeParamFirma_ID?.ToString();
				}
			}

			return fktReturnGetSqlQuery;
		}

		/// <summary>
		/// Returns a new DataSet on each call. Its Col rows link to the single Tab row through
		/// ID_Tables, and it has no Ref rows.
		/// </summary>
		public static DataSet fktGetTableDef() {
			DataSet epTableDef = new zClassDsEmptyTableDef();
			DataRow epRow1 = epTableDef.Tables["Tab"].NewRow();
			DataRow epRow;

			epRow1["TableName"] = "tblTrminZiele";
			epTableDef.Tables["Tab"].Rows.Add(epRow1);


			// tblTrminZiele Spalten
			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "ID_TrZie";
			epRow["isPK"] = "True";
			epRow["PKname"] = "PK_tblTrminZiele";
			epRow["ColumnType"] = "INT";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 10;
			epRow["isNullable"] = "False";
			// Only the key column ID_TrZie carries AutoIncStart and AutoInc.
			epRow["AutoIncStart"] = 600000000;
			epRow["AutoInc"] = 1;
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "Beschreibung";
			epRow["ColumnType"] = "VARCHAR";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 200;
			epRow["isNullable"] = "False";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "Bemerkung";
			epRow["ColumnType"] = "VARCHAR";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			// Bemerkung is defined with a length of 5000, while Beschreibung is limited to 200 and
			// cannot be null.
			epRow["ColumnLength"] = 5000;
			epRow["isNullable"] = "True";
			epTableDef.Tables["Col"].Rows.Add(epRow);


			return epTableDef;
		}

	}

}
