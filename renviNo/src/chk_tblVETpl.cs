/*
 * Describes tblVETpl as data and builds a select of its rows for one AufGw_ID group.
 * fktGetTableDef returns a fresh DataSet with the table row, three column rows and one foreign key
 * row to tblAuftrGwerk. Each query builder calls fktGetTableDef and qualifies the defined column
 * names with tblVETpl. The where clause carries the parameter name from eeAufGwPlaceholder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;


namespace renviNo
{
    public static class chk_tblVETpl
    {
    public static string fktGetSqlQuery(bool addAufGwWhere = true , sqlQueryParameter param = null)
    {
        string strReturn = "";
        DataSet ds_Def = fktGetTableDef();
        // This "*" is used only if the definition has no Col table; otherwise the Col names
        // replace it.
        List<string> list_Fields = new List<string> { "*" };

        if (ds_Def.Tables.Contains("Col")) {
            list_Fields = new List<string>();
            for (int i_F = 0; i_F < ds_Def.Tables["Col"].Rows.Count; i_F++) {
                string strFieldName = ds_Def.Tables["Col"].Rows[i_F]["ColumnName"].ToString();
                if (!list_Fields.Contains(strFieldName))
                    list_Fields.Add(strFieldName);
            }
        }


        // Gives "Select tblVETpl.ID_VETpl, tblVETpl.AufGw_ID, tblVETpl.Name" for the three defined
        // columns.
        strReturn = "Select tblVETpl."+ string.Join(", tblVETpl.", list_Fields);
        
        strReturn += "";
        strReturn += " from tblVETpl ";
        // AufGw_ID is nullable in this table, so templates with no group never equal the parameter
        // and are not returned.
        strReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
        return  strReturn;
    }


        /// <summary>
        /// Returns the same text as fktGetSqlQuery, built the same way.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
        string strReturn = "";
        DataSet ds_Def = fktGetTableDef();
        List<string> list_Fields = new List<string> { "*" };

        if (ds_Def.Tables.Contains("Col")) {
            list_Fields = new List<string>();
            for (int i_F = 0; i_F < ds_Def.Tables["Col"].Rows.Count; i_F++) {
                string strFieldName = ds_Def.Tables["Col"].Rows[i_F]["ColumnName"].ToString();
                if (!list_Fields.Contains(strFieldName))
                    list_Fields.Add(strFieldName);
            }
        }


        strReturn = "Select tblVETpl."+ string.Join(", tblVETpl.", list_Fields);
        
        strReturn += "";
        strReturn += " from tblVETpl ";
        strReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
        return  strReturn;
    }


        public static DataSet fktGetTableDef()
    {
	    DataSet ds = new zClassDsEmptyTableDef();
	    DataRow dr = null;
	    dr = ds.Tables["Tab"].NewRow();
	    dr["TableName"] = "tblVETpl";
	    ds.Tables["Tab"].Rows.Add(dr);
	    // The table row is kept so that each column and Ref row can copy its ID_Tables value.
	    DataRow drTab = dr;
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "ID_VETpl";
	    dr["isPK"] = "True";
	    dr["PKname"] = "PK_tblVETpl";
	    dr["ColumnType"] = "INT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    // The flags here are upper-case text ("FALSE", "TRUE"), while other definitions write
	    // "True" and "False", so a reader of these columns sees both spellings.
	    dr["isNullable"] = "FALSE";
	    dr["AutoIncStart"] = 106500000;
	    dr["AutoInc"] = 1;
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "AufGw_ID";
	    dr["ColumnType"] = "INT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    dr["isNullable"] = "TRUE";
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "Name";
	    dr["ColumnType"] = "VARCHAR";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = -1;
	    dr["isNullable"] = "TRUE";
	    ds.Tables["Col"].Rows.Add(dr);
	       
	    // AufGw_ID points to tblAuftrGwerk.ID_AufGw.
	    dr = ds.Tables["Ref"].NewRow();
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ConstraintName"] = "FK_tblVETpl_tblAuftrGwerk";
	    dr["ColumnName"] = "AufGw_ID";
	    dr["RefTableName"] = "tblAuftrGwerk";
	    dr["RefColumnName"] = "ID_AufGw";
	    ds.Tables["Ref"].Rows.Add(dr);
	       
        return ds;
    }

    /// <summary>
    /// Names the same table as the single Ref row; a new foreign key needs both places changed.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk" };
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = "Templates zu VE-Punkten";
    public static string eeColumnDefinition = null;
}
    }
