using System;
using System.Data;
using System.Collections.Generic;
/// <summary>
/// Does get you the SQL select case table.
/// </summary>
namespace renviNo
{
    /// <summary>
    /// Static holder for the tblHobRaume definition; rooms are reached either through a usage unit
    /// or through tblHobEtageRaume, and the selects union both paths.
    /// </summary>
    public static class chk_tblHobRaume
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
            sql = "Select tblHobRaume." + string.Join(", tblHobRaume.", liSelectColumnsAlt);
            // Both union halves must return the same number of columns in the same order; this
            // half fills HEtag_ID with null to match the real tblHobEtageRaume.HEtag_ID in the
            // second half.
            sql = sql +" ,tblHobNutzE.Bez as zuord ,tblHobNutzE.Bez as Zuordnung , null as HEtag_ID, tblHobRaumeKateg.Name as Kategorie  "; 
            sql = sql +" from tblHobRaume "; 
            // Path one: room to usage unit to floor to section to building, plus the room
            // category; left joins keep rooms with a missing link.
            sql = sql +" left outer join tblHobNutzE on tblHobNutzE.ID_HNutz = tblHobRaume.HNutz_ID  left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobNutzE.HEtag_ID  left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID  left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID  left outer join tblHobRaumeKateg on tblHobRaumeKateg.ID_HRaKa = tblHobRaume.HRaKa_ID "; 
            // Qualified as tblHobBaute.AufGw_ID because tblHobRaume has its own AufGw_ID column
            // and an unqualified name would be ambiguous.
            if(addAufGwWhere)
                sql = sql + " where tblHobBaute.AufGw_ID = " + eeAufGwPlaceholder;
            // Union without "all" removes rows that are equal in every column, so a room reached
            // the same way twice appears once; the same room from both paths stays twice because
            // zuord and HEtag_ID differ.
            sql = sql + " union "; 
            sql = sql + " Select tblHobRaume." + string.Join(", tblHobRaume.", liSelectColumnsAlt);
            // Path two takes the room's floor from tblHobEtageRaume; zuord and Zuordnung are both
            // the floor name here, where path one gives the usage unit name.
            sql = sql +" , tblHobEtage.Bez as zuord,tblHobEtage.Bez as Zuordnung ,tblHobEtageRaume.HEtag_ID, tblHobRaumeKateg.Name as Kategorie "; 
            sql = sql +" from tblHobRaume "; 
            // A room with several tblHobEtageRaume rows yields one row per floor link.
            sql = sql +" left outer join tblHobEtageRaume on tblHobEtageRaume.HRaum_ID = tblHobRaume.ID_HRaum  left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobEtageRaume.HEtag_ID  left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID  left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID  left outer join tblHobRaumeKateg on tblHobRaumeKateg.ID_HRaKa = tblHobRaume.HRaKa_ID "; 
            // The placeholder appears twice, once for each half, so both halves are filtered by
            // the same trade value.
            if(addAufGwWhere)
                sql = sql + " where tblHobBaute.AufGw_ID = " + eeAufGwPlaceholder;

            // The param argument is not read.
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
            // Shorter variant: only zuord is added, with no Zuordnung, HEtag_ID or Kategorie, so
            // its column list differs from fktGetSqlQuery.
            sql = "Select tblHobRaume." + string.Join(", tblHobRaume.", liSelectColumnsAlt);
            sql = sql +" ,tblHobNutzE.Bez as zuord "; 
            sql = sql +" from tblHobRaume "; 
            sql = sql +" left outer join tblHobNutzE on tblHobNutzE.ID_HNutz = tblHobRaume.HNutz_ID  left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobNutzE.HEtag_ID  left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID  left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID "; 
            if(addAufGwWhere)
                sql = sql + " where tblHobBaute.AufGw_ID = " + eeAufGwPlaceholder;
            // Both halves here add only zuord, so their column counts match, as union needs.
            sql = sql + " union "; 
            sql = sql + " Select tblHobRaume." + string.Join(", tblHobRaume.", liSelectColumnsAlt);
            sql = sql +" , tblHobEtage.Bez as zuord "; 
            sql = sql +" from tblHobRaume "; 
            sql = sql +" left outer join tblHobEtageRaume on tblHobEtageRaume.HRaum_ID = tblHobRaume.ID_HRaum  left outer join tblHobEtage on tblHobEtage.ID_HEtag = tblHobEtageRaume.HEtag_ID  left outer join tblHobBaAbs on tblHobBaAbs.ID_HBaAb = tblHobEtage.HBaAb_ID  left outer join tblHobBaute on tblHobBaute.ID_Hbaut = tblHobBaAbs.Hbaut_ID "; 
            if(addAufGwWhere)
                sql = sql + " where tblHobBaute.AufGw_ID = " + eeAufGwPlaceholder;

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
            drTab["TableName"] = "tblHobRaume";
            dsTableCreation.Tables["Tab"].Rows.Add(drTab);
            DataRow drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_HRaum";
            drCol["isPK"] = "True"; 
            drCol["PKname"] = "PK_tblHobRaume"; 
            drCol["ColumnType"] = "INT"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 10; 
            drCol["isNullable"] = "False"; 
            // Identity starts at 117000000 and rises by 1.
            drCol["AutoIncStart"] = 117000000; 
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
            drCol["ColumnName"] = "HNutz_ID";
            drCol["ColumnType"] = "INT"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 10; 
            drCol["isNullable"] = "True"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            // Rooms keep their own AufGw_ID, but the select filters on the building's AufGw_ID, so
            // this column does not decide which rooms are returned.
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 10; 
            drCol["isNullable"] = "True"; 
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
            // rowguid defaults to newsequentialid(), so inserts may leave it out.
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
            
            drCol = dsTableCreation.Tables["Col"].NewRow();
            drCol["ColumnName"] = "HRaKa_ID";
            drCol["ColumnType"] = "INT"; 
            drCol["Tables_ID"] = drTab["ID_Tables"]; 
            drCol["ColumnLength"] = 10; 
            drCol["isNullable"] = "True"; 
            dsTableCreation.Tables["Col"].Rows.Add(drCol);
            
            // Three foreign keys: category, usage unit and trade; each nullable column may also
            // stay null.
            DataRow drKeys = dsTableCreation.Tables["Ref"].NewRow();            
            drKeys["Tables_ID"] = drTab["ID_Tables"]; 
            drKeys["ConstraintName"] = "FK_tblHobRaume_tblHobRaumeKateg"; 
            drKeys["ColumnName"] = "HRaKa_ID"; 
            drKeys["RefTableName"] = "tblHobRaumeKateg"; 
            drKeys["RefColumnName"] = "ID_HRaKa"; 
            dsTableCreation.Tables["Ref"].Rows.Add(drKeys);
            drKeys = dsTableCreation.Tables["Ref"].NewRow();
            drKeys["Tables_ID"] = drTab["ID_Tables"]; 
            drKeys["ConstraintName"] = "FK_tblHobRaume_tblHobNutzE"; 
            drKeys["ColumnName"] = "HNutz_ID"; 
            drKeys["RefTableName"] = "tblHobNutzE"; 
            drKeys["RefColumnName"] = "ID_HNutz"; 
            dsTableCreation.Tables["Ref"].Rows.Add(drKeys);
            drKeys = dsTableCreation.Tables["Ref"].NewRow();
            drKeys["Tables_ID"] = drTab["ID_Tables"]; 
            drKeys["ConstraintName"] = "FK_tblHobRaume_tblAuftrGwerk"; 
            drKeys["ColumnName"] = "AufGw_ID"; 
            drKeys["RefTableName"] = "tblAuftrGwerk"; 
            drKeys["RefColumnName"] = "ID_AufGw"; 
            dsTableCreation.Tables["Ref"].Rows.Add(drKeys);
            return dsTableCreation;
        }


        /// <summary>
        /// list of tables which are referenced by this table
        /// </summary>
        /// <value>Get the List of Strings of the referenced table names</value>
        public static List<string> eeListReferenceTables = new List<string>() { "tblHobRaumeKateg","tblHobNutzE","tblAuftrGwerk" };

        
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
