/*
 * Describes the tblPHpTp table and builds its select statement. fktGetTableDef returns a fresh
 * DataSet with one Tab row, four Col rows and two Ref rows. Both query methods rebuild it on each
 * call and take the select list from its Col rows. Unless addAufGwWhere is false, they filter on
 * the table's own AufGw_ID column against the @AufGwID parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace renviNo
{
	public static class chk_tblPHpTp
	{
		/// <summary>
		/// Matches the RefTableName values of the two Ref rows, tblProTy and tblAuftrGwerk.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "tblProTy", "tblAuftrGwerk" } ;
		public static string eeAufGwPlaceholder = "@AufGwID" ;
		public static string eeTableNameUserDescription = null  ;
		public static string eeColumnDefinition = null  ;
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strSqlQuery = "" ;
			DataSet dstmp = fktGetTableDef() ;
			List<string>lstColumns = new List<string>(){"*"};
			if (dstmp.Tables.Contains("Col"))
			{
				lstColumns = new List<string>() ;
				for (int ii = 0; ii < dstmp.Tables["Col"].Rows.Count ; ii++)
				{
					string fieldname = dstmp.Tables["Col"].Rows[ii]["ColumnName"].ToString() ;
					if (!lstColumns.Contains(fieldname))
						lstColumns.Add(fieldname) ;
				}
			}
			// With the four Col rows the statement starts Select tblPHpTp.ID_PHpTp,
			// tblPHpTp.AufGw_ID, tblPHpTp.ProTy_ID, tblPHpTp.Bezeichnung and reads no other table.
			strSqlQuery = "Select tblPHpTp." + string.Join(", tblPHpTp.",lstColumns) ;
			strSqlQuery += " from tblPHpTp " ;
			// No join is needed for the job filter, because AufGw_ID is a column of tblPHpTp
			// itself; with addAufGwWhere false the statement returns every row.
			if(addAufGwWhere)
				strSqlQuery +=  " where AufGw_ID = " + eeAufGwPlaceholder;
			return strSqlQuery ;
		}
		/// <summary>
		/// Produces the same text as fktGetSqlQuery for the same addAufGwWhere value; neither
		/// method reads param.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strSqlQuery = "" ;
			DataSet dstmp = fktGetTableDef() ;
			List<string>lstColumns = new List<string>(){"*"};
			if (dstmp.Tables.Contains("Col"))
			{
				lstColumns = new List<string>() ;
				for (int ii = 0; ii < dstmp.Tables["Col"].Rows.Count ; ii++)
				{
					string fieldname = dstmp.Tables["Col"].Rows[ii]["ColumnName"].ToString() ;
					if (!lstColumns.Contains(fieldname))
						lstColumns.Add(fieldname) ;
				}
			}
			strSqlQuery = "Select tblPHpTp." + string.Join(", tblPHpTp.",lstColumns) ;
			strSqlQuery += " from tblPHpTp " ;
			if(addAufGwWhere)
				strSqlQuery +=  " where AufGw_ID = " + eeAufGwPlaceholder;
			return strSqlQuery ;
		}
		public static DataSet fktGetTableDef()
		{
			DataSet ds = new zClassDsEmptyTableDef() ;
			DataRow dr = ds.Tables["Tab"].NewRow() ;
			dr["TableName"] = "tblPHpTp" ;
			ds.Tables["Tab"].Rows.Add(dr) ;
			DataRow dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "ID_PHpTp" ;
			dr1["isPK"] = "TRUE" ;
			dr1["PKname"] = "PK_tblPHpTp" ;
			dr1["ColumnType"] = "INT" ;
			// Tables_ID is copied from the Tab row so each Col and Ref row points back to
			// tblPHpTp.
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "FALSE" ;
			dr1["AutoIncStart"] = 1 ;
			dr1["AutoInc"] = 1 ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "AufGw_ID" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "FALSE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "ProTy_ID" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "FALSE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "Bezeichnung" ;
			dr1["ColumnType"] = "VARCHAR" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = -1 ;
			dr1["isNullable"] = "False" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			// The two Ref rows declare the foreign keys behind ProTy_ID and AufGw_ID, the latter
			// being the column the where clause tests.
			DataRow dr2 = ds.Tables["Ref"].NewRow() ;
			dr2["Tables_ID"] = dr["ID_Tables"] ;
			dr2["ConstraintName"] = "FK_tblProTy_tblPHpTp" ;
			dr2["ColumnName"] = "ProTy_ID" ;
			dr2["RefTableName"] = "tblProTy" ;
			dr2["RefColumnName"] = "ID_ProTy" ;
			ds.Tables["Ref"].Rows.Add(dr2) ;
			dr2 = ds.Tables["Ref"].NewRow() ;
			dr2["Tables_ID"] = dr["ID_Tables"] ;
			dr2["ConstraintName"] = "FK_tblAuftrGwerk_tblPHpTp" ;
			dr2["ColumnName"] = "AufGw_ID" ;
			dr2["RefTableName"] = "tblAuftrGwerk" ;
			dr2["RefColumnName"] = "ID_AufGw" ;
			ds.Tables["Ref"].Rows.Add(dr2) ;
			return ds ;
		}
	}
}
