/*
 * Describes one link table, tblPUpLn, and builds the SQL that reads it. fktGetTableDef fills an
 * in-memory schema with one table row, its column rows and its foreign-key rows. Both query
 * builders read that schema to get the column list and prefix each column with the table name.
 * They then add display columns from the joined tables and three 0/1 flags. When the filter is
 * requested, they end with a where clause that uses a named parameter, and the caller must bind
 * that parameter before running the query.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{

	public static class chk_tblPUpLn
	{

		/// <summary>
		/// Contains the same nine tables that fktGetTableDef adds as foreign-key targets in its
		/// "Ref" rows, so the two lists must be kept in step when a reference is added or removed.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string> () { "tblProUp", "tblDvCon", "tblHobBaute", "tblHobBaAbs", "tblHobEtage", "tblHobNutzE", "tblHobRaume", "tblHobFlche", "tblPNHir" };
		/// <summary>
		/// Appended word for word to the where clause, so whatever command runs the query must
		/// supply a parameter with exactly this name, including the @ prefix.
		/// </summary>
		public static string eeAufGwPlaceholder = "@AufGwId";
		public static string eeTableNameUserDescription = "Protokollverlinkungen";
		public static string eeColumnDefinition = null;

		/// <summary>
		/// Returns the query text only and runs nothing; the param argument is never read in the
		/// body.
		/// </summary>
		public static string fktGetSqlQuery (bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strSQL = "";

			// When the schema has no "Col" table, the list keeps its single "*" entry, so the
			// select becomes tblPUpLn.*.
			DataSet dsFields = fktGetTableDef ();
			List<string> listFieldsToUse = new List<string> () { "*" };
			if (dsFields.Tables.Contains ("Col")) {
				listFieldsToUse = new List<string> ();
				for (int i = 0; i < dsFields.Tables ["Col"].Rows.Count; i++) {
					string sFieldName = dsFields.Tables ["Col"].Rows [i] ["ColumnName"].ToString ();
					// Skips a name that is already in the list, so a column defined twice in the
					// schema is selected only once.
					if (!listFieldsToUse.Contains (sFieldName))
						listFieldsToUse.Add (sFieldName);
				}
			}


			// The "tblPUpLn." prefix before the first name and the ", tblPUpLn." join separator
			// qualify every column; for example, ID_PUpLn and ProUp_ID become "Select
			// tblPUpLn.ID_PUpLn, tblPUpLn.ProUp_ID". The columns appear in the order
			// fktGetTableDef added them.
			strSQL = "Select tblPUpLn." + string.Join (", tblPUpLn.", listFieldsToUse);

			// Display columns come from the left-joined tables, so they are NULL for a link row
			// with no match in those tables. Hierarchie joins Nummer and Bezeichnung as "[Nummer]
			// - Bezeichnung" and is NULL when either part is NULL.
			strSQL = strSQL + " , ID_Proto " + " , tblDvCon.Bezeichnung as Kurzbezeichnung, tblDvCon.Bemerkung as DokBemerkung, tblDvCon.Revision" + "," + "tblKenZi.Bezeichnung as Navigationseintrag " + " , tblHobBaute.Bez as Gebaeude, tblHobBaute.Codetext as GebaeudeCode " + " , tblHobBaAbs.Bez as Bauabschnitt, tblHobBaAbs.Codetext as BauabschnittCode " + " , tblHobEtage.Bez as Etage, tblHobEtage.Codetext as EtageCode " + " , tblHobNutzE.Bez as Nutzungseinheit, tblHobNutzE.Codetext as NutzungseinheitCode " + " , tblHobRaume.Bez as Raum, tblHobRaume.Codetext as RaumCode " + " , tblHobFlche.Bez as Flaeche, tblHobFlche.Codetext as FlaecheCode " + " , tblPNHir.Nummer as HirNummer, tblPNHir.Bezeichnung as HirBezeichnung, '[' + tblPNHir.Nummer + '] - ' + tblPNHir.Bezeichnung as Hierarchie " + " , tblPNHir.Level as HirLevel, tblPNHTy.Name as HirTyp ";

			// isDokLink and isHirLink test only for NULL. isStructLink is 1 only when at least one
			// of the six structure IDs is greater than zero, so a zero or NULL ID counts as no
			// structure link. For example, HEtag_ID = 0 with all other structure IDs NULL gives 0.
			strSQL = strSQL + ",(case when (tblPUpLn.DvCon_ID is null) then 0 else 1 end) as isDokLink " + " ,(case when ((tblPUpLn.Hbaut_ID > 0) or  (tblPUpLn.HBaAb_ID> 0) or  (tblPUpLn.HEtag_ID > 0) or  (tblPUpLn.HNutz_ID > 0) or  (tblPUpLn.HRaum_ID > 0) or  (tblPUpLn.HFlch_ID > 0)) then 1 else 0 end) as isStructLink " + " ,(case when (tblPUpLn.PNHir_ID is null) then 0 else 1 end) as isHirLink";

			// The joins run from tblPUpLn through tblProUp and tblProHp to tblProto, which
			// supplies ID_Proto and the AufGw_ID filter. ProHp_ID and Proto_ID are not columns
			// defined for tblPUpLn, so the database resolves these unqualified keys against the
			// tables joined before them. Left outer joins keep every link row even when a join
			// finds no match.
			strSQL = strSQL + " from tblPUpLn " + " left outer join tblProUp on ID_ProUp = ProUp_ID " + " left outer join tblProHp on ID_ProHp = ProHp_ID " + " left outer join tblProto on ID_Proto = Proto_ID " + "  " + " left outer join tblDvCon on ID_DvCon = tblPUpLn.DvCon_ID " + " left outer join tblKenZi on ID_KenZi = KenZi_ID " + "  " + " left outer join tblHobBaute on ID_Hbaut = Hbaut_ID " + " left outer join tblHobBaAbs on ID_HBaAb = HBaAb_ID " + " left outer join tblHobEtage on ID_HEtag = HEtag_ID " + " left outer join tblHobNutzE on ID_HNutz = HNutz_ID " + " left outer join tblHobRaume on ID_HRaum = HRaum_ID " + " left outer join tblHobFlche on ID_HFlch = HFlch_ID " + " left outer join tblPNHir on ID_PNHir = PNHir_ID " + " left outer join tblPNHTy on ID_PNHTy = PNHTy_ID ";

			// Because the where clause tests tblProto.AufGw_ID, link rows with no matching
			// protocol have a NULL there and are dropped when the filter is on. With addAufGwWhere
			// false, all link rows are returned.
			if (addAufGwWhere)
				strSQL = strSQL + " where tblProto.AufGw_ID = " + eeAufGwPlaceholder;

			return strSQL;
		}


		/// <summary>
		/// Builds exactly the same string as fktGetSqlQuery, step by step, so any change to the
		/// select list, joins or filter has to be made in both methods.
		/// </summary>
		public static string fktGetAlternateSqlQuery (bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strSQL = "";

			// Builds a new schema dataset on each call, so nothing is shared or cached between
			// calls.
			DataSet dsFields = fktGetTableDef ();
			List<string> listFieldsToUse = new List<string> () { "*" };
			if (dsFields.Tables.Contains ("Col")) {
				listFieldsToUse = new List<string> ();
				for (int i = 0; i < dsFields.Tables ["Col"].Rows.Count; i++) {
					string sFieldName = dsFields.Tables ["Col"].Rows [i] ["ColumnName"].ToString ();
					if (!listFieldsToUse.Contains (sFieldName))
						listFieldsToUse.Add (sFieldName);
				}
			}


			strSQL = "Select tblPUpLn." + string.Join (", tblPUpLn.", listFieldsToUse);

			strSQL = strSQL + " , ID_Proto " + " , tblDvCon.Bezeichnung as Kurzbezeichnung, tblDvCon.Bemerkung as DokBemerkung, tblDvCon.Revision" + "," + "tblKenZi.Bezeichnung as Navigationseintrag " + " , tblHobBaute.Bez as Gebaeude, tblHobBaute.Codetext as GebaeudeCode " + " , tblHobBaAbs.Bez as Bauabschnitt, tblHobBaAbs.Codetext as BauabschnittCode " + " , tblHobEtage.Bez as Etage, tblHobEtage.Codetext as EtageCode " + " , tblHobNutzE.Bez as Nutzungseinheit, tblHobNutzE.Codetext as NutzungseinheitCode " + " , tblHobRaume.Bez as Raum, tblHobRaume.Codetext as RaumCode " + " , tblHobFlche.Bez as Flaeche, tblHobFlche.Codetext as FlaecheCode " + " , tblPNHir.Nummer as HirNummer, tblPNHir.Bezeichnung as HirBezeichnung, '[' + tblPNHir.Nummer + '] - ' + tblPNHir.Bezeichnung as Hierarchie " + " , tblPNHir.Level as HirLevel, tblPNHTy.Name as HirTyp ";

			strSQL = strSQL + ",(case when (tblPUpLn.DvCon_ID is null) then 0 else 1 end) as isDokLink " + " ,(case when ((tblPUpLn.Hbaut_ID > 0) or  (tblPUpLn.HBaAb_ID> 0) or  (tblPUpLn.HEtag_ID > 0) or  (tblPUpLn.HNutz_ID > 0) or  (tblPUpLn.HRaum_ID > 0) or  (tblPUpLn.HFlch_ID > 0)) then 1 else 0 end) as isStructLink " + " ,(case when (tblPUpLn.PNHir_ID is null) then 0 else 1 end) as isHirLink";

			strSQL = strSQL + " from tblPUpLn " + " left outer join tblProUp on ID_ProUp = ProUp_ID " + " left outer join tblProHp on ID_ProHp = ProHp_ID " + " left outer join tblProto on ID_Proto = Proto_ID " + "  " + " left outer join tblDvCon on ID_DvCon = tblPUpLn.DvCon_ID " + " left outer join tblKenZi on ID_KenZi = KenZi_ID " + "  " + " left outer join tblHobBaute on ID_Hbaut = Hbaut_ID " + " left outer join tblHobBaAbs on ID_HBaAb = HBaAb_ID " + " left outer join tblHobEtage on ID_HEtag = HEtag_ID " + " left outer join tblHobNutzE on ID_HNutz = HNutz_ID " + " left outer join tblHobRaume on ID_HRaum = HRaum_ID " + " left outer join tblHobFlche on ID_HFlch = HFlch_ID " + " left outer join tblPNHir on ID_PNHir = PNHir_ID " + " left outer join tblPNHTy on ID_PNHTy = PNHTy_ID ";

			if (addAufGwWhere)
				strSQL = strSQL + " where tblProto.AufGw_ID = " + eeAufGwPlaceholder;

			return strSQL;
		}

		/// <summary>
		/// Returns a new dataset with one "Tab" row, ten "Col" rows and nine "Ref" rows. Each "Col"
		/// and "Ref" row copies the table row's ID_Tables value into Tables_ID, which ties it back
		/// to that table row.
		/// </summary>
		public static DataSet fktGetTableDef ()
		{
			// The "Tab", "Col" and "Ref" tables must exist in this dataset; indexing a missing
			// table returns null, and the NewRow calls below would then throw.
			DataSet dsTabDef = new zClassDsEmptyTableDef ();
			DataRow drT = dsTabDef.Tables ["Tab"].NewRow ();
			drT ["TableName"] = "tblPUpLn";
			dsTabDef.Tables ["Tab"].Rows.Add (drT);

			// Only the primary-key column sets isPK, PKname and the AutoIncStart and AutoInc seed
			// and step. The flag values are stored as the strings "True" and "FALSE", not as
			// booleans.
			DataRow drC = dsTabDef.Tables ["Col"].NewRow ();
			drC ["ColumnName"] = "ID_PUpLn";
			drC ["isPK"] = "True";
			drC ["PKname"] = "PK_tblPUpLn";
			drC ["ColumnType"] = "INT";
			drC ["Tables_ID"] = drT ["ID_Tables"];
			drC ["ColumnLength"] = 10;
			drC ["isNullable"] = "FALSE";
			drC ["AutoIncStart"] = 1;
			drC ["AutoInc"] = 1;
			dsTabDef.Tables ["Col"].Rows.Add (drC);
			// drC is reused for each following column: it is reassigned from NewRow after every
			// Add, so each column gets its own row.
			drC = dsTabDef.Tables ["Col"].NewRow ();
			drC ["ColumnName"] = "ProUp_ID";
			drC ["ColumnType"] = "INT";
			drC ["Tables_ID"] = drT ["ID_Tables"];
			drC ["ColumnLength"] = 10;
			drC ["isNullable"] = "FALSE";
			dsTabDef.Tables ["Col"].Rows.Add (drC);
			drC = dsTabDef.Tables ["Col"].NewRow ();
			// DvCon_ID is the only column that is not INT, and its length is given as 0 rather
			// than 10.
			drC ["ColumnName"] = "DvCon_ID";
			drC ["ColumnType"] = "UNIQUEIDENTIFIER";
			drC ["Tables_ID"] = drT ["ID_Tables"];
			drC ["ColumnLength"] = 0;
			drC ["isNullable"] = "TRUE";
			dsTabDef.Tables ["Col"].Rows.Add (drC);
			drC = dsTabDef.Tables ["Col"].NewRow ();
			drC ["ColumnName"] = "Hbaut_ID";
			drC ["ColumnType"] = "INT";
			drC ["Tables_ID"] = drT ["ID_Tables"];
			drC ["ColumnLength"] = 10;
			drC ["isNullable"] = "TRUE";
			dsTabDef.Tables ["Col"].Rows.Add (drC);
			drC = dsTabDef.Tables ["Col"].NewRow ();
			drC ["ColumnName"] = "HBaAb_ID";
			drC ["ColumnType"] = "INT";
			drC ["Tables_ID"] = drT ["ID_Tables"];
			drC ["ColumnLength"] = 101;
			drC ["isNullable"] = "TRUE";
			dsTabDef.Tables ["Col"].Rows.Add (drC);
			drC = dsTabDef.Tables ["Col"].NewRow ();
			drC ["ColumnName"] = "HEtag_ID";
			drC ["ColumnType"] = "INT";
			drC ["Tables_ID"] = drT ["ID_Tables"];
			drC ["ColumnLength"] = 10;
			drC ["isNullable"] = "TRUE";
			dsTabDef.Tables ["Col"].Rows.Add (drC);
			drC = dsTabDef.Tables ["Col"].NewRow ();
			drC ["ColumnName"] = "HNutz_ID";
			drC ["ColumnType"] = "INT";
			drC ["Tables_ID"] = drT ["ID_Tables"];
			drC ["ColumnLength"] = 10;
			drC ["isNullable"] = "TRUE";
			dsTabDef.Tables ["Col"].Rows.Add (drC);
			drC = dsTabDef.Tables ["Col"].NewRow ();
			drC ["ColumnName"] = "HRaum_ID";
			drC ["ColumnType"] = "INT";
			drC ["Tables_ID"] = drT ["ID_Tables"];
			drC ["ColumnLength"] = 10;
			drC ["isNullable"] = "TRUE";
			dsTabDef.Tables ["Col"].Rows.Add (drC);
			drC = dsTabDef.Tables ["Col"].NewRow ();
			drC ["ColumnName"] = "HFlch_ID";
			drC ["ColumnType"] = "INT";
			drC ["Tables_ID"] = drT ["ID_Tables"];
			drC ["ColumnLength"] = 10;
			drC ["isNullable"] = "TRUE";
			dsTabDef.Tables ["Col"].Rows.Add (drC);
			drC = dsTabDef.Tables ["Col"].NewRow ();
			drC ["ColumnName"] = "PNHir_ID";
			drC ["ColumnType"] = "INT";
			drC ["Tables_ID"] = drT ["ID_Tables"];
			drC ["ColumnLength"] = 10;
			drC ["isNullable"] = "TRUE";
			dsTabDef.Tables ["Col"].Rows.Add (drC);



			// Each reference row pairs a local column with the referenced table's ID_ column and
			// names the constraint FK_<referenced table>_tblPUpLn. The nine referenced tables are
			// the same as those in eeListReferenceTables.
			DataRow drR = dsTabDef.Tables ["Ref"].NewRow ();
			drR ["Tables_ID"] = drT ["ID_Tables"];
			drR ["ConstraintName"] = "FK_tblProUp_tblPUpLn";
			drR ["ColumnName"] = "ProUp_ID";
			drR ["RefTableName"] = "tblProUp";
			drR ["RefColumnName"] = "ID_ProUp";
			dsTabDef.Tables ["Ref"].Rows.Add (drR);
			drR = dsTabDef.Tables ["Ref"].NewRow ();
			drR ["Tables_ID"] = drT ["ID_Tables"];
			drR ["ConstraintName"] = "FK_tblDvCon_tblPUpLn";
			drR ["ColumnName"] = "DvCon_ID";
			drR ["RefTableName"] = "tblDvCon";
			drR ["RefColumnName"] = "ID_DvCon";
			dsTabDef.Tables ["Ref"].Rows.Add (drR);
			drR = dsTabDef.Tables ["Ref"].NewRow ();
			drR ["Tables_ID"] = drT ["ID_Tables"];
			drR ["ConstraintName"] = "FK_tblHobBaute_tblPUpLn";
			drR ["ColumnName"] = "Hbaut_ID";
			drR ["RefTableName"] = "tblHobBaute";
			drR ["RefColumnName"] = "ID_Hbaut";
			dsTabDef.Tables ["Ref"].Rows.Add (drR);
			drR = dsTabDef.Tables ["Ref"].NewRow ();
			drR ["Tables_ID"] = drT ["ID_Tables"];
			drR ["ConstraintName"] = "FK_tblHobBaAbs_tblPUpLn";
			drR ["ColumnName"] = "HBaAb_ID";
			drR ["RefTableName"] = "tblHobBaAbs";
			drR ["RefColumnName"] = "ID_HBaAb";
			dsTabDef.Tables ["Ref"].Rows.Add (drR);
			drR = dsTabDef.Tables ["Ref"].NewRow ();
			drR ["Tables_ID"] = drT ["ID_Tables"];
			drR ["ConstraintName"] = "FK_tblHobEtage_tblPUpLn";
			drR ["ColumnName"] = "HEtag_ID";
			drR ["RefTableName"] = "tblHobEtage";
			drR ["RefColumnName"] = "ID_HEtag";
			dsTabDef.Tables ["Ref"].Rows.Add (drR);
			drR = dsTabDef.Tables ["Ref"].NewRow ();
			drR ["Tables_ID"] = drT ["ID_Tables"];
			drR ["ConstraintName"] = "FK_tblHobNutzE_tblPUpLn";
			drR ["ColumnName"] = "HNutz_ID";
			drR ["RefTableName"] = "tblHobNutzE";
			drR ["RefColumnName"] = "ID_HNutz";
			dsTabDef.Tables ["Ref"].Rows.Add (drR);
			drR = dsTabDef.Tables ["Ref"].NewRow ();
			drR ["Tables_ID"] = drT ["ID_Tables"];
			drR ["ConstraintName"] = "FK_tblHobRaume_tblPUpLn";
			drR ["ColumnName"] = "HRaum_ID";
			drR ["RefTableName"] = "tblHobRaume";
			drR ["RefColumnName"] = "ID_HRaum";
			dsTabDef.Tables ["Ref"].Rows.Add (drR);
			drR = dsTabDef.Tables ["Ref"].NewRow ();
			drR ["Tables_ID"] = drT ["ID_Tables"];
			drR ["ConstraintName"] = "FK_tblHobFlche_tblPUpLn";
			drR ["ColumnName"] = "HFlch_ID";
			drR ["RefTableName"] = "tblHobFlche";
			drR ["RefColumnName"] = "ID_HFlch";
			dsTabDef.Tables ["Ref"].Rows.Add (drR);
			drR = dsTabDef.Tables ["Ref"].NewRow ();
			drR ["Tables_ID"] = drT ["ID_Tables"];
			drR ["ConstraintName"] = "FK_tblPNHir_tblPUpLn";
			drR ["ColumnName"] = "PNHir_ID";
			drR ["RefTableName"] = "tblPNHir";
			drR ["RefColumnName"] = "ID_PNHir";
			dsTabDef.Tables ["Ref"].Rows.Add (drR);


			// Rows are added directly and AcceptChanges is never called, so the caller receives
			// every row in the Added state.
			return dsTabDef;
		}

	}

}
