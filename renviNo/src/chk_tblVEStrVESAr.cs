/*
 * Describes tblVEStrVESAr, which links a VerSt_ID to a tblVEStrArten row, and builds a select over
 * it for one AufGw_ID group. fktGetTableDef returns a fresh DataSet holding the table row, three
 * column rows and two foreign key rows. Both query builders call fktGetTableDef each time and turn
 * its Col rows into qualified select columns. They then join tblVEStrArten so that the group
 * filter can apply.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;


namespace renviNo
{
    public static class chk_tblVEStrVESAr
    {
    public static string fktGetSqlQuery(bool addAufGwWhere = true , sqlQueryParameter param = null)
    {
        string strReturn = "";
        DataSet ds_Def = fktGetTableDef();
        // This "*" is replaced whenever the definition holds a Col table, which fktGetTableDef
        // always creates here.
        List<string> list_Fields = new List<string> { "*" };

        if (ds_Def.Tables.Contains("Col")) {
            list_Fields = new List<string>();
            for (int i_F = 0; i_F < ds_Def.Tables["Col"].Rows.Count; i_F++) {
                string strFieldName = ds_Def.Tables["Col"].Rows[i_F]["ColumnName"].ToString();
                if (!list_Fields.Contains(strFieldName))
                    list_Fields.Add(strFieldName);
            }
        }


        // With the three defined columns this gives "Select tblVEStrVESAr.ID_VStAr,
        // tblVEStrVESAr.VerSt_ID, tblVEStrVESAr.VESAr_ID".
        strReturn = "Select tblVEStrVESAr."+ string.Join(", tblVEStrVESAr.", list_Fields);
        
        // AufGw_ID is not a column of this table; tblVEStrArten defines it, so the value comes
        // from the joined row.
        strReturn += " ,AufGw_ID ";
        strReturn += " from tblVEStrVESAr ";
        // Each VESAr_ID is matched to tblVEStrArten.ID_VESAr. Because the where clause tests the
        // joined AufGw_ID, a row with no matching Arten row gets null there and drops out.
        strReturn += " left outer join tblVEStrArten on ID_VESAr = VESAr_ID "+" where AufGw_ID = " + eeAufGwPlaceholder;
        return  strReturn;
    }


        /// <summary>
        /// Produces the same text as fktGetSqlQuery, by identical steps.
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


        strReturn = "Select tblVEStrVESAr."+ string.Join(", tblVEStrVESAr.", list_Fields);
        
        strReturn += " ,AufGw_ID ";
        strReturn += " from tblVEStrVESAr ";
        strReturn += " left outer join tblVEStrArten on ID_VESAr = VESAr_ID "+" where AufGw_ID = " + eeAufGwPlaceholder;
        return  strReturn;
    }


        public static DataSet fktGetTableDef()
    {
	    DataSet ds = new zClassDsEmptyTableDef();
	    DataRow dr = null;
	    dr = ds.Tables["Tab"].NewRow();
	    dr["TableName"] = "tblVEStrVESAr";
	    ds.Tables["Tab"].Rows.Add(dr);
	    // The table row is kept so that the column and Ref rows below can copy its ID_Tables
	    // value.
	    DataRow drTab = dr;
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "ID_VStAr";
	    dr["isPK"] = "True";
	    dr["PKname"] = "PK_tblVEStrVESAr";
	    dr["ColumnType"] = "INT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    dr["isNullable"] = "False";
	    dr["AutoIncStart"] = 114000000;
	    dr["AutoInc"] = 1;
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "VerSt_ID";
	    dr["ColumnType"] = "INT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    dr["isNullable"] = "False";
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "VESAr_ID";
	    dr["ColumnType"] = "INT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    dr["isNullable"] = "False";
	    ds.Tables["Col"].Rows.Add(dr);
	       
	    // VESAr_ID points to tblVEStrArten.ID_VESAr, the same pair the query joins on.
	    dr = ds.Tables["Ref"].NewRow();
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ConstraintName"] = "FK_tblVEStrVESAr_tblVEStrArten";
	    dr["ColumnName"] = "VESAr_ID";
	    dr["RefTableName"] = "tblVEStrArten";
	    dr["RefColumnName"] = "ID_VESAr";
	    ds.Tables["Ref"].Rows.Add(dr);
	       
	    // VerSt_ID points to tblVerEiStruc.ID_VerSt; the query does not join this table.
	    dr = ds.Tables["Ref"].NewRow();
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ConstraintName"] = "FK_tblVEStrVESAr_tblVerEiStruc";
	    dr["ColumnName"] = "VerSt_ID";
	    dr["RefTableName"] = "tblVerEiStruc";
	    dr["RefColumnName"] = "ID_VerSt";
	    ds.Tables["Ref"].Rows.Add(dr);
	       
        return ds;
    }

    /// <summary>
    /// Lists the same tables, in the same order, as the Ref rows; the two are separate literals and
    /// must be changed together.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string> { "tblVEStrArten" , "tblVerEiStruc" };
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = "visuelle Struktur Zuordnung zu Arten";
    public static string eeColumnDefinition = null;
}
    }
