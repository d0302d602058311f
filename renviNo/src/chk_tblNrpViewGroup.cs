/*
 * Describes the tblNrpViewGroup table, which links views to groups through an identity key and two
 * nullable foreign keys, as rows in a zClassDsEmptyTableDef data set. Both query methods take the
 * defined column names from fktGetTableDef. They select those names plus AufGw_ID and left join
 * tblNrpView, so the AufGw_ID filter applies through the parent view. The two query methods return
 * identical text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static renviNo.zClassDsEmptyTableDef;

namespace renviNo
{
	public static class chk_tblNrpViewGroup
	{
		/// <summary>
		/// Matches the RefTableName values of the two reference rows, tblGroup and tblNrpView, in
		/// the order those rows are added.
		/// </summary>
		public static  List<string> eeListReferenceTables = new List<string>() {"tblGroup","tblNrpView" } ;
		public static  string eeAufGwPlaceholder ="@AufGwID";
		public static  string  eeTableNameUserDescription = null;
		public static  string  eeColumnDefinition = null;
	
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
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
	
	
			strSql = "Select tblNrpViewGroup."  + string.Join(", tblNrpViewGroup.", allColumns);
			// AufGw_ID is not among the columns defined for tblNrpViewGroup, so it resolves from
			// the joined tblNrpView. It is left unqualified, as are ID_View and View_ID.
			strSql += " , AufGw_ID ";
			strSql += " from tblNrpViewGroup ";
			// The outer join keeps group rows whose View_ID matches no view, and their AufGw_ID is
			// null. A null never equals the parameter, so such rows appear only when addAufGwWhere
			// is false.
			strSql += " left outer join tblNrpView on ID_View = View_ID";
			// With the default flag the text ends in " left outer join tblNrpView on ID_View =
			// View_ID where AufGw_ID = @AufGwID". With false it stops after the join.
			if(addAufGwWhere == true) strSql = strSql + " where AufGw_ID = " + eeAufGwPlaceholder;
	
			return strSql;
		}
	
		/// <summary>
		/// Produces the same text as fktGetSqlQuery for the same flag.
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
	
	
			strSql = "Select tblNrpViewGroup."  + string.Join(", tblNrpViewGroup.", allColumns);
			strSql += " , AufGw_ID ";
			strSql += " from tblNrpViewGroup ";
			strSql += " left outer join tblNrpView on ID_View = View_ID";
			if(addAufGwWhere == true) strSql = strSql + " where AufGw_ID = " + eeAufGwPlaceholder;
	
			return strSql;
		}
	    
		/// <summary>
		/// Returns a new data set on each call. The three column rows are added in the order
		/// ID_ViwGr, View_ID, Group_ID, which becomes the select order.
		/// </summary>
		public static System.Data.DataSet fktGetTableDef()
		{
			// Erstelle Table definition
			System.Data.DataSet tableDef = new zClassDsEmptyTableDef() ;
	
			// Table INT IDENTITY (1,1) Aut. Einh.
			System.Data.DataRow drTAB = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_TAB].NewRow();
			drTAB["TableName"] = "tblNrpViewGroup";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_TAB].Rows.Add(drTAB);
	
			// Column ID
			System.Data.DataRow drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "ID_ViwGr";
			drCOL[chk_COL.isPK] = "TRUE";
			drCOL[chk_COL.PKname] = "PK_tblNrpViewGroup";
			drCOL[chk_COL.ColumnType] = "INT";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = 10 ;
			drCOL[chk_COL.isNullable] = "FALSE";
			// Only this key column carries auto-increment settings: a start of 1 and a step of 1,
			// as the table comment above notes.
			drCOL[chk_COL.AutoIncStart] = 1 ; 
			drCOL[chk_COL.AutoInc] = 1 ; 
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column View_ID
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "View_ID";
			drCOL[chk_COL.ColumnType] = "UNIQUEIDENTIFIER";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = -1 ;
			drCOL[chk_COL.isNullable] = "TRUE";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column Group_ID
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "Group_ID";
			drCOL[chk_COL.ColumnType] = "INT";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = 10 ;
			drCOL[chk_COL.isNullable] = "TRUE";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);

			// Referenz FK_tblNrpViewGroup_tblGroup
			System.Data.DataRow drREF = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].NewRow();
			drREF[chk_REF.Tables_ID] = drTAB[chk_TAB.ID_Tables];
			drREF[chk_REF.ConstraintName] = "FK_tblNrpViewGroup_tblGroup";
			drREF[chk_REF.ColumnName] = "Group_ID";
			drREF[chk_REF.RefTableName] = "tblGroup";
			drREF[chk_REF.RefColumnName] = "ID_Group";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].Rows.Add(drREF);
			// Referenz FK_tblNrpViewGroup_tblNrpView
			drREF = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].NewRow();
			// View_ID points at tblNrpView.ID_View. That is the same pair of columns the query
			// joins on.
			drREF[chk_REF.Tables_ID] = drTAB[chk_TAB.ID_Tables];
			drREF[chk_REF.ConstraintName] = "FK_tblNrpViewGroup_tblNrpView";
			drREF[chk_REF.ColumnName] = "View_ID";
			drREF[chk_REF.RefTableName] = "tblNrpView";
			drREF[chk_REF.RefColumnName] = "ID_View";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].Rows.Add(drREF);

			return tableDef  ;
		}

	}
}
