/*
 * Describes the table tblCuben in memory and turns that description into SELECT text.
 * fktGetTableDef fills a new table-definition DataSet with one Tab row, thirteen Col rows and
 * eight Ref rows. Both query builders call it on every invocation and read only the ColumnName
 * values from Col to form the select list. fktGetSqlQuery adds six left joins onto lookup tables
 * plus two computed columns, while fktGetAlternateSqlQuery selects from tblCuben alone. Both can
 * filter by the @AufGwID parameter and both sort by Nr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblCuben
    {
        /// <summary>
        /// Names of tables that tblCuben points to. Each entry also appears as a RefTableName in
        /// fktGetTableDef, though that method writes eight references and this list holds three.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
                         "tblWkstoAusfü"
			,"tblHobEtage"
			,"tblAuftrGwerk"
		};							
		/// <summary>
		/// Parameter name pasted into the WHERE clause by both query builders. The text stays a
		/// placeholder, so whoever runs the query must bind a value under this exact name.
		/// </summary>
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;


        /// <summary>
        /// 	 Liefert fertigen SQL-String, der mindestens eine Spalte liefert
	    /// 	
	    /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            string retVal ="";
            // The definition is rebuilt on each call, so the select list always follows the Col
            // rows written there.
            DataSet dstTabdef = fktGetTableDef();
			
            // The "*" fallback applies only if the definition has no Col table. fktGetTableDef
            // writes into Col itself, so the list is built from its rows.
            List<string> cols = new List<string> { "*" };
            if (dstTabdef.Tables.Contains("Col"))
            {
                cols = new List<string>() ;
                for (int i = 0; i < dstTabdef.Tables["Col"].Rows.Count; i++)
                {
                    string fldName = dstTabdef.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    // A repeated column name is skipped, so the select list names each column once
                    // and keeps the order in which the Col rows were added.
                    if (!cols.Contains(fldName))
                    {
                        cols.Add(fldName);

                    }
                }
            }
            // The first name gets its prefix from the literal and the rest get theirs from the
            // separator. For the thirteen Col rows this gives "Select tblCuben.ID_Cuben,
            // tblCuben.Nr, tblCuben.Bezeichnung, ..." up to tblCuben.HFlch_ID.
            retVal = "Select tblCuben." + string.Join(", tblCuben.", cols);

                   // Adds number, name and code text from each of the six lookup tables under
                   // short aliases. Cube joins Nr and Bezeichnung, so Nr "A1" and Bezeichnung
                   // "Halle" give "A1 - Halle"; CONCAT treats a null part as empty text. ausBWS is
                   // the text '0' when HEtag_ID is null and '1' otherwise.
                   retVal += " ,tblHobBaute.Nr as bautNr, tblHobBaute.Bez as bautBez, tblHobBaute.Codetext bautCt, "
			+ " tblHobBaAbs.Nr as babsNr, tblHobBaAbs.Bez as babsBez, tblHobBaAbs.Codetext babsCt, "
			+ " tblHobEtage.Nr as etagNr, tblHobEtage.Bez as etagBez, tblHobEtage.Codetext etagCt, "
			+ " tblHobNutzE.Nr as nutzNr, tblHobNutzE.Bez as nutzBez, tblHobNutzE.Codetext nutzCt, "
			+ " tblHobRaume.Nr as raumNr, tblHobRaume.Bez as raumBez, tblHobRaume.Codetext raumCt, "
			+ " tblHobFlche.Nr as flchNr, tblHobFlche.Bez as flchBez, tblHobFlche.Codetext flchCt, "

			+ " concat( Concat(tblCuben.Nr,' - '),tblCuben.Bezeichnung) as Cube, "

			+ " case when ( tblCuben.HEtag_ID is null) then '0' else '1' end as ausBWS " ;

    

        retVal  +=              " from tblCuben " ;

            // Left joins keep every tblCuben row even when a foreign key is null or finds no
            // match, and the lookup columns of that row then come back null. Each join matches the
            // ID_ column named as RefColumnName in fktGetTableDef.
            retVal  +=      " left join tblHobBaute on ID_Hbaut = tblCuben.Hbaut_ID "
			+      " left join tblHobBaAbs on ID_HBaAb = tblCuben.HBaAb_ID "
			+      " left join tblHobEtage on ID_HEtag = tblCuben.HEtag_ID "
			+      " left join tblHobNutzE on ID_HNutz = tblCuben.HNutz_ID "
			+      " left join tblHobRaume on ID_HRaum = tblCuben.HRaum_ID "
			+      " left join tblHobFlche on ID_HFlch = tblCuben.HFlch_ID " ;
			 
               
			// With addAufGwWhere false the query spans all AufGw_ID values. The ORDER BY is
			// appended in both cases.
			if (addAufGwWhere)
				retVal = retVal  + " where tblCuben.AufGw_ID = " + eeAufGwPlaceholder;
			retVal  =  retVal+  " ORDER BY tblCuben.Nr "; 
		 

		return retVal;
	}



		/// <summary>
		/// 	 Liefert fertigen SQL-String, der mindestens eine Spalte liefert
		/// 	
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{

            string retVal = "";
            DataSet dstTabdef = fktGetTableDef();


            List<string> cols = new List<string> { "*" };
            if (dstTabdef.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < dstTabdef.Tables["Col"].Rows.Count; i++)
                {
                    string fldName = dstTabdef.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!cols.Contains(fldName))
                    {
                        cols.Add(fldName);
                    
                    }
                }
            }
            retVal = "Select tblCuben." + string.Join(", tblCuben.", cols);
			

            // With only tblCuben in the FROM clause, Nr, Bezeichnung and AufGw_ID need no prefix.
            // Cube is built as in fktGetSqlQuery, while the lookup columns and ausBWS are not
            // selected here.
            retVal += " , concat( Concat(Nr,' - '),Bezeichnung) as Cube ";

			retVal  +=" from tblCuben ";

			if (addAufGwWhere)
				retVal = retVal  + " where AufGw_ID = " + eeAufGwPlaceholder;
			retVal  =  retVal + " ORDER BY Nr "; 
		 

		return retVal;
	}



		/// <summary>
		/// 	Liefert eine Tabellendefinition unabhängig vom Pfad-Verzeiss der TableDef.xml.
		/// 	
		/// </summary>
		public static DataSet fktGetTableDef()
		{

            // Each call creates a new definition DataSet whose Tab, Col and Ref tables receive the
            // rows below. A caller can change the returned set without affecting later calls.
            var dstTabDef = new zClassDsEmptyTableDef();

			// The single Tab row names the table. Its ID_Tables value is written as Tables_ID into
			// every Col and Ref row below, which ties them to this table.
			var dr = dstTabDef.Tables["Tab"].NewRow();
			dr["TableName"] = "tblCuben"  ;
			dstTabDef.Tables["Tab"].Rows.Add(dr);
	

			// Primary key column. Numbering starts at 130000000 with step 1, so the first
			// generated keys are 130000000, 130000001 and 130000002. Flags such as isPK and
			// isNullable are stored as the text "True" or "False".
			var  drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "ID_Cuben";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblCuben";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "False";
			drCol["AutoIncStart"] = 130000000;
			drCol["AutoInc"] = 1;
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "Nr";
			drCol["ColumnType"] =  "VARCHAR";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  20;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "Bezeichnung";
			drCol["ColumnType"] =  "VARCHAR";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  100;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);


			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "AufGw_ID";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			// rowguid is not nullable and defaults to the SQL Server function newsequentialid().
			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "rowguid";
			drCol["ColumnType"] =  "UNIQUEIDENTIFIER";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  0;
			drCol["isNullable"] =  "False";
			drCol["DefaultValue"] =  "(newsequentialid())";
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "KKS";
			drCol["ColumnType"] =  "VARCHAR";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  50;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);


			// The seven columns from here to HFlch_ID are nullable INT foreign keys, and each has
			// a matching Ref row below.
			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "Ausfü_ID";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "Hbaut_ID";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);


			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "HBaAb_ID";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);


			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "HEtag_ID";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);


			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "HNutz_ID";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);


			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "HRaum_ID";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "HFlch_ID";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);



            
            // Each Ref row maps a local ColumnName to RefColumnName in RefTableName under a named
            // constraint. There is one Ref row for every foreign key column, including AufGw_ID.
            var drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblCuben_tblWkstoAusfü";
			drRef["ColumnName"] = "Ausfü_ID";
			drRef["RefTableName"] = "tblWkstoAusfü";
			drRef["RefColumnName"] = "ID_Ausfü";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);


			drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblCuben_tblHobBaute";
			drRef["ColumnName"] = "Hbaut_ID";
			drRef["RefTableName"] = "tblHobBaute";
			drRef["RefColumnName"] = "ID_Hbaut";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);

			drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblCuben_tblHobBaAbs";
			drRef["ColumnName"] = "HBaAb_ID";
			drRef["RefTableName"] = "tblHobBaAbs";
			drRef["RefColumnName"] = "ID_HBaAb";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);

			drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblCuben_tblHobEtage";
			drRef["ColumnName"] = "HEtag_ID";
			drRef["RefTableName"] = "tblHobEtage";
			drRef["RefColumnName"] = "ID_HEtag";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);

			drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblCuben_tblHobNutzE";
			drRef["ColumnName"] = "HNutz_ID";
			drRef["RefTableName"] = "tblHobNutzE";
			drRef["RefColumnName"] = "ID_HNutz";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);


			drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblCuben_tblHobRaume";
			drRef["ColumnName"] = "HRaum_ID";
			drRef["RefTableName"] = "tblHobRaume";
			drRef["RefColumnName"] = "ID_HRaum";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);


			drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblCuben_tblHobFlche";
			drRef["ColumnName"] = "HFlch_ID";
			drRef["RefTableName"] = "tblHobFlche";
			drRef["RefColumnName"] = "ID_HFlch";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);

			drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblCuben_tblAuftrGwerk";
			drRef["ColumnName"] = "AufGw_ID";
			drRef["RefTableName"] = "tblAuftrGwerk";
			drRef["RefColumnName"] = "ID_AufGw";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);



            return dstTabDef;
	}

     }
}
