using System;
using System.Data;
using System.Collections.Generic;
/// <summary>
/// Does get you the SQL select case table.
/// </summary>
namespace renviNo
{
    /// <summary>
    /// Static holder for the room-to-equipment link table; it has no AufGw_ID column, so the
    /// selects never add a where clause.
    /// </summary>
    public static class chk_tblHobRaumeEinTe
    {
        /// <summary>
        /// retrive the SQL expression to select all defined columns. This is a crossreference Table and does not have any AufGw_id field. Sorry for that.
        /// </summary>
        /// <returns>retrive the SQL expression to select all defined columns. This is a crossreference Table and does not have any AufGw_id field. Sorry for that.  Key column elements will be addded to the select statement</returns>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Both arguments are ignored here; addAufGwWhere true still returns every link row.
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
            // Columns come from the Col rows, listed once each with the tblHobRaumeEinTe prefix.
            sql = "Select tblHobRaumeEinTe." + string.Join(", tblHobRaumeEinTe.", liSelectColumnsAlt);
            // Empty appends keep the same layout as the other table classes; no join is added.
            sql = sql +""; 
            sql = sql +" from tblHobRaumeEinTe "; 
            sql = sql +""; 

            return sql;
        }

        /// <summary>
        /// retrive the SQL expression to select all defined columns. This is a crossreference Table and does not have any AufGw_id field. Sorry for that.
        /// </summary>
        /// <returns>retrive the SQL expression to select all defined columns. This is a crossreference Table and does not have any AufGw_id field. Sorry for that.  Key column elements will be addded to the select statement</returns>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Returns the same text as fktGetSqlQuery.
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
            sql = "Select tblHobRaumeEinTe." + string.Join(", tblHobRaumeEinTe.", liSelectColumnsAlt);
            sql = sql +""; 
            sql = sql +" from tblHobRaumeEinTe "; 
            sql = sql +""; 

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
            drTab["TableName"] = "tblHobRaumeEinTe";
            dsTableCreation.Tables["Tab"].Rows.Add(drTab);
            // HRaum_ID and EinTe_ID carry the same PKname, so together they form one composite
            // key: a room and equipment pair can appear only once.
            DataRow drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "HRaum_ID";
            drCol["isPK"] = "True"; 
            drCol["PKname"] = "PK_tblHobRaumeEinTe"; 
            drCol["ColumnType"] = "INT"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 10; 
            drCol["isNullable"] = "False"; 
            // No AutoIncStart is set on either key column; both values come from the referenced
            // rows.
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "EinTe_ID";
            drCol["isPK"] = "True"; 
            drCol["PKname"] = "PK_tblHobRaumeEinTe"; 
            drCol["ColumnType"] = "INT"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 10; 
            drCol["isNullable"] = "False"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "rowguid";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 0; 
            drCol["isNullable"] = "False"; 
            // rowguid defaults to newsequentialid(), so inserts supply only the two ids.
            drCol["DefaultValue"] = "(newsequentialid())"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            // Each key part must match an existing row: EinTe_ID in tblEinTe and HRaum_ID in
            // tblHobRaume.
            DataRow drKeys = dsTableCreation.Tables["Ref"].NewRow();            
            drKeys["Tables_ID"] = drTab["ID_Tables"]; 
            drKeys["ConstraintName"] = "FK_tblHobRaumeEinTe_tblEinTe"; 
            drKeys["ColumnName"] = "EinTe_ID"; 
            drKeys["RefTableName"] = "tblEinTe"; 
            drKeys["RefColumnName"] = "ID_EinTe"; 
            dsTableCreation.Tables["Ref"].Rows.Add(drKeys);
            drKeys = dsTableCreation.Tables["Ref"].NewRow();
            drKeys["Tables_ID"] = drTab["ID_Tables"]; 
            drKeys["ConstraintName"] = "FK_tblHobRaumeEinTe_tblHobRaume"; 
            drKeys["ColumnName"] = "HRaum_ID"; 
            drKeys["RefTableName"] = "tblHobRaume"; 
            drKeys["RefColumnName"] = "ID_HRaum"; 
            dsTableCreation.Tables["Ref"].Rows.Add(drKeys);
            return dsTableCreation;
        }


        /// <summary>
        /// list of tables which are referenced by this table
        /// </summary>
        /// <value>Get the List of Strings of the referenced table names</value>
        public static List<string> eeListReferenceTables = new List<string>() { "tblEinTe", "tblHobRaume" };

        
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
