/*
 * Describes tblDataCheck in memory and builds SELECT text for it from that description.
 * fktGetTableDef returns a new definition DataSet with one Tab row, seven Col rows and two Ref
 * rows. Both query builders rebuild it on each call and list its column names, each prefixed with
 * tblDataCheck. fktGetSqlQuery can restrict rows by the @AufGwID parameter, while
 * fktGetAlternateSqlQuery returns the whole table; neither sorts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblDataCheck
    {
        /// <summary>
        /// Tables that tblDataCheck references. Both names reappear as RefTableName in
        /// fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
						"tblPerso"
			,"tblAuftrGwerk"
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
			
            // The "*" fallback is replaced as soon as a Col table exists, and fktGetTableDef
            // always fills one. Duplicate names are dropped and the order in which rows were added
            // is kept.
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
            // For the seven Col rows this yields "Select tblDataCheck.ID_DaChk,
            // tblDataCheck.AufGw_ID, ..., tblDataCheck.Perso_ID from tblDataCheck ".
            retVal = "Select tblDataCheck." + string.Join(", tblDataCheck.", cols);

              retVal  = retVal  + " from tblDataCheck ";
            // The filter ends with a trailing space, and the caller must bind @AufGwID. No ORDER
            // BY follows, so row order is left to the database.
            if (addAufGwWhere)
            {
                retVal = retVal + " where tblDataCheck.AufGw_ID = " + eeAufGwPlaceholder + " ";
            }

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
            // Same select list as fktGetSqlQuery, never with a WHERE clause.
            retVal = "Select tblDataCheck." + string.Join(", tblDataCheck.", cols);
 
            retVal = retVal + " from tblDataCheck ";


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
			dr["TableName"] =  "tblDataCheck" ;
            dstTabDef.Tables["Tab"].Rows.Add(dr);
    

			// Primary key numbered from 1 in steps of 1. Flags in this definition use the
			// upper-case texts "TRUE" and "FALSE", while tblCuben and tblDatei use "True" and
			// "False".
			var drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "ID_DaChk";
			drCol["isPK"] = "TRUE";
			drCol["PKname"] = "PK_tblDataCheck";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "FALSE";
			drCol["AutoIncStart"] = 1;
			drCol["AutoInc"] = 1;
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			// AufGw_ID is declared not nullable, and the second Ref row ties it to ID_AufGw in
			// tblAuftrGwerk. The WHERE clause of fktGetSqlQuery filters on this column.
			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "AufGw_ID";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "FALSE";
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "DataChkTyp";
			drCol["ColumnType"] =  "VARCHAR";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "FALSE";
            dstTabDef.Tables["Col"].Rows.Add(drCol);


			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "Daten_ID";
			drCol["ColumnType"] =  "VARCHAR";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  0;
			drCol["isNullable"] =  "FALSE";
            dstTabDef.Tables["Col"].Rows.Add(drCol);


			// InBearbeitung is the only nullable column in this definition; every other column is
			// written with isNullable "FALSE".
			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "InBearbeitung";
			drCol["ColumnType"] =  "SMALLDATETIME";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  0;
			drCol["isNullable"] =  "TRUE";
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "Datum";
			drCol["ColumnType"] =  "SMALLDATETIME";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  0;
			drCol["isNullable"] =  "FALSE";
            dstTabDef.Tables["Col"].Rows.Add(drCol);

			drCol = dstTabDef.Tables["Col"].NewRow()  ;
			drCol["ColumnName"] = "Perso_ID";
			drCol["ColumnType"] =  "INT";
			drCol["Tables_ID"] =  dr["ID_Tables"] ;
			drCol["ColumnLength"] =  10;
			drCol["isNullable"] =  "FALSE";
            dstTabDef.Tables["Col"].Rows.Add(drCol);




			// Perso_ID points to ID_Perso in tblPerso. The constraint name lists the referenced
			// table first.
			var drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblPerso_tblDataCheck";
			drRef["ColumnName"] = "Perso_ID";
			drRef["RefTableName"] = "tblPerso";
			drRef["RefColumnName"] = "ID_Perso";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);

			drRef = dstTabDef.Tables["Ref"].NewRow()  ;
			drRef["Tables_ID"] = dr["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblAuftrGwerk_tblDataCheck";
			drRef["ColumnName"] = "AufGw_ID";
			drRef["RefTableName"] = "tblAuftrGwerk";
			drRef["RefColumnName"] = "ID_AufGw";

            dstTabDef.Tables["Ref"].Rows.Add(drRef);



            return dstTabDef;
	}

     }
}
