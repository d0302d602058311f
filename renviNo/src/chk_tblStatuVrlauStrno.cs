/*
 * Describes one database table in code and builds a SELECT statement from that description.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row, eight Col rows and four Ref
 * rows. fktGetSqlQuery and fktGetAlternateSqlQuery each call it, read the ColumnName values back
 * in row order, and produce the same plain select without a WHERE clause. No state is shared
 * between calls: each query call builds a new table definition, so the order of calls does not
 * matter. Changing a Col row changes the select list the next time a query is built.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// This class provides the SQL query and the field mapping of this table.
    /// for better mainainance use Table-Class instead of inline SQL query
    /// </summary>
    public static class chk_tblStatuVrlauStrno
    {
        /// <summary>
        /// Names the tables the Ref rows below point to, each listed once even though two foreign
        /// keys target tblPerso.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPerso", "tblStatuVrlau", "tblScanr" };
        /// <summary>
        /// Parameter name, not a value; the query methods here do not insert it, so no parameter
        /// has to be bound for this table.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Left null here, where chk_tblStkLs sets a display text.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        /// <summary>
        /// Builds the select list from the Col rows of fktGetTableDef, so the query follows the
        /// definition; the two parameters are not read. Result: "Select
        /// tblStatuVrlauStrno.ID_StSno, tblStatuVrlauStrno.StaVr_ID, … tblStatuVrlauStrno.rowguid
        /// from tblStatuVrlauStrno ".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlString = "";
            DataSet tableDef = fktGetTableDef();
            // Fallback that yields "Select tblStatuVrlauStrno.*" if the definition has no Col
            // table; fktGetTableDef adds one, so the list is replaced.
            List<string> columnList = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                columnList = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {

                    string colName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A column name repeated in Col would appear once in the select list.
                    if (!columnList.Contains(colName))
                        columnList.Add(colName);
                }
            }
            // The separator carries the table prefix, so Join on [ID_StSno, StaVr_ID] gives
            // "ID_StSno, tblStatuVrlauStrno.StaVr_ID" and the leading literal prefixes the first
            // name.
            sqlString = "Select tblStatuVrlauStrno." + string.Join(", tblStatuVrlauStrno.", columnList);

            sqlString = sqlString ?? "";
            sqlString += " from tblStatuVrlauStrno ";
            sqlString = sqlString ?? "";
            return sqlString;
        }


        /// <summary>
        /// Builds the same text as fktGetSqlQuery; both stay in the class so callers can choose
        /// either entry point.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlString = "";
            DataSet tableDef = fktGetTableDef();
            List<string> columnList = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                columnList = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {

                    string colName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnList.Contains(colName))
                        columnList.Add(colName);
                }
            }

            sqlString = "Select tblStatuVrlauStrno." + string.Join(", tblStatuVrlauStrno.", columnList);
            sqlString = sqlString ?? "";
            sqlString += " from tblStatuVrlauStrno ";
            sqlString = sqlString ?? "";
            return sqlString;
        }
        /// <summary>
        /// Returns a new DataSet each call, so callers may change it without affecting later
        /// queries.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The indexers below expect Tab, Col and Ref tables in this set; a missing one gives
            // null and the NewRow call fails.
            DataSet tableDef = new zClassDsEmptyTableDef();

            DataRow dr = tableDef.Tables["Tab"].NewRow();
            dr["TableName"] = "tblStatuVrlauStrno";
            // Each Col and Ref row copies this row's ID_Tables value, which ties them to the table
            // entry.
            tableDef.Tables["Tab"].Rows.Add(dr);

            // The only column flagged isPK; the other Col rows leave isPK and PKname unset.
            DataRow drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_StSno";
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblStatuVrlauStrno";
            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "StaVr_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Scanr_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Perso_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Perso_ID_Ungültig";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ZeitwertUngültig";
            drColumn["ColumnType"] = "SMALLDATETIME";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ZwUngülSync";
            drColumn["ColumnType"] = "SMALLDATETIME";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            // ZwUngülSync is the only column of this table recorded as nullable.
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "rowguid";
            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "False";
            // Stored as SQL default expression text; newsequentialid() is a SQL Server function
            // for the UNIQUEIDENTIFIER column.
            drColumn["DefaultValue"] = "(newsequentialid())";
            tableDef.Tables["Col"].Rows.Add(drColumn);


            // Ref rows record foreign keys by column name and referenced table and column; they do
            // not change the query text.
            DataRow drref = tableDef.Tables["Ref"].NewRow();
            drref["Tables_ID"] = dr["ID_Tables"];
            drref["ConstraintName"] = "FK_tblStatuVrlauStrno_tblPerso";
            drref["ColumnName"] = "Perso_ID_Ungültig";
            drref["RefTableName"] = "tblPerso";
            drref["RefColumnName"] = "ID_Perso";
            tableDef.Tables["Ref"].Rows.Add(drref);
            drref = tableDef.Tables["Ref"].NewRow();
            drref["Tables_ID"] = dr["ID_Tables"];
            drref["ConstraintName"] = "FK_tblStatuVrlauStrno_tblStatuVrlau";
            drref["ColumnName"] = "StaVr_ID";
            drref["RefTableName"] = "tblStatuVrlau";
            drref["RefColumnName"] = "ID_StaVr";
            tableDef.Tables["Ref"].Rows.Add(drref);
            drref = tableDef.Tables["Ref"].NewRow();
            drref["Tables_ID"] = dr["ID_Tables"];
            // Perso_ID and Perso_ID_Ungültig both reference tblPerso.ID_Perso, so the second
            // constraint needs its own name, here the "_2" suffix.
            drref["ConstraintName"] = "FK_tblStatuVrlauStrno_tblPerso_2";
            drref["ColumnName"] = "Perso_ID";
            drref["RefTableName"] = "tblPerso";
            drref["RefColumnName"] = "ID_Perso";
            tableDef.Tables["Ref"].Rows.Add(drref);
            drref = tableDef.Tables["Ref"].NewRow();
            drref["Tables_ID"] = dr["ID_Tables"];
            drref["ConstraintName"] = "FK_tblStatuVrlauStrno_tblScanr";
            drref["ColumnName"] = "Scanr_ID";
            drref["RefTableName"] = "tblScanr";
            drref["RefColumnName"] = "ID_Scanr";
            tableDef.Tables["Ref"].Rows.Add(drref);


            return tableDef;
        }
    }
}
