using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Provides methods for retrieving table definitions and SQL queries related to protocol types (tblProTy).
    /// </summary>
    /// <remarks>The <see cref="chk_tblProTy"/> class defines the schema for the protocol types table and
    /// provides utilities to generate dynamic SQL queries based on the table structure. It also includes
    /// configuration properties for customizing table descriptions and queries.</remarks>
    public static class chk_tblProTy
    {
        //if there is a relation to other tables, e.g. authorized workshop or person, name the tables here
        public static List<string> eeListReferenceTables = new List<string> { ""};
        /// <summary>
        /// The placeholder is only written into the query when DataIdTyp is "PTyDcTyp" and
        /// addAufGwWhere is true; otherwise no workshop filter is added.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        //overwrite the name to be shwon in any user interface if necessary
        public static string eeTableNameUserDescription = null;
        
        /// <summary>
        /// Generates a SQL query to retrieve ProTy (Protocol Type) records from the database.
        /// </summary>
        /// <param name="addAufGwWhere">A boolean value indicating whether to include a filter for the Autual Workshop (AufGw_ID) in the query.. <see
        /// langword="true"/> to include the filter; otherwise, <see langword="false"/>.</param>
        /// <param name="param">An optional <see cref="sqlQueryParameter"/> object containing dynamic parameters for the query. If null,
        /// no additional parameters are applied.</param>
        /// <returns>A SQL query string that retrieves data from the ProTy table, including additional columns and filters based
        /// on the provided parameters.</returns>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // first get Parameter object
            object? Data_ID = null;
            // DataIdTyp decides whether the DcArt subquery is added; Data_ID is copied but not
            // read in this method.
            string? DataIdTyp = null;
            
            // List holding the typs that should have DcArt info in query
            List<String> listaddDcArt = new List<string> { "PTyDcTyp" };
            // With no parameter object, DataIdTyp stays null and the query holds only the type
            // columns and the KenZi lookup.
            if (param != null)
            {
                Data_ID = param.Data_ID;
                DataIdTyp = param.DataIdTyp;
            }

            
            //now start building the query
            string sqlquery = "";
            
            //get definition for the table regarding columns 
            DataSet eeDs = fktGetTableDef();
            // "*" is kept only when the definition has no "Col" table; otherwise duplicate column
            // names are skipped.
            List<string> eeColList = new List<string> { "*" };

            if(eeDs.Tables.Contains("Col"))
            {
                eeColList = new List<string>();
                for(int i = 0; i < eeDs.Tables["Col"].Rows.Count; ++i)
                {
                    string colName = eeDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // exclude columns that should not be included
                    
                    if(!eeColList.Contains(colName))
                        eeColList.Add(colName);
                }
            }
            // create query in sql while iterating through the columns
            sqlquery = "Select tblProTy." + String.Join(", tblProTy.", eeColList);
            // KenZiBez relies on the left join to tblKenZi added below, so it is NULL for types
            // without a KenZi_ID.
            sqlquery += " , tblKenZi.Bezeichnung as KenZiBez "; //add a needed lookup field

            // Only type names listed in listaddDcArt get the DcArt columns; any other value leaves
            // the query unchanged.
            if (DataIdTyp != null)
            {
                // can't be null cause its already been tested
                if (listaddDcArt.Contains(DataIdTyp))
                {
                    if (DataIdTyp == "PTyDcTyp") // Protokollart mit Diocie
                    {
                        // Without the workshop filter no DcArt columns are added at all, so
                        // callers reading DcArt_ID must pass addAufGwWhere as true.
                        if (addAufGwWhere)  // 0.11.2.4 als erstes auf AufGw prüfen
                        {
                            // "top 1" keeps the subquery to one value when a type has several
                            // DcArt links for the workshop; which link is picked is not ordered.
                            // The DcArt column is an empty placeholder.
                            sqlquery = sqlquery + " , ( select top 1 DcArt_ID from tblProTyDcArt join tblDcArt on ID_DcArt = DcArt_ID " +
                                " where ID_ProTy = ProTy_ID and AufGw_ID = " + eeAufGwPlaceholder + " )  as DcArt_ID, '' as DcArt ";
                        }
                    }
                }
            }

            sqlquery += @" from tblProTy ";
            // A left join keeps protocol types that have no KenZi_ID or no matching tblKenZi row.
            sqlquery += " left join tblKenZi on ID_KenZi = KenZi_ID ";
            
            return sqlquery;
        }

        /// <summary>
        /// Generates a SQL query to retrieve protocol type data.
        /// </summary>
        /// <remarks>The generated SQL query retrieves the columns of the ProTy table. The query is built based on the table definition
        /// and available columns.</remarks>
        /// <param name="addAufGwWhere">Not evaluated; no workshop filter is added.</param>
        /// <param name="param">An optional parameter. It is not evaluated.</param>
        /// <returns>An SQL query string that retrieves the specified columns from the ProTy table.</returns>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // This variant reads only the tblProTy columns, with no lookup, subquery or filter.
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
            sqlquery = "Select tblProTy." + String.Join(", tblProTy.", eeColList);

            sqlquery += @" from tblProTy ";

            return sqlquery;
        }

        /// <summary>
        /// Returns the definition of the database table structure for the current entity.
        /// </summary>
        /// <remarks>The returned <see cref="DataSet"/> includes schema details such as table names,
        /// column metadata, and reference constraints. This method is typically used for dynamically generating SQL
        /// queries or reflecting on the structure of the database table.</remarks>
        /// <returns>A <see cref="DataSet"/> containing the schema definition of the database table, including tables, columns,
        /// and references.</returns>
        public static DataSet fktGetTableDef()
        {
            // The table row is added before the columns because each column copies its ID_Tables.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow row = ds.Tables["Tab"].NewRow();
            row["TableName"] = "tblProTy";

            ds.Tables["Tab"].Rows.Add(row);

            //the first row also is here the primary key
            DataRow colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "ID_ProTy";
            colrow["isPK"] = "True";
            colrow["PKname"] = "PK_" + (String)row["TableName"];
            colrow["ColumnType"] = "INT";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 10;
            colrow["isNullable"] = "FALSE";
            colrow["AutoIncStart"] = 1;
            colrow["AutoInc"] = 1;
            
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "Nr";
            colrow["ColumnType"] = "VARCHAR";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 100;
            colrow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "Bezeichnung";
            colrow["ColumnType"] = "VARCHAR";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 200;
            colrow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "Beschreibung";
            colrow["ColumnType"] = "VARCHAR";
            colrow["Tables_ID"] = row["ID_Tables"];
            // A length of -1 is given here, where other text columns give a positive length.
            colrow["ColumnLength"] = -1;
            colrow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "KenZi_ID";
            // KenZi_ID is defined as VARCHAR(10), so ID_KenZi in tblKenZi is expected to have a
            // matching type for the foreign key.
            colrow["ColumnType"] = "VARCHAR";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 10;
            colrow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "Standard";
            colrow["ColumnType"] = "BIT";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 0;
            colrow["isNullable"] = "False";
            // The default is written with double parentheses, where tblProto's gesperrt uses
            // "(0)".
            colrow["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(colrow);

            
            // The only reference of tblProTy is to tblKenZi; eeListReferenceTables holds a single
            // empty string instead.
            DataRow refrow = ds.Tables["Ref"].NewRow();
            refrow["Tables_ID"] = row["ID_Tables"];
            
            refrow["ConstraintName"] = "FK_tblProTy_tblKenZi";
            refrow["ColumnName"] = "KenZi_ID";
            refrow["RefTableName"] = "tblKenZi";
            refrow["RefColumnName"] = "ID_KenZi";
            ds.Tables["Ref"].Rows.Add(refrow);

            
            return ds;
        }

        //overwrite the column definition manually if required
        public static string eeColumnDefinition = null;
    }
}
