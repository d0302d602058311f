/*
 * Describes the table tblBimBauTeGK in code and turns that description into a SELECT statement.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row and eight Col rows: an
 * auto-incrementing INT key followed by seven nullable VARCHAR(50) columns. Both query methods
 * call fktGetTableDef on each call, collect the ColumnName values in row order and join them into
 * a table-qualified select list. The fields at the end are mutable public statics shared by every
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblBimBauTeGK
    {
        /// <summary>
        /// Rebuilds the whole table definition on each call and derives the select list from its
        /// Col rows, so column edits in fktGetTableDef flow into the query automatically.
        /// </summary>
        public static string fktGetSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            string sql = "";

            DataSet dsDef = fktGetTableDef();
            List<string> ColsToUse = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                ColsToUse = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string ColName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps each name once, at its first position, using case-sensitive
                    // comparison.
                    if (!ColsToUse.Contains(ColName)) ColsToUse.Add(ColName);
                }
            }

            // The literal qualifies the first name and the separator every later one, giving
            // "Select tblBimBauTeGK.ID_tblBimBauTeGK, tblBimBauTeGK.Wandtyp, ..." through
            // tblBimBauTeGK.ZulrundeWand, eight names in all.
            sql = "Select tblBimBauTeGK." + string.Join(", tblBimBauTeGK.", ColsToUse);
            sql = sql ?? "";

            sql = sql + " from tblBimBauTeGK ";
            sql = sql ?? "";


            return sql;
        }

        /// <summary>
        /// Follows the same steps as fktGetSqlQuery and returns the identical statement from the
        /// same definition.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            string sql = "";

            DataSet dsDef = fktGetTableDef();
            List<string> ColsToUse = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                ColsToUse = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string ColName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!ColsToUse.Contains(ColName)) ColsToUse.Add(ColName);
                }
            }

            sql = "Select tblBimBauTeGK." + string.Join(", tblBimBauTeGK.", ColsToUse);
            sql = sql ?? "";

            sql = sql + " from tblBimBauTeGK ";
            sql = sql ?? "";


            return sql;
        }


        /// <summary>
        /// Returns a new DataSet on every call; the single Tab row is added first, and its
        /// ID_Tables value is copied into each Col row's Tables_ID.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsResult = new zClassDsEmptyTableDef();

            DataRow drLocTab = dsResult.Tables["Tab"].NewRow();
            drLocTab["TableName"] = "tblBimBauTeGK";
            dsResult.Tables["Tab"].Rows.Add(drLocTab);

            DataRow drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "ID_tblBimBauTeGK";
            drLocCol["isPK"] = "True";
            drLocCol["PKname"] = "PK_tblBimBauTeGK";
            drLocCol["ColumnType"] = "INT";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 10;
            drLocCol["isNullable"] = "False";
            // Key numbering starts at 907000000 with step 1, one million above tblBimBauTeFAS and
            // one million below tblBimBauTeOZ.
            drLocCol["AutoIncStart"] = 907000000;
            drLocCol["AutoInc"] = 1;
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            // Every non-key column from here on is VARCHAR of length 50, nullable, with
            // DefaultValue "(NULL)"; drLocCol receives a fresh row from NewRow each time.
            drLocCol["ColumnName"] = "Wandtyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "Wanddicke";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "Profildicke";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "Bodenanschluss";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "Deckenanschluss";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            // Names such as this one contain non-ASCII letters and are placed into the query text
            // unquoted.
            drLocCol["ColumnName"] = "ZulSchrägausbildung";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "ZulrundeWand";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            // Holds one Tab row and eight Col rows.
            return dsResult;
        }

        //***** DO_NOT_MOVE_OR_DELETE_USER_CUSTOMIZATION *****
        public static List<string> eeListReferenceTables = new List<string> { "" };
        /// <summary>
        /// A public static field without readonly, so a reassignment anywhere is seen by every
        /// later reader; the two fields below start as null.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        //***** DO_NOT_MOVE_OR_DELETE_USER_CUSTOMIZATION *****
    }
}
