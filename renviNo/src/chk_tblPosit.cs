/*
 * Builds the SELECT text for tblPosit and an in-memory description of that table's columns. Both
 * query methods call fktGetTableDef and take the ColumnName of every Col row in order, dropping
 * repeats. They join those names into a select list qualified with tblPosit. fktGetSqlQuery then
 * sorts the result by Bez, while the alternate version returns it unsorted. Neither method reads
 * addAufGwWhere or param, so no site filter is ever added here.
 */
using System;
using System.Windows;
using System.Collections.Generic;

using System.Reflection;  //für Assembly


using renviNo;
using System.Data;



namespace renviNo
{
	public static class chk_tblPosit
	{
		#region SQL-Abfrage
		/// <summary>
		/// For the five column rows defined below, the result is "Select tblPosit.ID_Posit,
		/// tblPosit.Bez, tblPosit.IndexIntern, tblPosit.appSelect, tblPosit.rowguid from tblPosit
		/// order by Bez ".
		/// </summary>
		public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			String strSql = "";

			//Attribute aus Kontext als Liste holen
			DataSet dsTab = fktGetTableDef();
			// The star is kept only when the definition has no Col table. Once Col exists, the
			// list is rebuilt from its rows alone.
			List<String> lstSelectFields = new List<String>() { "*" };

			//Wenn Contextattribute vorhanden sind wird die Attributliste überschrieben
			if (dsTab.Tables.Contains("Col")) {
				//context Attribute gefunden
				lstSelectFields = new List<String>();
				for (int i = 0; i < dsTab.Tables["Col"].Rows.Count; i++) {
					String ColName = dsTab.Tables["Col"].Rows[i]["ColumnName"].ToString();
					// Keeps the first occurrence of a name, so a column defined twice is selected
					// once. The list follows the order in which the Col rows were added.
					if (!lstSelectFields.Contains(ColName)) {
						lstSelectFields.Add(ColName);
					}
				}
			}

			// Join puts the prefix only between names, and the literal supplies it for the first
			// one. For example, ID_Posit and Bez become "tblPosit.ID_Posit, tblPosit.Bez".
			strSql = "Select tblPosit."+ String.Join(", tblPosit.", lstSelectFields);

			strSql += " from tblPosit ";

			// Bez is named without a table prefix. It resolves because tblPosit is the only table
			// in the query.
			strSql += " order by Bez ";
			return strSql;
		}
		#endregion SQL-Abfrage
        	#region Alternative SQL-Abfrage
		/// <summary>
		/// Builds the same select list as fktGetSqlQuery but leaves out the order by clause, so row
		/// order is left to the database.
		/// </summary>
		public static String fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			String strSql = "";

			//Attribute aus Kontext als Liste holen
			DataSet dsTab = fktGetTableDef();
			List<String> lstSelectFields = new List<String>() { "*" };
			
			//Wenn Contextattribute vorhanden sind wird die Attributliste überschrieben
			if (dsTab.Tables.Contains("Col")) {
				//context Attribute gefunden
				lstSelectFields = new List<String>();
				for (int i = 0; i < dsTab.Tables["Col"].Rows.Count; i++) {
					String ColName = dsTab.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!lstSelectFields.Contains(ColName)) {
						lstSelectFields.Add(ColName);
					}
				}
			}
			
			strSql = "Select tblPosit."+ String.Join(", tblPosit.", lstSelectFields);

			strSql += " from tblPosit ";

			return strSql;
		}
		#endregion Alternative SQL-Abfrage
		#region TableDef
		public static DataSet fktGetTableDef() {
			// The base dataset is used as already holding Tab and Col tables. One Tab row names
			// the table, and each Col row describes one column.
			DataSet dsEmptyTableDef = new zClassDsEmptyTableDef();

			//Tabelle
			DataRow dr1 = dsEmptyTableDef.Tables["Tab"].NewRow();
			dr1["TableName"] = "tblPosit";
			dsEmptyTableDef.Tables["Tab"].Rows.Add(dr1);
			//Spalten
			DataRow dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "ID_Posit";
			dr2["isPK"] = "True";
			dr2["PKname"] = "PK_tblPosit";
			dr2["ColumnType"] = "INT";
			// Each column row copies ID_Tables from the table row, so that it points to the table
			// it belongs to.
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "False";
			// Only the key column carries a start value and step. The other columns leave these
			// fields unset.
			dr2["AutoIncStart"] = 68000000;
			dr2["AutoInc"] = 1;
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Bez";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 200;
			dr2["isNullable"] = "False";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "IndexIntern";
			dr2["ColumnType"] = "TINYINT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "TRUE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "appSelect";
			dr2["ColumnType"] = "BIT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "False";
			// Defaults are stored as SQL expression text, exactly as written here.
			dr2["DefaultValue"] = "((0))";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "rowguid";
			dr2["ColumnType"] = "UNIQUEIDENTIFIER";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "False";
			dr2["DefaultValue"] = "(newsequentialid())";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			
			return dsEmptyTableDef;
		}
		#endregion TableDef
		
		
		public static List<String> eeListReferenceTables = new List<String> {
			""
		};

		public static String eeAufGwPlaceholder = "@AufGwID";
		public static String eeTableNameUserDescription = null;
		public static String eeColumnDefinition = null;
	}//end of Class chk_tblPosit
}//end of Namespace renviNo
