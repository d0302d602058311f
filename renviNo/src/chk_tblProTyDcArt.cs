using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
  #region class chk_tblProTyDcArt
    /// <summary>
    /// Link table between protocol types and DcArt entries; the workshop filter in its query only
    /// works through the joined tblDcArt.
    /// </summary>
    public static class chk_tblProTyDcArt
    {   
        /// <summary>
        /// Both referenced tables must exist before this table's foreign keys can be created.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblDcArt", "tblProTy" };
        public static string eeAufGwPlaceholder = "@AufGwID";

        //overwrite the name to be shwon in any user interface if necessary
        public static string eeTableNameUserDescription = null;
        
        
        /// <summary>
        /// Generates an SQL query to retrieve data from the database based on optional filtering parameters.
        /// </summary>
        /// <remarks>The generated SQL query dynamically constructs column names based on the table
        /// definition and optionally applies a filter for the specified work shop. Ensure that the provided parameters
        /// align with the expected database schema to avoid runtime errors.</remarks>
        /// <param name="addAufGwWhere">A boolean value indicating whether to include a condition for the fixed workshop in the query. <see
        /// langword="true"/> to filter by <see cref="eeAufGwPlaceholder"/>; otherwise, <see langword="false"/>.</param>
        /// <param name="param">An optional <see cref="sqlQueryParameter"/> object. It is not evaluated.</param>
        /// <returns>A SQL query string that retrieves data from the database, including dynamically constructed column
        /// names and the optional workshop filter.</returns>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The param argument is never read; addAufGwWhere is the only input that changes the
            // query.
            string sqlquery = "";

            //get definition for the table regarding columns 
            DataSet eeDs = fktGetTableDef();
            // "*" stays only when the definition has no "Col" table; otherwise duplicate column
            // names are skipped.
            List<string> eeColList = new List<string> { "*" };

            if (eeDs.Tables.Contains("Col"))
            {
                eeColList = new List<string>();
                for (int i = 0; i < eeDs.Tables["Col"].Rows.Count; ++i)
                {
                    string colName = eeDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // exclude columns that should not be included
                    
                    if(!eeColList.Contains(colName))
                        eeColList.Add(colName);
                }
            }
            // create query in sql while iterating through the columns
            sqlquery = "Select tblProTyDcArt." + String.Join(", tblProTyDcArt.", eeColList);

            sqlquery += @" from tblProTyDcArt ";
            // The inner join drops links whose DcArt_ID is NULL or has no tblDcArt row, even
            // though the column allows NULL. AufGw_ID is not a column of tblProTyDcArt, so the
            // filter below depends on the joined table.
            sqlquery += " join tblDcArt on ID_DcArt = DcArt_ID ";
            // add where conditions to filter data if required
            if (addAufGwWhere == true)
                sqlquery += " where AufGw_ID = " + eeAufGwPlaceholder;

            // When addAufGwWhere is true, @AufGwID must be bound by the caller.
            return sqlquery;
        }

        
        /// <summary>
        /// Generates an SQL query to retrieve data from the ProTyDcArt table.
        /// </summary>
        /// <param name="addAufGwWhere">Not evaluated; no workshop filter is added.</param>
        /// <param name="param">An optional <see cref="sqlQueryParameter"/> object. It is not evaluated.</param>
        /// <returns>A SQL query string that retrieves all columns of the ProTyDcArt table without any filter.</returns>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
           
            // Neither argument is read; the query has no join and no filter.
            string sqlquery = "";

            //get definition for the table regarding columns 
            DataSet eeDs = fktGetTableDef();
            List<string> eeColList = new List<string> { "*" };

            if (eeDs.Tables.Contains("Col"))
            {
                eeColList = new List<string>();
                for (int i = 0; i < eeDs.Tables["Col"].Rows.Count; ++i)
                {
                    string colName = eeDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // exclude columns that should not be included
                    
                    if(!eeColList.Contains(colName))
                        eeColList.Add(colName);
                }
            }
            // create query in sql while iterating through the columns
            sqlquery = "Select tblProTyDcArt." + String.Join(", tblProTyDcArt.", eeColList);

            sqlquery += @" from tblProTyDcArt ";

            return sqlquery;
        }

        /// <summary>
        /// Returns the definition of the database table structure for the current entity.
        /// </summary>
        /// <remarks>The returned <see cref="DataSet"/> includes metadata about the table, its columns,
        /// primary and foreign keys, and their properties. This method is useful for dynamically generating SQL queries
        /// or reflecting on the table schema.</remarks>
        /// <returns>A <see cref="DataSet"/> containing the schema definition of the database table, including column details,
        /// primary key specifications, and reference constraints.</returns>
        public static DataSet fktGetTableDef()
        {
            // The table row is added first because every column and reference row copies its
            // ID_Tables.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow row = ds.Tables["Tab"].NewRow();
            row["TableName"] = "tblProTyDcArt";

            ds.Tables["Tab"].Rows.Add(row);

            //the first row also is here the primary key
            DataRow colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "ID_PTDcA";
            colrow["isPK"] = "TRUE";
            colrow["PKname"] = "PK_" + (String)row["TableName"];
            colrow["ColumnType"] = "INT";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 10;
            colrow["isNullable"] = "FALSE";
            colrow["AutoIncStart"] = 1;
            colrow["AutoInc"] = 1;
            
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "ProTy_ID";
            colrow["ColumnType"] = "INT";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 10;
            colrow["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "DcArt_ID";
            colrow["ColumnType"] = "INT";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 10;
            // DcArt_ID allows NULL, so a protocol type can be linked without a DcArt entry.
            colrow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(colrow);

            
            DataRow refrow = ds.Tables["Ref"].NewRow();
            refrow["Tables_ID"] = row["ID_Tables"];
            
            // The constraint names here put the referenced table first, unlike the tblProto and
            // tblProTy names.
            refrow["ConstraintName"] = "FK_tblDcArt_tblProTyDcArt";
            refrow["ColumnName"] = "DcArt_ID";
            refrow["RefTableName"] = "tblDcArt";
            refrow["RefColumnName"] = "ID_DcArt";
            ds.Tables["Ref"].Rows.Add(refrow);

            refrow = ds.Tables["Ref"].NewRow();
            refrow["Tables_ID"] = row["ID_Tables"];

            refrow["ConstraintName"] = "FK_tblProTy_tblProTyDcArt";
            refrow["ColumnName"] = "ProTy_ID";
            refrow["RefTableName"] = "tblProTy";
            refrow["RefColumnName"] = "ID_ProTy";
            ds.Tables["Ref"].Rows.Add(refrow);

            
            return ds;
        }

        //overwrite the column definition manually if required
        public static string eeColumnDefinition = null;
    }
  #endregion class chk_tblProTyDcArt

}
