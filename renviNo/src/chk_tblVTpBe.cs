/*
 * Describes table tblVTpBe: fktGetTableDef fills a dataset with one table row, four column rows
 * and one foreign key to tblVTpPn. Both query methods read that definition back to build their
 * select list. The SQL they return joins tblVTpPn and tblVETpl and filters on AufGw_ID through the
 * placeholder, which the caller must bind before running it.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Formularbereiche #40.
    ///  
    /// </summary>
    public static class chk_tblVTpBe
    {
        /// <summary>
        /// Holds the one table that the single Ref row in fktGetTableDef points to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblVTpPn" };
        /// <summary>
        /// alias für SpracheHelper.eePlaceholderAuktIDGw, str10 ist an dieser stelle nicht möglich
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = "Formularbereich zu VEPunkt-Template";
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Builds a fresh definition on every call and takes the column names from its Col rows,
        /// giving "Select tblVTpBe.ID_VTpBe, tblVTpBe.Name, tblVTpBe.formBereich, tblVTpBe.VTpPn_ID
        /// , AufGw_ID from tblVTpBe" followed by the joins and the filter.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";

            DataSet dsTable = fktGetTableDef();
            // Stays "*" if the definition has no Col table, which gives "Select tblVTpBe.*".
            List<string> cols = new List<string> { "*" };
            if (dsTable.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < dsTable.Tables["Col"].Rows.Count; i++)
                {
                    string col = dsTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps only the first occurrence of a name, in insertion order, so the select
                    // list follows the order of the rows in fktGetTableDef.
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }

            sql = "Select tblVTpBe." + string.Join(", tblVTpBe.", cols);
            // AufGw_ID is not in this table's definition, so it stays unqualified for a joined
            // table to supply. Because the where clause tests it, a row whose joins find no match
            // has NULL there and drops out.
            sql += " , AufGw_ID";
            sql += " from tblVTpBe ";
            sql += " left outer join tblVTpPn on ID_VTpPn = VTpPn_ID  left outer join tblVETpl on ID_VETpl = VETpl_ID " +
                " where AufGw_ID = " + eeAufGwPlaceholder;


            return sql;
        }

        /// <summary>
        /// Builds exactly the same text as fktGetSqlQuery.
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

            sql = "Select tblVTpBe." + string.Join(", tblVTpBe.", cols);
            sql += " , AufGw_ID";
            sql += " from tblVTpBe ";
            sql += " left outer join tblVTpPn on ID_VTpPn = VTpPn_ID  left outer join tblVETpl on ID_VETpl = VETpl_ID " +
                " where AufGw_ID = " + eeAufGwPlaceholder;


            return sql;
        }



        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblVTpBe";
            ds.Tables["Tab"].Rows.Add(dr);

            DataRow drCol = ds.Tables["Col"].NewRow();
            // Only this first Col row carries the primary-key fields. Every Col row copies the Tab
            // row's ID_Tables into Tables_ID to tie it to that table.
            drCol["ColumnName"] = "ID_VTpBe"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblVTpBe"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 101; drCol["isNullable"] = "FALSE"; drCol["AutoIncStart"] = 108500000; drCol["AutoInc"] = 1; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Name"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 200; drCol["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "formBereich"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 100; drCol["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "VTpPn_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drCol);

            DataRow drRef = ds.Tables["Ref"].NewRow();
            // Declares VTpPn_ID as a foreign key to tblVTpPn.ID_VTpPn, the same pair the query
            // joins on.
            drRef["Tables_ID"] = dr["ID_Tables"]; drRef["ConstraintName"] = "FK_tblVTpPn_tblVTpBe"; drRef["ColumnName"] = "VTpPn_ID"; drRef["RefTableName"] = "tblVTpPn"; drRef["RefColumnName"] = "ID_VTpPn"; ds.Tables["Ref"].Rows.Add(drRef);
            return ds;
        }


    }
}
