using System;
using System.Data;
using System.Collections.Generic;


namespace renviNo
{
    /// <summary>
    /// Static class that describes the link table tblDvConNrpBerichtData, which connects documents
    /// to report data. Its queries read only this table. The addAufGwWhere and param arguments are
    /// accepted but not used, so the result is never restricted to a project.
    /// </summary>
    public static class chk_tblDvConNrpBerichtData
    {
        #region zClassGenFunctions Common External Functions



        // Common external functions
        // fktGetSqlQuery
        /// <summary>
        /// generates sql select query for corresponding table
        /// </summary>

		
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //inject parameter for SQL string
            string strSql = "";

            //Check Table tblDvConNrpBerichtData exist
            DataSet dsTableDef = fktGetTableDef();

            // "*" is kept only if the definition has no "Col" table. Otherwise the columns are
            // listed explicitly with the table name as prefix.
            List<string> lstCol = new List<string>() { "*" };

            //Check Cols exist to generate the column select list for the sql select e.g. select Col;Col,;Col
            if (dsTableDef.Tables.Contains("Col"))
            {
                lstCol = new List<string>();

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string strColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    
                    // Repeated column names are added only once, so the select list stays valid.
                    if (!lstCol.Contains(strColName))
                        lstCol.Add(strColName);

                }
            }

            //sql select columns from table
            strSql = "Select tblDvConNrpBerichtData." + String.Join(", tblDvConNrpBerichtData.", lstCol);
            // strSql is built by concatenation and is therefore never null at this point.
            strSql = strSql ?? "";
            strSql += " from tblDvConNrpBerichtData ";
            strSql = strSql ?? "";

            return strSql;
        }


        // fktGetAlternateSqlQuery
        /// <summary>
        /// generates sql select query for corresponding table
        /// </summary>

		
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //inject parameter for SQL string
            string strSql = "";

            //Check Table tblDvConNrpBerichtData exist
            DataSet dsTableDef = fktGetTableDef();

            List<string> lstCol = new List<string>() { "*" };

            //Check Cols exist to generate the column select list for the sql select e.g. select Col;Col,;Col
            if (dsTableDef.Tables.Contains("Col"))
            {
                lstCol = new List<string>();

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string strColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    
                    if (!lstCol.Contains(strColName))
                        lstCol.Add(strColName);

                }
            }


            //sql select columns from table
            strSql = "Select tblDvConNrpBerichtData." + String.Join(", tblDvConNrpBerichtData.", lstCol);
            strSql = strSql ?? "";
            strSql += " from tblDvConNrpBerichtData ";
            strSql = strSql ?? "";

            return strSql;
        }


        // fktGetTableDef
        /// <summary>
        /// generates table definition schema
        /// </summary>

		
        public static DataSet fktGetTableDef()
        {
            // Each call builds a new definition, so changes to the returned DataSet do not carry
            // over.
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            //Table tblDvConNrpBerichtData
            DataRow drTable = dsTableDef.Tables["Tab"].NewRow();

            drTable["TableName"] = "tblDvConNrpBerichtData";
            dsTableDef.Tables["Tab"].Rows.Add(drTable);

                                                    

            //Columns of table tblDvConNrpBerichtData
            DataRow dr;

            // Set Column uid rowguid
            dr = dsTableDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "DvCon_ID";
            // The two key columns together make up PK_tblDvConNrpBerichtData, so each document and
            // report data pair can exist only once. These flags are written in upper case, unlike
            // in the other link tables.
            dr["isPK"] = "TRUE";
            dr["PKname"] = "PK_tblDvConNrpBerichtData";
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "FALSE";
            dsTableDef.Tables["Col"].Rows.Add(dr);

            // Set Column uid rowguid
            dr = dsTableDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "BerichtData_ID";
            dr["isPK"] = "TRUE";
            dr["PKname"] = "PK_tblDvConNrpBerichtData";
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "FALSE";
            dsTableDef.Tables["Col"].Rows.Add(dr);


            //References of table tblDvConNrpBerichtData
            DataRow drRef;

            //Create DataRow for tblDvConNrpBerichtData with ambiguous reference tblDvCon-tblDvConNrpBerichtData
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvConNrpBerichtData_tblDvCon";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

			//Create DataRow for tblDvConNrpBerichtData with ambiguous reference tblNrpBerichtData-tblNrpBerichtData
			drRef = dsTableDef.Tables["Ref"].NewRow();
			// BerichtData_ID refers to ID_BerichtData in tblNrpBerichtData. The reference list
			// below must name the same two tables.
			drRef["Tables_ID"] = drTable["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblDvConNrpBerichtData_tblNrpBerichtData";
			drRef["ColumnName"] = "BerichtData_ID";
			drRef["RefTableName"] = "tblNrpBerichtData";
			drRef["RefColumnName"] = "ID_BerichtData";
			dsTableDef.Tables["Ref"].Rows.Add(drRef);

         


            return dsTableDef;
        }


        #endregion zClassGenFunctions Common External Functions

        #region Common Helper
   
        //Table and column definition all references tables   
   		    public static List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblNrpBerichtData" };
	
		// Place holder in sql statement for parameter "@AufGwID"
        public static string eeAufGwPlaceholder = "@AufGwID";
		
        /// <summary>
        /// Description of table tblDvConNrpBerichtData given by table "tblTableDescription" for remarks   
        /// </summary>
        public static string eeTableNameUserDescription = null;
        /// <summary>
        /// Column definition of table "tblDvConNrpBerichtData" given by table "tblColDescription" that are shown in the remark box
        /// </summary>		
        public static string eeColumnDefinition = null;

        #endregion Common Helper

    }
}
