/*
 * Describes the table tblTrminArten as an in-memory DataSet and builds an unfiltered select from
 * that description. fktGetTableDef creates one Tab row and two Col rows: the auto-increment key
 * ID_TrArt and the text column Bezeichnung. It adds no Ref rows. The two query methods rebuild the
 * definition on each call and derive the column list from it.
 */
using System.Data;
using System.Collections.Generic;
using System;


namespace renviNo {
	public static class chk_tblTrminArten {

		// Standard List
		public static List<string> eeListReferenceTables = new List<string> { "" };
		public static string eeAufGwPlaceholder = null;
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		/// <summary>
		/// Reads ColumnName from each Col row, skips duplicates and prefixes each name with the
		/// table. The result is "Select tblTrminArten.ID_TrArt, tblTrminArten.Bezeichnung from
		/// tblTrminArten ", with no where clause.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			string fktReturnGetSqlQuery = "";
			DataSet epTableDef = fktGetTableDef();
			List<string> epColList = new List<string> { "*" };
			DataRow epRow;

			// Without a Col table the list stays "*", which gives "Select tblTrminArten.*".
			if (epTableDef.Tables.Contains("Col")) {
				epColList = new List<string>();
				for (int i = 0; i < epTableDef.Tables["Col"].Rows.Count; i++) {
					string ColName = epTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!epColList.Contains(ColName)) epColList.Add(ColName);
				}
			}
			fktReturnGetSqlQuery = "Select tblTrminArten." + string.Join(", tblTrminArten.", epColList);
			fktReturnGetSqlQuery = fktReturnGetSqlQuery ?? "";
			fktReturnGetSqlQuery += " from tblTrminArten ";
			fktReturnGetSqlQuery = fktReturnGetSqlQuery ?? "";

			return fktReturnGetSqlQuery;
		}

		/// <summary>
		/// Produces the same text as fktGetSqlQuery by the same steps.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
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
			fktReturnGetSqlQuery = "Select tblTrminArten." + string.Join(", tblTrminArten.", epColList);
			fktReturnGetSqlQuery = fktReturnGetSqlQuery ?? "";
			fktReturnGetSqlQuery += " from tblTrminArten ";
			fktReturnGetSqlQuery = fktReturnGetSqlQuery ?? "";

			return fktReturnGetSqlQuery;
		}

		/// <summary>
		/// Builds a new DataSet on each call; column rows link to the Tab row through its ID_Tables
		/// value.
		/// </summary>
		public static DataSet fktGetTableDef() {
			DataSet epTableDef = new zClassDsEmptyTableDef();
			DataRow epRow1 = epTableDef.Tables["Tab"].NewRow();
			DataRow epRow;

			epRow1["TableName"] = "tblTrminArten";
			epTableDef.Tables["Tab"].Rows.Add(epRow1);


			// tblTrminArten Spalten
			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "ID_TrArt";
			epRow["isPK"] = "True";
			epRow["PKname"] = "PK_tblTrminArten";
			epRow["ColumnType"] = "INT";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 10;
			epRow["isNullable"] = "False";
			// Only the key column carries AutoIncStart and AutoInc.
			epRow["AutoIncStart"] = 590000000;
			epRow["AutoInc"] = 1;
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "Bezeichnung";
			epRow["ColumnType"] = "VARCHAR";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 50;
			epRow["isNullable"] = "False";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			return epTableDef;
		}

	}

}
