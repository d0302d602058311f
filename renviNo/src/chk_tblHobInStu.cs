using System;
using System.Data;
using System.Collections.Generic;
/// <summary>
/// Does get you the SQL select case table.
/// </summary>
namespace renviNo
{
    /// <summary>
    /// Static holder for the tblHobInStu definition; the select builders derive their column list
    /// from fktGetTableDef, so a column added there appears in the query without touching the SQL
    /// text.
    /// </summary>
    public static class chk_tblHobInStu
    {
        /// <summary>
        /// retrive the SQL expression to select all defined columns whith the defined WHERE structure WHERE AufGw_ID = @AufGwID.
        /// </summary>
        /// <returns>retrive the SQL expression to select all defined columns whith the defined WHERE structure WHERE AufGw_ID = @AufGwID. Key column elements will be addded to the select statement</returns>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet dsTableDef = fktGetTableDef();
            // The "*" default is used only when the definition has no Col table; with a Col table
            // that has no rows the list ends up empty and the select starts with a bare
            // "tblHobInStu." prefix.
            List<string> liSelectColumnsAlt = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                liSelectColumnsAlt = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    // A duplicate name in the Col table is added only once, so the select never
                    // lists the same column twice.
                    string tmpColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!liSelectColumnsAlt.Contains(tmpColName))
                        liSelectColumnsAlt.Add(tmpColName);
                }
            }
            // Every name gets the tblHobInStu prefix, so a column sharing its name with one in
            // tblBimGwerk stays unambiguous. For columns ID_HInSt and Bez this yields "Select
            // tblHobInStu.ID_HInSt, tblHobInStu.Bez".
            sql = "Select tblHobInStu." + string.Join(", tblHobInStu.", liSelectColumnsAlt);
            sql = sql +" ,tblBimGwerk.Bezeichnung as BimGewerk "; 
            sql = sql +" from tblHobInStu "; 
            // Left outer join keeps rows whose BGwrk_ID is null or matches nothing; BimGewerk is
            // then null instead of the row being dropped.
            sql = sql +" left outer join tblBimGwerk on tblHobInStu.BGwrk_ID = ID_BGwrk "; 
            // AufGw_ID is unqualified here; it resolves to tblHobInStu only as long as tblBimGwerk
            // has no column of that name. The caller must supply a parameter named by
            // eeAufGwPlaceholder.
            if(addAufGwWhere)
                sql = sql + " where AufGw_ID = " + eeAufGwPlaceholder;

            // The param argument is not read; the result depends only on addAufGwWhere and the
            // table definition.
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
            // Builds the same text as fktGetSqlQuery; a change to one needs the same change in the
            // other to keep them alike.
            sql = "Select tblHobInStu." + string.Join(", tblHobInStu.", liSelectColumnsAlt);
            sql = sql +" ,tblBimGwerk.Bezeichnung as BimGewerk "; 
            sql = sql +" from tblHobInStu "; 
            sql = sql +" left outer join tblBimGwerk on tblHobInStu.BGwrk_ID = ID_BGwrk "; 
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
            drTab["TableName"] = "tblHobInStu";
            dsTableCreation.Tables["Tab"].Rows.Add(drTab);
            DataRow drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_HInSt";
            drCol["isPK"] = "True"; 
            drCol["PKname"] = "PK_tblHobInStu"; 
            drCol["ColumnType"] = "INT"; 
            // Tables_ID is copied from the Tab row just added, so every column row carries the
            // same table key as that row.
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 10; 
            drCol["isNullable"] = "False"; 
            // Identity values start at 121000000 and rise by 1, so the first key is 121000000, the
            // second 121000001.
            drCol["AutoIncStart"] = 121000000; 
            drCol["AutoInc"] = 1; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bez";
            drCol["ColumnType"] = "VARCHAR"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 100; 
            drCol["isNullable"] = "False"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BGwrk_ID";
            drCol["ColumnType"] = "INT"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 10; 
            drCol["isNullable"] = "True"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 10; 
            drCol["isNullable"] = "True"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "rowguid";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 0; 
            drCol["isNullable"] = "False"; 
            // The database fills rowguid with newsequentialid() on insert, so inserts need not
            // supply it although the column is not nullable.
            drCol["DefaultValue"] = "(newsequentialid())"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Rang";
            drCol["ColumnType"] = "TINYINT"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 0; 
            drCol["isNullable"] = "True"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            // Each Ref row declares one foreign key; AufGw_ID must match an ID_AufGw in
            // tblAuftrGwerk or be null.
            DataRow drKeys = dsTableCreation.Tables["Ref"].NewRow();            
            drKeys["Tables_ID"] = drTab["ID_Tables"]; 
            drKeys["ConstraintName"] = "FK_tblHobInStu_tblAuftrGwerk"; 
            drKeys["ColumnName"] = "AufGw_ID"; 
            drKeys["RefTableName"] = "tblAuftrGwerk"; 
            drKeys["RefColumnName"] = "ID_AufGw"; 
            dsTableCreation.Tables["Ref"].Rows.Add(drKeys);
            drKeys = dsTableCreation.Tables["Ref"].NewRow();
            drKeys["Tables_ID"] = drTab["ID_Tables"]; 
            drKeys["ConstraintName"] = "FK_tblHobInStu_tblBimGwerk"; 
            drKeys["ColumnName"] = "BGwrk_ID"; 
            drKeys["RefTableName"] = "tblBimGwerk"; 
            drKeys["RefColumnName"] = "ID_BGwrk"; 
            dsTableCreation.Tables["Ref"].Rows.Add(drKeys);
            return dsTableCreation;
        }


        /// <summary>
        /// list of tables which are referenced by this table
        /// </summary>
        /// <value>Get the List of Strings of the referenced table names</value>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk","tblBimGwerk" };

        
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
