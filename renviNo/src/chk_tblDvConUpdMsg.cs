using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <summary>
    /// Describes tblDvConUpdMsg, for building its SELECT text and its definition dataset. Unlike
    /// the other link tables it declares no primary key.
    /// </summary>
    static public class chk_tblDvConUpdMsg
    {
        /// <summary>
        /// Names only two referenced tables, matching the two Ref rows in fktGetTableDef.
        /// </summary>
        static public List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblUpdMsg"  };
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
            // For example, "Select tblDvConUpdMsg.DvCon_ID, tblDvConUpdMsg.UpTxt_ID".
            sqlquery = "Select tblDvConUpdMsg." + String.Join(", tblDvConUpdMsg.", cols);
            sqlquery ??= "";
            sqlquery += " from tblDvConUpdMsg ";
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
            sqlquery =@"Select tblDvConUpdMsg." + String.Join(", tblDvConUpdMsg.", cols);
            sqlquery ??= "";
            sqlquery += " from tblDvConUpdMsg ";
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
            r["TableName"] = "tblDvConUpdMsg";
            tableDefinition.Tables["Tab"].Rows.Add(r);
            // No isPK or PKname is set on these columns, so nothing in this definition marks a
            // pair as unique, although both are non-nullable.
            DataRow c = tableDefinition.Tables["Col"].NewRow();
            c["ColumnName"] = "DvCon_ID";
            c["ColumnType"] = "UNIQUEIDENTIFIER";
            c["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            c["ColumnLength"] = 0;
            c["isNullable"] = "FALSE";
            tableDefinition.Tables["Col"].Rows.Add(c);

            c = tableDefinition.Tables["Col"].NewRow();
            c["ColumnName"] = "UpTxt_ID";
            c["ColumnType"] = "INT";
            c["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            c["ColumnLength"] = 10;
            c["isNullable"] = "FALSE";
            tableDefinition.Tables["Col"].Rows.Add(c);

            DataRow refby = tableDefinition.Tables["Ref"].NewRow();
            refby["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            refby["ConstraintName"] = "FK_tblDvConUpdMsg_tblDvCon";
            refby["ColumnName"] = "DvCon_ID";
            refby["RefTableName"] = "tblDvCon";
            refby["RefColumnName"] = "ID_DvCon";
            tableDefinition.Tables["Ref"].Rows.Add(refby);

            refby = tableDefinition.Tables["Ref"].NewRow();
            refby["Tables_ID"] = ((DataRow)r)["ID_Tables"];
            refby["ConstraintName"] = "FK_tblDvConUpdMsg_tblUpdMsg";
            // The local column UpTxt_ID points to tblUpdMsg.ID_UpTxt; the column names do not
            // follow the table name.
            refby["ColumnName"] = "UpTxt_ID";
            refby["RefTableName"] = "tblUpdMsg";
            refby["RefColumnName"] = "ID_UpTxt";
            tableDefinition.Tables["Ref"].Rows.Add(refby);
            return tableDefinition;
        }
    }
}
