/*
 * Describes the tblPImHe table and builds a plain select over it. fktGetTableDef returns a fresh
 * DataSet with one Tab row, eight Col rows and one Ref row. Both query methods rebuild it, list
 * its Col names after Select and read only tblPImHe, with no join, filter or sort.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace renviNo
{
	public static class chk_tblPImHe
	{
		public static List<string> eeListReferenceTables = new List<string>() { "tblPImTp" } ;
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
			// With the eight Col rows this yields Select tblPImHe.ID_PImHe, tblPImHe.PImTp_ID,
			// tblPImHe.LabelText, tblPImHe.LabelRow, tblPImHe.LabelCol, tblPImHe.ValueText,
			// tblPImHe.ValueRow, tblPImHe.ValueCol from tblPImHe.
			strSqlQuery = "Select tblPImHe." + string.Join(", tblPImHe.",lstColumns) ;
			strSqlQuery += " from tblPImHe " ;
			return strSqlQuery ;
		}
		/// <summary>
		/// Returns exactly the text fktGetSqlQuery returns, for any arguments.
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
			strSqlQuery = "Select tblPImHe." + string.Join(", tblPImHe.",lstColumns) ;
			strSqlQuery += " from tblPImHe " ;
			return strSqlQuery ;
		}
		public static DataSet fktGetTableDef()
		{
			DataSet ds = new zClassDsEmptyTableDef() ;
			// The Tab row is added before the Col and Ref rows, whose Tables_ID copies its
			// ID_Tables value.
			DataRow dr = ds.Tables["Tab"].NewRow() ;
			dr["TableName"] = "tblPImHe" ;
			ds.Tables["Tab"].Rows.Add(dr) ;
			// ID_PImHe is the only non-null column and the only one with isPK and auto-increment
			// settings, starting at 1 and stepping by 1.
			DataRow dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "ID_PImHe" ;
			dr1["isPK"] = "TRUE" ;
			dr1["PKname"] = "PK_tblPImHe" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "FALSE" ;
			dr1["AutoIncStart"] = 1 ;
			dr1["AutoInc"] = 1 ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			// PImTp_ID is nullable, so a row may have no tblPImTp even though the Ref row below
			// links the two tables.
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "PImTp_ID" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "TRUE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "LabelText" ;
			dr1["ColumnType"] = "VARCHAR" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = -1 ;
			dr1["isNullable"] = "TRUE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "LabelRow" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "TRUE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "LabelCol" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "TRUE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "ValueText" ;
			dr1["ColumnType"] = "VARCHAR" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = -1 ;
			dr1["isNullable"] = "TRUE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "ValueRow" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "TRUE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "ValueCol" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "TRUE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			// The single Ref row declares the foreign key behind PImTp_ID; eeListReferenceTables
			// names the same tblPImTp.
			DataRow dr2 = ds.Tables["Ref"].NewRow() ;
			dr2["Tables_ID"] = dr["ID_Tables"] ;
			dr2["ConstraintName"] = "FK_tblPImTp_tblPImHe" ;
			dr2["ColumnName"] = "PImTp_ID" ;
			dr2["RefTableName"] = "tblPImTp" ;
			dr2["RefColumnName"] = "ID_PImTp" ;
			ds.Tables["Ref"].Rows.Add(dr2) ;
			return ds ;
		}
	}
}
