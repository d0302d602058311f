/*
 * Builds the SELECT text for tblPrint and a description of its columns and five foreign keys.
 * Unlike the product queries, the site filter here compares tblPrint.AufGw_ID directly with
 * @AufGwID and uses no joins. Only rows of exactly that site are returned, not rows of other sites
 * in the same Gwerk. Both query methods produce the same text from the same column list.
 */
using System;
using System.Windows;
using System.Collections.Generic;

using System.Reflection;  //für Assembly


using renviNo;
using System.Data;



namespace renviNo
{
	public static class chk_tblPrint
	{
		#region SQL-Abfrage
		/// <summary>
		/// Plain select of all columns. addAufGwWhere adds the site filter on AufGw_ID; param is not
		/// read.
		/// </summary>
		public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			String strSql = "";

			//Attribute aus Kontext als Liste holen
			DataSet dsTab = fktGetTableDef();
			// The star is kept only if the definition has no Col table, which never holds for the
			// definition built below.
			List<String> lstSelectFields = new List<String>() { "*" };

			//Wenn Contextattribute vorhanden sind wird die Attributliste überschrieben
			if (dsTab.Tables.Contains("Col")) {
				//context Attribute gefunden
				lstSelectFields = new List<String>();
				// Walks all seventeen column rows in insertion order. It drops repeated names, so
				// the select list mirrors the definition.
				for (int i = 0; i < dsTab.Tables["Col"].Rows.Count; i++) {
					String ColName = dsTab.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!lstSelectFields.Contains(ColName)) {
						lstSelectFields.Add(ColName);
					}
				}
			}

			// The prefix is inserted before every name. For example, the list starts "Select
			// tblPrint.ID_Print, tblPrint.AufGw_ID, tblPrint.FormTyp".
			strSql = "Select tblPrint."+ String.Join(", tblPrint.", lstSelectFields);

			strSql += " from tblPrint ";
			// Example: with @AufGwID bound to 7, the query ends in "from tblPrint  where
			// tblPrint.AufGw_ID = @AufGwID" and returns only rows whose AufGw_ID is 7. Without the
			// flag, every print row is returned.
			if (addAufGwWhere) strSql += " where tblPrint.AufGw_ID = " + eeAufGwPlaceholder;

			return strSql;
		}
		#endregion SQL-Abfrage
        	#region Alternative SQL-Abfrage
		/// <summary>
		/// Produces the same text as fktGetSqlQuery, including the direct AufGw_ID filter when the
		/// flag is set.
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
			
			strSql = "Select tblPrint."+ String.Join(", tblPrint.", lstSelectFields);

			strSql += " from tblPrint ";
			if (addAufGwWhere) strSql += " where tblPrint.AufGw_ID = " + eeAufGwPlaceholder;

			return strSql;
		}
		#endregion Alternative SQL-Abfrage
		#region TableDef
		public static DataSet fktGetTableDef() {
			// Fills one Tab row, seventeen Col rows and five Ref rows. All of them point to the
			// Tab row through its ID_Tables value.
			DataSet dsEmptyTableDef = new zClassDsEmptyTableDef();

			//Tabelle
			DataRow dr1 = dsEmptyTableDef.Tables["Tab"].NewRow();
			dr1["TableName"] = "tblPrint";
			dsEmptyTableDef.Tables["Tab"].Rows.Add(dr1);
			//Spalten
			DataRow dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "ID_Print";
			// Flag strings in this definition are written in upper case, while the other table
			// definitions use "True" and "False".
			dr2["isPK"] = "TRUE";
			dr2["PKname"] = "PK_tblPrint";
			dr2["ColumnType"] = "INT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "FALSE";
			// The key here starts at 1 and steps by 1.
			dr2["AutoIncStart"] = 1;
			dr2["AutoInc"] = 1;
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			// The column that the site filter compares against. It is defined as not nullable.
			dr2["ColumnName"] = "AufGw_ID";
			dr2["ColumnType"] = "INT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "FALSE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "FormTyp";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 50;
			dr2["isNullable"] = "FALSE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Rprts_ID";
			dr2["ColumnType"] = "INT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "TRUE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Daten_ID";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "FALSE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "DateiName";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 255;
			dr2["isNullable"] = "TRUE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "KenZi_ID";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "TRUE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Foldr_ID";
			dr2["ColumnType"] = "INT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "TRUE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "InBearbeitung";
			dr2["ColumnType"] = "DATETIME";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "TRUE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Datum";
			dr2["ColumnType"] = "DATETIME";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "FALSE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Perso_ID";
			dr2["ColumnType"] = "INT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 10;
			dr2["isNullable"] = "FALSE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Prio";
			dr2["ColumnType"] = "TINYINT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "TRUE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "UploadWerte";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = -1;
			dr2["isNullable"] = "TRUE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "Verzeichnis";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = -1;
			dr2["isNullable"] = "TRUE";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "mitSubForm";
			dr2["ColumnType"] = "BIT";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 0;
			dr2["isNullable"] = "False";
			// The default is kept as SQL expression text, as in the other BIT columns.
			dr2["DefaultValue"] = "((0))";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "altDataTyp";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 100;
			dr2["isNullable"] = "True";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			dr2 = dsEmptyTableDef.Tables["Col"].NewRow();
			dr2["ColumnName"] = "dataFilter";
			dr2["ColumnType"] = "VARCHAR";
			dr2["Tables_ID"] = dr1["ID_Tables"];
			dr2["ColumnLength"] = 1000;
			dr2["isNullable"] = "True";
			dsEmptyTableDef.Tables["Col"].Rows.Add(dr2);
			//FK-Beziehungen
			DataRow dr3 = dsEmptyTableDef.Tables["Ref"].NewRow();
			dr3["Tables_ID"] = dr1["ID_Tables"];
			dr3["ConstraintName"] = "FK_tblAuftrGwerk_tblPrint";
			dr3["ColumnName"] = "AufGw_ID";
			dr3["RefTableName"] = "tblAuftrGwerk";
			dr3["RefColumnName"] = "ID_AufGw";
			dsEmptyTableDef.Tables["Ref"].Rows.Add(dr3);
			dr3 = dsEmptyTableDef.Tables["Ref"].NewRow();
			dr3["Tables_ID"] = dr1["ID_Tables"];
			dr3["ConstraintName"] = "FK_tblRprts_tblPrint";
			dr3["ColumnName"] = "Rprts_ID";
			dr3["RefTableName"] = "tblRprts";
			dr3["RefColumnName"] = "ID_Rprts";
			dsEmptyTableDef.Tables["Ref"].Rows.Add(dr3);
			dr3 = dsEmptyTableDef.Tables["Ref"].NewRow();
			dr3["Tables_ID"] = dr1["ID_Tables"];
			dr3["ConstraintName"] = "FK_tblKenZi_tblPrint";
			dr3["ColumnName"] = "KenZi_ID";
			dr3["RefTableName"] = "tblKenZi";
			dr3["RefColumnName"] = "ID_KenZi";
			dsEmptyTableDef.Tables["Ref"].Rows.Add(dr3);
			dr3 = dsEmptyTableDef.Tables["Ref"].NewRow();
			dr3["Tables_ID"] = dr1["ID_Tables"];
			dr3["ConstraintName"] = "FK_tblKPerso_tblPrint";
			dr3["ColumnName"] = "Perso_ID";
			dr3["RefTableName"] = "tblPerso";
			dr3["RefColumnName"] = "ID_Perso";
			dsEmptyTableDef.Tables["Ref"].Rows.Add(dr3);
			dr3 = dsEmptyTableDef.Tables["Ref"].NewRow();
			dr3["Tables_ID"] = dr1["ID_Tables"];
			dr3["ConstraintName"] = "FK_tblFoldr_tblPrint";
			dr3["ColumnName"] = "Foldr_ID";
			dr3["RefTableName"] = "tblFoldr";
			dr3["RefColumnName"] = "ID_Foldr";
			dsEmptyTableDef.Tables["Ref"].Rows.Add(dr3);
			
			// The caller receives the dataset with all three tables filled.
			return dsEmptyTableDef;
		}
		#endregion TableDef
		
		
		//alle fremden Tabellen mit Verbingung zu tblAuftrGwerk, tblRprts, tblKenZi, tblPerso
		public static List<String> eeListReferenceTables = new List<String> {
			"tblAuftrGwerk",
			"tblRprts",
			"tblKenZi",
			"tblPerso"
		};

		/// <summary>
		/// Stands for the AufGw_ID in the site filter of this class's queries.
		/// </summary>
		public static String eeAufGwPlaceholder = "@AufGwID";
		public static String eeTableNameUserDescription = null;
		public static String eeColumnDefinition = null;
	}//end of Class chk_tblPrint
}//end of Namespace renviNo
