/*
 * Describes tblPrMedFavrt, whose rows pair a PrMed_ID with a Perso_ID, as a DataSet and builds a
 * SELECT from it. fktGetTableDef adds one Tab row, two Col rows that together form the primary
 * key, and two Ref rows tying each key column to its parent table. The query methods read only the
 * Col rows, so the foreign keys do not affect the generated text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Principal;

namespace renviNo
{
    public static class chk_tblPrMedFavrt
    {
        /// <summary>
        /// Returns "Select tblPrMedFavrt.PrMed_ID, tblPrMedFavrt.Perso_ID from tblPrMedFavrt ",
        /// with the columns in definition order.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sqlQuery = "";

            DataSet ds = fktGetTableDef();
            List<string> columns = new List<string> {"*"};
            if (ds.Tables.Contains("Col")) {
                columns = new List<string>();
                for (int i = 0; i<ds.Tables["Col"].Rows.Count; i++)
                {
                    string column = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated ColumnName is skipped, so each column is selected once.
                    if (!columns.Contains(column)) columns.Add(column);
                }
            }

            sqlQuery = "Select tblPrMedFavrt."+string.Join(", tblPrMedFavrt.", columns)+"";
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPrMedFavrt ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }

        /// <summary>
        /// Same steps and same result as fktGetSqlQuery.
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
            sqlQuery = "Select tblPrMedFavrt."+string.Join(", tblPrMedFavrt.", columns)+"";
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPrMedFavrt ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }
        
        /// <summary>
        /// Lists the two tables referenced by the Ref rows below, one entry per table.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() {"tblPerso","tblPrMed"};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
	    public static string eeColumnDefinition = null;
	    
        public static DataSet fktGetTableDef()
	    {
		    DataSet ds = new zClassDsEmptyTableDef();
		    DataRow drTab = ds.Tables["Tab"].NewRow();
		    drTab["TableName"] = "tblPrMedFavrt";
		    ds.Tables["Tab"].Rows.Add(drTab);
		    DataRow drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "PrMed_ID";
					    			// Both columns set isPK to True under the same PKname, so the
					    			// key is composite. A given PrMed_ID and Perso_ID pair may
					    			// occur only once, while either value alone may repeat across
					    			// rows.
					    			drCol["isPK"] = "True";
				    			drCol["PKname"] = "PK_tblPrMedFavrt";
				    		drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			// Neither key column sets AutoIncStart or AutoInc, unlike the single-column keys in
			// the other definitions.
			drCol["isNullable"] = "False";
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "Perso_ID";
					    			drCol["isPK"] = "True";
				    			drCol["PKname"] = "PK_tblPrMedFavrt";
				    		drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			
		ds.Tables["Col"].Rows.Add(drCol);
	
		    // Each key column is also a foreign key: Perso_ID points to tblPerso.ID_Perso and
		    // PrMed_ID points to tblPrMed.ID_PrMed.
		    DataRow drRef = ds.Tables["Ref"].NewRow();
		    drRef["Tables_ID"] = drTab["ID_Tables"];
		    drRef["ConstraintName"] = "FK_tblPrMedFavrt_tblPerso";
		    drRef["ColumnName"] = "Perso_ID";
		    drRef["RefTableName"] = "tblPerso";
		    drRef["RefColumnName"] = "ID_Perso";
	    ds.Tables["Ref"].Rows.Add(drRef);
	    drRef = ds.Tables["Ref"].NewRow();
		    drRef["Tables_ID"] = drTab["ID_Tables"];
		    drRef["ConstraintName"] = "FK_tblPrMedFavrt_tblPrMed";
		    drRef["ColumnName"] = "PrMed_ID";
		    drRef["RefTableName"] = "tblPrMed";
		    drRef["RefColumnName"] = "ID_PrMed";
	    ds.Tables["Ref"].Rows.Add(drRef);
	
	    return ds;
	}
    }
}
