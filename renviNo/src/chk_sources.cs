using System;
using System.Collections.Generic;
using System.Data;
 
namespace renviNo
{
	/// <summary>
	/// Static table descriptor for sources; the query methods derive their column list from
	/// fktGetTableDef.
	/// </summary>
	public static class chk_sources
	{
		/// <summary>
		/// List of tables for which an ID column must be added in case the table is copied to temporary ids by clsObjZeroData.fktMapRowCopyToDatabase(ref intNewRec)
		/// If the dependent tables are copied, their listreferecetables must be updated, too.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "" };

		/// <summary>
		/// Neither parameter is used: there is no ID or user-group filter, and every row of sources
		/// is returned.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)//23.11.18
		{
			string strSql = "";
			DataSet dsDef = fktGetTableDef();
			List<string> colRef = new List<string>() { "*" };
			if (dsDef.Tables.Contains("Col"))
			{
				// set for all just one empty place where the columns must be set...
				colRef = new List<string>();
				for (int i = 0; i <= dsDef.Tables["Col"].Rows.Count - 1; i++)
				{
					string strColName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!(colRef.Contains(strColName)))
					{
						colRef.Add(strColName);
					}
				}
			}
			// add only needed columns for all cases...
			strSql = "Select sources." + string.Join(", sources.", colRef) ;
			// sEmpty needed for addiitonal criteria
			strSql = (strSql ?? "");
			strSql += " from sources ";
			strSql = (strSql ?? "");
			return strSql;
		}
		/// <summary>
		/// Produces the same text as fktGetSqlQuery; if one changes, check whether callers expect
		/// the two to stay alike.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)//23.11.18
		{
			string strSql = "";
			DataSet dsDef = fktGetTableDef();
			List<string> colRef = new List<string>() { "*" };
			if (dsDef.Tables.Contains("Col"))
			{
				// set for all just one empty place where the columns must be set...
				colRef = new List<string>();
				for (int i = 0; i <= dsDef.Tables["Col"].Rows.Count - 1; i++)
				{
					string strColName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!(colRef.Contains(strColName)))
					{
						colRef.Add(strColName);
					}
				}
			}
			// add only needed columns for all cases...
			strSql = "Select sources." + string.Join(", sources.", colRef) ;
			// sEmpty needed for addiitonal criteria
			strSql = (strSql ?? "");
			strSql += " from sources ";
			strSql = (strSql ?? "");
			return strSql;
		}
		/// <summary>
		/// Column order here sets the select-list order: id, name.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet ds = new zClassDsEmptyTableDef();
			DataRow dr = ds.Tables["Tab"].NewRow();
			dr["TableName"] = "sources";
			ds.Tables["Tab"].Rows.Add(dr);
			DataRow drNew;
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "id";
			drNew["isPK"] = "TRUE";
			drNew["PKname"] = "PK__sources__3213E83F798C70A9";
			drNew["ColumnType"] = "INT";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 10;
			drNew["isNullable"] = "FALSE";
			drNew["AutoIncStart"] = 1;
			drNew["AutoInc"] = 1;
			ds.Tables["Col"].Rows.Add(drNew);
			
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "name";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 255;
			drNew["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drNew);
			
			return ds;
		}
		public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;// userReadable Name of the table...
        public static string eeColumnDefinition = null;
    }
}
