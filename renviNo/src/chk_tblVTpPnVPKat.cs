/*
 * Describes table tblVTpPnVPKat, which pairs a tblVTpPn row with a tblVPKat row. Its definition
 * has a primary key and two nullable foreign-key columns, each with its own Ref row. The queries
 * select those three columns, join only tblVPKat and filter on the AufGw_ID placeholder.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// VE-Template-Punkt-Kategoriezuordnung #39.
    ///  
    /// </summary>
    public static class chk_tblVTpPnVPKat
    {
        /// <summary>
        /// Lists the same two tables that the two Ref rows in fktGetTableDef point to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblVTpPn", "tblVPKat" };
        /// <summary>
        /// alias für SpracheHelper.eePlaceholderAuktIDGw, str10 ist an dieser stelle nicht möglich
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

    public static string eeTableNameUserDescription = "VE-Template-Punkt-Kategoriezuordnung";

    public static string eeColumnDefinition = null;

    public static string fktGetSqlQuery(bool addAufGwWhere = true,  sqlQueryParameter param = null)
    {
        string sql = "";

        DataSet dsTable = fktGetTableDef();
        // Becomes "Select tblVTpPnVPKat.*" when no Col table exists.
        List<string> cols = new List<string> { "*" };
        if (dsTable.Tables.Contains("Col"))
        {
            cols = new List<string>();
            for (int i = 0; i < dsTable.Tables["Col"].Rows.Count; i++)
            {
                string col = dsTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                if (!cols.Contains(col))
                    cols.Add(col);
            }
        }

        sql = "Select tblVTpPnVPKat." + string.Join(", tblVTpPnVPKat.", cols);
        sql += " ,AufGw_ID ";
        sql += " from tblVTpPnVPKat ";
        // Only tblVPKat is joined, so the unqualified AufGw_ID can only come from it. A row with a
        // NULL VPKat_ID, or one with no matching category, gets NULL there and fails the filter.
        sql += "left outer join tblVPKat on ID_VPKat = VPKat_ID " +
            " where AufGw_ID = " + eeAufGwPlaceholder;


        return sql;
    }

    /// <summary>
    /// Returns the same text as fktGetSqlQuery.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
        string sql = "";
        DataSet dsTable = fktGetTableDef();
        List<string> cols = new List<string> { "*" };
        if (dsTable.Tables.Contains("Col"))
        {
            cols = new List<string>();
            for (int i = 0; i < dsTable.Tables["Col"].Rows.Count; i++)
            {
                string col = dsTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                if (!cols.Contains(col))
                    cols.Add(col);
            }
        }

        sql = "Select tblVTpPnVPKat." + string.Join(", tblVTpPnVPKat.", cols);
        sql += " ,AufGw_ID ";
        sql += " from tblVTpPnVPKat ";
        sql += "left outer join tblVPKat on ID_VPKat = VPKat_ID " +
            " where AufGw_ID = " + eeAufGwPlaceholder;


        return sql;
    }



    public static DataSet fktGetTableDef()
    {
        DataSet ds = new zClassDsEmptyTableDef();

        DataRow dr = ds.Tables["Tab"].NewRow();
        dr["TableName"] = "tblVTpPnVPKat";
        ds.Tables["Tab"].Rows.Add(dr);

        DataRow drCol = ds.Tables["Col"].NewRow();
        // Only this first Col row carries the primary-key and AutoInc fields.
        drCol["ColumnName"] = "ID_VTPPK"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblVTpPnVPKat"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; drCol["AutoIncStart"] = 109600000; drCol["AutoInc"] = 1; ds.Tables["Col"].Rows.Add(drCol);
        drCol = ds.Tables["Col"].NewRow();
        drCol["ColumnName"] = "VTpPn_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drCol);
        drCol = ds.Tables["Col"].NewRow();
        drCol["ColumnName"] = "VPKat_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drCol);

        DataRow drRef = ds.Tables["Ref"].NewRow();
        // One Ref row per foreign-key column: VTpPn_ID to tblVTpPn.ID_VTpPn here, and VPKat_ID to
        // tblVPKat.ID_VPKat next.
        drRef["Tables_ID"] = dr["ID_Tables"]; drRef["ConstraintName"] = "FK_tblVTpPn_tblVTpPnVPKat"; drRef["ColumnName"] = "VTpPn_ID"; drRef["RefTableName"] = "tblVTpPn"; drRef["RefColumnName"] = "ID_VTpPn"; ds.Tables["Ref"].Rows.Add(drRef);
        drRef = ds.Tables["Ref"].NewRow();
        drRef["Tables_ID"] = dr["ID_Tables"]; drRef["ConstraintName"] = "FK_tblVPKat_tblVTpPnVPKat"; drRef["ColumnName"] = "VPKat_ID"; drRef["RefTableName"] = "tblVPKat"; drRef["RefColumnName"] = "ID_VPKat"; ds.Tables["Ref"].Rows.Add(drRef);
        return ds;
    }


    }
}
