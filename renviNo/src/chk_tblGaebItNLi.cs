/*
 * Describes the table tblGaebItNLi, whose two reference rows tie a tblGaebItem row to a
 * tblNormList row, and builds the SELECT text used to read those links. fktGetTableDef returns a
 * DataSet with one Tab row, three Col rows and two Ref rows. Both query methods call it first and
 * turn its Col rows into the tblGaebItNLi column list, so a column added to the definition also
 * appears in the queries. The two queries differ only in that fktGetSqlQuery also returns
 * tblNormList.Norm_ID. When addAufGwWhere is true, the caller must bind a parameter under the name
 * held in eeAufGwPlaceholder.
 */
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
	public static class chk_tblGaebItNLi
	{
		/// <summary>
		/// Tables the Ref rows built in fktGetTableDef point to: NrmLi_ID refers to tblNormList and
		/// GaebItem_ID refers to tblGaebItem.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "tblNormList", "tblGaebItem" };

		public static string eeAufGwPlaceholder = "@AufGwID";

		public static string eeTableNameUserDescription = null;

		public static string eeColumnDefinition = null;

		/// <summary>
		/// With the three Col rows the head reads "Select tblGaebItNLi.ID_GaebItNLi,
		/// tblGaebItNLi.GaebItem_ID, tblGaebItNLi.NrmLi_ID". The joined columns follow, then the
		/// join chain and the optional filter.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string sqlStatement = "";
			//
			//-- only to be used when syncing to sql
			DataSet tmpTableDef = fktGetTableDef();
			//
			List<string> lstColumnNames = new List<string>() { "*" };
			// The "*" fallback, which gives tblGaebItNLi.*, applies only if the definition has no
			// Col table; fktGetTableDef always fills one.
			if (tmpTableDef.Tables.Contains("Col"))
			{
				lstColumnNames = new List<string>();
				for (int i = 0; i <= tmpTableDef.Tables["Col"].Rows.Count - 1; i++)
				{
					string tmpColumnName = tmpTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					// A column named twice in the definition is selected only once.
					if (lstColumnNames.Contains(tmpColumnName) == false) lstColumnNames.Add(tmpColumnName);
				}
			}
			//
			sqlStatement = "Select tblGaebItNLi." + string.Join(", tblGaebItNLi.", lstColumnNames);
			sqlStatement = sqlStatement + " , tblNorm.Nummer As Norm, tblNormList.Nummer as EintragNummer, tblNormList.Norm_ID, " + //
			                            " tblNormList.Bezeichnung as EintragBezeichnung, tblNormList.Kürzel as EintragKürzel, AufGw_ID ";
			sqlStatement += " from tblGaebItNLi ";
			// These are inner joins, so a link is left out of the result if its nullable
			// GaebItem_ID or NrmLi_ID is NULL, or if its list entry, norm, item or base row is
			// missing.
			sqlStatement += " join tblNormList on ID_NrmLi = NrmLi_ID " + //
							" join tblNorm on ID_Norm = Norm_ID " + //
							" join tblGaebItem on ID_GaebItem = GaebItem_ID " + //
							" join tblGaebBase on ID_GaebBase = tblGaebItem.GaebBase_ID ";
			// The filter is the last clause; with addAufGwWhere false, every link reachable
			// through the joins is returned. AufGw_ID is unqualified here, while the item query
			// reads it as tblGaebBase.AufGw_ID.
			if (addAufGwWhere) sqlStatement = sqlStatement + $" where AufGw_ID = {eeAufGwPlaceholder}";
			//
			return sqlStatement;
		}


		/// <summary>
		/// Builds the same statement as fktGetSqlQuery, in the same way, but without the
		/// tblNormList.Norm_ID column.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string sqlStatement = "";
			//
			//-- only to be used when syncing to sql
			DataSet tmpTableDef = fktGetTableDef();
			//
			List<string> lstColumnNames = new List<string>() { "*" };
			if (tmpTableDef.Tables.Contains("Col"))
			{
				lstColumnNames = new List<string>();
				for (int i = 0; i <= tmpTableDef.Tables["Col"].Rows.Count - 1; i++)
				{
					string tmpColumnName = tmpTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (lstColumnNames.Contains(tmpColumnName) == false) lstColumnNames.Add(tmpColumnName);
				}
			}
			//
			sqlStatement = "Select tblGaebItNLi." + string.Join(", tblGaebItNLi.", lstColumnNames);
			sqlStatement += " , tblNorm.Nummer As Norm, tblNormList.Nummer as EintragNummer, " + //
			                " tblNormList.Bezeichnung as EintragBezeichnung, tblNormList.Kürzel as EintragKürzel, AufGw_ID ";
			sqlStatement += " from tblGaebItNLi ";
			sqlStatement += " join tblNormList on ID_NrmLi = NrmLi_ID " + //
							" join tblNorm on ID_Norm = Norm_ID " + //
							" join tblGaebItem on ID_GaebItem = GaebItem_ID " + //
							" join tblGaebBase on ID_GaebBase = tblGaebItem.GaebBase_ID ";
			if (addAufGwWhere) sqlStatement = sqlStatement + $" where AufGw_ID = {eeAufGwPlaceholder}";
			//
			return sqlStatement;
		}

		/// <summary>
		/// Import Definition for table
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			// Every Col and Ref row copies ID_Tables from the Tab row into Tables_ID, which ties
			// it to this table's definition. Col rows are added in the order the queries select
			// them.
			DataSet output = new zClassDsEmptyTableDef();
			//
			DataRow datarow_tbl = output.Tables["Tab"].NewRow();
			datarow_tbl["TableName"] = "tblGaebItNLi";
			output.Tables["Tab"].Rows.Add(datarow_tbl);
			//
			DataRow datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "ID_GaebItNLi";
			datarow_col["isPK"] = "TRUE";
			datarow_col["PKname"] = "PK_tblGaebItNLi";
			datarow_col["ColumnType"] = "INT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 10;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["AutoIncStart"] = 1;
			datarow_col["AutoInc"] = 1;
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "GaebItem_ID";
			datarow_col["ColumnType"] = "INT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 10;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "NrmLi_ID";
			datarow_col["ColumnType"] = "INT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 10;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			DataRow datarow_ref = output.Tables["Ref"].NewRow();
			// Each Ref row pairs a local column with the referenced table and its key column; the
			// two target tables match eeListReferenceTables.
			datarow_ref["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_ref["ConstraintName"] = "FK_tblNormList_tblGaebItNLi";
			datarow_ref["ColumnName"] = "NrmLi_ID";
			datarow_ref["RefTableName"] = "tblNormList";
			datarow_ref["RefColumnName"] = "ID_NrmLi";
			output.Tables["Ref"].Rows.Add(datarow_ref);
			//
			datarow_ref = output.Tables["Ref"].NewRow();
			datarow_ref["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_ref["ConstraintName"] = "FK_tblGaebItem_tblGaebItNLi";
			datarow_ref["ColumnName"] = "GaebItem_ID";
			datarow_ref["RefTableName"] = "tblGaebItem";
			datarow_ref["RefColumnName"] = "ID_GaebItem";
			output.Tables["Ref"].Rows.Add(datarow_ref);
			//
			return output;
		}
	}
}
