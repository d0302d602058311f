/*
 * Describes the table tblTUKat as an in-memory DataSet and builds a plain select over it.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, five Col rows and two Ref
 * rows, which are foreign keys to tblAuftrGwerk and tblPerso. Both query methods call
 * fktGetTableDef on every call and turn its ColumnName values into the select list. Adding a Col
 * row there therefore also extends the generated SQL.
 */
using System.Data;
using System.Collections.Generic;
using System;


namespace renviNo {
	public static class chk_tblTUKat {

		// Standard List
		public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk", "tblPerso" };
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		/// <summary>
		/// Builds the select list from the column definitions rather than from a fixed string. The
		/// result has no where clause, so it reads every tblTUKat row.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			string fktReturnGetSqlQuery = "";
			DataSet epTableDef = fktGetTableDef();
			List<string> epColList = new List<string> { "*" };
			DataRow epRow;

			// If the DataSet had no Col table, the list would stay as the single "*" and the query
			// would start with "Select tblTUKat.*".
			if (epTableDef.Tables.Contains("Col")) {
				epColList = new List<string>();
				for (int i = 0; i < epTableDef.Tables["Col"].Rows.Count; i++) {
					string ColName = epTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					// A name that appears twice is kept once, in first-seen order, so the select
					// list never repeats a column.
					if (!epColList.Contains(ColName)) epColList.Add(ColName);
				}
			}
			// The join separator supplies the table prefix for every name after the first. With
			// the five Col rows this gives "Select tblTUKat.ID_TUKat, tblTUKat.Name,
			// tblTUKat.AufGw_ID, tblTUKat.Perso_ID, tblTUKat.Sign".
			fktReturnGetSqlQuery = "Select tblTUKat." + string.Join(", tblTUKat.", epColList);
			fktReturnGetSqlQuery = fktReturnGetSqlQuery ?? "";
			fktReturnGetSqlQuery += " from tblTUKat ";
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
			fktReturnGetSqlQuery = "Select tblTUKat." + string.Join(", tblTUKat.", epColList);
			fktReturnGetSqlQuery = fktReturnGetSqlQuery ?? "";
			fktReturnGetSqlQuery += " from tblTUKat ";
			fktReturnGetSqlQuery = fktReturnGetSqlQuery ?? "";

			return fktReturnGetSqlQuery;
		}

		/// <summary>
		/// Returns a new DataSet on each call, so a caller can change the result without touching
		/// what other calls receive.
		/// </summary>
		public static DataSet fktGetTableDef() {
			DataSet epTableDef = new zClassDsEmptyTableDef();
			DataRow epRow1 = epTableDef.Tables["Tab"].NewRow();
			DataRow epRow;

			epRow1["TableName"] = "tblTUKat";
			epTableDef.Tables["Tab"].Rows.Add(epRow1);


			// tblTUKat Spalten
			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "ID_TUKat";
			epRow["isPK"] = "True";
			epRow["PKname"] = "PK_tblTUKat";
			epRow["ColumnType"] = "INT";
			// Every Col and Ref row copies ID_Tables from the Tab row as it stands after that row
			// was added, which ties the definition rows to this table.
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 10;
			epRow["isNullable"] = "FALSE";
			// Only the primary-key column carries the AutoIncStart and AutoInc values.
			epRow["AutoIncStart"] = 120000000;
			epRow["AutoInc"] = 1;
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "Name";
			epRow["ColumnType"] = "VARCHAR";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 200;
			epRow["isNullable"] = "FALSE";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "AufGw_ID";
			epRow["ColumnType"] = "INT";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 10;
			epRow["isNullable"] = "TRUE";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "Perso_ID";
			epRow["ColumnType"] = "INT";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 10;
			epRow["isNullable"] = "TRUE";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Col"].NewRow();
			epRow["ColumnName"] = "Sign";
			epRow["ColumnType"] = "VARCHAR";
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ColumnLength"] = 200;
			epRow["isNullable"] = "TRUE";
			epTableDef.Tables["Col"].Rows.Add(epRow);

			// Referenzen
			epRow = epTableDef.Tables["Ref"].NewRow();
			// Each Ref row names the local column, the target table and the target column under a
			// constraint name.
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ConstraintName"] = "FK_tblAuftrGwerk_tblTUKat";
			epRow["ColumnName"] = "AufGw_ID";
			epRow["RefTableName"] = "tblAuftrGwerk";
			epRow["RefColumnName"] = "ID_AufGw";
			epTableDef.Tables["Ref"].Rows.Add(epRow);

			epRow = epTableDef.Tables["Ref"].NewRow();
			epRow["Tables_ID"] = epRow1["ID_Tables"];
			epRow["ConstraintName"] = "FK_tblPerso_tblTUKat";
			epRow["ColumnName"] = "Perso_ID";
			epRow["RefTableName"] = "tblPerso";
			epRow["RefColumnName"] = "ID_Perso";
			epTableDef.Tables["Ref"].Rows.Add(epRow);

			return epTableDef;
		}

	}

}
