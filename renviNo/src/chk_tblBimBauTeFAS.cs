/*
 * Describes the table tblBimBauTeFAS in code and turns that description into a SELECT statement.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef with one row in its Tab table and one row per
 * column in its Col table: an auto-incrementing INT key followed by 26 nullable VARCHAR(50)
 * columns. fktGetSqlQuery and fktGetAlternateSqlQuery each call fktGetTableDef anew, read the
 * ColumnName values back in row order and join them into a select list qualified with the table
 * name. The four public static fields at the end hold further per-table settings; they are mutable
 * and shared by every caller in the process.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Holds no instance state; every member is static, so all callers read and write the same four
    /// fields declared at the end.
    /// </summary>
    public static class chk_tblBimBauTeFAS
    {
        /// <summary>
        /// Builds the select list from the current table definition, so adding, removing or
        /// renaming a Col row in fktGetTableDef changes the query with no other edit here. Each
        /// call constructs a complete new DataSet, so a caller needing the string repeatedly pays
        /// for that rebuild every time.
        /// </summary>
        public static string fktGetSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            string sql = "";

            DataSet dsDef = fktGetTableDef();
            // '*' survives only when the definition has no Col table; as soon as a Col table
            // exists the list is replaced by an empty one and filled from its rows.
            List<string> ColsToUse = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                ColsToUse = new List<string>();
                // Rows are read in the order fktGetTableDef added them, so the key column
                // ID_tblBimBauTeFAS comes first in the select list and TrennfugeMaterial last.
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string ColName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Contains keeps each name once at its first position; a second row with the
                    // same ColumnName is dropped rather than repeated. The comparison is the
                    // default case-sensitive string equality, so names differing only in case
                    // would both stay.
                    if (!ColsToUse.Contains(ColName)) ColsToUse.Add(ColName);
                }
            }

            // The literal prefixes the first name and the separator prefixes every later one, so
            // all 27 names end up qualified, for example "Select tblBimBauTeFAS.ID_tblBimBauTeFAS,
            // tblBimBauTeFAS.Gewebe, ..." for the first two. Names are inserted without brackets
            // or quotes, including those containing umlauts such as WDVSStärke.
            sql = "Select tblBimBauTeFAS." + string.Join(", tblBimBauTeFAS.", ColsToUse);
            sql = sql ?? "";

            // The trailing space keeps any text a caller appends separate from the table name.
            sql = sql + " from tblBimBauTeFAS ";
            sql = sql ?? "";


            return sql;
        }

        /// <summary>
        /// Builds its string by the same steps as fktGetSqlQuery and, from the same table
        /// definition, returns an identical statement, so callers get the same result from either
        /// method for this table.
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

            sql = "Select tblBimBauTeFAS." + string.Join(", tblBimBauTeFAS.", ColsToUse);
            sql = sql ?? "";

            sql = sql + " from tblBimBauTeFAS ";
            sql = sql ?? "";


            return sql;
        }


        /// <summary>
        /// Returns a new DataSet on every call, so a caller may modify it without affecting later
        /// results. Each Col row is filled field by field and added before the next NewRow, which
        /// keeps the Col rows in the order written here, and that order is the column order of both
        /// query methods.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // zClassDsEmptyTableDef must supply Tab and Col tables with every column written
            // below; indexing a missing table or column throws, so a schema change there shows up
            // here at run time.
            DataSet dsResult = new zClassDsEmptyTableDef();

            // The table row is added first, and its ID_Tables value is then copied into the
            // Tables_ID of every column row, tying all Col rows to this single Tab row.
            DataRow drLocTab = dsResult.Tables["Tab"].NewRow();
            drLocTab["TableName"] = "tblBimBauTeFAS";
            dsResult.Tables["Tab"].Rows.Add(drLocTab);

            // The key column: INT of length 10, not nullable, numbered from AutoIncStart in steps
            // of AutoInc. Flags such as isPK and isNullable are written as the strings "True" and
            // "False" rather than as bool values.
            DataRow drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "ID_tblBimBauTeFAS";
            drLocCol["isPK"] = "True";
            drLocCol["PKname"] = "PK_tblBimBauTeFAS";
            drLocCol["ColumnType"] = "INT";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 10;
            drLocCol["isNullable"] = "False";
            // The sibling definitions in this namespace start at 907000000 for tblBimBauTeGK and
            // 908000000 for tblBimBauTeOZ, one million apart from this one.
            drLocCol["AutoIncStart"] = 906000000;
            drLocCol["AutoInc"] = 1;
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            // drLocCol is reused for each column: NewRow returns a fresh row every time, and the
            // row already added to the table is not touched by the following assignments.
            drLocCol = dsResult.Tables["Col"].NewRow();
            // This and every following column share one pattern: VARCHAR of length 50, nullable,
            // DefaultValue "(NULL)", with isPK, PKname, AutoIncStart and AutoInc left unset.
            drLocCol["ColumnName"] = "Gewebe";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "SockelabschlussprofilTyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "WDVerbundsystem";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "WDVSStärke";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "GERGesStandzeitWochen";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "ErdreichAbdichtungMaterial";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "ErdreichNoppenbahn";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "ErdreichTrennFilterflies";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "PerimeterMaterial";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "PerimeterDicke";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "GERKonsolenauslegerWochen";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "GrundputzTyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "OberputzTyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "AnstrichTyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "WDVSStärkeinLeibungen";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "GewebeAnteilFaktor";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "WDVSBrandschutzlamelleüberÖffnung";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "SockelgrundputzTyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "SockeloberputzTyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "SockelanstrichTyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "WDVSSockelausbildungTyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "GerüstTyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "KonsolenauslegerTyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "FahrgerüstTyp";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "FahrgerüstWochen";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            // Added last, so it is the final entry in the select list of both query methods.
            drLocCol = dsResult.Tables["Col"].NewRow();
            drLocCol["ColumnName"] = "TrennfugeMaterial";
            drLocCol["ColumnType"] = "VARCHAR";
            drLocCol["Tables_ID"] = drLocTab["ID_Tables"];
            drLocCol["ColumnLength"] = 50;
            drLocCol["isNullable"] = "True";
            drLocCol["DefaultValue"] = "(NULL)";
            dsResult.Tables["Col"].Rows.Add(drLocCol);

            // The set now holds one Tab row and 27 Col rows, the key plus 26 VARCHAR columns.
            return dsResult;
        }

        //***** DO_NOT_MOVE_OR_DELETE_USER_CUSTOMIZATION *****
        public static List<string> eeListReferenceTables = new List<string> { "" };
        /// <summary>
        /// Starts with @, the form of a named SQL parameter. As a public static field without
        /// readonly, any code can reassign it and every later reader sees the change.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Starts as null, as does eeColumnDefinition below, so readers must handle null until
        /// something assigns a value.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        //***** DO_NOT_MOVE_OR_DELETE_USER_CUSTOMIZATION *****
    }
}
