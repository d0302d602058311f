/*
 * Describes table tblVTpPn: fktGetTableDef builds a dataset with one table row, thirteen column
 * rows and one foreign key to tblVETpl. The two query methods turn those column rows into a select
 * joined to tblVETpl and filtered by the AufGw_ID placeholder. Each call rebuilds the definition,
 * so a change to the column rows changes the generated select list with it. The ID_VTpPn key
 * defined here is the target of the foreign keys declared in the tblVTpBe and tblVTpPnVPKat
 * definitions.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// VE-Punte Template #38.
    ///  
    /// </summary>
    /// 
    public static class chk_tblVTpPn
    {
        /// <summary>
        /// Holds the one table named by the single Ref row in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblVETpl" };
        /// <summary>
        /// alias für SpracheHelper.eePlaceholderAuktIDGw, str10 ist an dieser stelle nicht möglich
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

    /// <summary>
    /// A plain label for the table, the same text as the class summary.
    /// </summary>
    public static string eeTableNameUserDescription = "VE-Punte Template";

    public static string eeColumnDefinition = null;

        /// <summary>
        /// liefern den Sql für eine Tabellenabfrage
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Reads the thirteen Col rows in order, producing "Select tblVTpPn.ID_VTpPn,
            // tblVTpPn.VETpl_ID, tblVTpPn.Name, …, tblVTpPn.enableBemerkung ,AufGw_ID from
            // tblVTpPn left outer join tblVETpl on ID_VETpl = VETpl_ID  where AufGw_ID =
            // @AufGwID". The placeholder stays in the text for the caller to supply.
            string sql = "";

            DataSet dsTable = fktGetTableDef();
            // Falls back to "Select tblVTpPn.*" when the definition has no Col table.
            List<string> cols = new List<string> { "*" };
            if (dsTable.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < dsTable.Tables["Col"].Rows.Count; i++)
                {
                    string col = dsTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Drops repeated names but keeps first-seen order, so the column order is the
                    // row order in fktGetTableDef.
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }

            sql = "Select tblVTpPn." + string.Join(", tblVTpPn.", cols);
            // AufGw_ID is not among this table's defined columns, so it is left unqualified, and
            // tblVETpl is the only joined table.
            sql += " ,AufGw_ID ";
            sql += " from tblVTpPn ";
            // The where clause tests the outer-joined AufGw_ID, so a row with no matching template
            // yields NULL there and is not returned.
            sql += "left outer join tblVETpl on ID_VETpl = VETpl_ID " + 
                " where AufGw_ID = " + eeAufGwPlaceholder;


            return sql;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery, built the same way.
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

            sql = "Select tblVTpPn." + string.Join(", tblVTpPn.", cols);
            sql += " ,AufGw_ID ";
            sql += " from tblVTpPn ";
            sql += "left outer join tblVETpl on ID_VETpl = VETpl_ID " +
                " where AufGw_ID = " + eeAufGwPlaceholder;


            return sql;
        }



        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblVTpPn";
            ds.Tables["Tab"].Rows.Add(dr);

            DataRow drCol = ds.Tables["Col"].NewRow();
            // This first Col row is the only one with isPK, PKname and the AutoInc fields. Its
            // Tables_ID is copied from the Tab row, as in every row below.
            drCol["ColumnName"] = "ID_VTpPn"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblVTpPn"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; drCol["AutoIncStart"] = 109500000; drCol["AutoInc"] = 1; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            // VETpl_ID is declared not nullable, so each row must name a template. It is the
            // column the query joins to tblVETpl.
            drCol["ColumnName"] = "VETpl_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Name"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 200; drCol["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Text1"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = -1; drCol["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Text2"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = -1; drCol["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bemerkung"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = -1; drCol["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Sortierung"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            // This and the five BIT columns after it each pair isNullable "FALSE" with
            // DefaultValue "(0)". They are the only columns in this definition that have a
            // default.
            drCol["ColumnName"] = "chkJa"; drCol["ColumnType"] = "BIT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "FALSE"; drCol["DefaultValue"] = "(0)"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "enableChkJa"; drCol["ColumnType"] = "BIT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "FALSE"; drCol["DefaultValue"] = "(0)"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "chkNein"; drCol["ColumnType"] = "BIT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "FALSE"; drCol["DefaultValue"] = "(0)"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "enableChkNein"; drCol["ColumnType"] = "BIT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "FALSE"; drCol["DefaultValue"] = "(0)"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "enableText2"; drCol["ColumnType"] = "BIT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "FALSE"; drCol["DefaultValue"] = "(0)"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "enableBemerkung"; drCol["ColumnType"] = "BIT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "FALSE"; drCol["DefaultValue"] = "(0)"; ds.Tables["Col"].Rows.Add(drCol);

            DataRow drRef = ds.Tables["Ref"].NewRow();
            // The single foreign key, VETpl_ID to tblVETpl.ID_VETpl, matches both the join
            // condition and eeListReferenceTables.
            drRef["Tables_ID"] = dr["ID_Tables"]; drRef["ConstraintName"] = "FK_tblVETpl_tplVTpPn"; drRef["ColumnName"] = "VETpl_ID"; drRef["RefTableName"] = "tblVETpl"; drRef["RefColumnName"] = "ID_VETpl"; ds.Tables["Ref"].Rows.Add(drRef);
            return ds;
        }
    }
}
