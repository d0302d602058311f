using System;  
using System.Collections.Generic;
using System.Data;   

namespace renviNo
{
   /// <summary>
   /// Static table description for tblKolliInhal: fktGetTableDef supplies columns, primary key and
   /// foreign keys, the two query methods build the select from those columns.
   /// </summary>
   public static class chk_tblKolliInhal
   {
      /// <summary> Gibt den SqlQuery für diese Tabelle passend zu kOpt zurück.
      /// Wird wird aus diesem Query der Select generiert ==> dort können mehr Tabellen verwendet werden, als hier im Dataset new zClassDsEmptyTableDef() angegeben sind.
      /// Es darf halt nur nicht in eine andere Tabelle geschrieben werden.
      /// </summary>                
	  public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
	  {
          string sqlQry = "";
         DataSet td = fktGetTableDef();
		 List<string> lCol = new List<string>() { "*" };

		//generelle Columns aus dem Dataset new zClassDsEmptyTableDef()
		 if (td.Tables.Contains("Col"))
		 {
			  // The "*" fallback is used only when the definition has no "Col" table; once it
			  // exists, the list is rebuilt from the column rows alone.
			  lCol = new List<string>();
            for (int r = 0; r < td.Tables["Col"].Rows.Count; r++)
			{
             string cn = td.Tables["Col"].Rows[r]["ColumnName"].ToString();
				// Duplicate column names are skipped, so a column defined twice appears only once
				// in the select list.
				if (!lCol.Contains(cn)) lCol.Add(cn);
			}
		 }


          // Every column from the "Col" table is prefixed with tblKolliInhal, so names also
          // present in the joined tblKolli stay unambiguous. Example: columns ID_KolIn and
          // Scanr_ID give "Select tblKolliInhal.ID_KolIn, tblKolliInhal.Scanr_ID".
          sqlQry = "Select tblKolliInhal." + string.Join(", tblKolliInhal.", lCol);
          
          //Spezialfall: 
         sqlQry += " , tblKolli.KolliNr ";

         
         // KolliNr comes from the left outer join below, so rows without a matching tblKolli still
         // appear, with KolliNr as NULL.
         sqlQry += " from tblKolliInhal ";

         //spezielle Joins! (Grunddaten sollten nach Möglicheit in tblKolliInhal schon vorhanden sein!)
         sqlQry += " left outer join tblKolli on ID_Kolli = Kolli_ID ";
         
         
         // The filter inserts the placeholder name, not a value; the caller has to bind a
         // parameter named @AufGwID before running the query.
         if (addAufGwWhere) sqlQry += " where AufGw_ID = " + eeAufGwPlaceholder;

         return sqlQry;
	  }
	   
      /// <summary> Gibt den SqlQuery für diese Tabelle passend zu kOpt zurück.
      /// Hier wird keine Definition für einen Select bereitgestellt sondern im Anschluss ein Insert, Update, Delete erzeugt.
      /// (Wenn dort bereits Script-Methode enthalten ist, wird script verwendet). Hier liegt die Definition wo nur die Tabelle angezeigt werden soll.
      /// </summary> 
      public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
	  {
          string sqlQry = "";
         DataSet td = fktGetTableDef();
		 List<string> lCol = new List<string>() { "*" };

		//generelle Columns aus dem Dataset new zClassDsEmptyTableDef()
		 if (td.Tables.Contains("Col"))
		 {
			  lCol = new List<string>();
            for (int r = 0; r < td.Tables["Col"].Rows.Count; r++)
			{
             string cn = td.Tables["Col"].Rows[r]["ColumnName"].ToString();
				if (!lCol.Contains(cn)) lCol.Add(cn);
			}
		 }


          // Produces the same statement as fktGetSqlQuery, including the join and the optional
          // AufGw_ID filter.
          sqlQry = "Select tblKolliInhal." + string.Join(", tblKolliInhal.", lCol);
          
          //Spezialfall: 
         sqlQry += " , tblKolli.KolliNr ";

         
         sqlQry += " from tblKolliInhal ";

         //spezielle Joins! (Grunddaten sollten nach Möglicheit in tblKolliInhal schon vorhanden sein!)
         sqlQry += " left outer join tblKolli on ID_Kolli = Kolli_ID ";
         
         
         if (addAufGwWhere) sqlQry += " where AufGw_ID = " + eeAufGwPlaceholder;

         return sqlQry;
	  }
	 
	  /// <summary>
	  /// Tables named in the "Ref" rows of fktGetTableDef; per the comment there, every referenced
	  /// table should be listed here.
	  /// </summary>
	  public static List<string> eeListReferenceTables = new List<string>()
	  {
        "tblKolli",
		"tblScanr",
		"tblPerso",
		"tblEinTe"
	  };
      public static string eeAufGwPlaceholder        = "@AufGwID";
      public static string eeTableNameUserDescription = "Kolliinhalt";  //NULL, dann wird dieTableName verwendet. Ist das selbe wie in KWIQ4H unter Verwaltung=>Erfassungstabellen=>TableName sowie KWIQ4H=>Kopfdaten=>Driverdaten
	  public static string eeColumnDefinition        = null; // [ { columnname:'ColumnName name in database',  isExpand: false/true, userdescription:'wird in KWIQ4H im Autoform verwendet',...}, {..}...]

      /// <summary> Gibt die Definition der Tabelle für Sql Create Table. ACHTUNG: Kommt "AutoInc": 1 in die defintion wird DefaultValue ignoriert.   
      /// setzt sich aus generellen Columns für die Mobile Erfassung und speziellen Columns der Tabelle zusammen bzw. mergt die generellen und speziellen Columns 
      /// AutoInit: {"ColumnName":"ID_SCH_Detail_Input","Identifier":1,"Step":1})  
      /// </summary>
		public static DataSet fktGetTableDef()
		{
			DataRow dr;
			// zuerst der Inhalt von der Tabelle "Traduction.dsEmptyTableDef_CH"
			DataSet tdef = new zClassDsEmptyTableDef();



			//hier Column Definitons aus tblTables
			DataRow drTab = tdef.Tables["Tab"].NewRow();
			drTab["TableName"]		= "tblKolliInhal";
			tdef.Tables["Tab"].Rows.Add(drTab);


			//
			//Hier werden alle Spalten aufgelistet, die auch hier in der Tabelle verwaltet werden sollen.
			//
			//hier Column Definitons aus tblColumns
			//einige Modellspaltennamen enher notieren ==> diese werden auch von allgemeinen Methoden die Im Core Projekt vorhanden sind in sellaria.istcolumn, sellaria.istcolumnreference verwendet.


			dr = tdef.Tables["Col"].NewRow();
			// Surrogate key counting up in steps of 1 from 800000000. According to the summary, a
			// DefaultValue set next to AutoInc is ignored.
			dr["ColumnName"]	= "ID_KolIn";
			dr["isPK"]			= "True";
			dr["PKname"]		= "PK_tblKolliInhal";
			dr["ColumnType"]	= "INT";
			// drTab["ID_Tables"] is read from the new "Tab" row; whatever value that row holds is
			// copied into every column and reference row.
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 10;
			dr["isNullable"]	= "False";
			dr["AutoIncStart"]	= 800000000;
			dr["AutoInc"]		= 1;
			tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			// Scanr_ID, Perso_ID and ID_KolIn share PKname PK_tblKolliInhal, so together they form
			// one composite primary key.
			dr["ColumnName"]	= "Scanr_ID";
			dr["isPK"]			= "True";
			dr["PKname"]		= "PK_tblKolliInhal";
			dr["ColumnType"]	= "INT";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 10;
			dr["isNullable"]	= "False";
			tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "Perso_ID";
			dr["isPK"]			= "True";
			dr["PKname"]		= "PK_tblKolliInhal";
			dr["ColumnType"]	= "INT";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 10;
			dr["isNullable"]	= "False";
			tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			// Kolli_ID is a UNIQUEIDENTIFIER because it must match the type of tblKolli.ID_Kolli,
			// which it references.
			dr["ColumnName"]	= "Kolli_ID";
			dr["ColumnType"]	= "UNIQUEIDENTIFIER";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 0;
			dr["isNullable"]	= "False";
			tdef.Tables["Col"].Rows.Add(dr);

            dr = tdef.Tables["Col"].NewRow();
            dr["ColumnName"]    = "EinTe_ID";
            dr["ColumnType"]    = "INT";
            dr["Tables_ID"]     = drTab["ID_Tables"];
            dr["ColumnLength"]  = 10;
            dr["isNullable"]    = "False";
            tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "ZeitwertAdd";
			dr["ColumnType"]	= "SMALLDATETIME";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 0;
			dr["isNullable"]	= "False";
			tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "ZeitwertDel";
			dr["ColumnType"]	= "SMALLDATETIME";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 0;
			dr["isNullable"]	= "True";
			tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]			= "rowguid";
			dr["ColumnType"]			= "UNIQUEIDENTIFIER";
			dr["Tables_ID"]				= drTab["ID_Tables"];
			dr["ColumnLength"]			= 0;
			dr["isNullable"]			= "False";
			// newsequentialid() lets the server fill rowguid on insert, so callers never supply
			// it.
			dr["DefaultValue"]			= "(newsequentialid())";
			tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "ZeitwertCheck";
			dr["ColumnType"]	= "SMALLDATETIME";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 0;
			dr["isNullable"]	= "True";
			tdef.Tables["Col"].Rows.Add(dr);


			//hier spezielle Column Definitons aus tblColumns_NN
			//Achtung: wenn hier auf andere Tabelle verlinkt wird, sollten diese anderen Tabellen im eeListReferenceTables vorhanden sein.
			dr = tdef.Tables["Ref"].NewRow();
			dr["Tables_ID"]			= drTab["ID_Tables"];
			dr["ConstraintName"]	= "FK_tblKolliInhal_tblKolli";
			dr["ColumnName"]		= "Kolli_ID";
			dr["RefTableName"]		= "tblKolli";
			dr["RefColumnName"]		= "ID_Kolli";
			tdef.Tables["Ref"].Rows.Add(dr);

			dr = tdef.Tables["Ref"].NewRow();
			dr["Tables_ID"]			= drTab["ID_Tables"];
			dr["ConstraintName"]	= "FK_tblKolliInhal_tblScanr";
			dr["ColumnName"]		= "Scanr_ID";
			dr["RefTableName"]		= "tblScanr";
			dr["RefColumnName"]		= "ID_Scanr";
			tdef.Tables["Ref"].Rows.Add(dr);

			dr = tdef.Tables["Ref"].NewRow();
			dr["Tables_ID"]			= drTab["ID_Tables"];
			dr["ConstraintName"]	= "FK_tblKolliInhal_tblPerso";
			dr["ColumnName"]		= "Perso_ID";
			dr["RefTableName"]		= "tblPerso";
			dr["RefColumnName"]		= "ID_Perso";
			tdef.Tables["Ref"].Rows.Add(dr);

            dr = tdef.Tables["Ref"].NewRow();
            dr["Tables_ID"]         = drTab["ID_Tables"];
            dr["ConstraintName"]    = "FK_tblKolliInhal_tblEinTe";
            dr["ColumnName"]        = "EinTe_ID";
            dr["RefTableName"]      = "tblEinTe";
            dr["RefColumnName"]     = "ID_EinTe";
            tdef.Tables["Ref"].Rows.Add(dr);

			return tdef;
		}
   }
}
