/*
 * Describes the tblPAdFl table, with an identity key, a required link to tblPdfFl, and file name,
 * hash and date columns, as rows in a zClassDsEmptyTableDef data set. Both query methods read the
 * defined column names from fktGetTableDef and qualify them with tblPAdFl. fktGetSqlQuery also
 * left joins tblPdfFl and then tblPdfFo, adds ID_PdfFo, and by default filters on AufGw_ID.
 * fktGetAlternateSqlQuery returns only the plain, unfiltered select of the table's own columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static renviNo.zClassDsEmptyTableDef;

namespace renviNo
{
	public static class chk_tblPAdFl
	{
		/// <summary>
		/// Names tblPdfFl, the single table targeted by a reference row in fktGetTableDef.
		/// </summary>
		public static  List<string> eeListReferenceTables = new List<string>() {"tblPdfFl" } ;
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
	
	
			strSql = "Select tblPAdFl."  + string.Join(", tblPAdFl.", allColumns);
			// ID_PdfFo is not a tblPAdFl column, so it comes from the joined tblPdfFo and is
			// appended unqualified after the table's own columns.
			strSql += " , ID_PdfFo ";
			strSql += " from tblPAdFl ";
			// The joins run in sequence: tblPAdFl.PdfFl_ID reaches tblPdfFl, and PdfFo_ID, which
			// is not defined on tblPAdFl, reaches tblPdfFo.
			strSql += " left outer join tblPdfFl on ID_PdfFl = PdfFl_ID  left outer join tblPdfFo on ID_PdfFo = PdfFo_ID ";
			// AufGw_ID is not among tblPAdFl's defined columns either, so the filter compares a
			// value from a joined table. With false, no where clause is added.
			if(addAufGwWhere == true) strSql = strSql + " where AufGw_ID = " + eeAufGwPlaceholder;
	
			return strSql;
		}
	
		/// <summary>
		/// Unlike fktGetSqlQuery, this returns "Select tblPAdFl.ID_PAdFl, tblPAdFl.PdfFl_ID,
		/// tblPAdFl.FileName, tblPAdFl.FileMD5, tblPAdFl.FileDate, tblPAdFl.ImportDate from
		/// tblPAdFl ". It has no joins, no ID_PdfFo, and no filter, whatever the flag.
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
	
	
			strSql = "Select tblPAdFl."  + string.Join(", tblPAdFl.", allColumns);
			strSql ="" + strSql; // for debugging
	
			strSql = strSql + " from tblPAdFl " ;
			strSql = "" + strSql; // for debugging
	
			return strSql;
		}

		/// <summary>
		/// Returns a fresh data set on each call. Its six column rows, in the order added, form the
		/// select list of both query methods.
		/// </summary>
		public static System.Data.DataSet fktGetTableDef()
		{
			// Erstelle Table definition
			System.Data.DataSet tableDef = new zClassDsEmptyTableDef() ;

			// Table INT IDENTITY (400000000,1) Aut. Einh.
			System.Data.DataRow drTAB = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_TAB].NewRow();
			drTAB["TableName"] = "tblPAdFl";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_TAB].Rows.Add(drTAB);

			// Column ID
			System.Data.DataRow drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "ID_PAdFl";
			// The flags in this definition are written as "True" and "False", while the other
			// tables here use upper case; either way they are stored as text.
			drCOL[chk_COL.isPK] = "True";
			drCOL[chk_COL.PKname] = "PK_tblPAdFl";
			drCOL[chk_COL.ColumnType] = "INT";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = 10 ;
			drCOL[chk_COL.isNullable] = "False";
			// The start and step values match the IDENTITY (400000000,1) given in the table
			// comment above.
			drCOL[chk_COL.AutoIncStart] = 400000000;
			drCOL[chk_COL.AutoInc] = 1 ;
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column PdfFl_ID
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "PdfFl_ID";
			drCOL[chk_COL.ColumnType] = "INT";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = 10 ;
			drCOL[chk_COL.isNullable] = "False";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column FileName
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "FileName";
			drCOL[chk_COL.ColumnType] = "VARCHAR";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			// FileName and FileMD5 are the only columns in these definitions with explicit text
			// lengths, 255 and 50. The other text columns use -1.
			drCOL[chk_COL.ColumnLength] = 255 ;
			drCOL[chk_COL.isNullable] = "False";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column FileMD5
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "FileMD5";
			drCOL[chk_COL.ColumnType] = "VARCHAR";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = 50 ;
			drCOL[chk_COL.isNullable] = "False";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column FileDate
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "FileDate";
			drCOL[chk_COL.ColumnType] = "DATETIME";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = 0 ;
			drCOL[chk_COL.isNullable] = "False";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
			// Column ImportDate
			drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
			drCOL[chk_COL.ColumnName] = "ImportDate";
			drCOL[chk_COL.ColumnType] = "DATETIME";
			drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
			drCOL[chk_COL.ColumnLength] = 0 ;
			drCOL[chk_COL.isNullable] = "False";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);

			// Referenz FK_tblPAdFl_tblPdfFl
			System.Data.DataRow drREF = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].NewRow();
			// Ties the reference to the tblPAdFl table row. PdfFl_ID, which is not nullable,
			// points at tblPdfFl.ID_PdfFl, the column also used in the first join of
			// fktGetSqlQuery.
			drREF[chk_REF.Tables_ID] = drTAB[chk_TAB.ID_Tables];
			drREF[chk_REF.ConstraintName] = "FK_tblPAdFl_tblPdfFl";
			drREF[chk_REF.ColumnName] = "PdfFl_ID";
			drREF[chk_REF.RefTableName] = "tblPdfFl";
			drREF[chk_REF.RefColumnName] = "ID_PdfFl";
			tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].Rows.Add(drREF);

			return tableDef;
		}

	}
}
