/*
 * Describes the tblExtTyp table as an in-memory schema and turns that schema into a select
 * statement. fktGetTableDef fills a new zClassDsEmptyTableDef with one "Tab" row and one "Col" row
 * per column. Both query methods rebuild that schema on every call and read its column names back.
 * Neither query method reads addAufGwWhere or param, so both return the same unfiltered statement
 * whatever is passed.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
	public static class chk_tblExtTyp
	{
		public static List<string> eeListReferenceTables = new List<string> {"",};
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string vgSql = "";
			DataSet dsTableDef = fktGetTableDef();
			// Falls back to "*" only when the dataset has no "Col" table. Otherwise the names are
			// taken in row order, and a repeated ColumnName is listed once.
			List<string> cols = new List<string> {"*"};
			if (dsTableDef.Tables.Contains("Col"))
			{
				cols = new List<string>();
				for (int vx = 0; vx < dsTableDef.Tables["Col"].Rows.Count; vx++)
				{
					string spalte = dsTableDef.Tables["Col"].Rows[vx]["ColumnName"].ToString();
					if(!cols.Contains(spalte))
						cols.Add(spalte);
				}
			}
			// With the three columns defined below this yields "Select tblExtTyp.ID_ExtTyp,
			// tblExtTyp.Name, tblExtTyp.IndexIntern from tblExtTyp ".
			vgSql = "Select tblExtTyp." + String.Join(", tblExtTyp.", cols);
				vgSql = vgSql + "";
			vgSql = vgSql + " from tblExtTyp ";
				vgSql = vgSql + "";

            return vgSql;
		}

		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string vgSql = "";
			DataSet dsTableDef = fktGetTableDef();
			List<string> cols = new List<string> {"*"};
			if (dsTableDef.Tables.Contains("Col"))
			{
				cols = new List<string>();
				for (int vx = 0; vx < dsTableDef.Tables["Col"].Rows.Count; vx++)
				{
					string spalte = dsTableDef.Tables["Col"].Rows[vx]["ColumnName"].ToString();
					if(!cols.Contains(spalte))
						cols.Add(spalte);
				}
			}
			vgSql = "Select tblExtTyp." + String.Join(", tblExtTyp.", cols);
				vgSql = vgSql + "";
			vgSql = vgSql + " from tblExtTyp ";
				vgSql = vgSql + "";

            return vgSql;
		}

		public static DataSet fktGetTableDef()
		{
			DataSet dsTableDef = new zClassDsEmptyTableDef();
			DataRow dsto = dsTableDef.Tables["Tab"].NewRow();
			dsto["TableName"] = "tblExtTyp";
			dsTableDef.Tables["Tab"].Rows.Add(dsto);
				DataRow dsto1 = dsTableDef.Tables["Col"].NewRow();
				dsto1["ColumnName"] = "ID_ExtTyp";
					// Flags are stored here as the text "TRUE"/"FALSE", while tblFiKat, tblFirma
					// and tblFirmaArZei spell them "True"/"False".
					dsto1["isPK"] = @"TRUE";
					dsto1["PKname"] = @"PK_tblExtTyp";
					dsto1["ColumnType"] = @"INT";
					// Copies the Tab row's ID_Tables value, read after that row has been added, so
					// each column row points back at its table row.
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 10;
					dsto1["isNullable"] = @"FALSE";
					// Numbering starts at 1 and rises by 1, so IDs run 1, 2, 3.
					dsto1["AutoIncStart"] = 1;
					dsto1["AutoInc"] = 1;
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "Name";
					dsto1["ColumnType"] = @"VARCHAR";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 200;
					dsto1["isNullable"] = @"FALSE";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "IndexIntern";
					dsto1["ColumnType"] = @"INT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 10;
					dsto1["isNullable"] = @"TRUE";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);

			return dsTableDef;
		}
		
	}
}
