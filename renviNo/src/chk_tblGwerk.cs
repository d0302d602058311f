/*
 * Builds a plain SELECT over tblGwerk, with the column list taken from an in-memory schema
 * description of that table. fktGetTableDef fills a new zClassDsEmptyTableDef with one "Tab" row
 * and four "Col" rows. Both query methods call it on every invocation, read the ColumnName values
 * back in the order they were added and join them into the select list. Nothing is cached, so an
 * edit to the column rows changes the generated SQL on the next call.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblGwerk
    {

        /// <summary>
        /// Returns query text only. With the current definition it yields "Select
        /// tblGwerk.ID_Gwerk, tblGwerk.GewerkeNr, tblGwerk.Beschreibung, tblGwerk.rowguid from
        /// tblGwerk ", trailing space included, with no WHERE clause.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            
            string tQuery = "";
            DataSet p_DsTableDef = fktGetTableDef();
            // If the definition has no "Col" table, this single "*" remains and the query selects
            // tblGwerk.*.
            List<string> t_Cols = new List<string>{"*"};

            if (p_DsTableDef.Tables.Contains("Col"))
            {
                t_Cols = new List<string>();
                for (int i = 0; i < p_DsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    var t_ColName = p_DsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Names already in the list are skipped, so each column appears once, in the
                    // order its Col row was added.
                    if(!t_Cols.Contains(t_ColName)) t_Cols.Add(t_ColName);
                }
            }
            
            // string.Join puts ", tblGwerk." between names and the literal prefix qualifies the
            // first one, so every selected column carries the table name.
            tQuery = $"Select tblGwerk.{string.Join(", tblGwerk.", t_Cols)}";

            //user extensions
            tQuery = (tQuery + "") ;

            //table name for new table
            tQuery += " from tblGwerk ";

            //user extensions
            tQuery = (tQuery + "") ;

            return tQuery;

        }

        /// <summary>
        /// Builds the same string as fktGetSqlQuery, since the two bodies differ only in blank
        /// lines; they stay equal only as long as both are edited together.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            string tQuery = "";
            DataSet p_DsTableDef = fktGetTableDef();
            List<string> t_Cols = new List<string> { "*" };
            if (p_DsTableDef.Tables.Contains("Col"))
            {
                t_Cols = new List<string>();
                for (int i = 0; i < p_DsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    var t_ColName = p_DsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!t_Cols.Contains(t_ColName)) t_Cols.Add(t_ColName);
                }
            }

            tQuery = $"Select tblGwerk.{string.Join(", tblGwerk.", t_Cols)}";
            
            //user extensions
            tQuery = (tQuery + "") ;


            //table name for new table
            tQuery += " from tblGwerk ";
            

            //user extensions
            tQuery = (tQuery + "") ;



            return tQuery;

        }

        public static DataSet fktGetTableDef()
        {
            // Each call starts from a new zClassDsEmptyTableDef, so every caller receives its own
            // instance to read or change.
            DataSet pdsTableDef = new zClassDsEmptyTableDef();

            DataRow pTableRow = pdsTableDef.Tables["Tab"].NewRow();
            pTableRow["TableName"] = "tblGwerk";
            pdsTableDef.Tables["Tab"].Rows.Add(pTableRow);
            
            DataRow pColumnRow;

            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "ID_Gwerk";
            pColumnRow["isPK"] = "True";
            pColumnRow["PKname"] = "PK_tblGwerk";    
            pColumnRow["ColumnType"] = "INT";
            // Every column row copies ID_Tables from the single Tab row added above, which is why
            // that row is created and added first.
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 10;
            pColumnRow["isNullable"] = "False";
            pColumnRow["AutoIncStart"] = 340000000;
            pColumnRow["AutoInc"] = 1;
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "GewerkeNr";
            pColumnRow["ColumnType"] = "VARCHAR";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 5;
            pColumnRow["isNullable"] = "False";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Beschreibung";
            pColumnRow["ColumnType"] = "VARCHAR";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 50;
            pColumnRow["isNullable"] = "False";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "rowguid";
            pColumnRow["ColumnType"] = "UNIQUEIDENTIFIER";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            // Types with no length setting here, such as UNIQUEIDENTIFIER, carry ColumnLength 0.
            // INT carries 10 and VARCHAR carries its character limit.
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "False";
            // Stored as the text of a SQL Server default expression, parentheses included; nothing
            // here evaluates it.
            pColumnRow["DefaultValue"] = "(newsequentialid())";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            

            return pdsTableDef;

        }
        
        public static List<string> eeListReferenceTables = new List<string>{""};


        /// <summary>
        /// The query methods of this class do not insert this name into their SQL.
        /// </summary>
        public static string eeAufGwPlaceholder = @"@AufGwID";
        
        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;
    }

}
