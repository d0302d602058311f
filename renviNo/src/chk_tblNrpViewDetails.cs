/*
 * Describes the tblNrpViewDetails table, a key column and one text column with no references, as
 * rows in a zClassDsEmptyTableDef data set. Both query methods call fktGetTableDef each time, read
 * the ColumnName values, and return the same unfiltered select over tblNrpViewDetails. The static
 * fields are public and reassignable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static renviNo.zClassDsEmptyTableDef;

namespace renviNo
{
	public static class chk_tblNrpViewDetails
	{
		public static  List<string> eeListReferenceTables = new List<string>() {"" } ;
		public static  string eeAufGwPlaceholder ="@AufGwID";
		public static  string  eeTableNameUserDescription = null;
		public static  string  eeColumnDefinition = null;
	
		/// <summary>
		/// Returns "Select tblNrpViewDetails.ID_ViewDetails, tblNrpViewDetails.Details from
		/// tblNrpViewDetails ", with the columns in definition order and a trailing space.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strSql = "";
			System.Data.DataSet tableDef = fktGetTableDef();
	
			// The "*" list is replaced as soon as a column table exists, so it appears only for a
			// definition without one.
			List<string> allColumns = new List<string>() {"*"};
			if(tableDef.Tables.Contains(zClassDsEmptyTableDef.s_TableName_COl))
			{
				allColumns = new List<string>();
				for(int i=0;i< tableDef.Tables[ zClassDsEmptyTableDef.s_TableName_COl].Rows.Count; i++)
				{
					var c = tableDef.Tables[ zClassDsEmptyTableDef.s_TableName_COl].Rows[i]["ColumnName"].ToString();
					// A name that is already listed is skipped, so duplicates keep their first
					// position.
					if(!allColumns.Contains(c))allColumns.Add(c);
				}
			}
	
	
			strSql = "Select tblNrpViewDetails."  + string.Join(", tblNrpViewDetails.", allColumns);
			strSql ="" + strSql; // for debugging
	
			strSql = strSql + " from tblNrpViewDetails " ;
			strSql = "" + strSql; // for debugging
	
			return strSql;
		}
	
		/// <summary>
		/// Builds the same text as fktGetSqlQuery.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strSql = "";
			System.Data.DataSet tableDef = fktGetTableDef();
	
			List<string> allColumns = new List<string>() {"*"};
			if(tableDef.Tables.Contains(zClassDsEmptyTableDef.s_TableName_COl))
			{
				allColumns = new List<string>();
				for(int i=0;i< tableDef.Tables[ zClassDsEmptyTableDef.s_TableName_COl].Rows.Count; i++)
				{
					var c = tableDef.Tables[ zClassDsEmptyTableDef.s_TableName_COl].Rows[i]["ColumnName"].ToString();
					if(!allColumns.Contains(c))allColumns.Add(c);
				}
			}
	
	
			strSql = "Select tblNrpViewDetails."  + string.Join(", tblNrpViewDetails.", allColumns);
			strSql ="" + strSql; // for debugging
	
			strSql = strSql + " from tblNrpViewDetails " ;
			strSql = "" + strSql; // for debugging
	
			return strSql;
		}
	    
		/// <summary>
		/// Returns a fresh data set holding one table row and two column rows. Both column rows
		/// copy the table row's ID_Tables value, and no reference rows are added.
		/// </summary>
		public static System.Data.DataSet fktGetTableDef()
		{
			// Erstelle Table definition
			System.Data.DataSet tableDef = new zClassDsEmptyTableDef() ;
	
			// Table UNIQUEIDENTIFIER
			System.Data.DataRow drTAB = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_TAB].NewRow();
			drTAB["TableName"] = "tblNrpViewDetails";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_TAB].Rows.Add(drTAB);
	
			// Column ID
			System.Data.DataRow drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "ID_ViewDetails";
			drCOL[chk_COL.isPK] = "TRUE";
			drCOL[chk_COL.PKname] = "PK_tblNrpViewDetails";
			drCOL[chk_COL.ColumnType] = "UNIQUEIDENTIFIER";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = 0 ;
			drCOL[chk_COL.isNullable] = "FALSE";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column Details
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "Details";
			drCOL[chk_COL.ColumnType] = "VARCHAR";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = -1 ;
			drCOL[chk_COL.isNullable] = "FALSE";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			return tableDef  ;
		}

	}
}
