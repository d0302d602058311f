using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Collections.Generic;
namespace renviNo
{
	/// <summary>
	/// Static schema descriptor for tblDvDokFile, which holds file content per document, keyed by
	/// DvDok_ID.
	/// </summary>
	public static class chk_tblDvDokFile
	 {
		/// <summary>
		/// Diese Methode liefert den Sql-Query zurück.
		/// </summary>
		/// <param name="addAufGwWhere">wird hier nicht ausgewertet. Default = true</param>
		/// <param name="param">Übergabe von Parametern für den Sql-Query (wird hier nicht ausgewertet)</param>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			// addAufGwWhere and param are never read, so this query always returns every row of
			// the table with no order filter.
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

            // The column list comes from fktGetTableDef. With the rows below it becomes "Select
            // tblDvDokFile.ID_DvDFl, tblDvDokFile.DvDok_ID, tblDvDokFile.Kennung,
            // tblDvDokFile.base64".
            fktGetSqlQuery = "Select tblDvDokFile." + string.Join(", tblDvDokFile.", listDiffColumns);
					
				
			fktGetSqlQuery += " from tblDvDokFile ";
					
		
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

            fktGetAlternateSqlQuery = "Select tblDvDokFile." + string.Join(", tblDvDokFile.", listDiffColumns);
        
            fktGetAlternateSqlQuery = fktGetAlternateSqlQuery ?? "";
					
				
			fktGetAlternateSqlQuery += " from tblDvDokFile ";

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
			dr["TableName"] = "tblDvDokFile";
			d.Tables["Tab"].Rows.Add(dr);
			
			
			// Spaltenname ID_DvDFl
			DataRow dr_ID_DvDFl = d.Tables["Col"].NewRow();
			dr_ID_DvDFl["ColumnName"] = "ID_DvDFl";
			dr_ID_DvDFl["isPK"] = "True";
			dr_ID_DvDFl["PKname"] = "PK_tblDvDokFile";
			dr_ID_DvDFl["ColumnType"] = "UNIQUEIDENTIFIER";
			dr_ID_DvDFl["Tables_ID"] = dr["ID_Tables"];
			dr_ID_DvDFl["ColumnLength"] = 0;
			dr_ID_DvDFl["isNullable"] = "False";
			// Unlike ID_DvDok, this key has a database default, so inserts can leave it out.
			dr_ID_DvDFl["DefaultValue"] = "(newsequentialid())";
			d.Tables["Col"].Rows.Add(dr_ID_DvDFl);

			// Spaltenname DvDok_ID
			DataRow dr_DvDok_ID = d.Tables["Col"].NewRow();
			dr_DvDok_ID["ColumnName"] = "DvDok_ID";
			dr_DvDok_ID["ColumnType"] = "UNIQUEIDENTIFIER";
			dr_DvDok_ID["Tables_ID"] = dr["ID_Tables"];
			dr_DvDok_ID["ColumnLength"] = 0;
			dr_DvDok_ID["isNullable"] = "False";
			d.Tables["Col"].Rows.Add(dr_DvDok_ID);

            // Spaltenname Kennung
            DataRow dr_Kennung = d.Tables["Col"].NewRow();
            dr_Kennung["ColumnName"] = "Kennung";
            dr_Kennung["ColumnType"] = "VARCHAR";
            dr_Kennung["Tables_ID"] = dr["ID_Tables"];
            dr_Kennung["ColumnLength"] = 10;
            dr_Kennung["isNullable"] = "False";
            d.Tables["Col"].Rows.Add(dr_Kennung);

            // Spaltenname base64
            DataRow dr_base64 = d.Tables["Col"].NewRow();
            dr_base64["ColumnName"] = "base64";
            dr_base64["ColumnType"] = "VARCHAR";
            dr_base64["Tables_ID"] = dr["ID_Tables"];
            // A length of 0 is also set for VARCHAR here, whereas the history table uses -1 for
            // its unlimited VARCHAR columns.
            dr_base64["ColumnLength"] = 0;
            dr_base64["isNullable"] = "False";
            d.Tables["Col"].Rows.Add(dr_base64);

            // Add Reference FK_tblDvDokFile_tblDvDok
            DataRow dr_DvDok_IDtblDvDok = d.Tables["Ref"].NewRow();
			dr_DvDok_IDtblDvDok["Tables_ID"] = dr["ID_Tables"];
			dr_DvDok_IDtblDvDok["ConstraintName"] = "FK_tblDvDokFile_tblDvDok";
			dr_DvDok_IDtblDvDok["ColumnName"] = "DvDok_ID";
			dr_DvDok_IDtblDvDok["RefTableName"] = "tblDvDok";
			dr_DvDok_IDtblDvDok["RefColumnName"] = "ID_DvDok";
			d.Tables["Ref"].Rows.Add(dr_DvDok_IDtblDvDok);

            
            
            return d;

		}
		
        /// <summary>
        /// List of reference tables to this table (needed for export/import)
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
        "tblDvDok"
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
