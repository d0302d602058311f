/*
 * Describes the tblCalRechg table, a key, a foreign key to tblCalAuftr and twelve nullable data
 * columns, as a DataSet, and turns that description into a SELECT statement. fktGetTableDef
 * creates one Tab row, then fourteen Col rows and one Ref row that copy its ID_Tables value. Both
 * query methods call fktGetTableDef anew, collect the distinct column names in row order and
 * prefix each with the table name. The static fields at the end are shared by all callers and can
 * be reassigned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblCalRechg
    {
        /// <summary>
        /// Traced through the definition below, the result is "Select tblCalRechg.ID_CRech,
        /// tblCalRechg.CAftr_ID, tblCalRechg.AR, tblCalRechg.Datum, tblCalRechg.LPH1" and so on
        /// through LPH9, ending with "tblCalRechg.BesondereLeistungen from tblCalRechg " and its
        /// trailing space.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet dsTableDef = fktGetTableDef();
            // The "*" survives only if the definition lacks a Col table. Since fktGetTableDef
            // always adds Col rows, the loop replaces it here.
            List<string> cols = new List<string> { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A case-sensitive duplicate check keeps the first row's position for a
                    // repeated name, so the select list never names a column twice.
                    if (!cols.Contains(colName)) cols.Add(colName);
                }
            }

            // The separator carries the table prefix, so the first name needs it written out once.
            // For example, LPH1 and LPH2 join to "tblCalRechg.LPH1, tblCalRechg.LPH2".
            strSql = "Select " + "tblCalRechg." + string.Join(", tblCalRechg.", cols);

            strSql = strSql ?? "";
            strSql = strSql + " from tblCalRechg ";

            strSql = strSql ?? "";
            return strSql;
        }
        /// <summary>
        /// Follows exactly the steps of fktGetSqlQuery and returns the same text. The two are
        /// separate copies, so an edit to one does not carry over.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> cols = new List<string> { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(colName)) cols.Add(colName);
                }
            }

            strSql = "Select " + "tblCalRechg." + string.Join(", tblCalRechg.", cols);

            strSql = strSql ?? "";
            strSql = strSql + " from tblCalRechg ";

            strSql = strSql ?? "";
            return strSql;
        }
        /// <summary>
        /// The Tab, Col and Ref tables are looked up by name without checks. If one is absent from
        /// zClassDsEmptyTableDef, the indexer yields null and NewRow throws.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            
            // The ID_Tables value read from this row is copied into each Col and Ref row, which is
            // why it is created before them.
            System.Data.DataRow dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblCalRechg";
            ds.Tables["Tab"].Rows.Add(dr);

            // Only this key row sets isPK, PKname, AutoIncStart and AutoInc. Flags are the strings
            // TRUE and FALSE.
            System.Data.DataRow drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_CRech";
            drColumn["isPK"] = "TRUE";
            drColumn["PKname"] = "PK_tblCalRechg";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            // Identity values start at 394000000 and increase by 1.
            drColumn["AutoIncStart"] = 394000000;
            drColumn["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "CAftr_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            // ColumnLength is 10 for the two INT columns and 0 for every VARCHAR and DATE column
            // in this table.
            drColumn["ColumnName"] = "AR";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Datum";
            drColumn["ColumnType"] = "DATE";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            // LPH1 through LPH9 are nine VARCHAR columns with identical settings. Their order here
            // is the order they take in the select list.
            drColumn["ColumnName"] = "LPH1";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "LPH2";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "LPH3";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "LPH4";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "LPH5";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "LPH6";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "LPH7";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "LPH8";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "LPH9";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "BesondereLeistungen";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);

            // Records the foreign key from CAftr_ID to tblCalAuftr.ID_CAftr, the same table named
            // in eeListReferenceTables.
            System.Data.DataRow drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblCalAuftr_tblCalRechg";
            drRef["ColumnName"] = "CAftr_ID";
            drRef["RefTableName"] = "tblCalAuftr";
            drRef["RefColumnName"] = "ID_CAftr";
            ds.Tables["Ref"].Rows.Add(drRef);
            
            return ds;
        }
        public static List<string> eeListReferenceTables = new List<string> { "tblCalAuftr" };
        /// <summary>
        /// Public, static and writable, so a change is seen by every caller. The null fields mean
        /// no user description or column definition is set.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
