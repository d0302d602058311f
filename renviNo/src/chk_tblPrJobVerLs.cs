/*
 * Describes the tblPrJobVerLs table as an in-memory DataSet and derives a SELECT statement from
 * that description. fktGetTableDef fills a zClassDsEmptyTableDef with one Tab row, seven Col rows
 * and four Ref rows. Both query methods call it on each invocation and read only the Col rows, so
 * the selected columns follow the definition order. Nothing is cached, so every call builds a
 * fresh DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Principal;

namespace renviNo
{
    public static class chk_tblPrJobVerLs
    {
        /// <summary>
        /// Builds the SELECT text by listing every defined column, prefixed with the table name, in
        /// the order the Col rows were added. For this table the result is "Select
        /// tblPrJobVerLs.ID_PJVLs, tblPrJobVerLs.Nr, ... tblPrJobVerLs.Zeitwert from tblPrJobVerLs
        /// ", ending with a trailing space.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sqlQuery = "";

            DataSet ds = fktGetTableDef();
            // Falls back to "*" when the definition has no Col table, which gives "Select
            // tblPrJobVerLs.* from tblPrJobVerLs ".
            List<string> columns = new List<string> {"*"};
            if (ds.Tables.Contains("Col")) {
                columns = new List<string>();
                for (int i = 0; i<ds.Tables["Col"].Rows.Count; i++)
                {
                    string column = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Names already in the list are skipped, so a repeated ColumnName appears
                    // once, at its first position.
                    if (!columns.Contains(column)) columns.Add(column);
                }
            }

            // string.Join puts the prefix only between names, so the literal supplies it for the
            // first column.
            sqlQuery = "Select tblPrJobVerLs."+string.Join(", tblPrJobVerLs.", columns)+"";
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPrJobVerLs ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery by the same steps.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sqlQuery = "";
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
            sqlQuery = "Select tblPrJobVerLs."+string.Join(", tblPrJobVerLs.", columns)+"";
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPrJobVerLs ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }
        
        /// <summary>
        /// Names each distinct table that the Ref rows below point to; tblAdres appears once
        /// although two foreign keys reference it.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() {"tblAdres","tblAuftrGwerk","tblPerso"};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
	    public static string eeColumnDefinition = null;
	    
        public static DataSet fktGetTableDef()
	    {
		    // Tab, Col and Ref are looked up by name, so zClassDsEmptyTableDef must provide tables
		    // with those names and the columns set below, or these lookups fail.
		    DataSet ds = new zClassDsEmptyTableDef();
		    DataRow drTab = ds.Tables["Tab"].NewRow();
		    drTab["TableName"] = "tblPrJobVerLs";
		    ds.Tables["Tab"].Rows.Add(drTab);
		    DataRow drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "ID_PJVLs";
				    			// The flags are assigned as the strings "True" and "False", not as
				    			// booleans.
				    			drCol["isPK"] = "True";
				    			drCol["PKname"] = "PK_tblPrJobVerLs";
				    		drCol["ColumnType"] = "INT";
			// Every Col and Ref row copies the Tab row's ID_Tables value, which ties them all to
			// this one table entry.
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			// The key is auto-incremented from 105000000 in steps of 1, so the first generated ID
			// is 105000000 and the next is 105000001.
			drCol["AutoIncStart"] = 105000000;
			drCol["AutoInc"] = 1;
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "Nr";
					    			    				    		drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 50;
			drCol["isNullable"] = "False";
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "AufGw_ID";
				    			    				    		drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "Adres_ID_Sender";
				    			    				    		drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "True";
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "Adres_ID_Empfänger";
				    			    				    		drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "True";
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "Perso_ID";
				    			    				    		drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "True";
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "Zeitwert";
				    			    				    		// SMALLDATETIME gets a length of 0; only the INT and
				    			    				    		// VARCHAR columns carry a real length here.
				    			    				    		drCol["ColumnType"] = "SMALLDATETIME";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			
		ds.Tables["Col"].Rows.Add(drCol);
	
		    // Four foreign keys follow; each row names the local column, the referenced table and
		    // that table's key column.
		    DataRow drRef = ds.Tables["Ref"].NewRow();
		    drRef["Tables_ID"] = drTab["ID_Tables"];
		    drRef["ConstraintName"] = "FK_tblPrJobVerLs_tblAdres";
		    drRef["ColumnName"] = "Adres_ID_Sender";
		    drRef["RefTableName"] = "tblAdres";
		    drRef["RefColumnName"] = "ID_Adres";
	    ds.Tables["Ref"].Rows.Add(drRef);
	    drRef = ds.Tables["Ref"].NewRow();
		    drRef["Tables_ID"] = drTab["ID_Tables"];
		    // Adres_ID_Sender and Adres_ID_Empfänger both reference tblAdres.ID_Adres, so this
		    // constraint takes the suffix 1 to keep constraint names distinct.
		    drRef["ConstraintName"] = "FK_tblPrJobVerLs_tblAdres1";
		    drRef["ColumnName"] = "Adres_ID_Empfänger";
		    drRef["RefTableName"] = "tblAdres";
		    drRef["RefColumnName"] = "ID_Adres";
	    ds.Tables["Ref"].Rows.Add(drRef);
	    drRef = ds.Tables["Ref"].NewRow();
		    drRef["Tables_ID"] = drTab["ID_Tables"];
		    drRef["ConstraintName"] = "FK_tblPrJobVerLs_tblAuftrGwerk";
		    drRef["ColumnName"] = "AufGw_ID";
		    drRef["RefTableName"] = "tblAuftrGwerk";
		    drRef["RefColumnName"] = "ID_AufGw";
	    ds.Tables["Ref"].Rows.Add(drRef);
	    drRef = ds.Tables["Ref"].NewRow();
		    drRef["Tables_ID"] = drTab["ID_Tables"];
		    drRef["ConstraintName"] = "FK_tblPrJobVerLs_tblPerso";
		    drRef["ColumnName"] = "Perso_ID";
		    drRef["RefTableName"] = "tblPerso";
		    drRef["RefColumnName"] = "ID_Perso";
	    ds.Tables["Ref"].Rows.Add(drRef);
	
	    // Returns the filled definition; nothing in this method touches a database.
	    return ds;
	}
    }
}
