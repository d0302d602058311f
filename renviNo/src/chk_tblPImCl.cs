/*
 * Describes the tblPImCl table and builds two select statements that differ in how rows are tied
 * to a job. When filtering, fktGetSqlQuery reaches the job through a chain of outer joins ending
 * at tblPdfFo and keeps rows whose tblPImPl has no job of its own. fktGetAlternateSqlQuery instead
 * tests tblPImPl.AufGw_ID directly. Both take their select list from the Col rows of
 * fktGetTableDef, which they rebuild on each call, and both sort by Sort.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace renviNo
{
	public static class chk_tblPImCl
	{
		public static List<string> eeListReferenceTables = new List<string>() { "tblPImPl" } ;
		public static string eeAufGwPlaceholder = "@AufGwId" ;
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
			// If one tblPImPl matches several tblPImLi rows, the further joins repeat the same
			// tblPImCl row. Distinct collapses such repeats into one, which works because only
			// tblPImCl columns are selected, so the repeats are identical.
			strSqlQuery = "Select distinct tblPImCl." + string.Join(", tblPImCl.",lstColumns) ;
			strSqlQuery += " from tblPImCl " ;
			// tblPImLi.PImPl_ID is qualified because tblPImCl also has a PImPl_ID column.
			strSqlQuery += " left outer join tblPImPl on ID_PImPl = PImPl_ID  left outer join tblPImLi on ID_PImPl = tblPImLi.PImPl_ID  left outer join tblPImVl on ID_PImVl = PImVl_ID  left outer join tblPdfFl on ID_PdfFl = tblPImVl.PdfFl_ID  left outer join tblPdfFo on ID_PdfFo = PdfFo_ID " ;
			// Both conditions must hold: the row's PDF form must belong to the requested job, and
			// its tblPImPl row must have a NULL AufGw_ID. So the rows filtered here never overlap
			// those fktGetAlternateSqlQuery returns for the same job.
			if(addAufGwWhere)
				strSqlQuery +=  " where tblPdfFo.AufGw_ID = " + eeAufGwPlaceholder + " and tblPImPl.AufGw_ID is null " ;
			// The sort is appended whether or not the where clause is. With distinct, Sort must be
			// in the select list, which it is as one of the Col rows.
			strSqlQuery += " order by Sort " ;
			return strSqlQuery ;
		}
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
			strSqlQuery = "Select tblPImCl." + string.Join(", tblPImCl.",lstColumns) ;
			strSqlQuery += " from tblPImCl " ;
			// Only the direct join to tblPImPl is used here, and the filter keeps rows whose
			// tblPImPl carries the requested job.
			strSqlQuery += " left outer join tblPImPl on ID_PImPl = PImPl_ID   " ;
			if(addAufGwWhere)
				strSqlQuery +=  " where tblPImPl.AufGw_ID = " + eeAufGwPlaceholder ;
			strSqlQuery += " order by Sort " ;
			return strSqlQuery ;
		}
		public static DataSet fktGetTableDef()
		{
			DataSet ds = new zClassDsEmptyTableDef() ;
			DataRow dr = ds.Tables["Tab"].NewRow() ;
			dr["TableName"] = "tblPImCl" ;
			ds.Tables["Tab"].Rows.Add(dr) ;
			DataRow dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "ID_PImCl" ;
			dr1["isPK"] = "True" ;
			dr1["PKname"] = "PK_tblPImCl" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "FALSE" ;
			dr1["AutoIncStart"] = 1 ;
			dr1["AutoInc"] = 1 ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "PImPl_ID" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "FALSE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "Zuordnung" ;
			dr1["ColumnType"] = "VARCHAR" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 200 ;
			dr1["isNullable"] = "FALSE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "Name" ;
			dr1["ColumnType"] = "VARCHAR" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 300 ;
			dr1["isNullable"] = "FALSE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			// Breite and the three BIT flags are the only columns here with a DefaultValue, given
			// as SQL default text such as 100 or ((0)).
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "Breite" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "False" ;
			dr1["DefaultValue"] = "100" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "Sort" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "FALSE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "isOption" ;
			dr1["ColumnType"] = "BIT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 0 ;
			dr1["isNullable"] = "False" ;
			dr1["DefaultValue"] = "((0))" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "asText" ;
			dr1["ColumnType"] = "BIT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 0 ;
			dr1["isNullable"] = "False" ;
			dr1["DefaultValue"] = "((0))" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "unvisibleAbsend" ;
			dr1["ColumnType"] = "BIT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 0 ;
			dr1["isNullable"] = "False" ;
			dr1["DefaultValue"] = "((0))" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "Format" ;
			dr1["ColumnType"] = "VARCHAR" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 0 ;
			dr1["isNullable"] = "TRUE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "directFormat" ;
			dr1["ColumnType"] = "VARCHAR" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 0 ;
			dr1["isNullable"] = "TRUE" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			// The single Ref row ties PImPl_ID to tblPImPl.ID_PImPl, the same pair both queries
			// join on.
			DataRow dr2 = ds.Tables["Ref"].NewRow() ;
			dr2["Tables_ID"] = dr["ID_Tables"] ;
			dr2["ConstraintName"] = "FK_tblPImPL_tblPImCl" ;
			dr2["ColumnName"] = "PImPl_ID" ;
			dr2["RefTableName"] = "tblPImPl" ;
			dr2["RefColumnName"] = "ID_PImPl" ;
			ds.Tables["Ref"].Rows.Add(dr2) ;
			return ds ;
		}
	}
}
