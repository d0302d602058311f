/*
 * Describes the database table tblBimBauTeWB as a DataSet and turns that description into a SELECT
 * statement. fktGetTableDef fills a fresh dataset from zClassDsEmptyTableDef with one "Tab" row
 * and thirteen "Col" rows. Both query methods rebuild that dataset on every call, collect the
 * column names from "Col" in row order, and join them into one column list qualified with the
 * table name. The public static fields are shared, mutable state for the whole program.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblBimBauTeWB
    {

        /// <summary>
        /// A single-entry list that every caller shares; because the field is public and mutable,
        /// any code can add entries or replace the list.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblROOT" };
        //Achtung: die AufGwID hier einzugeben ist nur für die Markierung in den Listen. "Setzen" sollte man die Aufgabenverwaltung!

        #region this must be hardcoded, else placeholder doesn't work:

        public static string eeAufGwPlaceholder = "@AufGwID"; //this must be the name of the DB-Reference of the fist table !!
                                                              //this is NOT the @ID_DbTek or the t.ID_DbTek!!!!!

        public static string eeTableNameUserDescription = null;
        /// <summary>
        /// Starts as null, like eeTableNameUserDescription; both stay null until some other code
        /// assigns them.
        /// </summary>
        public static string eeColumnDefinition = null;

        #endregion





        /// <summary>
        /// mit dieser Funktion erhält man immer den aktuellsten SQL_Query, vorbereiet für den Einsatz.
        /// </summary>
        /// <returns></returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Built in three steps: the column list, then the "Select" prefix, then the from
            // clause.
            string fktResult = "";

            // The definition is rebuilt on each call, so the query always reflects the column
            // blocks in fktGetTableDef and nothing is cached between calls.
            DataSet dsDef = fktGetTableDef();
            // "*" survives only if the definition has no "Col" table. fktGetTableDef writes into
            // "Col" unconditionally, so with the current definition the list is always replaced by
            // the thirteen column names.
            List<string> listColumns = new List<string>() { "*" };
            if (dsDef.Tables.Contains("Col")) // if the column-Def is missing, all columns will be used: select * from
            {
                listColumns = new List<string>();
                // Rows are read in the order they were added, which fixes the column order of the
                // SELECT.
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    // A DBNull ColumnName would become an empty string through ToString.
                    var colname = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A duplicate name keeps only its first position, so a column defined twice is
                    // selected once.
                    if (!listColumns.Contains(colname)) listColumns.Add(colname);
                }
            }

            //------- query erzeugen

            fktResult = "Select tblBimBauTeWB." + string.Join(", tblBimBauTeWB.", listColumns);

            // Example with only two columns defined: the text so far is "Select
            // tblBimBauTeWB.ID_tblBimBauTeWB, tblBimBauTeWB.PUTZ". With the "*" fallback it would
            // be "Select tblBimBauTeWB.*".
            fktResult = fktResult ?? "";
            // The trailing space lets a caller append further clauses without adding its own
            // separator.
            fktResult += " from tblBimBauTeWB ";
            fktResult = fktResult ?? "";

            // The result has no WHERE clause, so it selects every row of the table.
            return fktResult;
        }



        /// <summary>
        /// Builds its text by the same steps as fktGetSqlQuery, so with the current definition both
        /// return identical strings.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string fktResult = "";

            // Each call builds its own dataset here as well, so the two methods share no state.
            DataSet dsDef = fktGetTableDef();
            List<string> listColumns = new List<string>() { "*" };
            if (dsDef.Tables.Contains("Col")) // if the column-Def is missing, all columns will be used: select * from
            {
                listColumns = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    var colname = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listColumns.Contains(colname)) listColumns.Add(colname);
                }
            }

            //------- query erzeugen

            fktResult = "Select tblBimBauTeWB." + string.Join(", tblBimBauTeWB.", listColumns);


            fktResult = fktResult ?? "";
            fktResult += " from tblBimBauTeWB ";
            fktResult = fktResult ?? "";

            return fktResult;
        }


        /// <summary>
        /// Returns a new dataset on each call, so callers may change it without affecting later
        /// calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The template must already contain the "Tab" and "Col" tables with the fields set
            // below; without them, Tables["Tab"] or Tables["Col"] would be null and the first
            // NewRow call would throw.
            var retDs = new zClassDsEmptyTableDef();

            // Exactly one table row is added, and every column row refers to it.
            var row = retDs.Tables["Tab"].NewRow();
            row["TableName"] = "tblBimBauTeWB";
            retDs.Tables["Tab"].Rows.Add(row);

            { //--------------

                // The blocks are added in source order, and that order becomes the column order in
                // both query methods. Adding, removing or moving a block changes the generated
                // SELECT.
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "ID_tblBimBauTeWB";
                // Flags are stored as the strings "True" and "False", not as booleans.
                rowCol["isPK"] = "True";
                rowCol["PKname"] = "PK_tblBimBauTeWB";
                rowCol["ColumnType"] = "INT";
                // Each column row copies ID_Tables from the single table row into Tables_ID, which
                // ties it to that table row.
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 10;
                rowCol["isNullable"] = "False";
                // With start 914000000 and step 1, the first key is 914000000 and the next is
                // 914000001.
                rowCol["AutoIncStart"] = 914000000;
                rowCol["AutoInc"] = 1;
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                // Every column after the key uses the same pattern: VARCHAR of length 50,
                // nullable, with the default stored as the text "(NULL)".
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "PUTZ";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "ANSTRICHMATERIAL";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "AnstrichFarbtönung";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "PutzUntergrunddifferenziert";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // This name begins with a digit and goes into the query unquoted, exactly as
                // written here.
                rowCol["ColumnName"] = "1nochnichtimplementiert";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "2nochnichtimplementiert";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "3nochnichtimplementiert";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "GewebeFaktor";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "TAPETENANSTRICH";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "TAPETEMATERIAL";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "TapetenanstrichFarbtönung";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                // Last column block, so Treppenhauszulage is the final column in the generated
                // SELECT list.
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "Treppenhauszulage";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }


            //-------------------------------

            return retDs;
        }




    }




}
