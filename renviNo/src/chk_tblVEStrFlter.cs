/*
 * Describes tblVEStrFlter as data and builds a select that joins it through tblVerEiStruc and
 * tblVerEi to tblKenZi for one AufGw_ID group. fktGetTableDef builds a fresh DataSet with one
 * table row, five column rows and two foreign key rows. Both query builders rebuild that
 * definition on every call and qualify its column names with tblVEStrFlter. Both builders return
 * the same text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;


namespace renviNo
{
    public static class chk_tblVEStrFlter
    {
    public static string fktGetSqlQuery(bool addAufGwWhere = true , sqlQueryParameter param = null)
    {
        string strReturn = "";
        DataSet ds_Def = fktGetTableDef();
        // This "*" survives only if the definition lacks a Col table; here fktGetTableDef always
        // supplies one, so the five names replace it.
        List<string> list_Fields = new List<string> { "*" };

        if (ds_Def.Tables.Contains("Col")) {
            list_Fields = new List<string>();
            for (int i_F = 0; i_F < ds_Def.Tables["Col"].Rows.Count; i_F++) {
                string strFieldName = ds_Def.Tables["Col"].Rows[i_F]["ColumnName"].ToString();
                if (!list_Fields.Contains(strFieldName))
                    list_Fields.Add(strFieldName);
            }
        }


        // Qualifying each name with tblVEStrFlter keeps the selected columns on this table, even
        // when a joined table has a column with the same name.
        strReturn = "Select tblVEStrFlter."+ string.Join(", tblVEStrFlter.", list_Fields);
        
        // Adds a label column. For example, ID_KenZi "AB" and Bezeichnung "Plan" give Dokumentart
        // "[AB] - Plan". Under SQL Server's usual null rules, a missing tblKenZi match makes the
        // whole label null. AufGw_ID is not one of this table's columns, so it comes from a joined
        // table.
        strReturn += " ,'['+ ID_KenZi+'] - '+ tblKenZi.Bezeichnung as Dokumentart, AufGw_ID ";
        strReturn += " from tblVEStrFlter ";
        // The joins run as a chain: VerSt_ID finds tblVerEiStruc, VerEi_ID (not a column of this
        // table) finds tblVerEi, and KenZi_ID finds tblKenZi. A row whose joins give no AufGw_ID
        // compares as null against the parameter and is left out, despite the outer joins.
        strReturn += " left outer join tblVerEiStruc on ID_VerSt = VerSt_ID "+" left outer join tblVerEi on ID_VerEi = VerEi_ID "+" left outer join tblKenZi on ID_KenZi = KenZi_ID "+" where AufGw_ID = " + eeAufGwPlaceholder;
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


        strReturn = "Select tblVEStrFlter."+ string.Join(", tblVEStrFlter.", list_Fields);
        
        strReturn += " ,'['+ ID_KenZi+'] - '+ tblKenZi.Bezeichnung as Dokumentart, AufGw_ID ";
        strReturn += " from tblVEStrFlter ";
        strReturn += " left outer join tblVerEiStruc on ID_VerSt = VerSt_ID "+" left outer join tblVerEi on ID_VerEi = VerEi_ID "+" left outer join tblKenZi on ID_KenZi = KenZi_ID "+" where AufGw_ID = " + eeAufGwPlaceholder;
        return  strReturn;
    }


        public static DataSet fktGetTableDef()
    {
	    DataSet ds = new zClassDsEmptyTableDef();
	    DataRow dr = null;
	    dr = ds.Tables["Tab"].NewRow();
	    dr["TableName"] = "tblVEStrFlter";
	    ds.Tables["Tab"].Rows.Add(dr);
	    // The table row is kept so that every column and Ref row can copy its ID_Tables value into
	    // Tables_ID.
	    DataRow drTab = dr;
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "ID_VStFl";
	    dr["isPK"] = "True";
	    dr["PKname"] = "PK_tblVEStrFlter";
	    dr["ColumnType"] = "INT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    dr["isNullable"] = "False";
	    dr["AutoIncStart"] = 117000000;
	    dr["AutoInc"] = 1;
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "VerSt_ID";
	    dr["ColumnType"] = "INT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    // VerSt_ID is nullable, so a filter row may have no structure; the outer join then yields
	    // nulls for the joined columns.
	    dr["isNullable"] = "True";
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "KenZi_ID";
	    dr["ColumnType"] = "VARCHAR";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    dr["isNullable"] = "False";
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "Filter";
	    dr["ColumnType"] = "VARCHAR";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 500;
	    dr["isNullable"] = "True";
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "Sortierung";
	    dr["ColumnType"] = "INT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    dr["isNullable"] = "False";
	    ds.Tables["Col"].Rows.Add(dr);
	       
	    // Each Ref row pairs a column of this table with the key column it points to. Here
	    // VerSt_ID points to tblVerEiStruc.ID_VerSt, and in the next row KenZi_ID points to
	    // tblKenZi.ID_KenZi.
	    dr = ds.Tables["Ref"].NewRow();
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ConstraintName"] = "FK_tblVerEiStruc_tblVEStrFlter";
	    dr["ColumnName"] = "VerSt_ID";
	    dr["RefTableName"] = "tblVerEiStruc";
	    dr["RefColumnName"] = "ID_VerSt";
	    ds.Tables["Ref"].Rows.Add(dr);
	       
	    dr = ds.Tables["Ref"].NewRow();
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ConstraintName"] = "FK_tblVEStrFlter_tblKenZi";
	    dr["ColumnName"] = "KenZi_ID";
	    dr["RefTableName"] = "tblKenZi";
	    dr["RefColumnName"] = "ID_KenZi";
	    ds.Tables["Ref"].Rows.Add(dr);
	       
        return ds;
    }

    /// <summary>
    /// Lists the same tables, in the same order, as the two Ref rows above; a new foreign key needs
    /// both places changed.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string> { "tblVerEiStruc" , "tblKenZi" };
    /// <summary>
    /// Read on each call by both builders, so assigning a new value changes the parameter name in
    /// later queries.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = "Filter zu visueller Struktur";
    public static string eeColumnDefinition = null;
}
    }
