using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo

{
	/// <summary>
	/// Static schema descriptor for tblPersoEmail. It supplies the column, key and reference
	/// definition, plus the display queries built from that definition.
	/// </summary>
	public static class chk_tblPersoEmail
	{
		/* -------------------------------------------------------------
		-- 		Tabellenbeschreibung, zur manuellen DB-Settings-Pflege
		-------------------------------------------------------------
		Name: tblPersoEmail
		Desc:
		Join Desc:
		Filter1: Where kontaktStatus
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
			// #########################################################
			// # Funktion die für das Erzeugen des SQL-Befehl genutzt wird (normale Funktion)
			// #########################################################
			string tmpSqlQuery = "";
			string[] tmpColumnArray;


			// #############################################
			// erstelle ein Array mit allen Tabellenspalten (aus den Definitionen)
			DataSet ttabDef = fktGetTableDef();
			// Fallback column list. If the definition had no "Col" table, the select would become
			// "tblPersoEmail.*".
			List<string> _ListTabs = new List<string> { "*" };
			if (ttabDef.Tables.Contains("Col"))
			{
				// Cleared so that "*" never appears next to real column names.
				_ListTabs = new List<string>();

				for (int i = 0; i < ttabDef.Tables["Col"].Rows.Count; i++)
				{
					string tstr = ttabDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					// Column names are collected once each, in definition order, so the select
					// list follows the order of the Col rows below.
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
			tmpSqlQuery += "Select tblPersoEmail."; 
			// The prefix goes between the names, and the first prefix is already written above.
			// Example: {ID_PMail, Perso_ID} gives "Select tblPersoEmail.ID_PMail,
			// tblPersoEmail.Perso_ID".
			tmpSqlQuery += string.Join(", tblPersoEmail.", tmpColumnArray);
			
			// spezialspalten die aus den JOIN-Verknüpfungen kommen
			tmpSqlQuery += " ,tblPerso.Name + ' ,' + Vorname as PersoName";
			// These inner joins drop any e-mail row whose person or whose person's company has no
			// match. Firma_ID is taken from tblPerso, not from this table.
			tmpSqlQuery += ", tblFirma.Name as Firma, FirmaKuerzel, tblPerso.Firma_ID "; // eigene firma aus persoTabelle für vor-auswahl
			
			//Instanzwrite: das AufGwID mit in das Ergebnis übernehmen
			if(addAufGwWhere)tmpSqlQuery += " , AufGw_ID ";
			


			// ##### From 
			// z.B.: from LogTabl
			// [Spalte1],[Spalte2],
			tmpSqlQuery += " from tblPersoEmail ";  
			
			// ##### Join
			// z.B.: from Tabelle1 join Tabelle2 on Tabelle1.Column = Tabelle2.Column .... 
			// left kann durch join ersetzt werden, dann ist auch noconflock nicht notwendig
			tmpSqlQuery += "join tblPerso on ID_Perso = Perso_ID ";
			tmpSqlQuery += " join tblFirma on ID_Firma = Firma_ID ";

			//Instanzwrite: Der Firmen-Verzeichnis-Verweis nach Gwerk gefiltert, damit sprechende Überschriften je Gwerk erstellt werden können
			if(addAufGwWhere)
			{
				// The trade join only happens when the AufGw filter is requested, because AufGw_ID
				// is selected only in that case too. A person linked to several trades appears
				// once per trade.
				tmpSqlQuery += " join tblPersoAufGw on ID_Perso = tblPersoAufGw.Perso_ID ";

				
				// ##### Where AufGwID = 
				// z.B.: where AufGw_ID = AufGwID
				tmpSqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;
			}

			// The placeholder stays as literal text "@AufGwID", so the caller must bind it as a
			// parameter before executing.
			return(tmpSqlQuery);
		}
		
		
		/// <summary>
		/// Same shape as fktGetSqlQuery, except that tblPersoAufGw is always joined and
		/// FirmaKuerzel and AufGw_ID are not selected. Rows can repeat per trade even without the
		/// where clause.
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
			tmpSqlQuery += "Select tblPersoEmail."; 
			tmpSqlQuery += string.Join(", tblPersoEmail.", tmpColumnArray);

			// spezialspalten die aus den JOIN-Verknüpfungen kommen
			tmpSqlQuery += " ,tblPerso.Name + ' ,' + Vorname as PersoName";
			tmpSqlQuery += ", tblFirma.Name as Firma, tblPerso.Firma_ID "; // eigene firma aus persoTabelle für vor-auswahl
			
			// ##### From 
			// z.B.: from LogTabl
			// [Spalte1],[Spalte2],
			tmpSqlQuery += " from tblPersoEmail ";  
			
			// ##### Join
			// z.B.: from Tabelle1 join Tabelle2 on Tabelle1.Column = Tabelle2.Column .... 
			// left kann durch join ersetzt werden, dann ist auch noconflock nicht notwendig
			tmpSqlQuery += "join tblPerso on ID_Perso = Perso_ID ";
			// Inner join, so persons without any trade link are excluded here even when
			// addAufGwWhere is false.
			tmpSqlQuery += " join tblPersoAufGw on ID_Perso = tblPersoAufGw.Perso_ID ";
			tmpSqlQuery += " join tblFirma on ID_Firma = Firma_ID ";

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


				// Returns the first-table row. Its ID_Tables value is copied into every column and
				// reference row, so each of those rows must be created after this one.
				DataRow row;
				// ################################################################
				// ## Table Name
				row = tDsEmptyTableDef.Tables["Tab"].NewRow();
				row["TableName"] = "tblPersoEmail";
				tDsEmptyTableDef.Tables["Tab"].Rows.Add(row);


				// Datarow auf Tab erstellen
				DataRow row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "ID_PMail";
				row2["isPK"] = "True";
				row2["PKname"] = "PK_tblPersoEmail";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				row2["isNullable"] = "False";
				// Identity seeds start in separate ranges per table. This one starts at 470000000,
				// 1,000,000 below tblPersoKontk's 471000000.
				row2["AutoIncStart"] = 470000000;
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
				// ## Spalte: Email
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "Email";
				row2["ColumnType"] = "VARCHAR";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 150;
				row2["isNullable"] = "False";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);

				// ## Spalte: Name der Email-Eintrages
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "Bezeichnung";
				row2["ColumnType"] = "VARCHAR";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 50;
				row2["isNullable"] = "False";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);

				// ## Spalte: Gibt an ob der Kontakt bei einer Systemmeldung angeschrieben wird, oder ob er ignoriert wird
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "SendSysMsg";
				row2["ColumnType"] = "BIT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 0;
				row2["isNullable"] = "False";
				// New addresses default to receiving system messages, while UseAsSender below
				// defaults to off.
				row2["DefaultValue"] = "((1))";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);

				// ## Spalte: Gibt an ob der Kontakt für Signaturzöcke verwendet werden soll
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "UseAsSender";
				row2["ColumnType"] = "BIT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 0;
				row2["isNullable"] = "False";
				row2["DefaultValue"] = "((0))";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);


				// ############################################# 
				// ### Referenzen - Definition
				// PK/FK-Beziehungen anlegen
				// write the Ref in the Ref-Table
				// Perso-Verweis
				DataRow rowRef = tDsEmptyTableDef.Tables["Ref"].NewRow();

				rowRef["Tables_ID"] = row["ID_Tables"];
				rowRef["ConstraintName"] = "FK_tblPersoEmail_tblPerso";
				rowRef["ColumnName"] = "Perso_ID";
				rowRef["RefTableName"] = "tblPerso";
				rowRef["RefColumnName"] = "ID_Perso";

				// Must match eeListReferenceTables: every RefTableName here should appear in that
				// list for the DB copy.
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
