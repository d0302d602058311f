/*
 * Describes the table tblBimBauTeOZ in code and turns that description into a SELECT statement.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row and nine Col rows: an
 * auto-incrementing INT key followed by eight nullable VARCHAR(50) columns. Both query methods
 * call fktGetTableDef on each call, read the ColumnName values in row order and join them into a
 * table-qualified select list. The fields at the end are mutable public statics shared by every
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblBimBauTeOZ
    {
        /// <summary>
        /// Derives the select list from the Col rows of a freshly built definition, so adding or
        /// renaming a column in fktGetTableDef changes the query without other edits; the rebuild
        /// happens on every call.
        /// </summary>
        public static string fktGetSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            string sql = "";

            DataSet dsDef = fktGetTableDef();
            // '*' is kept only if the definition lacks a Col table; otherwise the list is replaced
            // and filled from the rows.
            List<string> ColsToUse = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                ColsToUse = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string ColName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Each name is kept once, at its first position, by case-sensitive comparison.
                    if (!ColsToUse.Contains(ColName)) ColsToUse.Add(ColName);
                }
            }

            // The literal qualifies the first name and the separator every later one, giving
            // "Select tblBimBauTeOZ.ID_tblBimBauTeOZ, tblBimBauTeOZ.Betongüteklasse, ..." through
            // tblBimBauTeOZ.BewehrungMattenstahlTyp, nine names in all, none of them quoted.
            sql = "Select tblBimBauTeOZ." + string.Join(", tblBimBauTeOZ.", ColsToUse);
            sql = sql ?? "";

            sql = sql + " from tblBimBauTeOZ ";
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

            sql = "Select tblBimBauTeOZ." + string.Join(", tblBimBauTeOZ.", ColsToUse);
            sql = sql ?? "";

            sql = sql + " from tblBimBauTeOZ ";
            sql = sql ?? "";


            return sql;
        }


        /// <summary>
        /// Returns a new DataSet on every call; the Tab row is added first, and its ID_Tables value
        /// is copied into each Col row's Tables_ID so all columns point to it.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsResult = new zClassDsEmptyTableDef();

            DataRow drLocTab = dsResult.Tables["Tab"].NewRow();
            drLocTab["TableName"] = "tblBimBauTeOZ";
            dsResult.Tables["Tab"].Rows.Add(drLocTab);

            DataRow drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "ID_tblBimBauTeOZ";
            drLocCol["isPK"] = "True";
            drLocCol["PKname"] = "PK_tblBimBauTeOZ";
            drLocCol["ColumnType"] = "INT";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 10;
            drLocCol["isNullable"] = "False";
            // Key numbering starts at 908000000 with step 1, one million above the start used for
            // tblBimBauTeGK.
            drLocCol["AutoIncStart"] = 908000000;
            drLocCol["AutoInc"] = 1;
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            // Every non-key column from here on is VARCHAR of length 50, nullable, with
            // DefaultValue "(NULL)"; drLocCol receives a fresh row from NewRow each time, so rows
            // already added stay unchanged.
            drLocCol["ColumnName"] = "Betongüteklasse";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "Sichtbeton";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "Bewehrungsgrad";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "Schalung";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "BewehrungRundstahl";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "BewehrungRundstahlTyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "BewehrungMattenstahl";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "BewehrungMattenstahlTyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            // Holds one Tab row and nine Col rows, in the order added above.
            return dsResult;
        }

        //***** DO_NOT_MOVE_OR_DELETE_USER_CUSTOMIZATION *****
        public static List<string> eeListReferenceTables = new List<string> { "" };
        /// <summary>
        /// A public static field without readonly, so any code can reassign it and every later
        /// reader sees the change.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Starts as null, as does eeColumnDefinition, so readers must handle null until something
        /// assigns a value.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        //***** DO_NOT_MOVE_OR_DELETE_USER_CUSTOMIZATION *****
    }
}
