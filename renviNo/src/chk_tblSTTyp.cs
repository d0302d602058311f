/*
 * Describes the table tblSTTyp as rows in a DataSet and builds a select statement from that
 * description. fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row and three Col
 * rows. Both query methods call it on every call, read the ColumnName values in row order and join
 * them into the column list. A Col row added to the definition therefore also shows up in the
 * selected columns. No Ref rows are added, and the statement has no where clause, so it selects
 * every row of tblSTTyp.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblSTTyp
    {
        /// <summary>
        /// Holds one empty string rather than no entries, while fktGetTableDef adds no Ref rows for
        /// this table; code counting the list sees one entry.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "" }; //Check read from DB
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //wenn man Joins benoetigt dann tabAliasTab1TabX verwenden
            string strSql = "";
            DataSet dsTdef = fktGetTableDef();

            // The list stays at "*" only when the definition has no Col table. Otherwise it is
            // rebuilt from the Col rows, and a ColumnName already seen is skipped, so a repeated
            // column is selected once, at its first position.
            List<string> lstColNames = new List<string>() { "*" };
            if (dsTdef.Tables.Contains("Col"))
            {
                lstColNames = new List<string>();
                for (int r = 0; r < dsTdef.Tables["Col"].Rows.Count; r++)
                {
                    string strColName = dsTdef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    if (!lstColNames.Contains(strColName)) lstColNames.Add(strColName);
                }
            }

            // With the three defined columns this yields "Select tblSTTyp.ID_STTyp,
            // tblSTTyp.Bezeichnung, tblSTTyp.Namespace from tblSTTyp ". Join puts the prefix
            // before every column after the first, and the literal supplies it for the first.
            strSql = "Select tblSTTyp." + string.Join(", tblSTTyp.", lstColNames);
            strSql = strSql ?? "";

            strSql += " from tblSTTyp ";
            strSql = strSql ?? "";

            return strSql;
        } //end of sqlQuery

        /// <summary>
        /// Repeats fktGetSqlQuery step for step, so both methods return the same text.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //wenn man eine andere query braucht, dann hier
            string strSql = "";
            DataSet dsTdef = fktGetTableDef();

            List<string> lstColNames = new List<string>() { "*" };
            if (dsTdef.Tables.Contains("Col"))
            {
                lstColNames = new List<string>();
                for (int r = 0; r < dsTdef.Tables["Col"].Rows.Count; r++)
                {
                    string strColName = dsTdef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    if (!lstColNames.Contains(strColName)) lstColNames.Add(strColName);
                }
            }

            strSql = "Select tblSTTyp." + string.Join(", tblSTTyp.", lstColNames);
            strSql = strSql ?? "";

            strSql += " from tblSTTyp ";
            strSql = strSql ?? "";

            return strSql;
        } //end of alternate sqlQuery

        public static DataSet fktGetTableDef()
        {
            //table defintion of sql server schema      ACHTUNG NICHT DBNULL.VALUE
            DataSet dsTables = new zClassDsEmptyTableDef();
            DataRow drTn = dsTables.Tables["Tab"].NewRow();
            drTn["TableName"] = "tblSTTyp";
            // Each Col row below copies this row's ID_Tables into Tables_ID, which ties the column
            // rows to this table row.
            dsTables.Tables["Tab"].Rows.Add(drTn);


            //add Col
            DataRow drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_STTyp";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblSTTyp";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // Only the key column gets AutoIncStart and AutoInc; the other Col rows leave these
            // fields unset.
            drCol["AutoIncStart"] = 6100000;
            drCol["AutoInc"] = 1;
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Namespace";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 20;
            // Namespace is the only column of this table marked nullable.
            drCol["isNullable"] = "TRUE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            return dsTables;
        } //end of Table defintion of sql server schema
    }
}
