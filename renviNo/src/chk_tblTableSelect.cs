/*
 * Describes the tblTableSelect table as an in-memory schema and builds SELECT text for it from
 * that description. fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row, one Col
 * row per column and one Ref row per foreign key. Both query builders call it on every call and
 * read the column names back out of Col, so the select list follows the definition's order. The
 * query can be narrowed to one AufGw_ID through the eeAufGwPlaceholder parameter and to one
 * Kennung through param.queryName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace renviNo
{
	public static class chk_tblTableSelect
	{
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		/// <summary>
		/// Holds only tblAuftrGwerk; the self-reference on TblSe_ID_parent that fktGetTableDef also
		/// records is not in this list.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() {"tblAuftrGwerk"};
		/// <summary>
		/// Goes into the where clause as plain text, so whoever executes the query must bind a
		/// parameter of this name. Changing the field changes every query built after the change.
		/// </summary>
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string sqlSelect = ""; 
			DataSet tdef = fktGetTableDef();
			List<string> dbColumns = new List<string>() { "*"};
			// The "*" list survives only if the definition has no Col table. Otherwise each
			// distinct ColumnName is taken once, in row order, so a repeated name never yields a
			// duplicate select item.
			if (tdef.Tables.Contains("Col"))
			{
				dbColumns = new List<string>();
				for (int i = 0; i < tdef.Tables["Col"].Rows.Count; i++)
				{
					string columnName = tdef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!dbColumns.Contains(columnName)) dbColumns.Add(columnName);
				}
			}
			sqlSelect = "Select tblTableSelect." + string.Join(", tblTableSelect.", dbColumns);
			sqlSelect =   $"{sqlSelect ?? ""}";
			sqlSelect += " from tblTableSelect ";
			sqlSelect =   $"{sqlSelect ?? ""}";
			if (addAufGwWhere) sqlSelect += " where AufGw_ID = " + eeAufGwPlaceholder;
			object trmPersoID = param?.Perso_ID ?? null;
			object trmFirmaID = param?.Firma_ID ?? null;
			string trmKennung = param?.queryName ?? null;
			
			// A null param or a null or empty queryName adds no Kennung filter. The " where " test
			// makes the condition join with "and" when the AufGw filter is present, and open its
			// own where clause when addAufGwWhere is false. Single quotes are doubled, so a'b
			// becomes 'a''b' inside the literal.
			if (trmKennung != null == true && trmKennung.ToString() != "") 
			{
				if (sqlSelect.Contains(" where ")) sqlSelect = sqlSelect  + " and Kennung = '" + trmKennung.Replace("'", "''") + "'";
				else sqlSelect = sqlSelect  + " where Kennung = '" + trmKennung.Replace("'", "''") + "'";
			}
			return sqlSelect;
		}
		/// <summary>
		/// Produces the same text as fktGetSqlQuery for the same arguments; the two are separate
		/// copies, so an edit to one does not carry over to the other.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string sqlSelect = ""; 
			DataSet tdef = fktGetTableDef();
			List<string> dbColumns = new List<string>() { "*"};
			if (tdef.Tables.Contains("Col"))
			{
				dbColumns = new List<string>();
				for (int i = 0; i < tdef.Tables["Col"].Rows.Count; i++)
				{
					string columnName = tdef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!dbColumns.Contains(columnName)) dbColumns.Add(columnName);
				}
			}
			sqlSelect = "Select tblTableSelect." + string.Join(", tblTableSelect.", dbColumns);
			sqlSelect =   $"{sqlSelect ?? ""}";
			sqlSelect += " from tblTableSelect ";
			sqlSelect =   $"{sqlSelect ?? ""}";
			if (addAufGwWhere) sqlSelect += " where AufGw_ID = " + eeAufGwPlaceholder;
			object trmPersoID = param?.Perso_ID ?? null;
			object trmFirmaID = param?.Firma_ID ?? null;
			string trmKennung = param?.queryName ?? null;
			
			if (trmKennung != null == true && trmKennung.ToString() != "") 
			{
				if (sqlSelect.Contains(" where ")) sqlSelect = sqlSelect  + " and Kennung = '" + trmKennung.Replace("'", "''") + "'";
				else sqlSelect = sqlSelect  + " where Kennung = '" + trmKennung.Replace("'", "''") + "'";
			}
			return sqlSelect;
		}
		/// <summary>
		/// Builds a new DataSet on each call. Every Col and Ref row copies ID_Tables from the
		/// single Tab row, which ties them back to that table entry.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet ret = new zClassDsEmptyTableDef();
			DataRow row = ret.Tables["Tab"].NewRow();
			row["TableName"] = "tblTableSelect";
			ret.Tables["Tab"].Rows.Add(row);
			// Only the primary key column sets isPK, PKname and AutoIncStart/AutoInc, both 1; the
			// other columns leave those fields unset.
			DataRow col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "ID_TblSe";
			col["isPK"] = "True";
			col["PKname"] = "PK_tblTableSelect";
			col["ColumnType"] = "INT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 10;
			col["isNullable"] = "FALSE";
			col["AutoIncStart"] = 1;
			col["AutoInc"] = 1;
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "AufGw_ID";
			col["ColumnType"] = "INT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 10;
			col["isNullable"] = "TRUE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "Kennung";
			col["ColumnType"] = "VARCHAR";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 200;
			col["isNullable"] = "TRUE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "Name";
			col["ColumnType"] = "VARCHAR";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 200;
			col["isNullable"] = "TRUE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "TblSe_ID_parent";
			col["ColumnType"] = "INT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 10;
			col["isNullable"] = "TRUE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "TableName";
			col["ColumnType"] = "VARCHAR";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 200;
			col["isNullable"] = "TRUE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "Filter";
			col["ColumnType"] = "VARCHAR";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 1000;
			col["isNullable"] = "TRUE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "SummeColumn";
			col["ColumnType"] = "VARCHAR";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 100;
			col["isNullable"] = "TRUE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "SummeDigit";
			col["ColumnType"] = "INT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 10;
			col["isNullable"] = "TRUE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "VergleichColumn1";
			col["ColumnType"] = "VARCHAR";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 200;
			col["isNullable"] = "TRUE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "VergleichColumn2";
			col["ColumnType"] = "VARCHAR";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 200;
			col["isNullable"] = "TRUE";
			
			ret.Tables["Col"].Rows.Add(col);
			// TblSe_ID_parent points back into tblTableSelect on ID_TblSe, so a row can refer to
			// another row of the same table; the second entry links AufGw_ID to
			// tblAuftrGwerk.ID_AufGw.
			DataRow refRow = ret.Tables["Ref"].NewRow();
			refRow["Tables_ID"] = row["ID_Tables"];
			refRow["ConstraintName"] = "FK_tblTableSelect_tblTableSelect";
			refRow["ColumnName"] = "TblSe_ID_parent";
			refRow["RefTableName"] = "tblTableSelect";
			refRow["RefColumnName"] = "ID_TblSe";
			
			ret.Tables["Ref"].Rows.Add(refRow);
			refRow = ret.Tables["Ref"].NewRow();
			refRow["Tables_ID"] = row["ID_Tables"];
			refRow["ConstraintName"] = "FK_tblTableSelect_tblAuftrGwerk";
			refRow["ColumnName"] = "AufGw_ID";
			refRow["RefTableName"] = "tblAuftrGwerk";
			refRow["RefColumnName"] = "ID_AufGw";
			
			ret.Tables["Ref"].Rows.Add(refRow);
			return ret;
		}
	}
}
