/*
 * Holds the in-memory definition of table tblPlNBeEintr and the select text for it. fktGetTableDef
 * returns a DataSet with one Tab row, ten Col rows and one Ref row to tblPlNBeAufGw. Both query
 * builders take their column list from it. Unlike chk_tblPLPer, the queries join no other table
 * and carry no where clause, so they read every row of tblPlNBeEintr.
 */
namespace renviNo
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Linq;
	using System.Collections.Generic;

	public static class chk_tblPlNBeEintr
	{
		/// <summary>
		/// Lists the one referenced table, matching the single Ref row of fktGetTableDef.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "tblPlNBeAufGw", };
		public static string eeAufGwPlaceholder = "@AufGwID";

		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		/// <summary>
		/// Yields "Select tblPlNBeEintr.ID_PlNEi, tblPlNBeEintr.PlNBe_ID, ...
		/// tblPlNBeEintr.PlNAG_ID from tblPlNBeEintr", with the ten columns in definition order.
		/// Duplicate names would be dropped by the Contains check.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string sql = "";
			var td = fktGetTableDef();
			var listAllCols = new List<string> { "*" };
			if (td.Tables.Contains("Col"))
			{
				listAllCols = new List<string>();
				for (int t = 0; t < td.Tables["Col"].Rows.Count; t++)
				{
					string colName = td.Tables["Col"].Rows[t]["ColumnName"].ToString();
					if (!listAllCols.Contains(colName)) listAllCols.Add(colName);
				}
			}
			sql = "Select " + "tblPlNBeEintr." + string.Join(", tblPlNBeEintr.", listAllCols);
			sql = $"{sql}" + " from tblPlNBeEintr ";

			return $"{sql}";
		}
		/// <summary>
		/// Returns the same text as fktGetSqlQuery.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string sql = "";
			var td = fktGetTableDef();
			var listAllCols = new List<string> { "*" };
			if (td.Tables.Contains("Col"))
			{
				listAllCols = new List<string>();
				for (int t = 0; t < td.Tables["Col"].Rows.Count; t++)
				{
					string colName = td.Tables["Col"].Rows[t]["ColumnName"].ToString();
					if (!listAllCols.Contains(colName)) listAllCols.Add(colName);
				}
			}
			sql = "Select " + "tblPlNBeEintr." + string.Join(", tblPlNBeEintr.", listAllCols);

			sql = $"{sql}" + " from tblPlNBeEintr ";

			return $"{sql}";
		}
		/// <summary>
		/// Builds a new definition on each call. zClassDsEmptyTableDef has to supply the Tab, Col
		/// and Ref tables that the indexers below look up by name.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet ds = new zClassDsEmptyTableDef();
			DataRow drTab = ds.Tables["Tab"].NewRow();
			drTab["TableName"] = "tblPlNBeEintr";
			ds.Tables["Tab"].Rows.Add(drTab);
			//Spalten
			DataRow drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ID_PlNEi";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblPlNBeEintr";
			drCol["ColumnType"] = "INT";
			// Every Col row and the Ref row copy the ID_Tables value of the Tab row, which is read
			// after that row has been added.
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			// The key column is the only one with isPK and identity settings. New keys start at
			// the seed given here and rise by one.
			drCol["AutoIncStart"] = 102000000;
			drCol["AutoInc"] = 1;
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "PlNBe_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Nummer";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Bezeichnung";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 150;
			drCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Start";
			// Start, Ende and Länge are TINYINT with a length of 0, while the INT and VARCHAR
			// columns give 10 or 150.
			drCol["ColumnType"] = "TINYINT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Ende";
			drCol["ColumnType"] = "TINYINT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Länge";
			drCol["ColumnType"] = "TINYINT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ErsterEintrag";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 150;
			drCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "StandardWert";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 150;
			drCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "PlNAG_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drCol);
			//Ref
			DataRow drRef = ds.Tables["Ref"].NewRow();

			// PlNAG_ID, the last column, is the only foreign key and points at ID_PlNAG in
			// tblPlNBeAufGw. PlNBe_ID, though not nullable, has no Ref row.
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblPlNBeEintr_tblPlNBeAufGw";
			drRef["ColumnName"] = "PlNAG_ID";
			drRef["RefTableName"] = "tblPlNBeAufGw";
			drRef["RefColumnName"] = "ID_PlNAG";
			ds.Tables["Ref"].Rows.Add(drRef);
			return ds;
		}
	}
}
