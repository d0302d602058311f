using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo

{
	/// <summary>
	/// Schema descriptor for tblPersoPosit, which assigns a person and/or company to a position
	/// within a trade, with an optional rank.
	/// </summary>
	public static class chk_tblPersoPosit
	{
		/* -------------------------------------------------------------
		-- 		Tabellenbeschreibung, zur manuellen DB-Settings-Pflege
		-------------------------------------------------------------
		Name: tblPersoPosit
		Desc: Personen-Firmen-Zuordnungstabelle innerhalb eines Projektes (round robin)
		Join Desc:
		Filter1:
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
				"tblAuftrGwerk",
				"tblFirma",
				"tblPerso",
				"tblPosit",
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
			// If there is no "Col" definition, the select falls back to "tblPersoPosit.*".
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
			tmpSqlQuery += "Select tblPersoPosit."; 
			// Example: {ID_PPosi, Perso_ID} gives "Select tblPersoPosit.ID_PPosi,
			// tblPersoPosit.Perso_ID".
			tmpSqlQuery += string.Join(", tblPersoPosit.", tmpColumnArray);

			// spezialspalten die aus den JOIN-Verknüpfungen kommen
			// Personenname nur, wenn eine Person zugeordnet ist
			tmpSqlQuery += " ,case when Perso_ID is null then null else {fn concat ({fn concat (pe.Name,', ')}, pe.Vorname)} end as Name ";
			tmpSqlQuery += " ,fi.Name as Firma "; // Firmenname
			tmpSqlQuery += " ,po.Bez as Position "; // Positionsbezeichnung
			
			// ##### From 
			// z.B.: from LogTabl
			// [Spalte1],[Spalte2],
			tmpSqlQuery += " from tblPersoPosit ";  
			
			// ##### Join
			// z.B.: from Tabelle1 join Tabelle2 on Tabelle1.Column = Tabelle2.Column .... 
			// left kann durch join ersetzt werden, dann ist auch noconflock nicht notwendig
			tmpSqlQuery += " left outer join tblPerso pe on pe.ID_Perso = tblPersoPosit.Perso_ID ";
			tmpSqlQuery += " left outer join tblFirma fi on fi.ID_Firma = tblPersoPosit.Firma_ID ";
			tmpSqlQuery += " left outer join tblPosit po on po.ID_Posit = tblPersoPosit.Posit_ID ";

			// Neither addAufGwWhere nor param is used here. The query has no where clause and
			// returns positions of all trades.
			return(tmpSqlQuery);
		}
		
		
		/// <summary>
		/// Same text as fktGetSqlQuery, also without a where clause or trade filter.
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
			tmpSqlQuery += "Select tblPersoPosit."; 
			tmpSqlQuery += string.Join(", tblPersoPosit.", tmpColumnArray);

			// spezialspalten die aus den JOIN-Verknüpfungen kommen
			// Personenname nur, wenn eine Person zugeordnet ist
			tmpSqlQuery += " ,case when Perso_ID is null then null else {fn concat ({fn concat (pe.Name,', ')}, pe.Vorname)} end as Name ";
			tmpSqlQuery += " ,fi.Name as Firma "; // Firmenname
			tmpSqlQuery += " ,po.Bez as Position "; // Positionsbezeichnung
			// ##### From 
			// z.B.: from LogTabl
			// [Spalte1],[Spalte2],
			tmpSqlQuery += " from tblPersoPosit ";  
			
			// ##### Join
			// z.B.: from Tabelle1 join Tabelle2 on Tabelle1.Column = Tabelle2.Column .... 
			// left kann durch join ersetzt werden, dann ist auch noconflock nicht notwendig
			tmpSqlQuery += " left outer join tblPerso pe on pe.ID_Perso = tblPersoPosit.Perso_ID ";
			tmpSqlQuery += " left outer join tblFirma fi on fi.ID_Firma = tblPersoPosit.Firma_ID ";
			tmpSqlQuery += " left outer join tblPosit po on po.ID_Posit = tblPersoPosit.Posit_ID ";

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
				row["TableName"] = "tblPersoPosit";
				tDsEmptyTableDef.Tables["Tab"].Rows.Add(row);


				// Datarow auf Tab erstellen
				DataRow row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "ID_PPosi";
				row2["isPK"] = "True";
				row2["PKname"] = "PK_tblPersoPosit";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				row2["isNullable"] = "False";
				// The identity seed is 69000000, a separate range from the other person tables.
				row2["AutoIncStart"] = 69000000;
				row2["AutoInc"] = 1;
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);

				// ## Spalte: PersoID - Zuordnung zum Hauptpersonaldatensatz
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "Perso_ID";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				// Perso_ID and Firma_ID are both nullable, so a position can name only a company
				// or only a person. AufGw_ID and Posit_ID are required.
				row2["isNullable"] = "True";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);
				// ## Spalte: Verweis zur Haupttabelle der Firmen
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "Firma_ID";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				row2["isNullable"] = "True";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);

				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "AufGw_ID";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				row2["isNullable"] = "False";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);
				
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "Posit_ID";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				row2["isNullable"] = "False";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);


				// ## Spalte: Rang - für die Sortierung
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "Rang";
				// TINYINT limits the rank to 0 through 255.
				row2["ColumnType"] = "TINYINT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 0;
				row2["isNullable"] = "True";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);

				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "Bemerkung";
				row2["ColumnType"] = "VARCHAR";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 100;
				row2["isNullable"] = "True";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);
				
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "ProjAnspPart";
				row2["ColumnType"] = "BIT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 0;
				row2["isNullable"] = "False";
				// Defaults to 0 when the insert does not set the value.
				row2["DefaultValue"] = "((0))";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);
				
				// ## Spalte: RowGUId
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "rowguid";
				row2["ColumnType"] = "UNIQUEIDENTIFIER";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 0;
				row2["isNullable"] = "False";
				row2["DefaultValue"] = "(newsequentialid())";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);



				// ############################################# 
				// ### Referenzen - Definition
				// PK/FK-Beziehungen anlegen
				// write the Ref in the Ref-Table
				// AufGwerk-Verweis
				DataRow rowRef = tDsEmptyTableDef.Tables["Ref"].NewRow();
		
				rowRef["Tables_ID"] = row["ID_Tables"];
				rowRef["ConstraintName"] = "FK_tblPersoPosit_tblAuftrGwerk";
				rowRef["ColumnName"] = "AufGw_ID";
				rowRef["RefTableName"] = "tblAuftrGwerk";
				rowRef["RefColumnName"] = "ID_AufGw";
				// Four references, one per foreign-key column. They match the four entries in
				// eeListReferenceTables.
				tDsEmptyTableDef.Tables["Ref"].Rows.Add(rowRef);

				// Firmen-Verweis
				rowRef = tDsEmptyTableDef.Tables["Ref"].NewRow();
		
				rowRef["Tables_ID"] = row["ID_Tables"];
				rowRef["ConstraintName"] = "FK_tblPersoPosit_tblFirma";
				rowRef["ColumnName"] = "Firma_ID";
				rowRef["RefTableName"] = "tblFirma";
				rowRef["RefColumnName"] = "ID_Firma";
				tDsEmptyTableDef.Tables["Ref"].Rows.Add(rowRef);
				
				// Perso-Verweis
				rowRef = tDsEmptyTableDef.Tables["Ref"].NewRow();
		
				rowRef["Tables_ID"] = row["ID_Tables"];
				rowRef["ConstraintName"] = "FK_tblPersoPosit_tblPerso";
				rowRef["ColumnName"] = "Perso_ID";
				rowRef["RefTableName"] = "tblPerso";
				rowRef["RefColumnName"] = "ID_Perso";
				tDsEmptyTableDef.Tables["Ref"].Rows.Add(rowRef);
				
				// Posit-Verweis
				rowRef = tDsEmptyTableDef.Tables["Ref"].NewRow();
		
				rowRef["Tables_ID"] = row["ID_Tables"];
				rowRef["ConstraintName"] = "FK_tblPersoPosit_tblPosit";
				rowRef["ColumnName"] = "Posit_ID";
				rowRef["RefTableName"] = "tblPosit";
				rowRef["RefColumnName"] = "ID_Posit";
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
