/*
 * Describes the table tblUplLiFeldr, whose rows each belong to a tblAuftrGwerk row through
 * AufGw_ID and carry field settings, nine BIT flags and six links to tblQuery. The code builds
 * SELECT text from that description. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab
 * row, 24 Col rows and eight Ref rows. Both query builders call it and collect the column names in
 * row order. They differ only in quoting: fktGetSqlQuery brackets every name. Each appends "where
 * AufGw_ID = " plus eeAufGwPlaceholder unless addAufGwWhere is false, so the caller must bind a
 * value under that parameter name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
	public static class chk_tblUplLiFeldr
	{
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strQuery = "";
			DataSet dsDefinition = fktGetTableDef();
			List<string> lstSelCols = new List<string> { "*" };
			if (dsDefinition.Tables.Contains("Col"))
			{
				lstSelCols = new List<string>();
				for (int r = 0; r < dsDefinition.Tables["Col"].Rows.Count; r++)
				{
					string strSelCols = dsDefinition.Tables["Col"].Rows[r]["ColumnName"].ToString();
					// The Contains check keeps one entry per column name, in the order the Col
					// rows were added.
					if (!lstSelCols.Contains(strSelCols)) lstSelCols.Add(strSelCols);
				}
			}
			// The leading "[", the "], tblUplLiFeldr.[" separator and the trailing "]" wrap every
			// name. For example, ["ID_UpLiF","view"] gives "Select tblUplLiFeldr.[ID_UpLiF],
			// tblUplLiFeldr.[view]". Without the brackets the column named view would clash with
			// the SQL keyword.
			strQuery = "Select tblUplLiFeldr.[" + string.Join("], tblUplLiFeldr.[", lstSelCols)+ "]";
			strQuery = strQuery ?? "";
			strQuery += " from tblUplLiFeldr ";
			strQuery = strQuery ?? "";
			// By default the result is limited to one AufGw, and the text ends in "from
			// tblUplLiFeldr  where AufGw_ID = @AufGwId". The placeholder is inserted as a
			// parameter name, not a value, so the caller must supply that parameter when running
			// the statement.
			if (addAufGwWhere) strQuery = strQuery + " where AufGw_ID = " + eeAufGwPlaceholder;

			return strQuery;
		}
		/// <summary>
		/// Same statement as fktGetSqlQuery, but only the reserved column name "view" is bracketed.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strQuery = "";
			DataSet dsDefinition = fktGetTableDef();
			List<string> lstSelCols = new List<string> { "*" };
			if (dsDefinition.Tables.Contains("Col"))
			{
				lstSelCols = new List<string>();
				for (int r = 0; r < dsDefinition.Tables["Col"].Rows.Count; r++)
				{
					string strSelCols = dsDefinition.Tables["Col"].Rows[r]["ColumnName"].ToString();
					if (!lstSelCols.Contains(strSelCols)) lstSelCols.Add(strSelCols);
				}
			}
			// The Select projection replaces only the exact, case-sensitive string "view" with
			// "[view]" and leaves every other name, such as Feld or Sort, bare.
			strQuery = "Select tblUplLiFeldr." + string.Join(", tblUplLiFeldr.", lstSelCols.Select(c => c == "view" ? "[view]" : c));
			strQuery = strQuery ?? "";
			strQuery += " from tblUplLiFeldr ";
			strQuery = strQuery ?? "";
			// Same filter rule as fktGetSqlQuery. With addAufGwWhere set to false, the statement
			// returns every row of the table.
			if (addAufGwWhere) strQuery = strQuery + " where AufGw_ID = " + eeAufGwPlaceholder;

			return strQuery;
		}
		/// <summary>
		/// Each call returns a new DataSet. Every Col and Ref row takes Tables_ID from the Tab
		/// row's ID_Tables as it stands after that row was added.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet ds = new zClassDsEmptyTableDef();
			DataRow newTab = ds.Tables["Tab"].NewRow();
			newTab["TableName"] = "tblUplLiFeldr";
			ds.Tables["Tab"].Rows.Add(newTab);

			DataRow newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "ID_UpLiF";
			newCol["isPK"] = "True";
			newCol["PKname"] = "PK_tblUplLiFeldr";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "FALSE";
			// Key numbering starts at 1 and steps by 1.
			newCol["AutoIncStart"] = 1;
			newCol["AutoInc"] = 1;
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			// A non-nullable link to tblAuftrGwerk. This is the column the optional WHERE clause
			// of both query builders filters on.
			newCol["ColumnName"] = "AufGw_ID";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "FALSE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			// Maske_ID is text of length 5 rather than an INT, and it may be null.
			newCol["ColumnName"] = "Maske_ID";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 5;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			// Feld is the only non-nullable VARCHAR here and has no DefaultValue, so every row
			// needs a value for it.
			newCol["ColumnName"] = "Feld";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 50;
			newCol["isNullable"] = "FALSE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "Uebersetzung";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 50;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			// Sort is a required INT with no default value.
			newCol["ColumnName"] = "Sort";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "FALSE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			// BIT columns use ColumnLength 0 and, where a default is given, store it in
			// parenthesised form such as "(0)".
			newCol["ColumnName"] = "Prio";
			newCol["ColumnType"] = "BIT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 0;
			newCol["isNullable"] = "FALSE";
			newCol["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "Bezeichnung";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 100;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "editUser";
			newCol["ColumnType"] = "BIT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 0;
			// editUser and editAdmin are the only BIT columns that may be null, yet they still
			// default to (0).
			newCol["isNullable"] = "True";
			newCol["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "editAdmin";
			newCol["ColumnType"] = "BIT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 0;
			newCol["isNullable"] = "True";
			newCol["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			// Load_Query_ID and the other columns ending in _Query_ID are nullable INTs, and each
			// is matched by its own Ref row to tblQuery.ID_Query.
			newCol["ColumnName"] = "Load_Query_ID";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "Update_Query_ID";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "Namespace";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 50;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "Values_Query_ID";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "Filter_Query_ID";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "History_Query_ID";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "Action_Query_ID";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			// This column, named view, is why both query builders quote names. It is non-nullable
			// and defaults to (1).
			newCol["ColumnName"] = "view";
			newCol["ColumnType"] = "BIT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 0;
			newCol["isNullable"] = "FALSE";
			newCol["DefaultValue"] = "(1)";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "meta";
			newCol["ColumnType"] = "BIT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 0;
			newCol["isNullable"] = "FALSE";
			newCol["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "noEdit";
			newCol["ColumnType"] = "BIT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 0;
			newCol["isNullable"] = "FALSE";
			newCol["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			// visibleUpload is the only flag besides view that defaults to (1); the other
			// non-nullable BIT columns default to (0).
			newCol["ColumnName"] = "visibleUpload";
			newCol["ColumnType"] = "BIT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 0;
			newCol["isNullable"] = "False";
			newCol["DefaultValue"] = "(1)";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			// DataType is optional text of up to 50 characters.
			newCol["ColumnName"] = "DataType";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 50;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "useForLink";
			newCol["ColumnType"] = "BIT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 0;
			newCol["isNullable"] = "False";
			newCol["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "showSum";
			newCol["ColumnType"] = "BIT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 0;
			newCol["isNullable"] = "False";
			newCol["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(newCol);
			// Eight Ref rows follow: AufGw_ID to tblAuftrGwerk, Maske_ID to tblMaske, then six
			// columns to tblQuery.ID_Query, each under its own constraint name.
			DataRow newRef = ds.Tables["Ref"].NewRow();
			newRef["Tables_ID"] = newTab["ID_Tables"];
			newRef["ConstraintName"] = "FK_tblUplLiFeldr_tblAuftrGwerk";
			newRef["ColumnName"] = "AufGw_ID";
			newRef["RefTableName"] = "tblAuftrGwerk";
			newRef["RefColumnName"] = "ID_AufGw";
			ds.Tables["Ref"].Rows.Add(newRef);
			newRef = ds.Tables["Ref"].NewRow();
			newRef["Tables_ID"] = newTab["ID_Tables"];
			newRef["ConstraintName"] = "FK_tblUplLiFeldr_tblMaske";
			newRef["ColumnName"] = "Maske_ID";
			newRef["RefTableName"] = "tblMaske";
			newRef["RefColumnName"] = "ID_Maske";
			ds.Tables["Ref"].Rows.Add(newRef);
			newRef = ds.Tables["Ref"].NewRow();
			newRef["Tables_ID"] = newTab["ID_Tables"];
			newRef["ConstraintName"] = "FK_tblUplLiFeldr_tblQuery";
			newRef["ColumnName"] = "Load_Query_ID";
			newRef["RefTableName"] = "tblQuery";
			newRef["RefColumnName"] = "ID_Query";
			ds.Tables["Ref"].Rows.Add(newRef);
			newRef = ds.Tables["Ref"].NewRow();
			newRef["Tables_ID"] = newTab["ID_Tables"];
			newRef["ConstraintName"] = "FK_tblUplLiFeldr_tblQuery2";
			newRef["ColumnName"] = "Update_Query_ID";
			newRef["RefTableName"] = "tblQuery";
			newRef["RefColumnName"] = "ID_Query";
			ds.Tables["Ref"].Rows.Add(newRef);
			newRef = ds.Tables["Ref"].NewRow();
			newRef["Tables_ID"] = newTab["ID_Tables"];
			newRef["ConstraintName"] = "FK__tblUplLiF__Value__06D2C622";
			newRef["ColumnName"] = "Values_Query_ID";
			newRef["RefTableName"] = "tblQuery";
			newRef["RefColumnName"] = "ID_Query";
			ds.Tables["Ref"].Rows.Add(newRef);
			newRef = ds.Tables["Ref"].NewRow();
			newRef["Tables_ID"] = newTab["ID_Tables"];
			newRef["ConstraintName"] = "FK_tblUplLiFeldr_tblQuery3";
			newRef["ColumnName"] = "Filter_Query_ID";
			newRef["RefTableName"] = "tblQuery";
			newRef["RefColumnName"] = "ID_Query";
			ds.Tables["Ref"].Rows.Add(newRef);
			newRef = ds.Tables["Ref"].NewRow();
			newRef["Tables_ID"] = newTab["ID_Tables"];
			newRef["ConstraintName"] = "FK_tblUplLiFeldr_tblQuery4";
			newRef["ColumnName"] = "History_Query_ID";
			newRef["RefTableName"] = "tblQuery";
			newRef["RefColumnName"] = "ID_Query";
			ds.Tables["Ref"].Rows.Add(newRef);
			newRef = ds.Tables["Ref"].NewRow();
			newRef["Tables_ID"] = newTab["ID_Tables"];
			newRef["ConstraintName"] = "FK_tblUplLiFeldr_tblQuery5";
			newRef["ColumnName"] = "Action_Query_ID";
			newRef["RefTableName"] = "tblQuery";
			newRef["RefColumnName"] = "ID_Query";
			ds.Tables["Ref"].Rows.Add(newRef);

			return ds;
		}

		/// <summary>
		/// Names tblAuftrGwerk and tblMaske, the targets of the first two Ref rows.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>(new string[] {"tblAuftrGwerk", "tblMaske" });

		public static string eeAufGwPlaceholder = "@AufGwId";

		/// <summary>
		/// A fixed description string; it is the only non-null user description among these table
		/// definitions.
		/// </summary>
		public static string eeTableNameUserDescription = "Felder zu Uploadlisten";
		public static string eeColumnDefinition = null;
	}
}
