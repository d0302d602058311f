/*
 * Describes the tblCalLePhT table as a DataSet of Tab, Col and Ref rows and derives a SELECT
 * statement from it. Both query methods rebuild the definition through fktGetTableDef on each call
 * and join its ColumnName values, in row order, into a table-qualified column list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblCalLePhT
    {
        /// <summary>
        /// With the five columns below, this returns "Select tblCalLePhT.ID_CLPhT,
        /// tblCalLePhT.CAftr_ID, tblCalLePhT.LPhIndex, tblCalLePhT.Percentage, tblCalLePhT.Checked
        /// from tblCalLePhT ". The order follows the Col rows, and a repeated name would appear
        /// only once.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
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

            strSql = "Select " + "tblCalLePhT." + string.Join(", tblCalLePhT.", cols);

            strSql = strSql ?? "";
            strSql = strSql + " from tblCalLePhT ";

            strSql = strSql ?? "";
            return strSql;
        }
        /// <summary>
        /// Yields the same string as fktGetSqlQuery through a separate copy of its steps, so a
        /// change must be made in both to keep them equal.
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
            
            strSql = "Select " + "tblCalLePhT." + string.Join(", tblCalLePhT.", cols);

            strSql = strSql ?? "";
            strSql = strSql + " from tblCalLePhT ";

            strSql = strSql ?? "";
            return strSql;
        }
        /// <summary>
        /// Builds a new DataSet per call, so changing the returned set does not alter later
        /// results.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            
            // Every Col and Ref row copies this row's ID_Tables, so it is created first.
            System.Data.DataRow dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblCalLePhT";
            ds.Tables["Tab"].Rows.Add(dr);

            System.Data.DataRow drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_CLPhT";
            drColumn["isPK"] = "TRUE";
            drColumn["PKname"] = "PK_tblCalLePhT";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            // Identity values begin at 397000000 and step by 1.
            drColumn["AutoIncStart"] = 397000000;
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
            drColumn["ColumnName"] = "LPhIndex";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Percentage";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Checked";
            drColumn["ColumnType"] = "BIT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "FALSE";
            // Checked may not be null and defaults to the expression text ((0)). LPhIndex and
            // Percentage above are nullable.
            drColumn["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drColumn);

            // Links CAftr_ID to tblCalAuftr.ID_CAftr. This matches the single entry in
            // eeListReferenceTables below.
            System.Data.DataRow drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblCalAuftr_tblCalLePhT";
            drRef["ColumnName"] = "CAftr_ID";
            drRef["RefTableName"] = "tblCalAuftr";
            drRef["RefColumnName"] = "ID_CAftr";
            ds.Tables["Ref"].Rows.Add(drRef);
            
            return ds;
        }
        public static List<string> eeListReferenceTables = new List<string> { "tblCalAuftr" };
        /// <summary>
        /// These fields are public, static and writable, so any assignment is shared process-wide.
        /// The two null fields mean no description or column definition is set.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
