/*
 * Describes the table tblTUUni as an in-memory schema and builds SELECT text from that
 * description. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, eleven Col rows
 * and two Ref rows. Both query builders call it on every invocation, read each Col row's
 * ColumnName in row order, and join the names into a select list prefixed with the table name. The
 * statement they return also adds a child count, a 0/1 child flag and the source and target values
 * from tblTUVal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
	public static class chk_tblTUUni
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
					// The Contains check skips repeated names, so a column listed twice in Col is
					// selected once; the order of first appearance is kept.
					if (!lstSelCols.Contains(strSelCols)) lstSelCols.Add(strSelCols);
				}
			}
			// The separator supplies the table prefix for every name after the first, so
			// ["ID_TUUni","TUKat_ID"] yields "Select tblTUUni.ID_TUUni, tblTUUni.TUKat_ID".
			strQuery = "Select tblTUUni." + string.Join(", tblTUUni.", lstSelCols);
			// This correlated subquery counts the rows whose TUUni_ID equals this row's ID_TUUni,
			// the self-reference declared by FK_tblTUUni_tblTUUni; a row with no children gets 0.
			strQuery += " ,(select COUNT(tu.ID_TUUni) from tblTUUni tu where tu.TUUni_ID = tblTUUni.ID_TUUni) as ChildCount ";
			// isChild is 0 when TUUni_ID is null, meaning the row has no parent, and 1 otherwise.
			strQuery += " ,case when (tblTUUni.TUUni_ID IS null) then 0 else 1 end as isChild, tblTUVal.SourceValue ,tblTUVal.TargetValue ";
			strQuery += " from tblTUUni ";
			// The left join keeps units that have no tblTUVal row and gives them null SourceValue
			// and TargetValue. A unit with three value rows appears three times, each time with
			// the same ChildCount. The unqualified ID_TUUni resolves to tblTUUni because tblTUVal
			// defines no column of that name.
			strQuery += " left outer join tblTUVal on ID_TUUni = tblTUVal.TUUni_ID ";
			return strQuery;
		}
		/// <summary>
		/// Builds exactly the same statement text as fktGetSqlQuery.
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
			strQuery = "Select tblTUUni." + string.Join(", tblTUUni.", lstSelCols);
			strQuery += " ,(select COUNT(tu.ID_TUUni) from tblTUUni tu where tu.TUUni_ID = tblTUUni.ID_TUUni) as ChildCount ";
			strQuery += " ,case when (tblTUUni.TUUni_ID IS null) then 0 else 1 end as isChild, tblTUVal.SourceValue ,tblTUVal.TargetValue ";
			strQuery += " from tblTUUni ";
			strQuery += " left outer join tblTUVal on ID_TUUni = tblTUVal.TUUni_ID ";
			return strQuery;
		}
		/// <summary>
		/// Returns a new DataSet on each call, so callers can change it without touching later
		/// results. Every Col and Ref row copies ID_Tables from the Tab row as it stands after that
		/// row was added.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet ds = new zClassDsEmptyTableDef();
			DataRow newTab = ds.Tables["Tab"].NewRow();
			newTab["TableName"] = "tblTUUni";
			ds.Tables["Tab"].Rows.Add(newTab);

			DataRow newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "ID_TUUni";
			newCol["isPK"] = "True";
			newCol["PKname"] = "PK_tblTUUni";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "FALSE";
			// AutoIncStart 121000000 with AutoInc 1 describes the key sequence 121000000,
			// 121000001, 121000002 and so on.
			newCol["AutoIncStart"] = 121000000;
			newCol["AutoInc"] = 1;
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "TUKat_ID";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			// This column is nullable because a top-level row has no parent, and the query's
			// isChild flag tests exactly that null.
			newCol["ColumnName"] = "TUUni_ID";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "Name";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 200;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "TableNameSource";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 100;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "TableNameTarget";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 100;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "ColumnNameSource";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 100;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "ColumnNameTarget";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 100;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "LikePercent";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "FALSE";
			newCol["DefaultValue"] = "100";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "active";
			newCol["ColumnType"] = "BIT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 0;
			newCol["isNullable"] = "FALSE";
			newCol["DefaultValue"] = "(1)";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "Value";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 100;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);
			// The Ref rows declare the foreign keys: TUUni_ID points back to this table's own
			// ID_TUUni, and TUKat_ID points to tblTUKat.ID_TUKat.
			DataRow newRef = ds.Tables["Ref"].NewRow();
			newRef["Tables_ID"] = newTab["ID_Tables"];
			newRef["ConstraintName"] = "FK_tblTUUni_tblTUUni";
			newRef["ColumnName"] = "TUUni_ID";
			newRef["RefTableName"] = "tblTUUni";
			newRef["RefColumnName"] = "ID_TUUni";
			ds.Tables["Ref"].Rows.Add(newRef);
			newRef = ds.Tables["Ref"].NewRow();
			newRef["Tables_ID"] = newTab["ID_Tables"];
			newRef["ConstraintName"] = "FK_tblTUKat_tblTUUni";
			newRef["ColumnName"] = "TUKat_ID";
			newRef["RefTableName"] = "tblTUKat";
			newRef["RefColumnName"] = "ID_TUKat";
			ds.Tables["Ref"].Rows.Add(newRef);

			return ds;
		}

		/// <summary>
		/// Lists tblTUKat, the only table outside tblTUUni that the Ref rows name.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>(new string[] {"tblTUKat" });

		public static string eeAufGwPlaceholder = "@AufGwID";

		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;
	}
}
