/*
 * Describes the two-column tblPrMat table as a DataSet and turns that description into a SELECT
 * statement. fktGetTableDef adds one Tab row and two Col rows but no Ref rows. Both query methods
 * rebuild the definition on each call and join its column names behind the table prefix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Principal;

namespace renviNo
{
    public static class chk_tblPrMat
    {
        /// <summary>
        /// With the two defined columns this returns "Select tblPrMat.ID_PrMat,
        /// tblPrMat.Bezeichnung from tblPrMat ". If the dataset had no Col table, it would select
        /// tblPrMat.* instead.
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
                    // Duplicate names are dropped, and the first-seen order is kept.
                    if (!columns.Contains(column)) columns.Add(column);
                }
            }

            sqlQuery = "Select tblPrMat."+string.Join(", tblPrMat.", columns)+"";
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPrMat ";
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
            sqlQuery = "Select tblPrMat."+string.Join(", tblPrMat.", columns)+"";
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPrMat ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }
        
        /// <summary>
        /// Unlike the other definitions, fktGetTableDef here adds no Ref rows, so this table
        /// declares no foreign keys.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() {""};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
	    public static string eeColumnDefinition = null;
	    
        public static DataSet fktGetTableDef()
	    {
		    DataSet ds = new zClassDsEmptyTableDef();
		    DataRow drTab = ds.Tables["Tab"].NewRow();
		    drTab["TableName"] = "tblPrMat";
		    ds.Tables["Tab"].Rows.Add(drTab);
		    DataRow drCol = ds.Tables["Col"].NewRow();
		    drCol["ColumnName"] = "ID_PrMat";
				    			drCol["isPK"] = "True";
				    			drCol["PKname"] = "PK_tblPrMat";
				    		drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			// ID_PrMat is auto-incremented starting at 109000000 with a step of 1.
			drCol["AutoIncStart"] = 109000000;
			drCol["AutoInc"] = 1;
			
		ds.Tables["Col"].Rows.Add(drCol);
	    drCol = ds.Tables["Col"].NewRow();
		    // Bezeichnung is a non-nullable VARCHAR of length 50 and carries no key flags.
		    drCol["ColumnName"] = "Bezeichnung";
				    			    				    		drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 50;
			drCol["isNullable"] = "False";
			
		ds.Tables["Col"].Rows.Add(drCol);
	
	
	    return ds;
	}
    }
}
