using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo

{
	/// <summary>
	/// Schema descriptor for tblPersoKontk, the extra contact entries of one person.
	/// </summary>
	public static class chk_tblPersoKontk
	{
		/* -------------------------------------------------------------
		-- 		Tabellenbeschreibung, zur manuellen DB-Settings-Pflege
		-------------------------------------------------------------
		Name: tblPersoKontk
		Desc:
		Join Desc:
		Filter1: Where fileAttach
		Filter2:
		Filter3:
		Filter4:
		Filter5:
		isSubTable: False
		isRootTable: False
		isSortable: true
		isOrderable: true
		UserActionNew: 
		UserActionDel:
		UserActionEdit:

		------------------------------------------------------------- */

		// Liste der Tabelle, die über Foreign Keys referenziert werden
		// - zum Handling beim DB-Copy
				public static List<string> eeListReferenceTables = new List<string> {
				"tblPerso",
				};

		// #############################
		// Funktion festlegen, die den SqlString für eine Anzeige  zurückgibt
		// #############################
		public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
		{
			// Only Perso_ID from the parameter object is used. addAufGwWhere is not read in this
			// class.
			Object ttParamter = param?.Perso_ID;

			// #########################################################
			// # Funktion die für das Erzeugen des SQL-Befehl genutzt wird (normale Funktion)
			// #########################################################
			string tmpSqlQuery = "";
			string[] tmpColumnArray;


			// #############################################
			// erstelle ein Array mit allen Tabellenspalten (aus den Definitionen)
			DataSet ttabDef = fktGetTableDef();
			// If there is no "Col" definition, the select falls back to "tblPersoKontk.*".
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
			tmpSqlQuery += "Select tblPersoKontk."; 
			// Example: {ID_PKont, Perso_ID, EmailKontakt} gives "Select tblPersoKontk.ID_PKont,
			// tblPersoKontk.Perso_ID, tblPersoKontk.EmailKontakt".
			tmpSqlQuery += string.Join(", tblPersoKontk.", tmpColumnArray);


			// ##### From 
			// z.B.: from LogTabl
			// [Spalte1],[Spalte2],
			tmpSqlQuery += " from tblPersoKontk ";  
			
			// ##### Where AufGwID = 
			// z.B.: where AufGw_ID = AufGwID
			// Basic Instanzen
			// nur numerische IDs in den SQL-Befehl übernehmen
			string ttPersoID = ttParamter?.ToString();
			int ttPersoIDValue;
			// The value is put directly into the SQL text, so only strings that int.TryParse
			// accepts get through. Any other value, such as "12a" or a null parameter, is replaced
			// by null, and the where clause is always appended.
			if (!int.TryParse(ttPersoID, out ttPersoIDValue)) ttPersoID = "NULL";
			tmpSqlQuery += " where Perso_ID = " + ttPersoID + " ";

			return(tmpSqlQuery);
		}
		
		
		public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
		{
			// Same as fktGetSqlQuery: the person filter comes only from param.Perso_ID.
			Object ttParamter = param?.Perso_ID;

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
			tmpSqlQuery += "Select tblPersoKontk."; 
			tmpSqlQuery += string.Join(", tblPersoKontk.", tmpColumnArray);
			
			// ##### From 
			// z.B.: from LogTabl
			// [Spalte1],[Spalte2],
			tmpSqlQuery += " from tblPersoKontk ";  
			
			// ##### Where AufGwID = 
			// z.B.: where AufGw_ID = AufGwID
			// Basic Instanzen
			// nur numerische IDs in den SQL-Befehl übernehmen
			string ttPersoID = ttParamter?.ToString();
			int ttPersoIDValue;
			// Same numeric check as above: only a parseable int reaches the SQL string.
			if (!int.TryParse(ttPersoID, out ttPersoIDValue)) ttPersoID = "NULL";
			tmpSqlQuery += " where Perso_ID = " + ttPersoID + " ";
 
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
				row["TableName"] = "tblPersoKontk";
				tDsEmptyTableDef.Tables["Tab"].Rows.Add(row);


				// Datarow auf Tab erstellen
				DataRow row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "ID_PKont";
				row2["isPK"] = "True";
				row2["PKname"] = "PK_tblPersoKontk";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				row2["isNullable"] = "False";
				// Seed 471000000 is 1,000,000 above tblPersoEmail's 470000000, which keeps the two
				// ID ranges apart until one table has grown by that many rows.
				row2["AutoIncStart"] = 471000000;
				row2["AutoInc"] = 1;
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);

				// ## Spalte: PersoID - Zuordnung zum Hauptpersonaldatensatz
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "Perso_ID";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				row2["isNullable"] = "False";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);
				// ## Spalte: weitere Zusatzinfos
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "EmailKontakt";
				row2["ColumnType"] = "VARCHAR";
				row2["Tables_ID"] = row["ID_Tables"];
				// Not nullable, so every contact row needs a value for this column.
				row2["ColumnLength"] = 250;
				row2["isNullable"] = "False";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);
				// ############################################# 
				// ### Referenzen - Definition
				// PK/FK-Beziehungen anlegen
				// write the Ref in the Ref-Table
				// Perso-Verweis
				DataRow rowRef = tDsEmptyTableDef.Tables["Ref"].NewRow();

				rowRef["Tables_ID"] = row["ID_Tables"];
				rowRef["ConstraintName"] = "FK_tblPersoKontk_tblPerso";
				rowRef["ColumnName"] = "Perso_ID";
				rowRef["RefTableName"] = "tblPerso";
				rowRef["RefColumnName"] = "ID_Perso";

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
