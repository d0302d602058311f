using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo

{
	/// <summary>
	/// Schema descriptor for tblPHKat, the checklist categories. Each category belongs to one trade
	/// and one ProTy entry.
	/// </summary>
	public static class chk_tblPHKat
	{
		/* -------------------------------------------------------------
		-- 		Tabellenbeschreibung, zur manuellen DB-Settings-Pflege
		-------------------------------------------------------------
		Name: tblPHKat
		Desc: Prüfliste-Katgorie als Hauptübersicht, letzte Spalte: Sonderzeichenersetzung poeltm-nel Ä-B Ö-O Ü-U
		Join Desc:0 - P/Allgemein
		Filter1:
		Filter2:
		Filter3:
		Filter4:
		Filter5:
		isSubTable: False
		isRootTable: False
		isSortable: false
		isOrderable: false
		UserActionNew: 
		UserActionDel:
		UserActionEdit:

		------------------------------------------------------------- */
		// Liste der Tabelle, die über Foreign Keys referenziert werden
		// - zum Handling beim DB-Copy
		public static List<string> eeListReferenceTables = new List<string> {
				"tblProTy",
				"tblAuftrGwerk",
				};

		// #############################
		// Funktion festlegen, die den SqlString für eine Anzeige  zurückgibt
		// #############################
		public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
		{
			// #########################################################
			// # Funktion die für das Erzeugen des SQL-Befehl genutzt wird (normale Funktion)
			// #########################################################
			string tmpSqlQuery = "";
			string[] tmpColumnArray;


			// #############################################
			// erstelle ein Array mit allen Tabellenspalten (aus den Definitionen)
			DataSet ttabDef = fktGetTableDef();
			// If there is no "Col" definition, the select falls back to "tblPHKat.*".
			List<string> _ListTabs = new List<string> { "*" };
			if (ttabDef.Tables.Contains("Col"))
			{
				_ListTabs = new List<string>();

				for (int i = 0; i < ttabDef.Tables["Col"].Rows.Count; i++)
				{
					string tstr = ttabDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!_ListTabs.Contains(tstr)) _ListTabs.Add(tstr);
				}

				tmpColumnArray = _ListTabs.ToArray();
			}
			else
			{
				tmpColumnArray = _ListTabs.ToArray();
			}

			// #############################################
			// ##### Sql - Query Aufbauen
			// z.B.: 
			// Select [Spalte1],[Spalte2],COALESCE(Join1.Spalte1 + ' ' + Join1.Spalte2, Join1.Spalte1) as Join1ErgaenzungZurAnzeige  
			// from Tabelle 
			// join Join1 on Tabelle.ID = Join1.TabelleID
			// left join Join2 on Tabelle.ID = Join2.TabelleID
			// where aufGTabelle.ID = AufrGwerkFilter

			// Einfachen SQL-Befehl aufbauen
			// top 0 = nur die Spalten ohne Werte für die Ansicht zurückgeben

			// ##### Select Tabelle.Spalte1, Tabelle.Spalte2
			// [Spalte1],[Spalte2],
			tmpSqlQuery += "Select tblPHKat."; 
			// There are no joins, so the select list is only this table's own columns. Example:
			// {ID_PHKat, AufGw_ID} gives "Select tblPHKat.ID_PHKat, tblPHKat.AufGw_ID".
			tmpSqlQuery += string.Join(", tblPHKat.", tmpColumnArray);

			// spezialspalten die aus den JOIN-Verknüpfungen kommen
			//hier nichts


			// ##### From 
			// z.B.: from LogTabl
			// [Spalte1],[Spalte2],
			tmpSqlQuery += " from tblPHKat ";  
			
			// ##### Join
			// z.B.: from Tabelle1 join Tabelle2 on Tabelle1.Column = Tabelle2.Column .... 
			// left kann durch join ersetzt werden, dann ist auch noconflock nicht notwendig
			
			// ##### Where AufGwID = 
			// z.B.: where AufGw_ID = AufGwID
			if(addAufGwWhere)tmpSqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

			// With addAufGwWhere true, the caller must bind @AufGwID. Without it, categories of
			// all trades are returned.
			return(tmpSqlQuery);
		}
		
		
		/// <summary>
		/// Identical to fktGetSqlQuery for this table.
		/// </summary>
		public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
		{
			// #########################################################
			// # Funktion die für das Erzeugen des SQL-Befehl genutzt wird (normale Funktion)
			// #########################################################
			string tmpSqlQuery = "";
			string[] tmpColumnArray;


			// #############################################
			// erstelle ein Array mit allen Tabellenspalten (aus den Definitionen)
			DataSet ttabDef = fktGetTableDef();
			List<string> _ListTabs = new List<string> { "*" };
			if (ttabDef.Tables.Contains("Col"))
			{
				_ListTabs = new List<string>();

				for (int i = 0; i < ttabDef.Tables["Col"].Rows.Count; i++)
				{
					string tstr = ttabDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!_ListTabs.Contains(tstr)) _ListTabs.Add(tstr);
				}

				tmpColumnArray = _ListTabs.ToArray();
			}
			else
			{
				tmpColumnArray = _ListTabs.ToArray();
			}

			// #############################################
			// ##### Sql - Query Aufbauen
			// z.B.: 
			// Select [Spalte1],[Spalte2],COALESCE(Join1.Spalte1 + ' ' + Join1.Spalte2, Join1.Spalte1) as Join1ErgaenzungZurAnzeige  
			// from Tabelle 
			// join Join1 on Tabelle.ID = Join1.TabelleID
			// left join Join2 on Tabelle.ID = Join2.TabelleID
			// where aufGTabelle.ID = AufrGwerkFilter

			// Einfachen SQL-Befehl aufbauen
			// top 0 = nur die Spalten ohne Werte für die Ansicht zurückgeben

			// ##### Select Tabelle.Spalte1, Tabelle.Spalte2
			// [Spalte1],[Spalte2],
			tmpSqlQuery += "Select tblPHKat."; 
			tmpSqlQuery += string.Join(", tblPHKat.", tmpColumnArray);

			// spezialspalten die aus den JOIN-Verknüpfungen kommen
			//hier nichts
			// ##### From 
			// z.B.: from LogTabl
			// [Spalte1],[Spalte2],
			tmpSqlQuery += " from tblPHKat ";  
			
			// ##### Join
			// z.B.: from Tabelle1 join Tabelle2 on Tabelle1.Column = Tabelle2.Column .... 
			// left kann durch join ersetzt werden, dann ist auch noconflock nicht notwendig
			
			// ##### Where AufGwID = 
			// z.B.: where AufGw_ID = AufGwID
			if(addAufGwWhere)tmpSqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

			return(tmpSqlQuery);
		}
		
		// #############################
		// Funktion festlegen, die das DataSet mit der Tabellendefinition zurückgibt
		// #############################
		public static DataSet fktGetTableDef()
		{
			// #########################################################
			// # tDsEmptyTableDef: Antwort Struktur 
			// # --> Struktur des .net Frameworkes - wichtig für Conns
			// #########################################################
			DataSet tDsEmptyTableDef = new zClassDsEmptyTableDef();


				// Column and reference rows copy ID_Tables from this row, so it is created first.
				DataRow row;
				// ####################################################
				// ## Table Name					
				row = tDsEmptyTableDef.Tables["Tab"].NewRow();
				row["TableName"] = "tblPHKat";
				tDsEmptyTableDef.Tables["Tab"].Rows.Add(row);

				// Datarow auf Col erstellen
				DataRow row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "ID_PHKat";
				// The flags are written in upper case here ("TRUE"/"FALSE") and as "True"/"False"
				// in the other descriptors.
				row2["isPK"] = "TRUE";
 				row2["PKname"] = "PK_tblPHKat";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				row2["isNullable"] = "FALSE";
				row2["AutoIncStart"] = 1;
				row2["AutoInc"] = 1;
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);

				//Col AufGw_ID
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "AufGw_ID";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				row2["isNullable"] = "FALSE";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);

				//col ProTy_ID
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "ProTy_ID";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				row2["isNullable"] = "FALSE";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);

				//col Bezeichnung
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "Bezeichnung";
				row2["ColumnType"] = "VARCHAR";
				row2["Tables_ID"] = row["ID_Tables"];
				// The length is -1 instead of a fixed number of characters, unlike the other
				// VARCHAR columns, which set explicit lengths.
				row2["ColumnLength"] = -1;
				row2["isNullable"] = "FALSE";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);


	

				// ############################################# 
				// ### Referenzen - Definition
				// PK/FK-Beziehungen anlegen
				// write the Ref in the Ref-Table
				// tblProTy
				DataRow rowRef = tDsEmptyTableDef.Tables["Ref"].NewRow();

				rowRef["Tables_ID"] = row["ID_Tables"];
				// The constraint names here put the referenced table first, unlike the
				// FK_<this>_<other> pattern in the other descriptors.
				rowRef["ConstraintName"] = "FK_tblProTy_tblPHKat";
				rowRef["ColumnName"] = "ProTy_ID";
				rowRef["RefTableName"] = "tblProTy";
				rowRef["RefColumnName"] = "ID_ProTy";
				tDsEmptyTableDef.Tables["Ref"].Rows.Add(rowRef);
					
				// tblAuftrGwerk
				rowRef = tDsEmptyTableDef.Tables["Ref"].NewRow();

				rowRef["Tables_ID"] = row["ID_Tables"];
				rowRef["ConstraintName"] = "FK_tblAuftrGwerk_tblPHKat";
				rowRef["ColumnName"] = "AufGw_ID";
				rowRef["RefTableName"] = "tblAuftrGwerk";
				rowRef["RefColumnName"] = "ID_AufGw";
				// Two references, matching eeListReferenceTables (tblProTy and tblAuftrGwerk).
				tDsEmptyTableDef.Tables["Ref"].Rows.Add(rowRef);

			return tDsEmptyTableDef;
		}




		// ######################################################
		// # Filter-Handling, wenn dieses Tabelle in tblTableDef genutzt wird, UI
		// 1 = Wie der Button des Filter 1 heißt
		//   		- Zusätzliche Anzeige in den Maxctrl eine allgemeinen Textbox
		// ... 5 => analoge Benennung der Filter
		// ######################################################
		
		// einer der beiden Felder sollte genutzt werden
		// eeTableNameUserDescription, diese Beschreibung erscheint im Tag in TofindReplace
		// eeColumnDefinition = eigentlich nicht nutzen, nur um die Chk-Files überschreiben zu können um Sonderwünsche druchzusetzen
		// Aus diesem Feld wird automatisch die Spaltenreihenfolge erstellt
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null; // eine Spaltendefinition mit "plain%;all%"
		public static string eeColumnDefinition = null; 

	}
}
