using System;  
using System.Collections.Generic;
using System.Data;   

namespace renviNo
{
   /// <summary>
   /// Static table description for storage classes, with no foreign keys and no AufGw_ID filter.
   /// </summary>
   public static class chk_tblLagerKlasse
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


          sqlQry = "Select tblLagerKlasse." + string.Join(", tblLagerKlasse.", lCol);
          
          //Spezialfall: 
          sqlQry += "";

                   
          sqlQry += " from tblLagerKlasse ";
	      

		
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


          sqlQry = "Select tblLagerKlasse." + string.Join(", tblLagerKlasse.", lCol);
          
          //Spezialfall: 
          sqlQry += "";

         
          sqlQry += " from tblLagerKlasse ";

		
         return sqlQry;
	  }
	 
	  /// <summary>
	  /// Holds one empty entry, not an empty list, even though no references are defined.
	  /// </summary>
	  public static List<string> eeListReferenceTables = new List<string>()
	  {
		""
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
			drTab["TableName"]		= "tblLagerKlasse";
			tdef.Tables["Tab"].Rows.Add(drTab);


			//
			//Hier werden alle Spalten aufgelistet, die auch hier in der Tabelle verwaltet werden sollen.
			//
			//hier Column Definitons aus tblColumns
			//einige Modellspaltennamen enher notieren ==> diese werden auch von allgemeinen Methoden die Im Core Projekt vorhanden sind in sellaria.istcolumn, sellaria.istcolumnreference verwendet.


			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "ID_LagKl";
			// Unlike the other tables, "TRUE" and "FALSE" are written in capitals; whoever
			// evaluates these strings has to compare them without regard to case.
			dr["isPK"]			= "TRUE";
			dr["PKname"]		= "PK_tblLagerKlasse";
			dr["ColumnType"]	= "INT";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 10;
			dr["isNullable"]	= "FALSE";
			// AutoIncStart is 1, so the keys here do not start in a high number range as in the
			// other tables.
			dr["AutoIncStart"]	= 1;
			dr["AutoInc"]		= 1;
            tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "Nummer";
			dr["ColumnType"]	= "VARCHAR";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 50;
			dr["isNullable"]	= "TRUE";
			tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "Bezeichnung";
			dr["ColumnType"]	= "VARCHAR";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			// ColumnLength -1 is the value that stands for VARCHAR(MAX), an unlimited length, when
			// the table is created.
			dr["ColumnLength"]	= -1;
			dr["isNullable"]	= "TRUE";
			tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]			= "rowguid";
			dr["ColumnType"]			= "UNIQUEIDENTIFIER";
			dr["Tables_ID"]				= drTab["ID_Tables"];
			dr["ColumnLength"]			= 0;
			dr["isNullable"]			= "False";
			dr["DefaultValue"]			= "(newsequentialid())";
			tdef.Tables["Col"].Rows.Add(dr);

 

			return tdef;
		}
   }
}
