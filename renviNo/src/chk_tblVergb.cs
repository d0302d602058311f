/*
 * Describes the tblVergb table as in-memory metadata and builds a select statement from that
 * description. fktGetTableDef fills a new zClassDsEmptyTableDef with one table row, six column
 * rows and one foreign-key row. Both query builders call it each time, read only the ColumnName
 * values of its Col rows and join them into a column list. They end the list with a filter on
 * AufGw_ID that uses the placeholder name held in eeAufGwPlaceholder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
	public static class chk_tblVergb
	{
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string eeReturn = "";
			DataSet ee_zClassDsEmptyTableDef_Def = fktGetTableDef();
			// Stays as the single entry "*" when the metadata has no Col table, which turns into
			// "tblVergb.*" in the select list.
			List<string> ee_zColumnnames = new List<string>() { "*" };
			if (ee_zClassDsEmptyTableDef_Def.Tables.Contains("Col"))
			{
				ee_zColumnnames = new List<string>();
				for (int i = 0; i < ee_zClassDsEmptyTableDef_Def.Tables["Col"].Rows.Count; i++)
				{
					string eeCurrentColName = ee_zClassDsEmptyTableDef_Def.Tables["Col"].Rows[i]["ColumnName"].ToString();
					// A repeated column name is kept once, so the select list never names the same
					// column twice.
					if (!ee_zColumnnames.Contains(eeCurrentColName))
						ee_zColumnnames.Add(eeCurrentColName);
				}
			}
			// Joining with ", tblVergb." and prefixing "tblVergb." qualifies every column, e.g. A
			// and B become "tblVergb.A, tblVergb.B".
			eeReturn = "Select " + "tblVergb." + string.Join(", tblVergb.", ee_zColumnnames) + "";
			eeReturn = eeReturn ?? "";
			eeReturn += " from tblVergb ";
			// Only the placeholder name goes into the text, not a value, so a value must be bound
			// under that name when the statement runs.
			eeReturn = eeReturn + " where AufGw_ID = " + eeAufGwPlaceholder;


			return eeReturn;
		}

		/// <summary>
		/// Builds exactly the same text as fktGetSqlQuery by the same steps.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string eeReturn = "";
			DataSet ee_zClassDsEmptyTableDef_Def = fktGetTableDef();
			List<string> ee_zColumnnames = new List<string>() { "*" };
			if (ee_zClassDsEmptyTableDef_Def.Tables.Contains("Col"))
			{
				ee_zColumnnames = new List<string>();
				for (int i = 0; i < ee_zClassDsEmptyTableDef_Def.Tables["Col"].Rows.Count; i++)
				{
					string eeCurrentColName = ee_zClassDsEmptyTableDef_Def.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!ee_zColumnnames.Contains(eeCurrentColName))
						ee_zColumnnames.Add(eeCurrentColName);
				}
			}
			eeReturn = "Select " + "tblVergb." + string.Join(", tblVergb.", ee_zColumnnames) + "";
			eeReturn = eeReturn ?? "";
			eeReturn += " from tblVergb ";
			eeReturn = eeReturn + " where AufGw_ID = " + eeAufGwPlaceholder;


			return eeReturn;
		}
		/// <summary>
		/// Returns a new DataSet on each call, so a caller changing its rows does not affect later
		/// calls.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet EEReturn = new zClassDsEmptyTableDef();

			// Each Col and Ref row below copies this row's ID_Tables value into Tables_ID, which
			// links it to this table row.
			DataRow ee_UseTable = EEReturn.Tables["Tab"].NewRow();
			ee_UseTable["TableName"] = "tblVergb";
			EEReturn.Tables["Tab"].Rows.Add(ee_UseTable);

			DataRow ee_UseCol = EEReturn.Tables["Col"].NewRow();
			// Only the primary key column sets isPK, PKname, AutoIncStart and AutoInc; the other
			// columns leave them unset.
			ee_UseCol["ColumnName"] = "ID_Vergb";//Spaltenname
			ee_UseCol["isPK"] = "True";
			ee_UseCol["PKname"] = "PK_tblVergb";
			ee_UseCol["ColumnType"] = "INT";//Format in der Datenbank
			ee_UseCol["Tables_ID"] = ee_UseTable["ID_Tables"];
			ee_UseCol["ColumnLength"] = 10;//Länge in der Datenbank
			ee_UseCol["isNullable"] = "FALSE";
			ee_UseCol["AutoIncStart"] = 118000000;//Autoincrement
			ee_UseCol["AutoInc"] = 1;//Autoincrement
			EEReturn.Tables["Col"].Rows.Add(ee_UseCol);

			ee_UseCol = EEReturn.Tables["Col"].NewRow();
			ee_UseCol["ColumnName"] = "AufGw_ID";//Spaltenname
			ee_UseCol["ColumnType"] = "INT";//Format in der Datenbank
			ee_UseCol["Tables_ID"] = ee_UseTable["ID_Tables"];
			ee_UseCol["ColumnLength"] = 10;//Länge in der Datenbank
			ee_UseCol["isNullable"] = "TRUE";
			EEReturn.Tables["Col"].Rows.Add(ee_UseCol);

			ee_UseCol = EEReturn.Tables["Col"].NewRow();
			ee_UseCol["ColumnName"] = "VeNr";//Spaltenname
			ee_UseCol["ColumnType"] = "VARCHAR";//Format in der Datenbank
			ee_UseCol["Tables_ID"] = ee_UseTable["ID_Tables"];
			ee_UseCol["ColumnLength"] = 100;//Länge in der Datenbank
			ee_UseCol["isNullable"] = "TRUE";
			EEReturn.Tables["Col"].Rows.Add(ee_UseCol);

			ee_UseCol = EEReturn.Tables["Col"].NewRow();
			ee_UseCol["ColumnName"] = "VeNrIntern";//Spaltenname
			ee_UseCol["ColumnType"] = "INT";//Format in der Datenbank
			ee_UseCol["Tables_ID"] = ee_UseTable["ID_Tables"];
			ee_UseCol["ColumnLength"] = 10;//Länge in der Datenbank
			ee_UseCol["isNullable"] = "TRUE";
			EEReturn.Tables["Col"].Rows.Add(ee_UseCol);

			ee_UseCol = EEReturn.Tables["Col"].NewRow();
			ee_UseCol["ColumnName"] = "Bezeichnung";//Spaltenname
			ee_UseCol["ColumnType"] = "VARCHAR";//Format in der Datenbank
			ee_UseCol["Tables_ID"] = ee_UseTable["ID_Tables"];
			ee_UseCol["ColumnLength"] = 200;//Länge in der Datenbank
			ee_UseCol["isNullable"] = "TRUE";
			EEReturn.Tables["Col"].Rows.Add(ee_UseCol);

			ee_UseCol = EEReturn.Tables["Col"].NewRow();
			ee_UseCol["ColumnName"] = "Beschreibung";//Spaltenname
			ee_UseCol["ColumnType"] = "VARCHAR";//Format in der Datenbank
			ee_UseCol["Tables_ID"] = ee_UseTable["ID_Tables"];
			ee_UseCol["ColumnLength"] = 0;//Länge in der Datenbank
			ee_UseCol["isNullable"] = "TRUE";
			EEReturn.Tables["Col"].Rows.Add(ee_UseCol);

			// The single foreign key ties AufGw_ID to ID_AufGw of tblAuftrGwerk, the same table
			// listed in eeListReferenceTables.
			DataRow ee_UseRef = EEReturn.Tables["Ref"].NewRow();
			ee_UseRef["Tables_ID"] = ee_UseTable["ID_Tables"];
			ee_UseRef["ConstraintName"] = "FK_tblVergb_tblAuftrGwerk";//Fremdschlüsselname
			ee_UseRef["ColumnName"] = "AufGw_ID";//Foreign Key
			ee_UseRef["RefTableName"] = "tblAuftrGwerk";//Referenztabelle
			ee_UseRef["RefColumnName"] = "ID_AufGw";//Referenzspalte (Primary Key der Referenztabelle)
			EEReturn.Tables["Ref"].Rows.Add(ee_UseRef);

			return EEReturn;
		}
		public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" };
		/// <summary>
		/// Both query builders append this name to their where clause.
		/// </summary>
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = "Vergaben";
		public static string eeColumnDefinition = null;

	}
}
