/*
 * Describes the tblNrpUiTemplate table as rows in a zClassDsEmptyTableDef data set and derives a
 * select statement from that description. fktGetTableDef builds one table row and four column
 * rows. Both query methods call it each time and read back only the ColumnName values, so the
 * select list follows the order in which the columns are defined. The two query methods return
 * identical text, with no join or where clause. The public static fields are shared by all callers
 * and, because they are not readonly, can be reassigned at runtime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static renviNo.zClassDsEmptyTableDef;

namespace renviNo
{
	public static class chk_tblNrpUiTemplate
	{
		public static  List<string> eeListReferenceTables = new List<string>() {"" } ;
		public static  string eeAufGwPlaceholder ="@AufGwID";
		public static  string  eeTableNameUserDescription = null;
		public static  string  eeColumnDefinition = null;
	
		/// <summary>
		/// Builds the select by qualifying each defined column with the table name. For the four
		/// columns here it returns "Select tblNrpUiTemplate.ID_UiTemplate,
		/// tblNrpUiTemplate.Bezeichnung, tblNrpUiTemplate.Client, tblNrpUiTemplate.Template from
		/// tblNrpUiTemplate " with a trailing space.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strSql = "";
			System.Data.DataSet tableDef = fktGetTableDef();
	
			// A single "*" is used only when the definition has no column table, which gives
			// "Select tblNrpUiTemplate.* from tblNrpUiTemplate ". When that table exists, the list
			// is rebuilt from its rows instead.
			List<string> allColumns = new List<string>() {"*"};
			if(tableDef.Tables.Contains(zClassDsEmptyTableDef.s_TableName_COl))
			{
				allColumns = new List<string>();
				for(int i=0;i< tableDef.Tables[ zClassDsEmptyTableDef.s_TableName_COl].Rows.Count; i++)
				{
					var c = tableDef.Tables[ zClassDsEmptyTableDef.s_TableName_COl].Rows[i]["ColumnName"].ToString();
					// A name that is already listed is skipped, so a column defined twice appears
					// once, at its first position.
					if(!allColumns.Contains(c))allColumns.Add(c);
				}
			}
	
	
			strSql = "Select tblNrpUiTemplate."  + string.Join(", tblNrpUiTemplate.", allColumns);
			strSql ="" + strSql; // for debugging
	
			strSql = strSql + " from tblNrpUiTemplate " ;
			strSql = "" + strSql; // for debugging
	
			return strSql;
		}
	
		/// <summary>
		/// Returns the same text as fktGetSqlQuery, rebuilding the definition on each call.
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
	
	
			strSql = "Select tblNrpUiTemplate."  + string.Join(", tblNrpUiTemplate.", allColumns);
			strSql ="" + strSql; // for debugging
	
			strSql = strSql + " from tblNrpUiTemplate " ;
			strSql = "" + strSql; // for debugging
	
			return strSql;
		}
	    
		/// <summary>
		/// Returns a new data set on every call, so a caller may alter its rows without affecting
		/// later calls. Columns are added in the order ID_UiTemplate, Bezeichnung, Client,
		/// Template, and the query methods emit them in that order.
		/// </summary>
		public static System.Data.DataSet fktGetTableDef()
		{
			// Erstelle Table definition
			System.Data.DataSet tableDef = new zClassDsEmptyTableDef() ;
	
			// Table UNIQUEIDENTIFIER
			System.Data.DataRow drTAB = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_TAB].NewRow();
			drTAB["TableName"] = "tblNrpUiTemplate";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_TAB].Rows.Add(drTAB);
	
			// Column ID
			System.Data.DataRow drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "ID_UiTemplate";
			// Only the key column sets isPK and PKname. The flags are stored as the text "TRUE" or
			// "FALSE", not as booleans.
			drCOL[chk_COL.isPK] = "TRUE";
			drCOL[chk_COL.PKname] = "PK_tblNrpUiTemplate";
			drCOL[chk_COL.ColumnType] = "UNIQUEIDENTIFIER";
			// Copies the table row's ID_Tables value, which ties this column row to the
			// tblNrpUiTemplate table row within the data set.
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = 0 ;
			drCOL[chk_COL.isNullable] = "FALSE";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column Bezeichnung
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "Bezeichnung";
			drCOL[chk_COL.ColumnType] = "VARCHAR";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = -1 ;
			drCOL[chk_COL.isNullable] = "FALSE";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column Client
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "Client";
			drCOL[chk_COL.ColumnType] = "INT";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = 10 ;
			drCOL[chk_COL.isNullable] = "FALSE";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column Template
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "Template";
			drCOL[chk_COL.ColumnType] = "VARCHAR";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = -1 ;
			drCOL[chk_COL.isNullable] = "FALSE";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			return tableDef  ;
		}

	}
}
