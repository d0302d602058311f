/*
 * Describes tblDataCheckReslt in memory and builds SELECT text for it. fktGetTableDef returns a
 * new definition DataSet with one Tab row, five Col rows and two Ref rows. Both query builders
 * rebuild it on each call to take its column names. Both return the same plain select over the
 * whole table, with no WHERE clause and no ORDER BY; the column list holds no AufGw_ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblDataCheckReslt
    {
        /// <summary>
        /// Tables this one refers to. Both appear as RefTableName in fktGetTableDef: tblDataCheck
        /// through DaChk_ID and tblMailMsges through MaMsg_ID.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
						"tblMailMsges"
			,"tblDataCheck"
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

            string retVal ="";
            DataSet dstTabdef = fktGetTableDef();
			
            // The column list starts as "*" and is replaced by the distinct Col names in insertion
            // order, since fktGetTableDef always writes a Col table.
            List<string> cols = new List<string> { "*" };
            if (dstTabdef.Tables.Contains("Col"))
            {
                cols = new List<string>() ;
                for (int i = 0; i < dstTabdef.Tables["Col"].Rows.Count; i++)
                {
                    string fldName = dstTabdef.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!cols.Contains(fldName))
                    {
                        cols.Add(fldName);

                    }
                }
            }
            // With the five Col rows this gives "Select tblDataCheckReslt.ID_DChR,
            // tblDataCheckReslt.DaChk_ID, tblDataCheckReslt.Zeitwert, tblDataCheckReslt.Ergebnis,
            // tblDataCheckReslt.MaMsg_ID from tblDataCheckReslt ".
            retVal = "Select tblDataCheckReslt." + string.Join(", tblDataCheckReslt.", cols);

              retVal  = retVal  + " from tblDataCheckReslt ";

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
            // Builds the same text as fktGetSqlQuery.
            retVal = "Select tblDataCheckReslt." + string.Join(", tblDataCheckReslt.", cols);
 
            retVal = retVal + " from tblDataCheckReslt ";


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
			dr["TableName"] =  "tblDataCheckReslt" ;
            dstTabDef.Tables["Tab"].Rows.Add(dr);
    

			// Primary key numbered from 1 with step 1, so the first rows get 1, 2 and 3.
			var drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "ID_DChR";
			drCol["isPK"] = "TRUE";
			drCol["PKname"] = "PK_tblDataCheckReslt";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "FALSE";
			drCol["AutoIncStart"] = 1;
			drCol["AutoInc"] = 1;
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			// DaChk_ID is not nullable, so each result row must name its check. The second Ref row
			// points this column at ID_DaChk in tblDataCheck.
			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "DaChk_ID";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "FALSE";
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "Zeitwert";
			drCol["ColumnType"] =  "SMALLDATETIME";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  0;
			drCol["isNullable"] =  "FALSE";
            dstTabDef.Tables["Col"].Rows.Add(drCol);


			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "Ergebnis";
			drCol["ColumnType"] =  "VARCHAR";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  0;
			drCol["isNullable"] =  "TRUE";
            dstTabDef.Tables["Col"].Rows.Add(drCol);


			// MaMsg_ID is nullable, so a result row need not link to a row of tblMailMsges.
			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "MaMsg_ID";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  0;
			drCol["isNullable"] =  "TRUE";
            dstTabDef.Tables["Col"].Rows.Add(drCol);




			// Both Ref rows carry the Tables_ID of the Tab row, which ties them to this table
			// within the definition.
			var drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblMailMsges_tblDataCheckReslt";
			drRef["ColumnName"] = "MaMsg_ID";
			drRef["RefTableName"] = "tblMailMsges";
			drRef["RefColumnName"] = "ID_MaMsg";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);

			drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblDataCheck_tblDataCheckReslt";
			drRef["ColumnName"] = "DaChk_ID";
			drRef["RefTableName"] = "tblDataCheck";
			drRef["RefColumnName"] = "ID_DaChk";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);



            return dstTabDef;
	}

     }
}
