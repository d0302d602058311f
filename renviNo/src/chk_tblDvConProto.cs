using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <summary>
    /// Describes the link table tblDvConProto, keyed by DvCon_ID and Proto_ID together, for
    /// building its SELECT text and its definition dataset.
    /// </summary>
    static public class chk_tblDvConProto
    {
        /// <summary>
        /// Names the tables this one points to; it matches the RefTableName values that
        /// fktGetTableDef writes, so keep the two in step when a reference is added.
        /// </summary>
        static public List<string> eeListReferenceTables = new List<string>() { "tblDvLnkStatu", "tblProto", "tblDvCon"  };
        /// <summary>
        /// Parameter name put into a WHERE clause; in this class neither query uses it, so
        /// addAufGwWhere has no effect here.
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
            // Falls back to "*" only when the definition has no Col table; the dataset built below
            // always has one, so the list comes from the definition.
            if (tableDefinition.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < tableDefinition.Tables["Col"].Rows.Count; i++)
                {// Ignoriert man die Möglichkeit, dass die Spaltennamen eines view einen anderen Namen haben, als die zugrundeliegende Tabelle, so braucht man nur die Spaltennamen zu holen, 
                    // dann wird dadurch die entsprechende Spalte ausgegeben. 
                    string col = tableDefinition.Tables["Col"].Rows[i]["ColumnName"].ToString()!;
                    // Skips a column name already in the list, so the SELECT never names the same
                    // column twice.
                    if (!cols.Contains(col)) { cols.Add(col); }
                }
            }
            // Every column is prefixed with the table name, e.g. "Select tblDvConProto.DvCon_ID,
            // tblDvConProto.Proto_ID, tblDvConProto.LnSta_ID".
            sqlquery = "Select tblDvConProto." + String.Join(", tblDvConProto.", cols);
            sqlquery ??= "";
            // The leading and trailing spaces keep the clauses apart when more text is appended.
            sqlquery += " from tblDvConProto ";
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
            // Builds the same text as fktGetSqlQuery; the verbatim prefix changes nothing because
            // the literal has no escapes.
            sqlquery =@"Select tblDvConProto." + String.Join(", tblDvConProto.", cols);
            sqlquery ??= "";
            sqlquery += " from tblDvConProto ";
            sqlquery ??= "";
            return sqlquery;
        }

        /// <summary>
        /// Returns a complete dataset with the table definition for this table
        /// </summary>
        /// <returns>A dataset</returns>
        static public DataSet fktGetTableDef()
        {
            // Starts from an empty definition dataset whose Tab, Col and Ref tables receive the
            // rows below.
            DataSet tableDefinition = new zClassDsEmptyTableDef();
            DataRow r = tableDefinition.Tables["Tab"].NewRow();
            r["TableName"] = "tblDvConProto";
            // The Tab row is added before the Col and Ref rows read its ID_Tables, so they carry
            // the value it has once it is in the table.
            tableDefinition.Tables["Tab"].Rows.Add(r);
            DataRow c = tableDefinition.Tables["Col"].NewRow();
            c["ColumnName"] = "DvCon_ID";
            // Two columns share PKname PK_tblDvConProto, which marks a composite primary key. This
            // file writes flags as "TRUE"/"FALSE", so readers must compare them without regard to
            // case.
            c["isPK"] = "TRUE";
            c["PKname"] = "PK_tblDvConProto";
            c["ColumnType"] = "UNIQUEIDENTIFIER";
            c["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            // A length of 0 is given for UNIQUEIDENTIFIER and 10 for INT.
            c["ColumnLength"] = 0;
            c["isNullable"] = "FALSE";
            tableDefinition.Tables["Col"].Rows.Add(c);

            c = tableDefinition.Tables["Col"].NewRow();
            c["ColumnName"] = "Proto_ID";
            c["isPK"] = "TRUE";
            c["PKname"] = "PK_tblDvConProto";
            c["ColumnType"] = "INT";
            c["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            c["ColumnLength"] = 10;
            c["isNullable"] = "FALSE";
            tableDefinition.Tables["Col"].Rows.Add(c);

            c = tableDefinition.Tables["Col"].NewRow();
            // LnSta_ID is nullable and not part of the key, so a row may exist without a link
            // status.
            c["ColumnName"] = "LnSta_ID";
            c["ColumnType"] =  "INT";
            c["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            c["ColumnLength"] = 10;
            c["isNullable"] = "TRUE";
            tableDefinition.Tables["Col"].Rows.Add(c);

            // Each Ref row ties a local column to the key column of a referenced table, here
            // LnSta_ID to tblDvLnkStatu.ID_LnSta.
            DataRow refby = tableDefinition.Tables["Ref"].NewRow();
            refby["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            refby["ConstraintName"] = "FK_tblDvLnkStatu_tblDvConProto";
            refby["ColumnName"] = "LnSta_ID";
            refby["RefTableName"] = "tblDvLnkStatu";
            refby["RefColumnName"] = "ID_LnSta";
            tableDefinition.Tables["Ref"].Rows.Add(refby);

            refby = tableDefinition.Tables["Ref"].NewRow();
            refby["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            refby["ConstraintName"] = "FK_tblProto_tblDvConProto";
            refby["ColumnName"] = "Proto_ID";
            refby["RefTableName"] = "tblProto";
            refby["RefColumnName"] = "ID_Proto";
            tableDefinition.Tables["Ref"].Rows.Add(refby);
            refby = tableDefinition.Tables["Ref"].NewRow();
            refby["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            refby["ConstraintName"] = "FK_tblDvCon_tblDvConProto";
            refby["ColumnName"] = "DvCon_ID";
            refby["RefTableName"] = "tblDvCon";
            refby["RefColumnName"] = "ID_DvCon";
            tableDefinition.Tables["Ref"].Rows.Add(refby);
            return tableDefinition;
        }
    }
}
