/*
 * Describes tblMailAwyMe in memory and builds a select over all its rows with a computed away
 * flag. fktGetTableDef supplies the column list used by both builders, and the two builders
 * produce the same SQL. Neither adds a where clause, so addAufGwWhere and param do not change the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblMailAwyMe
    {

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet ds = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {//falls die Columns in der Tabellendefinition vorhanden sind lade alle Columns  
                columns = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string col = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(col)) columns.Add(col);
                }
            }
            sqlQuery = "Select tblMailAwyMe." + String.Join(", tblMailAwyMe.", columns);
            // away is the text '1' when the server's current time lies between ZeitwertVon and
            // ZeitwertBis, both ends inclusive, and '0' otherwise. For example, a range from
            // yesterday to tomorrow gives '1', and one that ended yesterday gives '0'. The value
            // is a string, not a number, and GETDATE() is evaluated when the query runs.
            sqlQuery += " ,case when (ZeitwertVon<=GETDATE() and ZeitwertBis >= GETDATE()) then '1' else '0' end as away ";
            sqlQuery += " from tblMailAwyMe ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }

        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet ds = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {//falls die Columns in der Tabellendefinition vorhanden sind lade alle Columns  
                columns = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string col = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(col)) columns.Add(col);
                }
            }
            sqlQuery = "Select tblMailAwyMe." + String.Join(", tblMailAwyMe.", columns);
            // This is the same computed flag as in fktGetSqlQuery, so both queries return
            // identical rows and columns.
            sqlQuery += " ,case when (ZeitwertVon<=GETDATE() and ZeitwertBis >= GETDATE()) then '1' else '0' end as away ";
            sqlQuery += " from tblMailAwyMe ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }

        /// <summary>
        /// Defines six columns and one foreign key. The flag strings here use "True"/"False" casing
        /// rather than "TRUE"/"FALSE".
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow newRow;
            DataRow newColRow;

            newRow = ds.Tables["Tab"].NewRow();
            newRow["TableName"] = "tblMailAwyMe";
            ds.Tables["Tab"].Rows.Add(newRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "ID_MaAwy";
            newColRow["isPK"] = "True";
            newColRow["PKname"] = "PK_tblMailAwyMe";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "False";
            newColRow["AutoIncStart"] = 307000000;
            newColRow["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Text";
            newColRow["ColumnType"] = "VARCHAR";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 1000;
            newColRow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Betreff";
            newColRow["ColumnType"] = "VARCHAR";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 100;
            newColRow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            // ZeitwertVon and ZeitwertBis are both non-nullable, so every row has a complete range
            // for the away test.
            newColRow["ColumnName"] = "ZeitwertVon";
            newColRow["ColumnType"] = "SMALLDATETIME";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 0;
            newColRow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "ZeitwertBis";
            newColRow["ColumnType"] = "SMALLDATETIME";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 0;
            newColRow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Perso_ID";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(newColRow);

            DataRow newRefRow;

            // Perso_ID links each entry to a row of tblPerso.
            newRefRow = ds.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = newRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblMailAwyMe_tblPerso";
            newRefRow["ColumnName"] = "Perso_ID";
            newRefRow["RefTableName"] = "tblPerso";
            newRefRow["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(newRefRow);

            return ds;
        }

        /// <summary>
        /// Names tblPerso, the only table the Ref row points to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblPerso" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }


}
