/*
 * Describes the tblPrJobZusTe table as an in-memory DataSet and builds a select statement from it.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, four Col rows and two Ref
 * rows, and ties each of them to the Tab row through its ID_Tables value. Both query methods call
 * fktGetTableDef again on every call and use only the ColumnName values of the Col rows. Adding or
 * renaming a column row therefore changes the generated select with no other edit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Principal;

namespace renviNo
{
    /// <summary>
    /// Schema description for tblPrJobZusTe, a link table between tblPrJob and tblZusTe with two
    /// count columns.
    /// </summary>
    public static class chk_tblPrJobZusTe
    {
        /// <summary>
        /// Select over all defined columns; the parameters are not used.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sqlQuery = "";

            DataSet ds = fktGetTableDef();
            // The "*" default survives only when the DataSet has no Col table; when Col exists,
            // the list is rebuilt from its rows. With the four rows here, the result is "Select
            // tblPrJobZusTe.PrJob_ID, tblPrJobZusTe.ZusTe_ID, tblPrJobZusTe.AnzGedruckt,
            // tblPrJobZusTe.AnzFehldruck from tblPrJobZusTe ".
            List<string> columns = new List<string> {"*"};
            if (ds.Tables.Contains("Col")) {
                columns = new List<string>();
                for (int i = 0; i<ds.Tables["Col"].Rows.Count; i++)
                {
                    string column = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A column name that appears twice is listed only once, so a duplicate Col row
                    // cannot produce a repeated select column.
                    if (!columns.Contains(column)) columns.Add(column);
                }
            }

            // The literal supplies the table prefix for the first name, and the separator supplies
            // it for each later one. An empty Col table would leave "Select tblPrJobZusTe." with
            // no column after it.
            sqlQuery = "Select tblPrJobZusTe."+string.Join(", tblPrJobZusTe.", columns)+"";
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPrJobZusTe ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }

        /// <summary>
        /// Same output as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sqlQuery = "";
            // Each call builds a new DataSet, so no state is shared between calls or with
            // fktGetSqlQuery.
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
            sqlQuery = "Select tblPrJobZusTe."+string.Join(", tblPrJobZusTe.", columns)+"";
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPrJobZusTe ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }
        
        /// <summary>
        /// Must stay in line with the two Ref rows added in fktGetTableDef.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() {"tblPrJob","tblZusTe"};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
	    public static string eeColumnDefinition = null;
	    
        public static DataSet fktGetTableDef()
	    {
		    DataSet ds = new zClassDsEmptyTableDef();
		    DataRow drTab = ds.Tables["Tab"].NewRow();
		    drTab["TableName"] = "tblPrJobZusTe";
		    // The Tab row is added before any ID_Tables value is read, so every later row copies
		    // the value the row holds once it is in the table.
		    ds.Tables["Tab"].Rows.Add(drTab);
		    DataRow drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "PrJob_ID";
					    			// PrJob_ID and ZusTe_ID both carry isPK with the same PKname,
					    			// forming one composite key, so each pair may appear only
					    			// once.
					    			drCol["isPK"] = "True";
				    			drCol["PKname"] = "PK_tblPrJobZusTe";
				    		drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			// Key columns must not be nullable; both are also foreign keys below.
			drCol["isNullable"] = "False";
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "ZusTe_ID";
					    			drCol["isPK"] = "True";
				    			drCol["PKname"] = "PK_tblPrJobZusTe";
				    		drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    // Neither key column sets AutoIncStart, so both key values must be supplied on insert.
		    // They come from the referenced rows rather than being generated.
		    drCol["ColumnName"] = "AnzGedruckt";
				    			    				    		drCol["ColumnType"] = "SMALLINT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			// SMALLINT has a fixed size, so the length is 0 like other fixed-size types.
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "AnzFehldruck";
				    			    				    		drCol["ColumnType"] = "SMALLINT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			
		ds.Tables["Col"].Rows.Add(drCol);
	
		    // Each Ref row names its constraint, the local column, and the target table and
		    // column. Here PrJob_ID points to tblPrJob.ID_PrJob.
		    DataRow drRef = ds.Tables["Ref"].NewRow();
		    drRef["Tables_ID"] = drTab["ID_Tables"];
		    drRef["ConstraintName"] = "FK_tblPrJobZusTe_tblPrJob";
		    drRef["ColumnName"] = "PrJob_ID";
		    drRef["RefTableName"] = "tblPrJob";
		    drRef["RefColumnName"] = "ID_PrJob";
	    ds.Tables["Ref"].Rows.Add(drRef);
	    drRef = ds.Tables["Ref"].NewRow();
		    drRef["Tables_ID"] = drTab["ID_Tables"];
		    drRef["ConstraintName"] = "FK_tblPrJobZusTe_tblZusTe";
		    drRef["ColumnName"] = "ZusTe_ID";
		    drRef["RefTableName"] = "tblZusTe";
		    drRef["RefColumnName"] = "ID_ZusTe";
	    ds.Tables["Ref"].Rows.Add(drRef);
	
	    // The returned DataSet holds one Tab row, four Col rows and two Ref rows.
	    return ds;
	}
    }
}
