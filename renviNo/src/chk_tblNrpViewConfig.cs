/*
 * Describes the tblNrpViewConfig table, with four columns and two foreign key references, as rows
 * in a zClassDsEmptyTableDef data set. fktGetTableDef creates the table row first, and the column
 * rows and reference rows copy its ID_Tables value. The two query methods rebuild that definition
 * on each call, collect the column names in definition order, and return the same unfiltered
 * select over tblNrpViewConfig. The public static fields are shared, reassignable state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static renviNo.zClassDsEmptyTableDef;

namespace renviNo
{
	public static class chk_tblNrpViewConfig
	{
		/// <summary>
		/// Names the two tables that the reference rows point to, tblPerso and tblNrpView, in the
		/// order those rows are added.
		/// </summary>
		public static  List<string> eeListReferenceTables = new List<string>() {"tblPerso","tblNrpView" } ;
		public static  string eeAufGwPlaceholder ="@AufGwID";
		public static  string  eeTableNameUserDescription = null;
		public static  string  eeColumnDefinition = null;
	
		/// <summary>
		/// Returns "Select tblNrpViewConfig.ID_ViewConfig, tblNrpViewConfig.View_ID,
		/// tblNrpViewConfig.Perso_ID, tblNrpViewConfig.Config from tblNrpViewConfig " with no join
		/// and no where clause.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strSql = "";
			System.Data.DataSet tableDef = fktGetTableDef();
	
			// "*" survives only if the definition has no column table, giving "Select
			// tblNrpViewConfig.* from tblNrpViewConfig ".
			List<string> allColumns = new List<string>() {"*"};
			if(tableDef.Tables.Contains(zClassDsEmptyTableDef.s_TableName_COl))
			{
				allColumns = new List<string>();
				for(int i=0;i< tableDef.Tables[ zClassDsEmptyTableDef.s_TableName_COl].Rows.Count; i++)
				{
					var c = tableDef.Tables[ zClassDsEmptyTableDef.s_TableName_COl].Rows[i]["ColumnName"].ToString();
					// A repeated column name is added once, at its first position.
					if(!allColumns.Contains(c))allColumns.Add(c);
				}
			}
	
	
			strSql = "Select tblNrpViewConfig."  + string.Join(", tblNrpViewConfig.", allColumns);
			strSql ="" + strSql; // for debugging
	
			strSql = strSql + " from tblNrpViewConfig " ;
			strSql = "" + strSql; // for debugging
	
			return strSql;
		}
	
		/// <summary>
		/// Returns the same text as fktGetSqlQuery.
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
	
	
			strSql = "Select tblNrpViewConfig."  + string.Join(", tblNrpViewConfig.", allColumns);
			strSql ="" + strSql; // for debugging
	
			strSql = strSql + " from tblNrpViewConfig " ;
			strSql = "" + strSql; // for debugging
	
			return strSql;
		}

		/// <summary>
		/// Returns a new data set on each call. The order of the column rows sets the order of the
		/// select list built from them.
		/// </summary>
		public static System.Data.DataSet fktGetTableDef()
		{
			// Erstelle Table definition
			System.Data.DataSet tableDef = new zClassDsEmptyTableDef() ;

			// Table UNIQUEIDENTIFIER
			System.Data.DataRow drTAB = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_TAB].NewRow();
			drTAB["TableName"] = "tblNrpViewConfig";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_TAB].Rows.Add(drTAB);

			// Column ID
			System.Data.DataRow drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "ID_ViewConfig";
			drCOL[chk_COL.isPK] = "TRUE";
			drCOL[chk_COL.PKname] = "PK_tblNrpViewConfig";
			drCOL[chk_COL.ColumnType] = "UNIQUEIDENTIFIER";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = 0 ;
			drCOL[chk_COL.isNullable] = "FALSE";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column View_ID
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "View_ID";
			drCOL[chk_COL.ColumnType] = "UNIQUEIDENTIFIER";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = 0 ;
			drCOL[chk_COL.isNullable] = "FALSE";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column Perso_ID
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "Perso_ID";
			drCOL[chk_COL.ColumnType] = "INT";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = 10 ;
			// Perso_ID is nullable while View_ID is not, so a config row must belong to a view but
			// need not belong to a person.
			drCOL[chk_COL.isNullable] = "TRUE";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column Config
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "Config";
			drCOL[chk_COL.ColumnType] = "VARCHAR";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = -1 ;
			drCOL[chk_COL.isNullable] = "FALSE";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);

			//Referenz FK_tblPerso_tblNrpViewConfig
			System.Data.DataRow drREF = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].NewRow();
			drREF[chk_REF.Tables_ID] = drTAB[chk_TAB.ID_Tables];
			drREF[chk_REF.ConstraintName] = "FK_tblPerso_tblNrpViewConfig";
			drREF[chk_REF.ColumnName] = "Perso_ID";
			drREF[chk_REF.RefTableName] = "tblPerso";
			drREF[chk_REF.RefColumnName] = "ID_Perso";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].Rows.Add(drREF);
			// Referenz FK_tblNrpView_tblNrpViewConfig
			drREF = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].NewRow();
			drREF[chk_REF.Tables_ID] = drTAB[chk_TAB.ID_Tables];
			drREF[chk_REF.ConstraintName] = "FK_tblNrpView_tblNrpViewConfig";
			drREF[chk_REF.ColumnName] = "View_ID";
			drREF[chk_REF.RefTableName] = "tblNrpView";
			drREF[chk_REF.RefColumnName] = "ID_View";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].Rows.Add(drREF);

			return tableDef  ;
		}

	}
}
