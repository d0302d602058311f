/*
 * Describes the tblFirmaArZei table, five columns tied to tblFirma by one foreign key, and builds
 * a plain select statement over it. fktGetTableDef adds a "Tab" row, one "Col" row per column and
 * one "Ref" row to a new zClassDsEmptyTableDef. Both query methods rebuild it on each call to list
 * the column names. Neither query method reads its parameters, adds a join or applies the @AufGwID
 * filter, so both return the same text.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
	public static class chk_tblFirmaArZei
	{
		public static List<string> eeListReferenceTables = new List<string> {"tblFirma",};
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string vgSql = "";
			DataSet dsTableDef = fktGetTableDef();
			// Stays "*" only when there is no "Col" table; each name is listed once.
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
			// Yields "Select tblFirmaArZei.ID_FArZe, tblFirmaArZei.Firma_ID,
			// tblFirmaArZei.Wochentag, tblFirmaArZei.Beginn, tblFirmaArZei.Ende from tblFirmaArZei
			// ".
			vgSql = "Select tblFirmaArZei." + String.Join(", tblFirmaArZei.", cols);
				vgSql = vgSql + "";
			vgSql = vgSql + " from tblFirmaArZei ";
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
			vgSql = "Select tblFirmaArZei." + String.Join(", tblFirmaArZei.", cols);
				vgSql = vgSql + "";
			vgSql = vgSql + " from tblFirmaArZei ";
				vgSql = vgSql + "";

            return vgSql;
		}

		public static DataSet fktGetTableDef()
		{
			DataSet dsTableDef = new zClassDsEmptyTableDef();
			DataRow dsto = dsTableDef.Tables["Tab"].NewRow();
			dsto["TableName"] = "tblFirmaArZei";
			dsTableDef.Tables["Tab"].Rows.Add(dsto);
				DataRow dsto1 = dsTableDef.Tables["Col"].NewRow();
				// The key column is named ID_FArZe, and the generated select uses that name as
				// written.
				dsto1["ColumnName"] = "ID_FArZe";
					dsto1["isPK"] = @"True";
					dsto1["PKname"] = @"PK_tblFirmaArZei";
					dsto1["ColumnType"] = @"INT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 10;
					dsto1["isNullable"] = @"False";
					dsto1["AutoIncStart"] = 1;
					dsto1["AutoInc"] = 1;
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "Firma_ID";
					dsto1["ColumnType"] = @"INT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 10;
					dsto1["isNullable"] = @"False";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					// Wochentag, Beginn and Ende are all nullable, so a row may hold nothing but
					// its key and Firma_ID.
					dsto1["ColumnName"] = "Wochentag";
					dsto1["ColumnType"] = @"TINYINT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"True";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "Beginn";
					// SMALLDATETIME has a fixed size, hence ColumnLength 0, as for the other types
					// without a length.
					dsto1["ColumnType"] = @"SMALLDATETIME";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"True";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "Ende";
					dsto1["ColumnType"] = @"SMALLDATETIME";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"True";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);

				// Records FK_tblFirmaArZei_tblFirma from Firma_ID to tblFirma.ID_Firma, the table
				// named in eeListReferenceTables.
				DataRow dsto2 = dsTableDef.Tables["Ref"].NewRow();
				dsto2["Tables_ID"] = dsto["ID_Tables"];
					dsto2["ConstraintName"] = @"FK_tblFirmaArZei_tblFirma";
					dsto2["ColumnName"] = @"Firma_ID";
					dsto2["RefTableName"] = @"tblFirma";
					dsto2["RefColumnName"] = @"ID_Firma";
				dsTableDef.Tables["Ref"].Rows.Add(dsto2);

			return dsTableDef;
		}
		
	}
}
