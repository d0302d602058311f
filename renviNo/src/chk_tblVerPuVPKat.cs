/*
 * Describes tblVerPuVPKat, which pairs a VerPn_ID with a VPKat_ID, and builds a select over it for
 * one AufGw_ID group. fktGetTableDef returns a fresh DataSet with the table row, three column rows
 * and two foreign key rows. Both query builders call fktGetTableDef each time and qualify its
 * column names with tblVerPuVPKat. They then join tblVPKat, which is where the group filter finds
 * AufGw_ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;


namespace renviNo
{
    public static class chk_tblVerPuVPKat
    {
    public static string fktGetSqlQuery(bool addAufGwWhere = true , sqlQueryParameter param = null)
    {
        string strReturn = "";
        DataSet ds_Def = fktGetTableDef();
        // This "*" remains only if the definition has no Col table, which fktGetTableDef always
        // provides here.
        List<string> list_Fields = new List<string> { "*" };

        if (ds_Def.Tables.Contains("Col")) {
            list_Fields = new List<string>();
            for (int i_F = 0; i_F < ds_Def.Tables["Col"].Rows.Count; i_F++) {
                string strFieldName = ds_Def.Tables["Col"].Rows[i_F]["ColumnName"].ToString();
                if (!list_Fields.Contains(strFieldName))
                    list_Fields.Add(strFieldName);
            }
        }


        // Gives "Select tblVerPuVPKat.ID_VPnPK, tblVerPuVPKat.VerPn_ID, tblVerPuVPKat.VPKat_ID".
        strReturn = "Select tblVerPuVPKat."+ string.Join(", tblVerPuVPKat.", list_Fields);
        
        // AufGw_ID is not one of this table's columns; tblVPKat is the only joined table, so the
        // value comes from there.
        strReturn += " ,AufGw_ID ";
        strReturn += " from tblVerPuVPKat ";
        // This piece has no leading space, but the one before it ends in a space, so the words
        // stay apart. A row whose VPKat_ID is null or unmatched gets null for AufGw_ID and fails
        // the where test.
        strReturn += "left outer join tblVPKat on ID_VPKat = VPKat_ID "+" where AufGw_ID = " + eeAufGwPlaceholder;
        return  strReturn;
    }


        /// <summary>
        /// Produces the same text as fktGetSqlQuery, by the same steps.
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


        strReturn = "Select tblVerPuVPKat."+ string.Join(", tblVerPuVPKat.", list_Fields);
        
        strReturn += " ,AufGw_ID ";
        strReturn += " from tblVerPuVPKat ";
        strReturn += "left outer join tblVPKat on ID_VPKat = VPKat_ID "+" where AufGw_ID = " + eeAufGwPlaceholder;
        return  strReturn;
    }


        public static DataSet fktGetTableDef()
    {
	    DataSet ds = new zClassDsEmptyTableDef();
	    DataRow dr = null;
	    dr = ds.Tables["Tab"].NewRow();
	    dr["TableName"] = "tblVerPuVPKat";
	    ds.Tables["Tab"].Rows.Add(dr);
	    // The table row is kept so that the column and Ref rows can copy its ID_Tables value into
	    // Tables_ID.
	    DataRow drTab = dr;
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "ID_VPnPK";
	    dr["isPK"] = "True";
	    dr["PKname"] = "PK_tblVerPuVPKat";
	    dr["ColumnType"] = "INT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    dr["isNullable"] = "FALSE";
	    dr["AutoIncStart"] = 109500000;
	    dr["AutoInc"] = 1;
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "VerPn_ID";
	    dr["ColumnType"] = "INT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    // Both foreign key columns are nullable, so a row may lack either side of the pair.
	    dr["isNullable"] = "TRUE";
	    ds.Tables["Col"].Rows.Add(dr);
	    dr = ds.Tables["Col"].NewRow();
	    dr["ColumnName"] = "VPKat_ID";
	    dr["ColumnType"] = "INT";
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ColumnLength"] = 10;
	    dr["isNullable"] = "TRUE";
	    ds.Tables["Col"].Rows.Add(dr);
	       
	    // VPKat_ID points to tblVPKat.ID_VPKat, the pair the query joins on.
	    dr = ds.Tables["Ref"].NewRow();
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ConstraintName"] = "FK_tblVPKat_tblVerPuVPKat";
	    dr["ColumnName"] = "VPKat_ID";
	    dr["RefTableName"] = "tblVPKat";
	    dr["RefColumnName"] = "ID_VPKat";
	    ds.Tables["Ref"].Rows.Add(dr);
	       
	    // VerPn_ID points to tblVerEiPnkte.ID_VerPn; the query does not join this table.
	    dr = ds.Tables["Ref"].NewRow();
	    dr["Tables_ID"] = drTab["ID_Tables"];
	    dr["ConstraintName"] = "FK_tblVerEiPnkte_tblVerPuVPKat";
	    dr["ColumnName"] = "VerPn_ID";
	    dr["RefTableName"] = "tblVerEiPnkte";
	    dr["RefColumnName"] = "ID_VerPn";
	    ds.Tables["Ref"].Rows.Add(dr);
	       
        return ds;
    }

    /// <summary>
    /// Lists the same tables, in the same order, as the Ref rows; the two lists are kept separately
    /// and must be changed together.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string> { "tblVPKat" , "tblVerEiPnkte" };
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = "VE-Punkt-Kategoriezuordnung";
    public static string eeColumnDefinition = null;
}
    }
