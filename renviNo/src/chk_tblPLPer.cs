/*
 * Describes the table tblPLPer in memory and builds the SELECT text for reading it. fktGetTableDef
 * fills a table-definition DataSet with one Tab row, six Col rows and three Ref rows. Both query
 * builders call it first and turn its Col rows into a qualified column list. They then add lookup
 * columns from tblFirma and tblPerso through left joins. The class keeps only static state, and
 * the AufGw filter is left as the named parameter in eeAufGwPlaceholder, which the caller must
 * bind before running the query.
 */
namespace renviNo
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Linq;
	using System.Collections.Generic;

	public static class chk_tblPLPer
	{
		/// <summary>
		/// Names the tables that the three Ref rows of fktGetTableDef point to, in the same order:
		/// ProLi, Perso, Firma.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "tblProLi", "tblPerso", "tblFirma", };
		/// <summary>
		/// Inserted verbatim into the where clause, so the command that runs the query needs a
		/// parameter of exactly this name.
		/// </summary>
		public static string eeAufGwPlaceholder = "@AufGwID";

		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		/// <summary>
		/// Builds the select text from the column definitions. With the six Col rows, the list
		/// reads tblPLPer.ID_PLPer, tblPLPer.ProLi_ID, ... tblPLPer.Firma_ID. The "*" start value
		/// survives only if the definition has no Col table.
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
					// Skips a repeated column name, so the select list never names the same column
					// twice.
					if (!listAllCols.Contains(colName)) listAllCols.Add(colName);
				}
			}
			sql = "Select " + "tblPLPer." + string.Join(", tblPLPer.", listAllCols);

			// Person joins surname and first name with a comma. Where the left join finds no
			// person, both parts are null, and Person is null too.
			sql = $"{sql}" + " ,tblFirma.Name as Firma,tblPerso.Name + ', ' + tblPerso.Vorname as Person ";
			sql = $"{sql}" + " ,tblFirma.FirmaKuerzel ,tblPerso.Kürzel as PersoKürzel";
			sql = $"{sql}" + " from tblPLPer ";
			// The join conditions use unqualified column names, so each ID_ and _ID name must
			// exist in only one of the joined tables, or the server rejects the query as
			// ambiguous. Left outer joins keep tblPLPer rows whose foreign keys are null.
			sql = $"{sql}" + @"left outer join tblFirma on ID_Firma = Firma_ID " +
					" left outer join tblPerso on ID_Perso = Perso_ID " +
					" left outer join tblProLi on ID_ProLi = ProLi_ID " +
					" left outer join tblProUp on ID_ProUp = ProUp_ID " +
					" left outer join tblProHp on ID_ProHp = ProHp_ID " +
					" left outer join tblProto on ID_Proto = Proto_ID  " +
					$" ";
			// With the default true, the text ends in " where AufGw_ID = @AufGwID". Passing false
			// returns every row of the join.
			if (addAufGwWhere)
				sql = $"{sql}" + " where AufGw_ID = " + eeAufGwPlaceholder;

			return $"{sql}";
		}
		/// <summary>
		/// Produces the same text as fktGetSqlQuery, step for step.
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
			sql = "Select " + "tblPLPer." + string.Join(", tblPLPer.", listAllCols);

			sql = $"{sql}" + " ,tblFirma.Name as Firma,tblPerso.Name + ', ' + tblPerso.Vorname as Person ";
			sql = $"{sql}" + " ,tblFirma.FirmaKuerzel ,tblPerso.Kürzel as PersoKürzel";
			sql = $"{sql}" + " from tblPLPer ";
			sql = $"{sql}" + @"left outer join tblFirma on ID_Firma = Firma_ID " +
					" left outer join tblPerso on ID_Perso = Perso_ID " +
					" left outer join tblProLi on ID_ProLi = ProLi_ID " +
					" left outer join tblProUp on ID_ProUp = ProUp_ID " +
					" left outer join tblProHp on ID_ProHp = ProHp_ID " +
					" left outer join tblProto on ID_Proto = Proto_ID  " +
					$" ";
			if (addAufGwWhere)
				sql = $"{sql}" + " where AufGw_ID = " + eeAufGwPlaceholder;

			return $"{sql}";
		}
		/// <summary>
		/// Returns a fresh DataSet on each call, built from zClassDsEmptyTableDef. That DataSet
		/// must provide tables named Tab, Col and Ref, or the lookups below return null and the
		/// following calls throw.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet ds = new zClassDsEmptyTableDef();
			// The Tab row is added before its ID_Tables is read. Every Col and Ref row copies that
			// value as Tables_ID, which ties it to this table.
			DataRow drTab = ds.Tables["Tab"].NewRow();
			drTab["TableName"] = "tblPLPer";
			ds.Tables["Tab"].Rows.Add(drTab);
			//Spalten
			DataRow drCol = ds.Tables["Col"].NewRow();
			// Only the key column carries isPK, PKname and the identity settings, here a seed of 1
			// and a step of 1.
			drCol["ColumnName"] = "ID_PLPer";
			drCol["isPK"] = "TRUE";
			drCol["PKname"] = "PK_tblPLPer";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "FALSE";
			drCol["AutoIncStart"] = 1;
			drCol["AutoInc"] = 1;
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ProLi_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Perso_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Beschreibung";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = -1;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Datum";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = -1;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Firma_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			//Ref
			DataRow drRef = ds.Tables["Ref"].NewRow();

			// Each Ref row links a local column to the key of a table in eeListReferenceTables,
			// and the three rows match that list one to one.
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblProLi_tblPLPer";
			drRef["ColumnName"] = "ProLi_ID";
			drRef["RefTableName"] = "tblProLi";
			drRef["RefColumnName"] = "ID_ProLi";
			ds.Tables["Ref"].Rows.Add(drRef);
			drRef = ds.Tables["Ref"].NewRow();

			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblPerso_tblPLPer";
			drRef["ColumnName"] = "Perso_ID";
			drRef["RefTableName"] = "tblPerso";
			drRef["RefColumnName"] = "ID_Perso";
			ds.Tables["Ref"].Rows.Add(drRef);
			drRef = ds.Tables["Ref"].NewRow();

			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblFirma_tblPLPer";
			drRef["ColumnName"] = "Firma_ID";
			drRef["RefTableName"] = "tblFirma";
			drRef["RefColumnName"] = "ID_Firma";
			ds.Tables["Ref"].Rows.Add(drRef);
			return ds;
		}
	}
}
