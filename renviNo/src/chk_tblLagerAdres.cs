using System;  
using System.Collections.Generic;
using System.Data;   

namespace renviNo
{
   /// <summary>
   /// Link table between storage locations and addresses. Each pair Lager_ID/Adres_ID may appear
   /// only once.
   /// </summary>
   public static class chk_tblLagerAdres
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


          // No join and no filter; addAufGwWhere and param are not used by either method.
          sqlQry = "Select tblLagerAdres." + string.Join(", tblLagerAdres.", lCol);
          
          //Spezialfall: 
          sqlQry += "";

         
         sqlQry += " from tblLagerAdres ";

		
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


          sqlQry = "Select tblLagerAdres." + string.Join(", tblLagerAdres.", lCol);
          
          //Spezialfall: 
          sqlQry += "";

         
         sqlQry += " from tblLagerAdres ";

		
         return sqlQry;
	  }
	 
	  /// <summary>
	  /// Both referenced tables must exist before the FKs from the "Ref" rows can be created.
	  /// </summary>
	  public static List<string> eeListReferenceTables = new List<string>()
	  {
        "tblLager",
		"tblAdres"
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
			drTab["TableName"]		= "tblLagerAdres";
			tdef.Tables["Tab"].Rows.Add(drTab);


			//
			//Hier werden alle Spalten aufgelistet, die auch hier in der Tabelle verwaltet werden sollen.
			//
			//hier Column Definitons aus tblColumns
			//einige Modellspaltennamen enher notieren ==> diese werden auch von allgemeinen Methoden die Im Core Projekt vorhanden sind in sellaria.istcolumn, sellaria.istcolumnreference verwendet.


			dr = tdef.Tables["Col"].NewRow();
			// Adres_ID and Lager_ID share PK_tblLagerAdres; the composite key rules out duplicate
			// address assignments. There is no AutoInc here, so both values have to be supplied.
			dr["ColumnName"]	= "Adres_ID";
			dr["isPK"]			= "True";
			dr["PKname"]		= "PK_tblLagerAdres";
			dr["ColumnType"]	= "INT";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 10;
			dr["isNullable"]	= "False";
			tdef.Tables["Col"].Rows.Add(dr);

			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]	= "Lager_ID";
			dr["isPK"]			= "True";
			dr["PKname"]		= "PK_tblLagerAdres";
			dr["ColumnType"]	= "INT";
			dr["Tables_ID"]		= drTab["ID_Tables"];
			dr["ColumnLength"]	= 10;
			dr["isNullable"]	= "False";
			tdef.Tables["Col"].Rows.Add(dr);



			dr = tdef.Tables["Col"].NewRow();
			dr["ColumnName"]			= "rowguid";
			dr["ColumnType"]			= "UNIQUEIDENTIFIER";
			dr["Tables_ID"]				= drTab["ID_Tables"];
			dr["ColumnLength"]			= 0;
			dr["isNullable"]			= "False";
			dr["DefaultValue"]			= "(newsequentialid())";
			tdef.Tables["Col"].Rows.Add(dr);



			//hier spezielle Column Definitons aus tblColumns_NN
			dr = tdef.Tables["Ref"].NewRow();
			dr["Tables_ID"]			= drTab["ID_Tables"];
			dr["ConstraintName"]	= "FK_tblLagerAdres_tblLager";
			dr["ColumnName"]		= "Lager_ID";
			dr["RefTableName"]		= "tblLager";
			dr["RefColumnName"]		= "ID_Lager";
			tdef.Tables["Ref"].Rows.Add(dr);
				
			dr = tdef.Tables["Ref"].NewRow();
			dr["Tables_ID"]			= drTab["ID_Tables"];
			dr["ConstraintName"]	= "FK_tblLagerAdres_tblAdres";
			dr["ColumnName"]		= "Adres_ID";
			dr["RefTableName"]		= "tblAdres";
			dr["RefColumnName"]		= "ID_Adres";
			tdef.Tables["Ref"].Rows.Add(dr);

			return tdef;
		}
   }
}
