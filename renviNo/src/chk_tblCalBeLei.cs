/*
 * Builds an in-memory schema description of the table tblCalBeLei and derives a SELECT statement
 * from it, following the same pattern as chk_tblCalAuftr. fktGetTableDef creates a fresh
 * zClassDsEmptyTableDef with one "Tab" row, one "Col" row per column and a single "Ref" row. That
 * "Ref" row ties CAftr_ID to ID_CAftr in tblCalAuftr. Both query builders rebuild this definition
 * on every call and join the column names in insertion order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace renviNo
{
	/// <summary>
	/// Static holder for the tblCalBeLei definition and query. Each row of this table points to one
	/// tblCalAuftr row through CAftr_ID.
	/// </summary>
	public static class chk_tblCalBeLei
	{
		#region "Fkt - GetSqlQuery"
		//
		// Get all columns and rows of the table
		//

		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			//
			// SELECT	[tblCalBeLei].*
			// FROM		tblCalBeLei
			//
			string SqlStr = "";

			// Get definition of the table (standard)
			DataSet tDef = fktGetTableDef();
			// Used only when the definition has no "Col" table, which yields "Select
			// tblCalBeLei.*".
			List<string> colNameList = new List<string> { "*" };

			// Reduce columns to those given by table definition
			if (tDef.Tables.Contains("Col"))
			{
				colNameList = new List<string>();
				for (int r = 0; r < tDef.Tables["Col"].Rows.Count; r++)
				{
					string key = tDef.Tables["Col"].Rows[r]["ColumnName"].ToString();
					if (!colNameList.Contains(key))
						colNameList.Add(key);
				}
			}
			// Gives "Select tblCalBeLei.ID_CBeLe, tblCalBeLei.CAftr_ID, …", ending with
			// tblCalBeLei.Sortierung, because columns are joined in the order they were added.
			SqlStr = "Select tblCalBeLei." + string.Join(", tblCalBeLei.", colNameList);

			SqlStr = SqlStr + " from tblCalBeLei ";



			return SqlStr;
		}

		/// <summary>
		/// Returns the same text as fktGetSqlQuery, built by the same steps.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
				//
				// SELECT	[tblCalBeLei].*
				// FROM		tblCalBeLei
				//
				string SqlStr = "";



			// Get definition of the table (standard)
			DataSet tDef = fktGetTableDef();
			List<string> colNameList = new List<string> { "*" };

			// Reduce columns to those given by table definition
			if (tDef.Tables.Contains("Col"))
			{
				colNameList = new List<string>();
				for (int r = 0; r < tDef.Tables["Col"].Rows.Count; r++)
				{
					string key = tDef.Tables["Col"].Rows[r]["ColumnName"].ToString();
					if (!colNameList.Contains(key))
						colNameList.Add(key);
				}
			}
			SqlStr = "Select tblCalBeLei." + string.Join(", tblCalBeLei.", colNameList);

			SqlStr = SqlStr + " from tblCalBeLei ";





				return SqlStr;
		}
		#endregion

		#region "Fkt - GetTableDef"
		//
		// Get table definition
		//
		public static DataSet fktGetTableDef()
		{
			//
			//
			// Create an empty data set
			DataSet tDef = new zClassDsEmptyTableDef();


			//
			// --- Tabelle ----------------------------
			//
			DataRow TabRow = tDef.Tables["Tab"].NewRow();
			// The single "Tab" row. Its ID_Tables value is copied into every column and reference
			// row below.
			TabRow["TableName"] = "tblCalBeLei";
			tDef.Tables["Tab"].Rows.Add(TabRow);

			//
			// --- Spalten ---------------------------
			//
			DataRow ColRow;



			// Primary key column and the only row with isPK, PKname, AutoIncStart and AutoInc set.
			// Its AutoIncStart value differs from the one used by tblCalAuftr.
			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "ID_CBeLe";
			ColRow["isPK"] = "TRUE";
			ColRow["PKname"] = "PK_tblCalBeLei";
			ColRow["ColumnType"] = "INT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 10;
			ColRow["isNullable"] = "FALSE";
			ColRow["AutoIncStart"] = 395000000;
			ColRow["AutoInc"] = 1;
			tDef.Tables["Col"].Rows.Add(ColRow);




			// Required link to the parent row. It is the source column of the only reference in
			// this definition.
			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "CAftr_ID";
			ColRow["ColumnType"] = "INT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 10;
			ColRow["isNullable"] = "FALSE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Nr";
			ColRow["ColumnType"] = "VARCHAR";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			// Declared with type DATE and length 0. The definition stores no default value for it.
			ColRow["ColumnName"] = "Datum";
			ColRow["ColumnType"] = "DATE";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Beschreibung";
			ColRow["ColumnType"] = "VARCHAR";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Netto";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);



			// Flags and order of Globals.AuftragSettings.BesondereLeistungenZahlung (DatabaseHandler.CreateBesondereLeistungen).
			ColRow = tDef.Tables["Col"].NewRow();
			// The BIT flags here are nullable and, unlike the BIT columns in tblCalAuftr, carry no
			// "((0))" default.
			ColRow["ColumnName"] = "Info";
			ColRow["ColumnType"] = "BIT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);



			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Fett";
			ColRow["ColumnType"] = "BIT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);



			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Kursiv";
			ColRow["ColumnType"] = "BIT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);



			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Umbruch";
			ColRow["ColumnType"] = "BIT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);



			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Unterstrich";
			ColRow["ColumnType"] = "BIT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);



			// Last column, nullable INT with length 10, so it also ends the SELECT list.
			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Sortierung";
			ColRow["ColumnType"] = "INT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 10;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);



			//
			// -----------------------------------------
			//



			//
			// --- Referenzen ------------------------
			//
			DataRow refRow;


			// Foreign key row linking CAftr_ID to ID_CAftr in tblCalAuftr, which is the primary
			// key defined in chk_tblCalAuftr.
			refRow = tDef.Tables["Ref"].NewRow();
			refRow["Tables_ID"] = TabRow["ID_Tables"];
			refRow["ConstraintName"] = "FK_tblCalAuftr_tblCalBeLei";
			refRow["ColumnName"] = "CAftr_ID";
			refRow["RefTableName"] = "tblCalAuftr";
			refRow["RefColumnName"] = "ID_CAftr";
			tDef.Tables["Ref"].Rows.Add(refRow);

			//
			// -----------------------------------------
			//



			//
			// finally ...
			//
			return tDef;
		}
		#endregion

		#region "Properties"
		//
		//
		//
		// Liste aller referenzierten Fremdschluesseltabellen
		//
		public static List<string> eeListReferenceTables = new List<string>() { "tblCalAuftr" };

		//
		// Der textuelle Identifikator des AufGw_ID in der Datenbank.
		//
		public static string eeAufGwPlaceholder = "@AufGwID";

		//
		// Der Tabellenname, wie er ... in der Masken als Titel erscheinen soll.
		//
		public static string eeTableNameUserDescription = null;

		//
		// Column definition xml for the front end
		//
		public static string eeColumnDefinition = null;
		#endregion
	} // End public class chk_tblCalBeLei

} // End namespace renviNo
