/*
 * Describes tblDatei in memory and builds SELECT text for it. fktGetTableDef returns a new
 * definition DataSet with one Tab row, six Col rows and two Ref rows. Both query builders rebuild
 * it on each call to list its column names. fktGetSqlQuery picks its WHERE clause from the
 * DataIdTyp of the optional sqlQueryParameter: a listed type filters DvCon_ID through @InDvConID,
 * and otherwise addAufGwWhere decides whether to filter by @AufGwID. fktGetAlternateSqlQuery
 * returns the whole table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
   public static class chk_tblDatei
   {

       /// <summary>
       /// Both names appear as RefTableName in fktGetTableDef.
       /// </summary>
       public static List<string> eeListReferenceTables = new List<string>() {
                        "tblAuftrGwerk"
			,"tblDvCon"
		};							
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;		
		public static string eeColumnDefinition = null;


        /// <summary>
        /// 	 Liefert fertigen SQL-String, der mindestens eine Spalte liefert
	    /// 	
	    /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
       {
           string retVal = "";
           string DataIdTyp = null;

           // Without a param, DataIdTyp stays null. That fails the list check below and leads to
           // the AufGw_ID branch.
           if (param != null)
            {
              DataIdTyp = param.DataIdTyp;
            }

            // Only DataIdTyp values in this list switch the filter; its one entry is
            // "pastLoadCon".
            var eeListAllowedDataIdTyp = new  List<string>() {
                  "pastLoadCon"  } ;

            DataSet dstTabdef = fktGetTableDef();
			
            List<string> cols = new List<string> { "*" };
            if (dstTabdef.Tables.Contains("Col"))
            {
                cols = new List<string>() ;
                for (int i = 0; i < dstTabdef.Tables["Col"].Rows.Count; i++)
                {
                    string fldName = dstTabdef.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!cols.Contains(fldName)) 
                    {
                        cols.Add( fldName);
                      
                    }
                }
            }
            retVal = "Select tblDatei." + string.Join(", tblDatei.", cols);

            retVal  = retVal  + " from tblDatei ";
      
         
			    // A listed type takes precedence over addAufGwWhere. With DataIdTyp "pastLoadCon"
			    // and addAufGwWhere true, the result ends in " where DvCon_ID in (@InDvConID) "
			    // and has no AufGw_ID filter. A null or unlisted type such as "xyz" falls through
			    // to the else branch, which filters only when addAufGwWhere is true.
			    if ((! (DataIdTyp == "")) && (eeListAllowedDataIdTyp.Contains(DataIdTyp)))
			    
			    {
				     
				    if (DataIdTyp == "pastLoadCon")
				     
				    {
					    // The caller must bind @InDvConID. The column needs no prefix because
					    // tblDatei is the only table in the FROM clause.
					    retVal = retVal+" where DvCon_ID in (@InDvConID) ";
				    }
				     
			    }
			     
			    else if (addAufGwWhere)
				
				    retVal = retVal + " where AufGw_ID = " + eeAufGwPlaceholder;
			

		    return retVal;
	    }
	
	
	
	    /// <summary>
	    /// 	 Liefert fertigen SQL-String, der mindestens eine Spalte liefert
	    /// 	
	    /// </summary>
	    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true , sqlQueryParameter param = null)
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
            // Same select list as fktGetSqlQuery, but never filtered.
            retVal = "Select tblDatei." + string.Join(", tblDatei.", cols);
 
            retVal = retVal + " from tblDatei ";


            return retVal;
        }
		
		/// <summary>
		/// 	Liefert eine Tabellendefinition unabhängig vom Pfad-Verzeiss der TableDef.xml.
		/// 	
		/// </summary>
		public static DataSet fktGetTableDef()
		{
            var dstTabDef = new zClassDsEmptyTableDef();

			var dr = dstTabDef.Tables["Tab"].NewRow();
			dr["TableName"] =  "tblDatei" ;
            dstTabDef.Tables["Tab"].Rows.Add(dr);
    

			// The primary key is a UNIQUEIDENTIFIER that defaults to newid(). It carries no
			// AutoIncStart or AutoInc values, unlike the INT keys in the other definitions.
			var drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "ID_Datei";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblDatei";
			drCol["ColumnType"] =  "UNIQUEIDENTIFIER";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  0;
			drCol["isNullable"] =  "False";
			drCol["DefaultValue"] =  "(newid())";
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "Bemerkung";
			drCol["ColumnType"] =  "VARCHAR";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  500;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			// AufGw_ID is declared not nullable. It is the column used by the @AufGwID filter and
			// by the first Ref row.
			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "AufGw_ID";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "False";
            dstTabDef.Tables["Col"].Rows.Add(drCol);


			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "WeSta_ID_Datei";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);


			// DvCon_ID is a nullable UNIQUEIDENTIFIER and is the column the pastLoadCon filter
			// tests. The second Ref row points it at ID_DvCon in tblDvCon.
			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "DvCon_ID";
			drCol["ColumnType"] =  "UNIQUEIDENTIFIER";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  0;
			drCol["isNullable"] =  "True";
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			// rowguid defaults to newsequentialid(), a separate value from the newid() key above.
			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "rowguid";
			drCol["ColumnType"] =  "UNIQUEIDENTIFIER";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  0;
			drCol["isNullable"] =  "False";
			drCol["DefaultValue"] =  "(newsequentialid())";
            dstTabDef.Tables["Col"].Rows.Add(drCol);



			var drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblDatei_tblAuftrGwerk";
			drRef["ColumnName"] = "AufGw_ID";
			drRef["RefTableName"] = "tblAuftrGwerk";
			drRef["RefColumnName"] = "ID_AufGw";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);


			drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblDatei_tblDvCon";
			drRef["ColumnName"] = "DvCon_ID";
			drRef["RefTableName"] = "tblDvCon";
			drRef["RefColumnName"] = "ID_DvCon";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);



            return dstTabDef;
	}
		
   }
}
