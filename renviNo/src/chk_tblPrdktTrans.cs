/*
 * Builds the SELECT text for tblPrdktTrans and its column description: a key, a text column, and
 * Prdkt_ID pointing to tblPrdkt. Both query methods return the same unfiltered, unsorted select of
 * the defined columns and ignore addAufGwWhere and param.
 */
using System;
using System.Windows;
using System.Collections.Generic;

using System.Reflection;  //für Assembly


using renviNo;
using System.Data;



namespace renviNo
{
	public static class chk_tblPrdktTrans
	{
		#region SQL-Abfrage
		public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			String strSql = "";

			//Attribute aus Kontext als Liste holen
			DataSet dsTab = fktGetTableDef();
			// The star is replaced as soon as the definition has a Col table, which fktGetTableDef
			// always fills here.
			List<String> lstSelectFields = new List<String>() { "*" };

			//Wenn Contextattribute vorhanden sind wird die Attributliste überschrieben
			if (dsTab.Tables.Contains("Col")) {
				//context Attribute gefunden
				lstSelectFields = new List<String>();
				// Takes the column names in the order they were added and skips repeats.
				for (int i = 0; i < dsTab.Tables["Col"].Rows.Count; i++) {
					String ColName = dsTab.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!lstSelectFields.Contains(ColName)) {
						lstSelectFields.Add(ColName);
					}
				}
			}

			// Gives "Select tblPrdktTrans.ID_PrdTa, tblPrdktTrans.Übersetzung,
			// tblPrdktTrans.Prdkt_ID from tblPrdktTrans ". There is no where or order by clause.
			strSql = "Select tblPrdktTrans."+ String.Join(", tblPrdktTrans.", lstSelectFields);

			strSql += " from tblPrdktTrans ";

			return strSql;
		}
		#endregion SQL-Abfrage
        	#region Alternative SQL-Abfrage
		/// <summary>
		/// Builds text identical to fktGetSqlQuery. The flag has no effect in either method.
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
			
			strSql = "Select tblPrdktTrans."+ String.Join(", tblPrdktTrans.", lstSelectFields);

			strSql += " from tblPrdktTrans ";

			return strSql;
		}
		#endregion Alternative SQL-Abfrage
		#region TableDef
		public static DataSet fktGetTableDef() {
			// Fills one Tab row, three Col rows and one Ref row, all linked through the ID_Tables
			// value of the Tab row.
			DataSet dsEmptyTableDef = new zClassDsEmptyTableDef();

			//Tabelle
			DataRow dr1 = dsEmptyTableDef.Tables["Tab"].NewRow();
			dr1["TableName"] = "tblPrdktTrans";
			dsEmptyTableDef.Tables["Tab"].Rows.Add(dr1);
			//Spalten
			DataRow dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "ID_PrdTa";
			dr2["isPK"] = "True";
			dr2["PKname"] = "PK_tblPrdktTrans";
			dr2["ColumnType"] = "INT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "False";
			// Only the key column gets a start value and step.
			dr2["AutoIncStart"] = 500000000;
			dr2["AutoInc"] = 1;
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			// This column name contains a non-ASCII letter and enters the select list exactly as
			// written, without brackets.
			dr2["ColumnName"] = "Übersetzung";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 100;
			dr2["isNullable"] = "False";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Prdkt_ID";
			dr2["ColumnType"] = "INT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "False";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			//FK-Beziehungen
			DataRow dr3 = dsEmptyTableDef.Tables["Ref"].NewRow();
			dr3["Tables_ID"] = dr1["ID_Tables"];
			dr3["ConstraintName"] = "FK_tblPrdktTrans_tblPrdkt";
			dr3["ColumnName"] = "Prdkt_ID";
			dr3["RefTableName"] = "tblPrdkt";
			dr3["RefColumnName"] = "ID_Prdkt";
			dsEmptyTableDef.Tables["Ref"].Rows.Add(dr3);
			
			return dsEmptyTableDef;
		}
		#endregion TableDef
		
		
		//alle fremden Tabellen mit Verbingung zu tblPrdkt
		public static List<String> eeListReferenceTables = new List<String> {
			"tblPrdkt"
		};

		public static String eeAufGwPlaceholder = "@AufGwID";
		public static String eeTableNameUserDescription = null;
		public static String eeColumnDefinition = null;
	}//end of Class chk_tblPrdktTrans
}//end of Namespace renviNo
