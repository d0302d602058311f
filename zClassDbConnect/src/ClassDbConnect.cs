/*
 * Builds a snapshot of the connected database's table definitions as a DataSet: one Base row
 * stamped with the current time, one Tab row per table, and Col and Ref rows linked to it through
 * ID_Tables. A single query first gathers identity seed and increment per table, with SQL Server
 * or MySQL syntax chosen by the connection type. Then each table returned by fktGetTables is read
 * for its columns, foreign-key references and primary keys, and the column values are normalised
 * before they are stored. An optional progress dialog gets reports and can stop the loop early.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text.RegularExpressions;

namespace zClassDbConnect
{
	public partial class ClassDbConnect
	{
		public DataSet fktGetBaseTableDefinition(ClassDbConnect connection, List<String> onlyTables, dynamic _OokiiProgressDialog = null)
		{
			DataSet ds = new renviNo.zClassDsEmptyTableDef();

			DataRow r1 = ds.Tables["Base"].NewRow();
			r1["Datum"] = DateTime.Now;
			ds.Tables["Base"].Rows.Add(r1);

			// The MySQL variant reads the server variables auto_increment_offset and
			// auto_increment_increment, so every auto-increment table gets the same seed and
			// increment rather than per-table values.
			String _Sql = @"SELECT IDENT_SEED(TABLE_NAME) AS Seed,  IDENT_INCR(TABLE_NAME) AS Increment,  TABLE_NAME as Tabelle  FROM INFORMATION_SCHEMA.TABLES  WHERE OBJECTPROPERTY(OBJECT_ID(TABLE_NAME), 'TableHasIdentity') = 1 ";
			if (connection.defaultConnectionTyp == ConnectType.MySql)
				_Sql = "SELECT @@auto_increment_offset AS Seed, @@auto_increment_increment AS Increment, TABLE_NAME AS Tabelle FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND EXTRA LIKE '%auto_increment%'";
			DataTable tbAut = connection.zFktGetDataFromSQL(_Sql, 120, null);

			List<String> lstTables = connection.fktGetTables();
			for (Int32 tbl = 0; tbl < lstTables.Count; tbl++)
			{
				String sTable = lstTables[tbl];

				if (_OokiiProgressDialog != null)
				{
					Int32 proz = fktGetPercentFrom(tbl, lstTables.Count);

					// Leaving the loop returns the DataSet holding only the tables processed so
					// far.
					if (_OokiiProgressDialog.CancellationPending)
					{
						break; // break only on Cancel!!!
					}

					String sMessage = "Tabelle : " + sTable + "(" + tbl.ToString() + "/" + lstTables.Count.ToString() + ")";
					_OokiiProgressDialog.ReportProgress(proz, sMessage, String.Format(CultureInfo.CurrentCulture, "Processing: {0}%", proz));
				}

				// A null or empty onlyTables list means every table is included.
				if ((onlyTables == null) || (onlyTables.Count == 0) || onlyTables.Contains(sTable))
				{
					DataRow[] rowsAuto = null;
					if (tbAut != null)
						rowsAuto = tbAut.Select("Tabelle = '" + sTable + "'");

					DataRow r2 = ds.Tables["Tab"].NewRow();
					r2["TableName"] = sTable;
					ds.Tables["Tab"].Rows.Add(r2);

					DataTable tbCol = connection.fktGetTableColumnInformation(sTable);
					DataTable tbRef = connection.fktGetTableReference(sTable);
					DataTable ttPks = connection.fktGetTablePrimaryKeys(sTable);

					for (Int32 i = 0; i < tbCol.Rows.Count; i++)
					{
						DataRow r3 = ds.Tables["Col"].NewRow();

						String sColName = tbCol.Rows[i]["COLUMN_NAME"].ToString();
						String sDataType = tbCol.Rows[i]["DATA_TYPE"].ToString().ToUpper();
						String sIsNullable = tbCol.Rows[i]["IS_NULLABLE"].ToString().ToUpper();
						String sMaxLength = tbCol.Rows[i]["CHARACTER_MAXIMUM_LENGTH"].ToString();
						String sNumPrec = tbCol.Rows[i]["NUMERIC_PRECISION"].ToString();
						String sDefVal = tbCol.Rows[i]["COLUMN_DEFAULT"].ToString();

						String sDefValue = "";

						// When a primary key row exists but has an empty CONSTRAINT_NAME, the name
						// falls back to "PK_" plus the table name.
						String sPKname = null;
						Boolean isPk = false;
						DataRow[] rows = ttPks.Select("PRIMARYKEYCOLUMN = '" + sColName + "'");
						if (rows.Length > 0)
						{
							isPk = true;
							if ((rows[0]["CONSTRAINT_NAME"] != null) && (rows[0]["CONSTRAINT_NAME"].ToString() != ""))
								sPKname = rows[0]["CONSTRAINT_NAME"].ToString().Trim();
							else
								sPKname = "PK_" + sTable;
						}

						// For this one table and column the length is forced to "-1"; since "-1"
						// fails the digit-only check below, ColumnLength ends up 0.
						if ((sTable == "tblBimAuBauTe") && (sColName.ToUpper() == "BEZEICHNUNG"))
						{
							sMaxLength = "-1";
						}

						Match m2;
						String sAutoInc = "";
						String sAutoStart = "";
						if ((rowsAuto != null) && (rowsAuto.Length > 0))
						{
							// Only columns whose names start with "ID_" receive the seed and
							// increment, taken from the first matching row for the table.
							if (sColName.StartsWith("ID_") && (rowsAuto.Length > 0))
							{
								sAutoStart = rowsAuto[0]["Seed"].ToString();
								sAutoInc = rowsAuto[0]["Increment"].ToString();
							}
						}

						// Strips one pair of outer parentheses; for example "((0))" becomes "(0)".
						// A value without outer parentheses, such as "'abc'", gives an empty match
						// and the raw default is kept.
						m2 = Regex.Match(sDefVal, @"(?<=^\().*(?=\)$)");
						sDefValue = m2.Value;
						if ((sDefValue == "") && (sDefVal != ""))
							sDefValue = sDefVal;
						// For INT types a second layer is removed as well, so "(0)" becomes "0".
						if (Regex.IsMatch(sDefValue, @"\(\d{1,30}\)") && sDataType.StartsWith("INT"))
							sDefValue = Regex.Match(sDefValue, @"(?<=^\().*(?=\)$)").Value;

						Boolean bIsNullable = true;
						if (sIsNullable == "NO")
							bIsNullable = false;

						// INT types take their size from NUMERIC_PRECISION, and all others from
						// CHARACTER_MAXIMUM_LENGTH.
						String sColSize = sMaxLength;
						if (sDataType.StartsWith("INT"))
							sColSize = sNumPrec;

						Int32 iColSize = 0;
						// Empty or non-numeric sizes leave the length at 0.
						if (Regex.IsMatch(sColSize, @"^\d{1,10}$"))
							iColSize = Convert.ToInt32(sColSize);

						r3["ColumnName"] = sColName;
						r3["ColumnType"] = sDataType;
						r3["ColumnLength"] = iColSize;
						r3["DefaultValue"] = sDefValue;
						r3["isNullable"] = bIsNullable;
						r3["AutoIncStart"] = sAutoStart;
						r3["AutoInc"] = sAutoInc;

						// Reads the ID_Tables value the Tab row holds after being added, so r2
						// must be added to its table first.
						r3["Tables_ID"] = r2["ID_Tables"];
						r3["isPK"] = isPk;
						r3["PKname"] = sPKname;

						ds.Tables["Col"].Rows.Add(r3);
					}

					// Each reference row is copied one to one and tied to the same Tab row.
					for (Int32 i = 0; i < tbRef.Rows.Count; i++)
					{
						DataRow r4 = ds.Tables["Ref"].NewRow();
						r4["Tables_ID"] = r2["ID_Tables"];
						r4["ConstraintName"] = tbRef.Rows[i]["CONSTRAINT_NAME"].ToString();
						r4["ColumnName"] = tbRef.Rows[i]["COLUMN_NAME"].ToString();
						r4["RefTableName"] = tbRef.Rows[i]["REFERENCED_TABLE_NAME"].ToString();
						r4["RefColumnName"] = tbRef.Rows[i]["REFERENCED_COLUMN_NAME"].ToString();
						ds.Tables["Ref"].Rows.Add(r4);
					}
				}
			}

			return ds;
		}
	}
}
