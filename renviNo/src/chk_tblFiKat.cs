/*
 * Describes the tblFiKat table as an in-memory schema of five columns and builds a select
 * statement that lists each of them. fktGetTableDef adds one "Tab" row and one "Col" row per
 * column to a new zClassDsEmptyTableDef. The two query methods call it every time and join the
 * column names with a "tblFiKat." prefix. The query methods ignore both parameters and return
 * identical text, with no join or where clause.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
	public static class chk_tblFiKat
	{
		public static List<string> eeListReferenceTables = new List<string> {"",};
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string vgSql = "";
			DataSet dsTableDef = fktGetTableDef();
			// Stays "*" only if the dataset lacks a "Col" table; duplicate names are skipped, so
			// each column appears once.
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
			// Result: "Select tblFiKat.ID_FiKat, tblFiKat.Bezeichnung, tblFiKat.IndexIntern,
			// tblFiKat.rowguid, tblFiKat.Kuerzel from tblFiKat ".
			vgSql = "Select tblFiKat." + String.Join(", tblFiKat.", cols);
				vgSql = vgSql + "";
			vgSql = vgSql + " from tblFiKat ";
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
			vgSql = "Select tblFiKat." + String.Join(", tblFiKat.", cols);
				vgSql = vgSql + "";
			vgSql = vgSql + " from tblFiKat ";
				vgSql = vgSql + "";

            return vgSql;
		}

		public static DataSet fktGetTableDef()
		{
			DataSet dsTableDef = new zClassDsEmptyTableDef();
			DataRow dsto = dsTableDef.Tables["Tab"].NewRow();
			dsto["TableName"] = "tblFiKat";
			dsTableDef.Tables["Tab"].Rows.Add(dsto);
				DataRow dsto1 = dsTableDef.Tables["Col"].NewRow();
				dsto1["ColumnName"] = "ID_FiKat";
					dsto1["isPK"] = @"True";
					dsto1["PKname"] = @"PK_tblFiKat";
					dsto1["ColumnType"] = @"INT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 10;
					dsto1["isNullable"] = @"False";
					// Numbering starts at 460000000 rather than 1, so the first two rows get
					// 460000000 and 460000001.
					dsto1["AutoIncStart"] = 460000000;
					dsto1["AutoInc"] = 1;
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "Bezeichnung";
					dsto1["ColumnType"] = @"VARCHAR";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 50;
					dsto1["isNullable"] = @"False";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "IndexIntern";
					dsto1["ColumnType"] = @"TINYINT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					// Fixed-size types such as TINYINT, UNIQUEIDENTIFIER, BIT and DATETIME are
					// given a ColumnLength of 0; only INT and VARCHAR columns carry a length.
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"True";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "rowguid";
					dsto1["ColumnType"] = @"UNIQUEIDENTIFIER";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"False";
					// Defaults are kept as SQL expression text, parentheses included; here
					// newsequentialid() fills the GUID column.
					dsto1["DefaultValue"] = @"(newsequentialid())";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "Kuerzel";
					dsto1["ColumnType"] = @"VARCHAR";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 3;
					dsto1["isNullable"] = @"False";
					// The default 'XX' fits the three-character limit set for Kuerzel above.
					dsto1["DefaultValue"] = @"('XX')";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);

			return dsTableDef;
		}
		
	}
}
