/*
 * Builds the SELECT text for tblPrdktAufGw, the link rows between products and order sites. It
 * also describes the table's two key columns and two foreign keys. With addAufGwWhere set, each
 * link is joined to its site and then to every site of the same Gwerk. Only links whose Gwerk
 * contains @AufGwID are returned, with that site added as AufGw_ID_Gw. The alternate method builds
 * the same text, and param is not read.
 */
using System;
using System.Windows;
using System.Collections.Generic;

using System.Reflection;  //für Assembly


using renviNo;
using System.Data;



namespace renviNo
{
	public static class chk_tblPrdktAufGw
	{
		#region SQL-Abfrage
		public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			String strSql = "";

			//Attribute aus Kontext als Liste holen
			DataSet dsTab = fktGetTableDef();
			// The star survives only without a Col table. Here the definition always has Col rows,
			// so the list becomes the two key columns.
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

			// The select list becomes "tblPrdktAufGw.AufGw_ID, tblPrdktAufGw.Prdkt_ID", followed
			// by the extra site column when the filter is on.
			strSql = "Select tblPrdktAufGw."+ String.Join(", tblPrdktAufGw.", lstSelectFields);
			if(addAufGwWhere)
				strSql += " ,ag.ID_AufGw as AufGw_ID_Gw";

			strSql += " from tblPrdktAufGw ";
			// Example: links (5, 40) and (9, 41) exist, sites 5 and 7 belong to Gwerk 2, and site
			// 9 belongs to Gwerk 3. With @AufGwID = 7, only link (5, 40) is returned, with
			// AufGw_ID_Gw 7. Unlike the product query, no DISTINCT is applied.
			if (addAufGwWhere)
				strSql += "left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID "
						+ " left outer join tblAuftrGwerk ag on ag.Gwerk_ID = tblAuftrGwerk.Gwerk_ID ";

			// The filter on ag removes links whose site row is missing, since ag is null for them.
			// The placeholder name must be bound when the text runs.
			if (addAufGwWhere)	
				strSql += " where ag.ID_AufGw = "+eeAufGwPlaceholder;
			return strSql;
		}
		#endregion SQL-Abfrage
        	#region Alternative SQL-Abfrage
		/// <summary>
		/// Returns the same text as fktGetSqlQuery for the same addAufGwWhere value.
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
			
			strSql = "Select tblPrdktAufGw."+ String.Join(", tblPrdktAufGw.", lstSelectFields);
			if(addAufGwWhere)
				strSql += " ,ag.ID_AufGw as AufGw_ID_Gw";

			strSql += " from tblPrdktAufGw ";
			if (addAufGwWhere)
				strSql += "left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID "
						+ " left outer join tblAuftrGwerk ag on ag.Gwerk_ID = tblAuftrGwerk.Gwerk_ID ";

			if (addAufGwWhere)	
				strSql += " where ag.ID_AufGw = "+eeAufGwPlaceholder;
			return strSql;
		}
		#endregion Alternative SQL-Abfrage
		#region TableDef
		public static DataSet fktGetTableDef() {
			DataSet dsEmptyTableDef = new zClassDsEmptyTableDef();

			//Tabelle
			DataRow dr1 = dsEmptyTableDef.Tables["Tab"].NewRow();
			dr1["TableName"] = "tblPrdktAufGw";
			dsEmptyTableDef.Tables["Tab"].Rows.Add(dr1);
			//Spalten
			DataRow dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			// Both key rows carry isPK and the same PKname, and neither has a start value or step.
			// This means key values are supplied, not generated.
			dr2["ColumnName"] = "AufGw_ID";
			dr2["isPK"] = "True";
			dr2["PKname"] = "PK_tblPrdktAufGw";
			dr2["ColumnType"] = "INT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "False";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Prdkt_ID";
			dr2["isPK"] = "True";
			dr2["PKname"] = "PK_tblPrdktAufGw";
			dr2["ColumnType"] = "INT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "False";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			//FK-Beziehungen
			DataRow dr3 = dsEmptyTableDef.Tables["Ref"].NewRow();
			dr3["Tables_ID"] = dr1["ID_Tables"];
			dr3["ConstraintName"] = "FK_tblPrdktAufGw_tblAuftrGwerk";
			dr3["ColumnName"] = "AufGw_ID";
			dr3["RefTableName"] = "tblAuftrGwerk";
			dr3["RefColumnName"] = "ID_AufGw";
			dsEmptyTableDef.Tables["Ref"].Rows.Add(dr3);
			dr3 = dsEmptyTableDef.Tables["Ref"].NewRow();
			dr3["Tables_ID"] = dr1["ID_Tables"];
			dr3["ConstraintName"] = "FK_tblPrdktAufGw_tblPrdkt";
			dr3["ColumnName"] = "Prdkt_ID";
			dr3["RefTableName"] = "tblPrdkt";
			dr3["RefColumnName"] = "ID_Prdkt";
			dsEmptyTableDef.Tables["Ref"].Rows.Add(dr3);
			
			return dsEmptyTableDef;
		}
		#endregion TableDef
		
		
		//alle fremden Tabellen mit Verbingung zu tblAuftrGwerk, tblPrdkt
		public static List<String> eeListReferenceTables = new List<String> {
			"tblAuftrGwerk",
			"tblPrdkt"
		};

		/// <summary>
		/// Both query methods append this name into the site filter.
		/// </summary>
		public static String eeAufGwPlaceholder = "@AufGwID";
		public static String eeTableNameUserDescription = null;
		public static String eeColumnDefinition = null;
	}//end of Class chk_tblPrdktAufGw
}//end of Namespace renviNo
