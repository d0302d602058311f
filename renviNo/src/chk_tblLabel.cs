using System;  
using System.Collections.Generic;
using System.Data;   

namespace renviNo
{
   /// <summary>
   /// Static table description for tblLabel with no references; neither query uses an AufGw_ID
   /// filter.
   /// </summary>
   public static class chk_tblLabel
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


          sqlQry = "Select tblLabel." + string.Join(", tblLabel.", lCol);
          
          //Spezialfall: 
          sqlQry += " , REPLACE(SUBSTRING([Text],1,(CHARINDEX('.',[Text]))),'.','') as TextTyp ";

         
         // addAufGwWhere has no effect here, since tblLabel has no AufGw_ID column.
         sqlQry += " from tblLabel ";

		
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


          // Unlike fktGetSqlQuery, this select leaves out the computed TextTyp column.
          sqlQry = "Select tblLabel." + string.Join(", tblLabel.", lCol);
          
          //Spezialfall: 
          sqlQry += "";

         
         sqlQry += " from tblLabel ";

		
         return sqlQry;
	  }
	 
	  /// <summary>
	  /// Holds one empty entry instead of being an empty list, so anyone reading it sees one item
	  /// whose name is empty.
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
			drTab["TableName"]		= "tblLabel";
			tdef.Tables["Tab"].Rows.Add(drTab);


			//
			//Hier werden alle Spalten aufgelistet, die auch hier in der Tabelle verwaltet werden sollen.
			//
			//hier Column Definitons aus tblColumns
			//einige Modellspaltennamen enher notieren ==> diese werden auch von allgemeinen Methoden die Im Core Projekt vorhanden sind in sellaria.istcolumn, sellaria.istcolumnreference verwendet.


			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "ID_Label";
			dr["isPK"]			= "True";
			dr["PKname"]		= "PK_tblLabel";
			dr["ColumnType"]	= "INT";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 10;
			dr["isNullable"]	= "False";
			// Keys count up in steps of 1 from 610000000.
			dr["AutoIncStart"]	= 610000000;
			dr["AutoInc"]		= 1;
			tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "Text";
			dr["ColumnType"]	= "VARCHAR";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			// Text is limited to 2000 characters; the TextTyp expression reads its prefix.
			dr["ColumnLength"]	= 2000;
			dr["isNullable"]	= "True";
			tdef.Tables["Col"].Rows.Add(dr);



			return tdef;
		}
   }
}
