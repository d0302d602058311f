using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <summary>
    /// Describes the link table tblDvConStkLs, keyed by DvCon_ID and StkLs_ID together. It is the
    /// only one of these tables whose main query can be limited to the current order.
    /// </summary>
    static public class chk_tblDvConStkLs
    {
        static public List<string> eeListReferenceTables = new List<string>() { "tblDvLnkStatu", "tblDvCon", "tblStkLs"  };
        /// <summary>
        /// Appended after "AufGw_ID = " when addAufGwWhere is true; the caller must bind a
        /// parameter of this name before running the query.
        /// </summary>
        static public string eeAufGwPlaceholder = "@AufGwID";
        static public string? eeTableNameUserDescription = null;
        static public string? eeColumnDefinition = null;

        /// <summary>
        /// Returns a complete SQL query (as a string) spanning all necessary tables and all necessary WHERE conditions as well as all the columns needed to return a complete recordset for this table and all referenced tables
        /// </summary>
        /// <param name="addAufGwWhere">If True, adds a WHERE condition to limit the query to only the current order</param>
        /// <returns>An SQL query string</returns>
        static public string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter? param = null )
        {
            string sqlquery = "";
            DataSet tableDefinition = fktGetTableDef();
            List<string> cols = new List<string>() { "*" };
            // Falls back to "*" only without a Col table, which the dataset built below always
            // has.
            if (tableDefinition.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < tableDefinition.Tables["Col"].Rows.Count; i++)
                {// Ignoriert man die Möglichkeit, dass die Spaltennamen eines view einen anderen Namen haben, als die zugrundeliegende Tabelle, so braucht man nur die Spaltennamen zu holen, 
                    // dann wird dadurch die entsprechende Spalte ausgegeben. 
                    string col = tableDefinition.Tables["Col"].Rows[i]["ColumnName"].ToString()!;
                    // Skips a column name already in the list, so the SELECT never names a column
                    // twice.
                    if (!cols.Contains(col)) { cols.Add(col); }
                }
            }
            // The columns come only from tblDvConStkLs, so the join below filters rows but adds no
            // columns to the result.
            sqlquery = "Select tblDvConStkLs." + String.Join(", tblDvConStkLs.", cols);
            sqlquery ??= "";
            sqlquery += " from tblDvConStkLs ";
            // The join is needed because AufGw_ID is not one of this table's own columns. ID_StkLs
            // and StkLs_ID are left unqualified, so they rely on each name being unique across the
            // two tables.
            sqlquery += " join tblStkLs on ID_StkLs = StkLs_ID ";
            // With the default true, the result ends "... on ID_StkLs = StkLs_ID  where AufGw_ID =
            // @AufGwID"; with false, every row is returned.
            if (addAufGwWhere) { sqlquery = sqlquery + " where AufGw_ID = "  + eeAufGwPlaceholder; }
            return sqlquery;
        }

        /// <summary>
        /// Returns a complete SQL query (as a string) spanning all necessary tables and all necessary WHERE conditions as well as all the columns needed to return a complete recordset for this table and all referenced tables
        /// </summary>
        /// <returns>An SQL query string</returns>
        static public string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter? param = null)
        {
            string sqlquery = "";
            DataSet tableDefinition = fktGetTableDef();
            List<string> cols = new List<string>() { "*" };
            if (tableDefinition.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < tableDefinition.Tables["Col"].Rows.Count; i++)
                {// Ignoriert man die Möglichkeit, dass die Spaltennamen eines view einen anderen Namen haben, als die zugrundeliegende Tabelle, so braucht man nur die Spaltennamen zu holen, 
                    // dann wird dadurch die entsprechende Spalte ausgegeben. 
                    string col = tableDefinition.Tables["Col"].Rows[i]["ColumnName"].ToString()!;
                    if (!cols.Contains(col)) { cols.Add(col); }
                }
            }
            // Has neither the join nor the filter, so it returns all rows whatever addAufGwWhere
            // is.
            sqlquery =@"Select tblDvConStkLs." + String.Join(", tblDvConStkLs.", cols);
            sqlquery ??= "";
            sqlquery += " from tblDvConStkLs ";
            sqlquery ??= "";
            return sqlquery;
        }

        /// <summary>
        /// Returns a complete dataset with the table definition for this table
        /// </summary>
        /// <returns>A dataset</returns>
        static public DataSet fktGetTableDef()
        {
            // Starts from an empty definition dataset whose Tab, Col and Ref tables are filled
            // below.
            DataSet tableDefinition = new zClassDsEmptyTableDef();
            DataRow r = tableDefinition.Tables["Tab"].NewRow();
            r["TableName"] = "tblDvConStkLs";
            // The Tab row is added first so that Col and Ref rows read the ID_Tables it holds once
            // it is in the table.
            tableDefinition.Tables["Tab"].Rows.Add(r);
            DataRow c = tableDefinition.Tables["Col"].NewRow();
            c["ColumnName"] = "DvCon_ID";
            // Two columns share PK_tblDvConStkLs, which makes a composite key; the flags are
            // strings, not booleans.
            c["isPK"] = "True";
            c["PKname"] = "PK_tblDvConStkLs";
            c["ColumnType"] = "UNIQUEIDENTIFIER";
            c["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            c["ColumnLength"] = 0;
            c["isNullable"] = "False";
            tableDefinition.Tables["Col"].Rows.Add(c);

            c = tableDefinition.Tables["Col"].NewRow();
            c["ColumnName"] = "StkLs_ID";
            c["isPK"] = "True";
            c["PKname"] = "PK_tblDvConStkLs";
            c["ColumnType"] = "INT";
            c["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            c["ColumnLength"] = 10;
            c["isNullable"] = "False";
            tableDefinition.Tables["Col"].Rows.Add(c);

            c = tableDefinition.Tables["Col"].NewRow();
            c["ColumnName"] = "rowguid";
            c["ColumnType"] = "UNIQUEIDENTIFIER";
            c["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            c["ColumnLength"] = 0;
            c["isNullable"] = "False";
            // rowguid is not nullable but has a default, so inserts may leave it out and the
            // database fills it in.
            c["DefaultValue"] = "(newsequentialid())";
            tableDefinition.Tables["Col"].Rows.Add(c);

            c = tableDefinition.Tables["Col"].NewRow();
            c["ColumnName"] = "LnSta_ID";
            c["ColumnType"] =  "INT";
            c["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            c["ColumnLength"] = 10;
            c["isNullable"] = "True";
            tableDefinition.Tables["Col"].Rows.Add(c);

            DataRow refby = tableDefinition.Tables["Ref"].NewRow();
            refby["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            refby["ConstraintName"] = "FK_tblDvConStkLs_tblDvLnkStatu";
            refby["ColumnName"] = "LnSta_ID";
            refby["RefTableName"] = "tblDvLnkStatu";
            refby["RefColumnName"] = "ID_LnSta";
            tableDefinition.Tables["Ref"].Rows.Add(refby);

            refby = tableDefinition.Tables["Ref"].NewRow();
            refby["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            refby["ConstraintName"] = "FK_tblDvConStkLs_tblDvCon";
            refby["ColumnName"] = "DvCon_ID";
            refby["RefTableName"] = "tblDvCon";
            refby["RefColumnName"] = "ID_DvCon";
            tableDefinition.Tables["Ref"].Rows.Add(refby);

            refby = tableDefinition.Tables["Ref"].NewRow();
            refby["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            refby["ConstraintName"] = "FK_tblDvConStkLs_tblStkLs";
            refby["ColumnName"] = "StkLs_ID";
            refby["RefTableName"] = "tblStkLs";
            refby["RefColumnName"] = "ID_StkLs";
            tableDefinition.Tables["Ref"].Rows.Add(refby);
            return tableDefinition;
        }
    }
}
