/*
 * Describes the table tblSynAufGw, which has a key, an AufGw_ID and a Zeit column, as rows of a
 * DataSet, together with its foreign key to tblAuftrGwerk. Both query methods call fktGetTableDef
 * on every call and turn its Col rows into a select list. Unless addAufGwWhere is false, they
 * append a where clause that compares AufGw_ID with the placeholder field. The returned text still
 * contains the placeholder name, not a value.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblSynAufGw
    {
        /// <summary>
        /// Matches the RefTableName of the single Ref row that fktGetTableDef adds.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" }; //Check read from DB
        /// <summary>
        /// Used verbatim in the where clause of both queries, so reassigning this public field
        /// changes the text of all later queries.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Returns all defined columns; with addAufGwWhere only the rows of the order trade in the
        /// placeholder.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //wenn man Joins benoetigt dann tabAliasTab1TabX verwenden
            string strSql = "";
            DataSet dsTdef = fktGetTableDef();

            List<string> lstColNames = new List<string>() { "*" };
            // Without a Col table the select list would be "*"; with one, each distinct ColumnName
            // is taken in row order.
            if (dsTdef.Tables.Contains("Col"))
            {
                lstColNames = new List<string>();
                for (int r = 0; r < dsTdef.Tables["Col"].Rows.Count; r++)
                {
                    string strColName = dsTdef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    if (!lstColNames.Contains(strColName)) lstColNames.Add(strColName);
                }
            }

            // With the three columns this gives "Select tblSynAufGw.ID_SynAG,
            // tblSynAufGw.AufGw_ID, tblSynAufGw.Zeit from tblSynAufGw ", and the where clause
            // when addAufGwWhere is set.
            strSql = "Select tblSynAufGw." + string.Join(", tblSynAufGw.", lstColNames);
            strSql = strSql ?? "";

            strSql += " from tblSynAufGw ";
            // The column is qualified with the table name. With addAufGwWhere false, the statement
            // returns the rows of every AufGw_ID.
            if (addAufGwWhere) strSql += " where tblSynAufGw.AufGw_ID = " + eeAufGwPlaceholder;
            strSql = strSql ?? "";

            return strSql;
        } //end of sqlQuery

        /// <summary>
        /// Produces the same string as fktGetSqlQuery for the same argument, since every step is
        /// identical.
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

            strSql = "Select tblSynAufGw." + string.Join(", tblSynAufGw.", lstColNames);
            strSql = strSql ?? "";

            strSql += " from tblSynAufGw ";
            if (addAufGwWhere) strSql += " where tblSynAufGw.AufGw_ID = " + eeAufGwPlaceholder;
            strSql = strSql ?? "";

            return strSql;
        } //end of alternate sqlQuery

        public static DataSet fktGetTableDef()
        {
            //table defintion of sql server schema      ACHTUNG NICHT DBNULL.VALUE
            DataSet dsTables = new zClassDsEmptyTableDef();
            // The Tab row is in its table before Col and Ref rows copy its ID_Tables value into
            // their Tables_ID.
            DataRow drTn = dsTables.Tables["Tab"].NewRow();
            drTn["TableName"] = "tblSynAufGw";
            dsTables.Tables["Tab"].Rows.Add(drTn);


            //add Col
            DataRow drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_SynAG";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblSynAufGw";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // Only the key column carries AutoIncStart and AutoInc; the other Col rows leave them
            // unset.
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Zeit";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            // The date column is given ColumnLength 0, while the INT columns in this definition
            // carry 10.
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Ref
            DataRow drRef = dsTables.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTn["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblSynAufGw_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsTables.Tables["Ref"].Rows.Add(drRef);


            return dsTables;
        } //end of Table defintion of sql server schema
    }
}
