/*
 * Describes the tblVEStrArten table as data and builds a select over it for one AufGw_ID group.
 * fktGetTableDef fills a fresh DataSet with one Tab row, one Col row per column and one Ref row
 * for the foreign key. Both query builders call fktGetTableDef on every call and take their column
 * list from its Col rows, so the select always follows that definition. The where clause gets its
 * parameter name from eeAufGwPlaceholder, which is read at call time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;


namespace renviNo
{
    public static class chk_tblVEStrArten
    {
    public static string fktGetSqlQuery(bool addAufGwWhere = true , sqlQueryParameter param = null)
    {
        string strReturn = "";
        DataSet ds_Def = fktGetTableDef();
        // This stays the single "*" only when the definition has no Col table; otherwise the
        // defined names replace it.
        List<string> list_Fields = new List<string> { "*" };

        if (ds_Def.Tables.Contains("Col")) {
            list_Fields = new List<string>();
            for (int i_F = 0; i_F < ds_Def.Tables["Col"].Rows.Count; i_F++) {
                string strFieldName = ds_Def.Tables["Col"].Rows[i_F]["ColumnName"].ToString();
                // Each name is kept once, in definition order, even if a column row repeats.
                if (!list_Fields.Contains(strFieldName))
                    list_Fields.Add(strFieldName);
            }
        }


        // Join puts "tblVEStrArten." before every name after the first, and the literal covers the
        // first, so each name is qualified: "Select tblVEStrArten.ID_VESAr,
        // tblVEStrArten.AufGw_ID, tblVEStrArten.Name, tblVEStrArten.Beschreibung".
        strReturn = "Select tblVEStrArten."+ string.Join(", tblVEStrArten.", list_Fields);
        
        strReturn += "";
        strReturn += " from tblVEStrArten ";
        // Only the parameter name goes into the text, not a value, so the code that runs this
        // query has to bind @AufGwID.
        strReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
        return  strReturn;
    }


        /// <summary>
        /// Builds the same text as fktGetSqlQuery, by the same steps.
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


        strReturn = "Select tblVEStrArten."+ string.Join(", tblVEStrArten.", list_Fields);
        
        strReturn += "";
        strReturn += " from tblVEStrArten ";
        strReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
        return  strReturn;
    }


        public static DataSet fktGetTableDef()
    {
	    DataSet ds = new zClassDsEmptyTableDef();
	    DataRow dr = null;
	    dr = ds.Tables["Tab"].NewRow();
	    dr["TableName"] = "tblVEStrArten";
	    ds.Tables["Tab"].Rows.Add(dr);
	    // The table row is kept so that each column and reference row can copy its ID_Tables value
	    // into Tables_ID.
	    DataRow drTab = dr;
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "ID_VESAr";
	    dr["isPK"] = "True";
	    dr["PKname"] = "PK_tblVEStrArten";
	    dr["ColumnType"] = "INT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    dr["isNullable"] = "False";
	    dr["AutoIncStart"] = 112000000;
	    dr["AutoInc"] = 1;
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "AufGw_ID";
	    dr["ColumnType"] = "INT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    dr["isNullable"] = "False";
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "Name";
	    dr["ColumnType"] = "VARCHAR";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 200;
	    dr["isNullable"] = "False";
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "Beschreibung";
	    dr["ColumnType"] = "VARCHAR";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 0;
	    dr["isNullable"] = "False";
	    ds.Tables["Col"].Rows.Add(dr);
	       
	    // AufGw_ID points to tblAuftrGwerk.ID_AufGw; it is also the column the query filters on.
	    dr = ds.Tables["Ref"].NewRow();
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ConstraintName"] = "FK_tblVEStrArten_tblAuftrGwerk";
	    dr["ColumnName"] = "AufGw_ID";
	    dr["RefTableName"] = "tblAuftrGwerk";
	    dr["RefColumnName"] = "ID_AufGw";
	    ds.Tables["Ref"].Rows.Add(dr);
	       
        return ds;
    }

    /// <summary>
    /// Names the same table as the Ref row. The two are separate literals, so a new foreign key
    /// needs both changed.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk" };
    /// <summary>
    /// This field is public and writable, and both builders read it on each call, so changing it
    /// changes the parameter name in every later query.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = "Arten_VisuelleStruktur";
    public static string eeColumnDefinition = null;
}
    }
