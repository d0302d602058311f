using System;
using System.Data;
using System.Collections.Generic;
/// <summary>
/// Does get you the SQL select case table.
/// </summary>
namespace renviNo
{
    /// <summary>
    /// Static holder for the tblHobNutzE definition and its selects, which add the floor name from
    /// tblHobEtage.
    /// </summary>
    public static class chk_tblHobNutzE
    {
        /// <summary>
        /// retrive the SQL expression to select all defined columns whith the defined WHERE structure WHERE AufGw_ID = @AufGwID.
        /// </summary>
        /// <returns>retrive the SQL expression to select all defined columns whith the defined WHERE structure WHERE AufGw_ID = @AufGwID. Key column elements will be addded to the select statement</returns>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> liSelectColumnsAlt = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                liSelectColumnsAlt = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string tmpColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!liSelectColumnsAlt.Contains(tmpColName))
                        liSelectColumnsAlt.Add(tmpColName);
                }
            }
            // Columns come from the Col rows of fktGetTableDef, each prefixed with tblHobNutzE and
            // listed once even if a name repeats.
            sql = "Select tblHobNutzE." + string.Join(", tblHobNutzE.", liSelectColumnsAlt);
            // AufGw_ID is not a tblHobNutzE column, so it is selected unqualified and comes from a
            // joined table; if more than one joined table had it the query would fail as
            // ambiguous.
            sql = sql +" , AufGw_ID, tblHobEtage.Bez as zuord "; 
            sql = sql +" from tblHobNutzE "; 
            // The joins climb from floor to section to building; left outer joins keep a usage
            // unit whose chain is broken, but its AufGw_ID is then null.
            sql = sql +" left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobNutzE.HEtag_ID  left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID  left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID "; 
            if(addAufGwWhere)
                sql = sql + " where AufGw_ID = " + eeAufGwPlaceholder;

            // The param argument is not read; only addAufGwWhere changes the result.
            return sql;
        }

        /// <summary>
        /// retrive the SQL expression to select all defined columns whith the defined WHERE structure WHERE AufGw_ID = @AufGwID.
        /// </summary>
        /// <returns>retrive the SQL expression to select all defined columns whith the defined WHERE structure WHERE AufGw_ID = @AufGwID. Key column elements will be addded to the select statement</returns>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> liSelectColumnsAlt = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                liSelectColumnsAlt = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string tmpColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!liSelectColumnsAlt.Contains(tmpColName))
                        liSelectColumnsAlt.Add(tmpColName);
                }
            }
            // Produces the same text as fktGetSqlQuery; keep both in step when editing.
            sql = "Select tblHobNutzE." + string.Join(", tblHobNutzE.", liSelectColumnsAlt);
            sql = sql +" , AufGw_ID, tblHobEtage.Bez as zuord "; 
            sql = sql +" from tblHobNutzE "; 
            sql = sql +" left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobNutzE.HEtag_ID  left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID  left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID "; 
            if(addAufGwWhere)
                sql = sql + " where AufGw_ID = " + eeAufGwPlaceholder;

            return sql;
        }
        #region Table and Columns description create and recreate table if not exists

        /// <summary>
        /// Table database definiton for create
        /// </summary>
        /// <returns>DataSet with a Tab Tabel row table definition, and a Col datatable with columns description</returns>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableCreation = new zClassDsEmptyTableDef();
            DataRow drTab = dsTableCreation.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblHobNutzE";
            dsTableCreation.Tables["Tab"].Rows.Add(drTab);
            DataRow drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_HNutz";
            drCol["isPK"] = "True"; 
            drCol["PKname"] = "PK_tblHobNutzE"; 
            drCol["ColumnType"] = "INT"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 10; 
            drCol["isNullable"] = "False"; 
            // Identity starts at 114000000 with step 1, so new keys are 114000000, 114000001 and
            // so on.
            drCol["AutoIncStart"] = 114000000; 
            drCol["AutoInc"] = 1; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bez";
            drCol["ColumnType"] = "VARCHAR"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 50; 
            drCol["isNullable"] = "False"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "HEtag_ID";
            drCol["ColumnType"] = "INT"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 10; 
            // HEtag_ID is not nullable and has a foreign key, so every unit must name an existing
            // floor, yet the select still uses a left join.
            drCol["isNullable"] = "False"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Barcode";
            drCol["ColumnType"] = "VARCHAR"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 50; 
            drCol["isNullable"] = "True"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "rowguid";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 0; 
            drCol["isNullable"] = "False"; 
            // rowguid is filled by newsequentialid() on insert, so callers can omit it.
            drCol["DefaultValue"] = "(newsequentialid())"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Nr";
            drCol["ColumnType"] = "VARCHAR"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 10; 
            drCol["isNullable"] = "True"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Codetext";
            drCol["ColumnType"] = "VARCHAR"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 100; 
            drCol["isNullable"] = "True"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            // The only foreign key is to tblHobEtage; the building chain used in the select is
            // reached through that floor.
            DataRow drKeys = dsTableCreation.Tables["Ref"].NewRow();            
            drKeys["Tables_ID"] = drTab["ID_Tables"]; 
            drKeys["ConstraintName"] = "FK_tblHobNutzE_tblHobEtage"; 
            drKeys["ColumnName"] = "HEtag_ID"; 
            drKeys["RefTableName"] = "tblHobEtage"; 
            drKeys["RefColumnName"] = "ID_HEtag"; 
            dsTableCreation.Tables["Ref"].Rows.Add(drKeys);
            return dsTableCreation;
        }


        /// <summary>
        /// list of tables which are referenced by this table
        /// </summary>
        /// <value>Get the List of Strings of the referenced table names</value>
        public static List<string> eeListReferenceTables = new List<string>() { "tblHobEtage" };

        
        /// <summary>
        /// a placeholder for parameter @AufGwID which is replaced in the sql query and the where clause AufGw_ID=
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
      

        /// <summary>
        /// Column Definition Elements: 
        /// ColumnName: name of column,
        /// Code:[Code] for Program Code auto recreation,
        /// PK:[PK] for Primary Key,
        /// F:100 or any number as field length of a varchar field, 
        /// auto|start number|steps for an auto increment field with PK enables the dataset where clause with PK to get the new created AutoInc Value, 
        /// NotNull for a not nullable field, 
        /// Default:empty for For default Value with. Enter getdate() or user or username or an integer, 
        /// Realvar:123456789.99 for the detailed representation of the number (length). 
        /// FK:Tablename:Columnname for a Foreign key constraint, 
        /// blank for nothingof this elements, 
        /// 
        /// </summary>
        public static string eeTableNameUserDescription = null;
        
        /// <summary>
        /// user defined column definition for any string with
        /// ColumnName, 
        /// Code, 
        /// PK, 
        /// F:100, 
        /// auto|start number|steps,
        /// NotNull, 
        /// Default:empty, 
        /// Realvar:123456789.99, 
        /// FK:Tablename:Columnname and 
        /// blank for nothing
        /// </summary>
        /// <value>Enter Code to generate the program describtion file</value>
        public static string eeColumnDefinition = null;
        #endregion
    }
}
