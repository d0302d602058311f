/*
 * Describes table tblVrtrgPrjLv, which links tblVrtrg rows to tblLstVzPrjLv rows through two
 * foreign keys. fktGetTableDef defines three columns and two Ref rows. Unlike the other
 * definitions here, its queries have no join and no AufGw_ID filter, so they return every row of
 * the table.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// mitlaufende Daten zum Bauprojekt #61.
    ///  
    /// </summary>


    public static class chk_tblVrtrgPrjLv
    {
        /// <summary>
        /// Lists the two tables that the two Ref rows in fktGetTableDef point to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblLstVzPrjLv", "tblVrtrg" };
        /// <summary>
        /// alias für SpracheHelper.eePlaceholderAuktIDGw, str10 ist an dieser stelle nicht möglich
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

    /// <summary>
    /// Left null, unlike the other definitions, which give a readable table name here.
    /// </summary>
    public static string eeTableNameUserDescription = null;

    public static string eeColumnDefinition = null;

    /// <summary>
    /// Produces "Select tblVrtrgPrjLv.ID_VtPrL, tblVrtrgPrjLv.Vrtrg_ID, tblVrtrgPrjLv.LvPLv_ID from
    /// tblVrtrgPrjLv ". The text contains no placeholder, so the caller has nothing to bind.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
        string sql = "";

        DataSet dsTable = fktGetTableDef();
        // Without a Col table the list stays "*", which gives "Select tblVrtrgPrjLv.*".
        List<string> cols = new List<string> { "*" };
        if (dsTable.Tables.Contains("Col"))
        {
            cols = new List<string>();
            for (int i = 0; i < dsTable.Tables["Col"].Rows.Count; i++)
            {
                string col = dsTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                // Skips repeated names while keeping insertion order.
                if (!cols.Contains(col))
                    cols.Add(col);
            }
        }

        sql = "Select tblVrtrgPrjLv." + string.Join(", tblVrtrgPrjLv.", cols);
        sql = sql ?? "";
        sql += " from tblVrtrgPrjLv ";
        sql = sql ?? "";
        return sql;
    }

    /// <summary>
    /// Builds the same unfiltered text as fktGetSqlQuery.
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

        sql = "Select tblVrtrgPrjLv." + string.Join(", tblVrtrgPrjLv.", cols);
        sql = sql ?? "";
        sql += " from tblVrtrgPrjLv ";
        sql = sql ?? "";
        return sql;
    }

    public static DataSet fktGetTableDef()
    {
        DataSet ds = new zClassDsEmptyTableDef();

        DataRow dr = ds.Tables["Tab"].NewRow();
        dr["TableName"] = "tblVrtrgPrjLv";
        ds.Tables["Tab"].Rows.Add(dr);

        DataRow drCol = ds.Tables["Col"].NewRow();
        // Only the primary-key row sets isPK, PKname and the AutoInc fields.
        drCol["ColumnName"] = "ID_VtPrL"; drCol["isPK"] = "TRUE"; drCol["PKname"] = "PK_tblVrtrgPrjLv"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; drCol["AutoIncStart"] = 1; drCol["AutoInc"] = 1; ds.Tables["Col"].Rows.Add(drCol);

        drCol = ds.Tables["Col"].NewRow();
        // Vrtrg_ID is not nullable while LvPLv_ID is, so each row must reference a tblVrtrg entry
        // but may leave the tblLstVzPrjLv link empty.
        drCol["ColumnName"] = "Vrtrg_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; ds.Tables["Col"].Rows.Add(drCol);

        drCol = ds.Tables["Col"].NewRow();
        drCol["ColumnName"] = "LvPLv_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drCol);

        DataRow drRef = ds.Tables["Ref"].NewRow();
        // Declares LvPLv_ID against tblLstVzPrjLv.ID_LvPLv here and Vrtrg_ID against
        // tblVrtrg.ID_Vrtrg next.
        drRef["Tables_ID"] = dr["ID_Tables"]; drRef["ConstraintName"] = "FK_tblLstVzPrjLv_tblVrtrgPrjLv"; drRef["ColumnName"] = "LvPLv_ID"; drRef["RefTableName"] = "tblLstVzPrjLv"; drRef["RefColumnName"] = "ID_LvPLv"; ds.Tables["Ref"].Rows.Add(drRef);
        drRef = ds.Tables["Ref"].NewRow();
        drRef["Tables_ID"] = dr["ID_Tables"]; drRef["ConstraintName"] = "FK_tblVrtrg_tblVrtrgPrjLv"; drRef["ColumnName"] = "Vrtrg_ID"; drRef["RefTableName"] = "tblVrtrg"; drRef["RefColumnName"] = "ID_Vrtrg"; ds.Tables["Ref"].Rows.Add(drRef);
        return ds;
    }


    }
}
