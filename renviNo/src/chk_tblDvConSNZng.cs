using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <summary>
    /// Describes the link table tblDvConSNZng, keyed by DvCon_ID and SNZng_ID together, for
    /// building its SELECT text and its definition dataset.
    /// </summary>
    static public class chk_tblDvConSNZng
    {
        /// <summary>
        /// Names the tables this one points to; it matches the RefTableName values in
        /// fktGetTableDef, so keep the two in step.
        /// </summary>
        static public List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblDvLnkStatu", "tblSchNaZchng"  };
        /// <summary>
        /// Parameter name for a WHERE clause; neither query here uses it, so addAufGwWhere has no
        /// effect.
        /// </summary>
        static public string eeAufGwPlaceholder = "@AufGwID";
        static public string? eeTableNameUserDescription = null;
        static public string? eeColumnDefinition = null;

        /// <summary>
        /// Returns a complete SQL query (as a string) spanning all necessary tables and all necessary WHERE conditions as well as all the columns needed to return a complete recordset for this table and all referenced tables
        /// </summary>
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
            // For example, "Select tblDvConSNZng.DvCon_ID, tblDvConSNZng.SNZng_ID,
            // tblDvConSNZng.LnSta_ID".
            sqlquery = "Select tblDvConSNZng." + String.Join(", tblDvConSNZng.", cols);
            sqlquery ??= "";
            // The surrounding spaces keep the clauses apart when more text is appended.
            sqlquery += " from tblDvConSNZng ";
            sqlquery ??= "";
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
            // Gives the same text as fktGetSqlQuery; the verbatim prefix has no effect on this
            // literal.
            sqlquery =@"Select tblDvConSNZng." + String.Join(", tblDvConSNZng.", cols);
            sqlquery ??= "";
            sqlquery += " from tblDvConSNZng ";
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
            r["TableName"] = "tblDvConSNZng";
            // The Tab row is added first so that Col and Ref rows read the ID_Tables it holds once
            // it is in the table.
            tableDefinition.Tables["Tab"].Rows.Add(r);
            DataRow c = tableDefinition.Tables["Col"].NewRow();
            c["ColumnName"] = "DvCon_ID";
            // Two columns share PK_tblDvConSNZng, which makes a composite key; the flags are
            // strings, not booleans.
            c["isPK"] = "True";
            c["PKname"] = "PK_tblDvConSNZng";
            c["ColumnType"] = "UNIQUEIDENTIFIER";
            c["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            c["ColumnLength"] = 0;
            c["isNullable"] = "False";
            tableDefinition.Tables["Col"].Rows.Add(c);

            c = tableDefinition.Tables["Col"].NewRow();
            c["ColumnName"] = "SNZng_ID";
            c["isPK"] = "True";
            c["PKname"] = "PK_tblDvConSNZng";
            c["ColumnType"] = "INT";
            c["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            c["ColumnLength"] = 10;
            c["isNullable"] = "False";
            tableDefinition.Tables["Col"].Rows.Add(c);

            // LnSta_ID is nullable and outside the key.
            c = tableDefinition.Tables["Col"].NewRow();
            c["ColumnName"] = "LnSta_ID";
            c["ColumnType"] =  "INT";
            c["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            c["ColumnLength"] = 10;
            c["isNullable"] = "True";
            tableDefinition.Tables["Col"].Rows.Add(c);

            DataRow refby = tableDefinition.Tables["Ref"].NewRow();
            refby["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            refby["ConstraintName"] = "FK_tblDvConSNZng_tblDvCon";
            refby["ColumnName"] = "DvCon_ID";
            refby["RefTableName"] = "tblDvCon";
            refby["RefColumnName"] = "ID_DvCon";
            tableDefinition.Tables["Ref"].Rows.Add(refby);

            refby = tableDefinition.Tables["Ref"].NewRow();
            refby["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            refby["ConstraintName"] = "FK_tblDvConSNZng_tblDvLnkStatu";
            refby["ColumnName"] = "LnSta_ID";
            refby["RefTableName"] = "tblDvLnkStatu";
            refby["RefColumnName"] = "ID_LnSta";
            tableDefinition.Tables["Ref"].Rows.Add(refby);

            // The referenced table is tblSchNaZchng, while the local column and table name use the
            // shorter SNZng.
            refby = tableDefinition.Tables["Ref"].NewRow();
            refby["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            refby["ConstraintName"] = "FK_tblDvConSNZng_tblSchNaZchng";
            refby["ColumnName"] = "SNZng_ID";
            refby["RefTableName"] = "tblSchNaZchng";
            refby["RefColumnName"] = "ID_SNZng";
            tableDefinition.Tables["Ref"].Rows.Add(refby);
            return tableDefinition;
        }
    }
}
