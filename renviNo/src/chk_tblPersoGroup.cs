using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo

{
	/// <summary>
	/// Schema descriptor for tblPersoGroup, which links persons to group definitions and optionally
	/// to a trade.
	/// </summary>
	public static class chk_tblPersoGroup
	{
		/* -------------------------------------------------------------
		-- 		Tabellenbeschreibung, zur manuellen DB-Settings-Pflege
		-------------------------------------------------------------
		Name: tblPersoGroup
		Desc: Zuordnung der Personen zu den Auftragsgruppen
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
				"tblGroup",
				"tblPerso",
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
			// If there is no "Col" definition, the select falls back to "tblPersoGroup.*".
			List<string> _ListTabs = new List<string> { "*" };
			if (ttabDef.Tables.Contains("Col"))
			{
				_ListTabs = new List<string>();

				for (int i = 0; i < ttabDef.Tables["Col"].Rows.Count; i++)
				{
					string tstr = ttabDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					// Duplicate column names are skipped, so a column defined twice is selected
					// only once.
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
			tmpSqlQuery += "Select tblPersoGroup."; 
			// Example: {ID_PerGr, Group_ID} gives "Select tblPersoGroup.ID_PerGr,
			// tblPersoGroup.Group_ID".
			tmpSqlQuery += string.Join(", tblPersoGroup.", tmpColumnArray);

			// spezialspalten die aus den JOIN-Verknüpfungen kommen
			tmpSqlQuery += " ,tblAuftr.AuftragNr + ' - ' + tblProje.Bezeichnung AS Projekt";
		
			// The unqualified names (Gruppe, [Read], FldTypCount, ...) resolve against the joined
			// tables. Adding a join that has a column with the same name makes them ambiguous. The
			// bracketed names need the brackets to be used as column names.
			tmpSqlQuery += ", Gruppe, [Read], [Write], [Admin], [ownerRead], [ownerWrite], FldTypCount,  tblFoldrTypen.Typ as FolderTyp ";// Basic Instanzen 

			
			// ##### From 
			// z.B.: from LogTabl
			// [Spalte1],[Spalte2],
			tmpSqlQuery += " from tblPersoGroup ";  
			
			// ##### Join
			// z.B.: from Tabelle1 join Tabelle2 on Tabelle1.Column = Tabelle2.Column .... 
			// left kann durch join ersetzt werden, dann ist auch noconflock nicht notwendig
		
			// Basic Instanzen 
			tmpSqlQuery += " left outer join tblAuftrGwerk on ID_AufGw = tblPersoGroup.AufGw_ID "; // join auf Perojektwerk
			// All joins are left joins, so a group row without a trade, order or project still
			// appears. In that case Projekt is NULL, because concatenating a NULL with + gives
			// NULL.
			tmpSqlQuery += " left outer join tblAuftr on ID_Auftr = Auftr_ID "; // join auf Auftrag
			tmpSqlQuery += " left outer join tblGwerk on ID_Gwerk = Gwerk_ID "; // join auf Gwerk
			tmpSqlQuery += " left outer join tblProje on ID_Proje = Proje_ID "; // join auf Projekt
			// The ON clauses use unqualified key names such as Auftr_ID and Gwerk_ID, so they
			// depend on those names existing in only one joined table.
			tmpSqlQuery += " left outer join tblGroup ON ID_Group = Group_ID "; // join auf Gruppendefinition
			tmpSqlQuery += " left join tblFoldrTypen on ID_FldTy = tblGroup.FldTy_ID "; // join auf Ordnertypen

			


			// ##### Where AufGwID = 
			// z.B.: where AufGw_ID = AufGwID
			// Basic Instanzen
			if(addAufGwWhere)tmpSqlQuery += " where tblGroup.AufGw_ID = " + eeAufGwPlaceholder;

			// The filter is on tblGroup.AufGw_ID, not on tblPersoGroup.AufGw_ID. Rows without a
			// matching group fail the where clause, so the left join to tblGroup then behaves like
			// an inner join.
			return(tmpSqlQuery);
		}
		
		
		/// <summary>
		/// Like fktGetSqlQuery, but also selects the person name, the company and the folder type's
		/// IdIntern. The person and company are left-joined, so missing references give NULL
		/// instead of dropping the row.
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
			tmpSqlQuery += "Select tblPersoGroup."; 
			tmpSqlQuery += string.Join(", tblPersoGroup.", tmpColumnArray);

			// spezialspalten die aus den JOIN-Verknüpfungen kommen

						// Basic Instanzen 
			tmpSqlQuery += " ,tblAuftr.AuftragNr + ' - ' + tblProje.Bezeichnung AS Projekt";
			tmpSqlQuery += ", Gruppe, [Read], [Write], [Admin], [ownerRead], [ownerWrite]  ";
			tmpSqlQuery += ", tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma, ID_Perso, ID_Firma ";
			tmpSqlQuery += ", tblFoldrTypen.Typ, tblFoldrTypen.IdIntern, FldTypCount ";


			
			// ##### From 
			// z.B.: from LogTabl
			// [Spalte1],[Spalte2],
			tmpSqlQuery += " from tblPersoGroup ";  
			
			// ##### Join
			// z.B.: from Tabelle1 join Tabelle2 on Tabelle1.Column = Tabelle2.Column .... 
			// left kann durch join ersetzt werden, dann ist auch noconflock nicht notwendig
		
			// Basic Instanzen 
			tmpSqlQuery += " left outer join tblAuftrGwerk on ID_AufGw = tblPersoGroup.AufGw_ID "; // join auf Perojektwerk
			tmpSqlQuery += " left outer join tblAuftr on ID_Auftr = Auftr_ID "; // join auf Auftr
			tmpSqlQuery += " left outer join tblGwerk on ID_Gwerk = Gwerk_ID "; // join auf Gwerk
			tmpSqlQuery += " left outer join tblProje on ID_Proje = Proje_ID "; // join auf Proj
			tmpSqlQuery += " left outer join tblGroup ON ID_Group = Group_ID "; // join auf Gruppendefinition
			tmpSqlQuery += " left outer join tblFoldrTypen on tblGroup.FldTy_ID = tblFoldrTypen.ID_FldTy "; 
			tmpSqlQuery += " left outer join tblPerso ON ID_Perso = Perso_ID ";
			// The company is reached through the person's Firma_ID, because tblPersoGroup has no
			// company column.
			tmpSqlQuery += " left outer join tblFirma ON ID_Firma = tblPerso.Firma_ID ";

			


			// ##### Where AufGwID = 
			// z.B.: where AufGw_ID = AufGwID
			// Basic Instanzen
			if(addAufGwWhere)tmpSqlQuery += " where tblGroup.AufGw_ID = " + eeAufGwPlaceholder;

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


				// Every column and reference row copies ID_Tables from this row, so it must be
				// created first.
				DataRow row;
				// ####################################################
				// ## Table Name
				row = tDsEmptyTableDef.Tables["Tab"].NewRow();
				row["TableName"] = "tblPersoGroup";
				tDsEmptyTableDef.Tables["Tab"].Rows.Add(row);


				// Datarow auf Tab erstellen
				DataRow row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "ID_PerGr";
				row2["isPK"] = "True";
				row2["PKname"] = "PK_tblPersoGroup_1";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				row2["isNullable"] = "False";
				// Identity starts at 1, unlike the high seed ranges used for the person e-mail,
				// contact and position tables.
				row2["AutoIncStart"] = 1;
				row2["AutoInc"] = 1;
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);

				// ## Spalte: Verweis zur Gruppendefinition
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "Group_ID";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				row2["isNullable"] = "False";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);
				// ## Spalte: Verweis zur Haupttabelle der Personal
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "Perso_ID";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				row2["isNullable"] = "False";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);
				// ## Spalte: Verweis zum Auftragsgewerk
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "AufGw_ID";
				row2["ColumnType"] = "INT";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 10;
				// The only nullable reference. A group assignment can exist without a trade.
				row2["isNullable"] = "True";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);

				// ## Spalte: RowGUId
				row2 = tDsEmptyTableDef.Tables["Col"].NewRow();
				row2["ColumnName"] = "rowguid";
				row2["ColumnType"] = "UNIQUEIDENTIFIER";
				row2["Tables_ID"] = row["ID_Tables"];
				row2["ColumnLength"] = 0;
				row2["isNullable"] = "False";
				// newsequentialid() gives the rowguid default, so inserts do not need to supply a
				// GUID.
				row2["DefaultValue"] = "(newsequentialid())";
				tDsEmptyTableDef.Tables["Col"].Rows.Add(row2);



				// ############################################# 
				// ### Referenzen - Definition
				// PK/FK-Beziehungen anlegen
				// write the Ref in the Ref-Table
				// tblGroup
				DataRow rowRef = tDsEmptyTableDef.Tables["Ref"].NewRow();

				rowRef["Tables_ID"] = row["ID_Tables"];
				rowRef["ConstraintName"] = "FK_tblPersoGroup_tblGroup";
				rowRef["ColumnName"] = "Group_ID";
				rowRef["RefTableName"] = "tblGroup";
				rowRef["RefColumnName"] = "ID_Group";
				// Three references, matching the three entries in eeListReferenceTables.
				tDsEmptyTableDef.Tables["Ref"].Rows.Add(rowRef);
					
				// tblPerso
				rowRef = tDsEmptyTableDef.Tables["Ref"].NewRow();

				rowRef["Tables_ID"] = row["ID_Tables"];
				rowRef["ConstraintName"] = "FK_tblPersoGroup_tblPerso";
				rowRef["ColumnName"] = "Perso_ID";
				rowRef["RefTableName"] = "tblPerso";
				rowRef["RefColumnName"] = "ID_Perso";
				tDsEmptyTableDef.Tables["Ref"].Rows.Add(rowRef);
		

				// tblAuftrGwerk
				rowRef = tDsEmptyTableDef.Tables["Ref"].NewRow();

				rowRef["Tables_ID"] = row["ID_Tables"];
				rowRef["ConstraintName"] = "FK_tblPersoGroup_tblAuftrGwerk";
				rowRef["ColumnName"] = "AufGw_ID";
				rowRef["RefTableName"] = "tblAuftrGwerk";
				rowRef["RefColumnName"] = "ID_AufGw";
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
