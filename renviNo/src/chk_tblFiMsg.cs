/*
 * Describes the tblFiMsg table, six columns plus two foreign keys, and builds a select statement
 * over it. fktGetTableDef fills a new zClassDsEmptyTableDef with a "Tab" row, one "Col" row per
 * column and one "Ref" row per foreign key. Both query methods rebuild that schema and list its
 * columns with a "tblFiMsg." prefix. They join tblFirma and tblFirmaAufGw and, by default,
 * restrict rows to the @AufGwID placeholder. The two methods produce the same text, and neither
 * reads param.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
	public static class chk_tblFiMsg
	{
		/// <summary>
		/// Names the two tables that the "Ref" rows below point to.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string> {"tblPerso","tblFirma",};
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string vgSql = "";
			DataSet dsTableDef = fktGetTableDef();
			// Falls back to "*" only when there is no "Col" table; a repeated name is kept once.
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
			vgSql = "Select tblFiMsg." + String.Join(", tblFiMsg.", cols);
				vgSql = vgSql + "";
			vgSql = vgSql + " from tblFiMsg ";
				// The inner join drops messages whose Firma_ID has no tblFirma row. The left outer
				// join keeps messages of firms that have no tblFirmaAufGw row, with AufGw_ID as
				// NULL, and repeats a message once per matching tblFirmaAufGw row.
				vgSql = vgSql + " join tblFirma on ID_Firma = Firma_ID  left outer join tblFirmaAufGw on ID_Firma = tblFirmaAufGw.Firma_ID ";
				// Appends the literal text "@AufGwID", not a value, so a value for that name must
				// be supplied when the statement runs. Rows whose AufGw_ID is NULL never match
				// this equality, so with the filter on, the left join acts like an inner one. With
				// addAufGwWhere false the statement has no where clause.
				if (addAufGwWhere)
					vgSql = vgSql + " where AufGw_ID = " + eeAufGwPlaceholder;

            return vgSql;
		}

		/// <summary>
		/// Returns exactly the same statement as fktGetSqlQuery for the same addAufGwWhere value.
		/// </summary>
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
			vgSql = "Select tblFiMsg." + String.Join(", tblFiMsg.", cols);
				vgSql = vgSql + "";
			vgSql = vgSql + " from tblFiMsg ";
				vgSql = vgSql + " join tblFirma on ID_Firma = Firma_ID  left outer join tblFirmaAufGw on ID_Firma = tblFirmaAufGw.Firma_ID ";
				if (addAufGwWhere)
					vgSql = vgSql + " where AufGw_ID = " + eeAufGwPlaceholder;

            return vgSql;
		}

		public static DataSet fktGetTableDef()
		{
			DataSet dsTableDef = new zClassDsEmptyTableDef();
			DataRow dsto = dsTableDef.Tables["Tab"].NewRow();
			dsto["TableName"] = "tblFiMsg";
			dsTableDef.Tables["Tab"].Rows.Add(dsto);
				DataRow dsto1 = dsTableDef.Tables["Col"].NewRow();
				dsto1["ColumnName"] = "ID_FiMsg";
					dsto1["isPK"] = @"TRUE";
					dsto1["PKname"] = @"PK_tblFiMsg";
					dsto1["ColumnType"] = @"INT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 10;
					dsto1["isNullable"] = @"FALSE";
					dsto1["AutoIncStart"] = 1;
					dsto1["AutoInc"] = 1;
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "Firma_ID";
					dsto1["ColumnType"] = @"INT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 10;
					dsto1["isNullable"] = @"FALSE";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "Message";
					dsto1["ColumnType"] = @"VARCHAR";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					// -1 is the length SQL Server reports for VARCHAR(MAX), used here for the
					// message text.
					dsto1["ColumnLength"] = -1;
					dsto1["isNullable"] = @"FALSE";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "gesperrt";
					dsto1["ColumnType"] = @"BIT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"FALSE";
					// gesperrt defaults to 0; the MsgGesperrt column built for tblFirma reads this
					// flag.
					dsto1["DefaultValue"] = @"(0)";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "Perso_ID_erstell";
					dsto1["ColumnType"] = @"INT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 10;
					dsto1["isNullable"] = @"FALSE";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "Datum";
					dsto1["ColumnType"] = @"DATETIME";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"FALSE";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);

				// Each Ref row records one foreign key: its ConstraintName, the local column, and
				// the referenced table and column.
				DataRow dsto2 = dsTableDef.Tables["Ref"].NewRow();
				dsto2["Tables_ID"] = dsto["ID_Tables"];
					dsto2["ConstraintName"] = @"FK_tblPerso_tblFiMsg";
					dsto2["ColumnName"] = @"Perso_ID_erstell";
					dsto2["RefTableName"] = @"tblPerso";
					dsto2["RefColumnName"] = @"ID_Perso";
				dsTableDef.Tables["Ref"].Rows.Add(dsto2);
					dsto2 = dsTableDef.Tables["Ref"].NewRow();
					dsto2["Tables_ID"] = dsto["ID_Tables"];
					dsto2["ConstraintName"] = @"FK_tblFirma_tblFiMsg";
					dsto2["ColumnName"] = @"Firma_ID";
					dsto2["RefTableName"] = @"tblFirma";
					dsto2["RefColumnName"] = @"ID_Firma";
				dsTableDef.Tables["Ref"].Rows.Add(dsto2);

			return dsTableDef;
		}
		
	}
}
