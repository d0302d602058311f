using System;  
using System.Collections.Generic;
using System.Data;   

namespace renviNo
{
   /// <summary>
   /// Static table description for tblLager, which references tblLaKat and tblFirma. Neither query
   /// filters by AufGw_ID.
   /// </summary>
   public static class chk_tblLager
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
			  lCol = new List<string>();
            for (int r = 0; r < td.Tables["Col"].Rows.Count; r++)
			{
             string cn = td.Tables["Col"].Rows[r]["ColumnName"].ToString();
				if (!lCol.Contains(cn)) lCol.Add(cn);
			}
		 }


          // Both query methods produce the same statement without joins, so the parameters are not
          // used.
          sqlQry = "Select tblLager." + string.Join(", tblLager.", lCol);
          
          //Spezialfall: 
          sqlQry += "";

         
         sqlQry += " from tblLager ";

		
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


          sqlQry = "Select tblLager." + string.Join(", tblLager.", lCol);
          
          //Spezialfall: 
          sqlQry += "";

         
         sqlQry += " from tblLager ";

		
         return sqlQry;
	  }
	 
	  /// <summary>
	  /// Matches the two "Ref" rows defined in fktGetTableDef.
	  /// </summary>
	  public static List<string> eeListReferenceTables = new List<string>()
	  {
        "tblLaKat",
        "tblFirma"
	  };
      public static string eeAufGwPlaceholder        = "@AufGwID";
      public static string eeTableNameUserDescription = null; //NULL, dann wird dieTableName verwendet. Ist das selbe wie in KWIQ4H unter Verwaltung=>Erfassungstabellen=>TableName sowie KWIQ4H=>Kopfdaten=>Driverdaten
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
			drTab["TableName"]		= "tblLager";
			tdef.Tables["Tab"].Rows.Add(drTab);


			//
			//Hier werden alle Spalten aufgelistet, die auch hier in der Tabelle verwaltet werden sollen.
			//
			//hier Column Definitons aus tblColumns
			//einige Modellspaltennamen enher notieren ==> diese werden auch von allgemeinen Methoden die Im Core Projekt vorhanden sind in sellaria.istcolumn, sellaria.istcolumnreference verwendet.


			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "ID_Lager";
			dr["isPK"]			= "True";
			dr["PKname"]		= "PK_tblLager";
			dr["ColumnType"]	= "INT";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 10;
			dr["isNullable"]	= "False";
			// Keys count up in steps of 1 from 110000000.
			dr["AutoIncStart"]	= 110000000;
			dr["AutoInc"]		= 1;
			tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			// Firma_ID is nullable, so a storage location can exist without a company; the FK only
			// checks values that are set.
			dr["ColumnName"]	= "Firma_ID";
			dr["ColumnType"]	= "INT";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 10;
			dr["isNullable"]	= "True";
			tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "Bezeichnung";
			dr["ColumnType"]	= "VARCHAR";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 50;
			dr["isNullable"]	= "True";
			tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]			= "rowguid";
			dr["ColumnType"]			= "UNIQUEIDENTIFIER";
			dr["Tables_ID"]				= drTab["ID_Tables"];
			dr["ColumnLength"]			= 0;
			dr["isNullable"]			= "False";
			dr["DefaultValue"]			= "(newsequentialid())";
			tdef.Tables["Col"].Rows.Add(dr);

 			dr = tdef.Tables["Col"].NewRow();
			// The column name contains an umlaut, so database collation and client encoding must
			// handle it for the select to resolve.
			dr["ColumnName"]	= "Ladeplätze";
			// TINYINT limits the count to the range 0 to 255.
			dr["ColumnType"]	= "TINYINT";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 0;
			dr["isNullable"]	= "True";
			tdef.Tables["Col"].Rows.Add(dr);


 			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "LaKat_ID";
			dr["ColumnType"]	= "INT";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 10;
			dr["isNullable"]	= "True";
			tdef.Tables["Col"].Rows.Add(dr);


 			dr = tdef.Tables["Col"].NewRow();
			// Like Ladeplätze, this name contains an umlaut and is used as is in the generated
			// select.
			dr["ColumnName"]	= "Nutzfläche";
			dr["ColumnType"]	= "FLOAT";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 0;
			dr["isNullable"]	= "True";
			tdef.Tables["Col"].Rows.Add(dr);

 			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "SollTonnage";
			dr["ColumnType"]	= "FLOAT";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 0;
			dr["isNullable"]	= "True";
			tdef.Tables["Col"].Rows.Add(dr);



			//hier spezielle Column Definitons aus tblColumns_NN
			dr = tdef.Tables["Ref"].NewRow();
			dr["Tables_ID"]			= drTab["ID_Tables"];
			dr["ConstraintName"]	= "FK_tblLager_tblLaKat";
			dr["ColumnName"]		= "LaKat_ID";
			dr["RefTableName"]		= "tblLaKat";
			dr["RefColumnName"]		= "ID_LaKat";
			tdef.Tables["Ref"].Rows.Add(dr);
				
			dr = tdef.Tables["Ref"].NewRow();
			dr["Tables_ID"]			= drTab["ID_Tables"];
			// The constraint name follows a different pattern from the others; it must match the
			// name in the database if the constraint is looked up by name.
			dr["ConstraintName"]	= "FK__tblLager__Firma";
			dr["ColumnName"]		= "Firma_ID";
			dr["RefTableName"]		= "tblFirma";
			dr["RefColumnName"]		= "ID_Firma";
			tdef.Tables["Ref"].Rows.Add(dr);


			return tdef;
		}
   }
}
