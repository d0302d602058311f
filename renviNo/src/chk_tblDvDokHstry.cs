using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Collections.Generic;
namespace renviNo
{
	/// <summary>
	/// Static schema descriptor for tblDvDokHstry, a change log made of table, column, old value,
	/// new value, person, date and reference.
	/// </summary>
	public static class chk_tblDvDokHstry
	 {
		/// <summary>
		/// Diese Methode liefert den Sql-Query zurück.
		/// </summary>
		/// <param name="addAufGwWhere">wird hier nicht ausgewertet. Default = true</param>
		/// <param name="param">Übergabe von Parametern für den Sql-Query (wird hier nicht ausgewertet)</param>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			// addAufGwWhere and param are never read. The table has no AufGw_ID column, so this
			// query always returns the whole history.
			string fktGetSqlQuery = "";

            DataSet dstableDef = fktGetTableDef();

            List<string> listDiffColumns = new List<string>() {"*"};
            if (dstableDef.Tables.Contains("Col"))
            {
                listDiffColumns = new List<string>();
                for (int i = 0; i < dstableDef.Tables["Col"].Rows.Count; i++)
                {
                    string currentColumnName = dstableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!listDiffColumns.Contains(currentColumnName))
                    {
                        listDiffColumns.Add(currentColumnName);
                    }
                }
            }

            // With the rows below this selects ID_DvHty, Tabelle, Spalte, WertAlt, WertNeu,
            // Perso_ID, Datum and Referenz_ID, all qualified with tblDvDokHstry.
            fktGetSqlQuery = "Select tblDvDokHstry." + string.Join(", tblDvDokHstry.", listDiffColumns);
					
				
			fktGetSqlQuery += " from tblDvDokHstry ";
					
		
			return fktGetSqlQuery;
		}
		
		/// <summary>
		/// Diese Methode liefert den alternativen Sql-Query zurück.
		/// </summary>
		/// <param name="addAufGwWhere">wird hier nicht ausgewertet. Default = true</param>
		/// <param name="param">Übergabe von Parametern für den Sql-Query (wird hier nicht ausgewertet)</param>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string fktGetAlternateSqlQuery = "";
            
            DataSet dstableDef = fktGetTableDef();

            List<string> listDiffColumns = new List<string>() {"*"};
            if (dstableDef.Tables.Contains("Col"))
            {
                listDiffColumns = new List<string>();
                for (int i = 0; i < dstableDef.Tables["Col"].Rows.Count; i++)
                {
                    string currentColumnName = dstableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!listDiffColumns.Contains(currentColumnName))
                    {
                        listDiffColumns.Add(currentColumnName);
                    }
                }
            }

            // This is identical to fktGetSqlQuery, including the from clause, so both methods
            // return the same text.
            fktGetAlternateSqlQuery = "Select tblDvDokHstry." + string.Join(", tblDvDokHstry.", listDiffColumns);
        
            fktGetAlternateSqlQuery = fktGetAlternateSqlQuery ?? "";
					
				
			fktGetAlternateSqlQuery += " from tblDvDokHstry ";

			fktGetAlternateSqlQuery = fktGetAlternateSqlQuery ?? "";
					
			
			return fktGetAlternateSqlQuery;
		}
		
		/// <summary>
		/// Diese Methode gibt ein Dataset mit allen Elementen der Tabellendefinition zurück, welche von den Check-Methoden benötigt werden
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet d = new zClassDsEmptyTableDef();
			
			DataRow dr = d.Tables["Tab"].NewRow();
			dr["TableName"] = "tblDvDokHstry";
			d.Tables["Tab"].Rows.Add(dr);
			
			
			// Spaltenname ID_DvHty
			DataRow dr_ID_DvHty = d.Tables["Col"].NewRow();
			dr_ID_DvHty["ColumnName"] = "ID_DvHty";
			dr_ID_DvHty["isPK"] = "True";
			dr_ID_DvHty["PKname"] = "PK_tblDvDokHstry";
			// This is the only INT primary key among these tables. It is an identity column
			// starting at 1 with step 1, so inserts must not supply it.
			dr_ID_DvHty["ColumnType"] = "INT";
			dr_ID_DvHty["Tables_ID"] = dr["ID_Tables"];
			dr_ID_DvHty["ColumnLength"] = 10;
			dr_ID_DvHty["isNullable"] = "False";
			dr_ID_DvHty["AutoIncStart"] = 1;
			dr_ID_DvHty["AutoInc"] = 1;
			d.Tables["Col"].Rows.Add(dr_ID_DvHty);

			// Spaltenname Tabelle
			DataRow dr_Tabelle = d.Tables["Col"].NewRow();
			dr_Tabelle["ColumnName"] = "Tabelle";
			dr_Tabelle["ColumnType"] = "VARCHAR";
			dr_Tabelle["Tables_ID"] = dr["ID_Tables"];
			dr_Tabelle["ColumnLength"] = 50;
			dr_Tabelle["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_Tabelle);

			// Spaltenname Spalte
			DataRow dr_Spalte = d.Tables["Col"].NewRow();
			dr_Spalte["ColumnName"] = "Spalte";
			dr_Spalte["ColumnType"] = "VARCHAR";
			dr_Spalte["Tables_ID"] = dr["ID_Tables"];
			dr_Spalte["ColumnLength"] = 50;
			dr_Spalte["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_Spalte);

			// Spaltenname WertAlt
			DataRow dr_WertAlt = d.Tables["Col"].NewRow();
			dr_WertAlt["ColumnName"] = "WertAlt";
			dr_WertAlt["ColumnType"] = "VARCHAR";
			dr_WertAlt["Tables_ID"] = dr["ID_Tables"];
			// A length of -1 marks VARCHAR columns with no fixed length. Old and new values are
			// kept as text of any size.
			dr_WertAlt["ColumnLength"] = -1;
			dr_WertAlt["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_WertAlt);

			// Spaltenname WertNeu
			DataRow dr_WertNeu = d.Tables["Col"].NewRow();
			dr_WertNeu["ColumnName"] = "WertNeu";
			dr_WertNeu["ColumnType"] = "VARCHAR";
			dr_WertNeu["Tables_ID"] = dr["ID_Tables"];
			dr_WertNeu["ColumnLength"] = -1;
			dr_WertNeu["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_WertNeu);

			// Spaltenname Perso_ID
			DataRow dr_Perso_ID = d.Tables["Col"].NewRow();
			dr_Perso_ID["ColumnName"] = "Perso_ID";
			dr_Perso_ID["ColumnType"] = "INT";
			dr_Perso_ID["Tables_ID"] = dr["ID_Tables"];
			dr_Perso_ID["ColumnLength"] = 10;
			dr_Perso_ID["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_Perso_ID);

			// Spaltenname Datum
			DataRow dr_Datum = d.Tables["Col"].NewRow();
			dr_Datum["ColumnName"] = "Datum";
			// DATETIME is used here where tblDvDok uses SMALLDATETIME, so history timestamps keep
			// a finer resolution.
			dr_Datum["ColumnType"] = "DATETIME";
			dr_Datum["Tables_ID"] = dr["ID_Tables"];
			dr_Datum["ColumnLength"] = 0;
			dr_Datum["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_Datum);

			// Spaltenname Referenz_ID
			DataRow dr_Referenz_ID = d.Tables["Col"].NewRow();
			dr_Referenz_ID["ColumnName"] = "Referenz_ID";
			dr_Referenz_ID["ColumnType"] = "VARCHAR";
			dr_Referenz_ID["Tables_ID"] = dr["ID_Tables"];
			// Referenz_ID is VARCHAR(150), which can hold a GUID or an INT key as text. It has no
			// foreign key, so it can point at rows of any table.
			dr_Referenz_ID["ColumnLength"] = 150;
			dr_Referenz_ID["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_Referenz_ID);

            
            
            // Add Reference FK_tblDvDokHstry_tblPerso
            DataRow dr_Perso_IDtblPerso = d.Tables["Ref"].NewRow();
			dr_Perso_IDtblPerso["Tables_ID"] = dr["ID_Tables"];
			dr_Perso_IDtblPerso["ConstraintName"] = "FK_tblDvDokHstry_tblPerso";
			dr_Perso_IDtblPerso["ColumnName"] = "Perso_ID";
			dr_Perso_IDtblPerso["RefTableName"] = "tblPerso";
			dr_Perso_IDtblPerso["RefColumnName"] = "ID_Perso";
			d.Tables["Ref"].Rows.Add(dr_Perso_IDtblPerso);



            return d;

		}
		
        /// <summary>
        /// List of reference tables to this table (needed for export/import)
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
        "tblPerso"
        };


        /// <summary>
        /// gibt den Platzhalter in den diversen Sql-Strings an, welcher vor der Ausführung auf die aktuelle Auftrags_id gesetzt wird
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
		/// <summary>
		/// gibt die Beschreibung der Tabelle an, welche in der Einrichtung und Versionsübersicht angezeigt wird
		/// </summary>
		public static string eeTableNameUserDescription = null;
		/// <summary>
		/// Spaltendefinition der Tabelle, wird in Import-Export verwendet
		/// </summary>
		public static string eeColumnDefinition = null;
	}
}
