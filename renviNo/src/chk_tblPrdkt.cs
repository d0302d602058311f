/*
 * Builds the SELECT text for tblPrdkt, using the column description that fktGetTableDef also
 * returns. The select list comes from the Col rows, qualified with tblPrdkt. With addAufGwWhere
 * set, products are joined through tblPrdktAufGw to their linked order sites. Each site is widened
 * to every site of the same Gwerk, and only rows where that site is @AufGwID are kept, with two
 * site columns added. Without the flag the query is a plain distinct select over all products.
 * fktGetAlternateSqlQuery builds the same text, and neither method reads param.
 */
using System;
using System.Windows;
using System.Collections.Generic;

using System.Reflection;  //für Assembly


using renviNo;
using System.Data;



namespace renviNo
{
	public static class chk_tblPrdkt
	{
		#region SQL-Abfrage
		public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			String strSql = "";

			//Attribute aus Kontext als Liste holen
			DataSet dsTab = fktGetTableDef();
			// The star remains only if the definition lacks a Col table. Otherwise the list is
			// rebuilt from the column rows.
			List<String> lstSelectFields = new List<String>() { "*" };

			//Wenn Contextattribute vorhanden sind wird die Attributliste überschrieben
			if (dsTab.Tables.Contains("Col")) {
				//context Attribute gefunden
				lstSelectFields = new List<String>();
				// Walks the Col rows in insertion order and skips names already taken, so the
				// select list mirrors the definition below.
				for (int i = 0; i < dsTab.Tables["Col"].Rows.Count; i++) {
					String ColName = dsTab.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!lstSelectFields.Contains(ColName)) {
						lstSelectFields.Add(ColName);
					}
				}
			}

			// DISTINCT is needed because the join over the site can match a product once per order
			// site of the same Gwerk. The extra columns take one value per product for the
			// requested order site, so each product is returned once.
			strSql = "Select distinct tblPrdkt."+ String.Join(", tblPrdkt.", lstSelectFields);
			// The subquery picks the lowest linked site of this product within ag's Gwerk.
			// Example: product 40 is linked to sites 5 and 7, both of Gwerk 2, and the query runs
			// with @AufGwID = 7. Links 5 and 7 each reach site 7 through ag, giving two equal rows
			// that are merged into one. AufGw_ID_ori is min(5, 7) = 5, and AufGw_ID is 7.
			if (addAufGwWhere)
				strSql += " ,(select min(pa.AufGw_ID) from tblPrdktAufGw pa inner join tblAuftrGwerk g on g.ID_AufGw = pa.AufGw_ID where pa.Prdkt_ID = tblPrdkt.ID_Prdkt and g.Gwerk_ID = ag.Gwerk_ID) as AufGw_ID_ori ,ag.ID_AufGw as AufGw_ID";

			strSql += " from tblPrdkt ";
			// The first two joins reach each linked site. The third joins every site that shares
			// that site's Gwerk_ID, so one link can yield as many rows as its Gwerk has sites.
			if (addAufGwWhere)
				strSql += " left outer join tblPrdktAufGw on Prdkt_ID = ID_Prdkt "
						+" left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID "
						+" left outer join tblAuftrGwerk ag on ag.Gwerk_ID = tblAuftrGwerk.Gwerk_ID ";

			// The condition on ag removes every row where ag is null. As a result, a product with
			// no link, or with links only to sites of other Gwerke, is not returned. The
			// placeholder is appended by name, so @AufGwID must be bound as a parameter when the
			// text is executed.
			if(addAufGwWhere)
				strSql += " where ag.ID_AufGw = "+eeAufGwPlaceholder;
			// With addAufGwWhere false, the result is just "Select distinct tblPrdkt.ID_Prdkt,
			// tblPrdkt.Nr, ... tblPrdkt.LvPrdkt from tblPrdkt ", with no joins and no extra
			// columns.
			return strSql;
		}
		#endregion SQL-Abfrage
        	#region Alternative SQL-Abfrage
		/// <summary>
		/// Produces text identical to fktGetSqlQuery for the same addAufGwWhere value, including
		/// the joins, the subquery and the site filter.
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
			
			strSql = "Select distinct tblPrdkt."+ String.Join(", tblPrdkt.", lstSelectFields);
			if (addAufGwWhere)
				strSql += " ,(select min(pa.AufGw_ID) from tblPrdktAufGw pa inner join tblAuftrGwerk g on g.ID_AufGw = pa.AufGw_ID where pa.Prdkt_ID = tblPrdkt.ID_Prdkt and g.Gwerk_ID = ag.Gwerk_ID) as AufGw_ID_ori ,ag.ID_AufGw as AufGw_ID";

			strSql += " from tblPrdkt ";
			if (addAufGwWhere)
				strSql += " left outer join tblPrdktAufGw on Prdkt_ID = ID_Prdkt "
						+" left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID "
						+" left outer join tblAuftrGwerk ag on ag.Gwerk_ID = tblAuftrGwerk.Gwerk_ID ";

			if(addAufGwWhere)
				strSql += " where ag.ID_AufGw = "+eeAufGwPlaceholder;
			return strSql;
		}
		#endregion Alternative SQL-Abfrage
		#region TableDef
		public static DataSet fktGetTableDef() {
			// Fills the definition with one Tab row and eleven Col rows and adds no Ref rows. The
			// order of the Col rows fixes the order of the select list in both query methods.
			DataSet dsEmptyTableDef = new zClassDsEmptyTableDef();

			//Tabelle
			DataRow dr1 = dsEmptyTableDef.Tables["Tab"].NewRow();
			dr1["TableName"] = "tblPrdkt";
			dsEmptyTableDef.Tables["Tab"].Rows.Add(dr1);
			//Spalten
			DataRow dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "ID_Prdkt";
			dr2["isPK"] = "True";
			dr2["PKname"] = "PK_tblPrdkt";
			dr2["ColumnType"] = "INT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "False";
			// Only the key column gets a start value and step. Every other column leaves both
			// unset.
			dr2["AutoIncStart"] = 320000000;
			dr2["AutoInc"] = 1;
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Nr";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 20;
			dr2["isNullable"] = "True";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Bezeichnung";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 100;
			dr2["isNullable"] = "False";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "EinhAbm";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "True";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "EinhLief";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "True";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "MantelFl";
			dr2["ColumnType"] = "FLOAT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "True";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "rowguid";
			dr2["ColumnType"] = "UNIQUEIDENTIFIER";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "False";
			dr2["DefaultValue"] = "(newsequentialid())";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Profil";
			dr2["ColumnType"] = "BIT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "False";
			// The default is stored as SQL expression text, as given, and is the same one the
			// other BIT column LvPrdkt uses.
			dr2["DefaultValue"] = "((0))";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "VolProEinhAbm";
			dr2["ColumnType"] = "FLOAT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "True";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Dicke";
			dr2["ColumnType"] = "FLOAT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "True";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "LvPrdkt";
			dr2["ColumnType"] = "BIT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "False";
			dr2["DefaultValue"] = "((0))";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			
			return dsEmptyTableDef;
		}
		#endregion TableDef
		
		
		public static List<String> eeListReferenceTables = new List<String> {
			""
		};

		/// <summary>
		/// Both query methods append this name into the site filter, so the caller's parameter name
		/// has to match it.
		/// </summary>
		public static String eeAufGwPlaceholder = "@AufGwID";
		public static String eeTableNameUserDescription = null;
		public static String eeColumnDefinition = null;
	}//end of Class chk_tblPrdkt
}//end of Namespace renviNo
