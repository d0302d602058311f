/*
 * Describes tblPrMed as a DataSet of table, column and foreign-key rows, and builds a select over
 * its columns. fktGetTableDef creates one Tab row and links the five Col rows and two Ref rows to
 * it through ID_Tables. The two query methods each call fktGetTableDef on every call and join the
 * ColumnName values in row order. Column order in the select therefore follows the order in which
 * the Col rows are added below.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Principal;

namespace renviNo
{
    /// <summary>
    /// Schema description for tblPrMed, with foreign keys to tblPrMat and tblDraftPrfil.
    /// </summary>
    public static class chk_tblPrMed
    {
        /// <summary>
        /// Select over all five defined columns; the parameters are not used.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sqlQuery = "";

            DataSet ds = fktGetTableDef();
            // The list falls back to "*" only if the definition lacks a Col table. Otherwise it
            // holds each distinct ColumnName in the order the rows were added.
            List<string> columns = new List<string> {"*"};
            if (ds.Tables.Contains("Col")) {
                columns = new List<string>();
                for (int i = 0; i<ds.Tables["Col"].Rows.Count; i++)
                {
                    string column = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(column)) columns.Add(column);
                }
            }

            // With the rows defined here, this yields "Select tblPrMed.ID_PrMed, tblPrMed.Dicke,
            // tblPrMed.PrMat_ID, tblPrMed.DrfPr_ID, tblPrMed.Farbe from tblPrMed ", ending in a
            // space.
            sqlQuery = "Select tblPrMed."+string.Join(", tblPrMed.", columns)+"";
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPrMed ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }

        /// <summary>
        /// Same output as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sqlQuery = "";
            // A new DataSet is built on each call, so nothing carries over from fktGetSqlQuery.
            DataSet ds = fktGetTableDef();
            List<string> columns = new List<string> {"*"};
            if (ds.Tables.Contains("Col")) {
                columns = new List<string>();
                for (int i = 0; i<ds.Tables["Col"].Rows.Count; i++)
                {
                    string column = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(column)) columns.Add(column);
                }
            }
            sqlQuery = "Select tblPrMed."+string.Join(", tblPrMed.", columns)+"";
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPrMed ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }
        
        /// <summary>
        /// Lists the targets of both Ref rows below.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() {"tblDraftPrfil","tblPrMat"};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
	    public static string eeColumnDefinition = null;
	    
        public static DataSet fktGetTableDef()
	    {
		    DataSet ds = new zClassDsEmptyTableDef();
		    DataRow drTab = ds.Tables["Tab"].NewRow();
		    drTab["TableName"] = "tblPrMed";
		    // The Tab row must be in its table before its ID_Tables value is copied into the
		    // column and reference rows below.
		    ds.Tables["Tab"].Rows.Add(drTab);
		    DataRow drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "ID_PrMed";
					    			drCol["isPK"] = "True";
				    			drCol["PKname"] = "PK_tblPrMed";
				    		drCol["ColumnType"] = "INT";
			// Copying ID_Tables links this column row to the single Tab row.
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			// Identity start is 108000000 with step 1, so the first row is 108000000.
			drCol["AutoIncStart"] = 108000000;
			drCol["AutoInc"] = 1;
			
		// drCol is reused for the next column, so each row must be added before NewRow reassigns
		// the variable; otherwise the filled row would be lost.
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "Dicke";
				    			    				    		// Dicke is stored as VARCHAR(50), not as a number.
				    			    				    		drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 50;
			drCol["isNullable"] = "False";
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    // Required reference to tblPrMat.ID_PrMat; a row can only be stored once the material
		    // exists.
		    drCol["ColumnName"] = "PrMat_ID";
				    			    				    		drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    // Also required, referring to tblDraftPrfil.ID_DrfPr.
		    drCol["ColumnName"] = "DrfPr_ID";
				    			    				    		drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "Farbe";
				    			    				    		drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 50;
			// Farbe is the only nullable column in this table; every other column requires a
			// value.
			drCol["isNullable"] = "True";
			
		ds.Tables["Col"].Rows.Add(drCol);
	
		    // The Ref rows are added with DrfPr_ID first, independent of the order of the Col
		    // rows. Each one names the constraint, the local column and the referenced table and
		    // column.
		    DataRow drRef = ds.Tables["Ref"].NewRow();
		    drRef["Tables_ID"] = drTab["ID_Tables"];
		    drRef["ConstraintName"] = "FK_tblPrMed_tblDraftPrfil";
		    drRef["ColumnName"] = "DrfPr_ID";
		    drRef["RefTableName"] = "tblDraftPrfil";
		    drRef["RefColumnName"] = "ID_DrfPr";
	    ds.Tables["Ref"].Rows.Add(drRef);
	    drRef = ds.Tables["Ref"].NewRow();
		    drRef["Tables_ID"] = drTab["ID_Tables"];
		    drRef["ConstraintName"] = "FK_tblPrMed_tblPrMat";
		    drRef["ColumnName"] = "PrMat_ID";
		    drRef["RefTableName"] = "tblPrMat";
		    drRef["RefColumnName"] = "ID_PrMat";
	    ds.Tables["Ref"].Rows.Add(drRef);
	
	    // The caller receives one Tab row, five Col rows and two Ref rows.
	    return ds;
	}
    }
}
