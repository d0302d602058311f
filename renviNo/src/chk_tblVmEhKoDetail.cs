/*
 * Describes the tblVmEhKoDetail table as data and builds a select over it. fktGetTableDef returns
 * a fresh DataSet with the table row, five column rows and two foreign key rows. Both query
 * builders call fktGetTableDef and qualify its column names with tblVmEhKoDetail. The query has no
 * where clause, so it returns every row of the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;


namespace renviNo
{
    public static class chk_tblVmEhKoDetail
    {
    public static string fktGetSqlQuery(bool addAufGwWhere = true , sqlQueryParameter param = null)
    {
        string strReturn = "";
        DataSet ds_Def = fktGetTableDef();
        // This "*" is replaced whenever the definition has a Col table, which fktGetTableDef
        // always adds here.
        List<string> list_Fields = new List<string> { "*" };

        if (ds_Def.Tables.Contains("Col")) {
            list_Fields = new List<string>();
            for (int i_F = 0; i_F < ds_Def.Tables["Col"].Rows.Count; i_F++) {
                string strFieldName = ds_Def.Tables["Col"].Rows[i_F]["ColumnName"].ToString();
                if (!list_Fields.Contains(strFieldName))
                    list_Fields.Add(strFieldName);
            }
        }


        // For the five defined columns this gives "Select tblVmEhKoDetail.ID_VmEhKoDetail,
        // tblVmEhKoDetail.VmEhKosten_ID, tblVmEhKoDetail.Kosten, tblVmEhKoDetail.FnzKoTyp_ID,
        // tblVmEhKoDetail.IntervalTyp".
        strReturn = "Select tblVmEhKoDetail."+ string.Join(", tblVmEhKoDetail.", list_Fields);
        
        strReturn += "";
        // With no where clause after the table name, the AufGw_ID group does not restrict the
        // result.
        strReturn += " from tblVmEhKoDetail ";
        strReturn += "";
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


        strReturn = "Select tblVmEhKoDetail."+ string.Join(", tblVmEhKoDetail.", list_Fields);
        
        strReturn += "";
        strReturn += " from tblVmEhKoDetail ";
        strReturn += "";
        return  strReturn;
    }


        public static DataSet fktGetTableDef()
    {
	    DataSet ds = new zClassDsEmptyTableDef();
	    DataRow dr = null;
	    dr = ds.Tables["Tab"].NewRow();
	    dr["TableName"] = "tblVmEhKoDetail";
	    ds.Tables["Tab"].Rows.Add(dr);
	    // The table row is kept so that every column and Ref row can copy its ID_Tables value.
	    DataRow drTab = dr;
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "ID_VmEhKoDetail";
	    dr["isPK"] = "TRUE";
	    dr["PKname"] = "PK_tblVmEhKoDetail";
	    // The key is a UNIQUEIDENTIFIER, and this row sets no AutoIncStart or AutoInc.
	    dr["ColumnType"] = "UNIQUEIDENTIFIER";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = -1;
	    dr["isNullable"] = "FALSE";
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "VmEhKosten_ID";
	    dr["ColumnType"] = "UNIQUEIDENTIFIER";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = -1;
	    dr["isNullable"] = "FALSE";
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "Kosten";
	    dr["ColumnType"] = "FLOAT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 0;
	    dr["isNullable"] = "FALSE";
	    // Kosten is the only column given a DefaultValue, stored as the text "(0)", parentheses
	    // included.
	    dr["DefaultValue"] = "(0)";
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "FnzKoTyp_ID";
	    dr["ColumnType"] = "UNIQUEIDENTIFIER";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = -1;
	    // FnzKoTyp_ID is nullable, so a detail row may have no cost type.
	    dr["isNullable"] = "TRUE";
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "IntervalTyp";
	    dr["ColumnType"] = "VARCHAR";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 50;
	    dr["isNullable"] = "TRUE";
	    ds.Tables["Col"].Rows.Add(dr);
	       
	    // VmEhKosten_ID points to tblVmEhKosten.ID_VmEhKosten, and the next row links FnzKoTyp_ID
	    // to tblFnzKoTyp.ID_FnzKoTyp.
	    dr = ds.Tables["Ref"].NewRow();
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ConstraintName"] = "FK_tblVmEhKosten_tblVmEhKoDetail";
	    dr["ColumnName"] = "VmEhKosten_ID";
	    dr["RefTableName"] = "tblVmEhKosten";
	    dr["RefColumnName"] = "ID_VmEhKosten";
	    ds.Tables["Ref"].Rows.Add(dr);
	       
	    dr = ds.Tables["Ref"].NewRow();
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ConstraintName"] = "FK_tblFnzKoTyp_tblVmEhKoDetail";
	    dr["ColumnName"] = "FnzKoTyp_ID";
	    dr["RefTableName"] = "tblFnzKoTyp";
	    dr["RefColumnName"] = "ID_FnzKoTyp";
	    ds.Tables["Ref"].Rows.Add(dr);
	       
        return ds;
    }

    /// <summary>
    /// Lists the same tables, in the same order, as the two Ref rows; a new foreign key needs both
    /// places changed.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string> { "tblVmEhKosten" , "tblFnzKoTyp" };
    public static string eeAufGwPlaceholder = "@AufGwID";
    /// <summary>
    /// Null here, so no description text is set for this table.
    /// </summary>
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;
}
    }
