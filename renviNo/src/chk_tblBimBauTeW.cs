/*
 * Describes the table tblBimBauTeW as rows in a DataSet and turns that description into a select
 * statement. fktGetTableDef fills a new zClassDsEmptyTableDef with one "Tab" row for the table,
 * then one "Col" row per column: the integer key first, then the text columns. fktGetSqlQuery and
 * fktGetAlternateSqlQuery each build their own copy of that definition. Each reads ColumnName from
 * every "Col" row in order, drops repeats and joins the names behind the table prefix. No state
 * passes between the methods, so they can be called in any order and any number of times.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Static column definition for tblBimBauTeW. fktGetTableDef builds a new DataSet on every
    /// call, so callers can change the returned set without affecting later calls or the queries
    /// built here.
    /// </summary>
    public static class chk_tblBimBauTeW
    {

        /// <summary>
        /// Tables this one refers to. Here that is only tblROOT.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblROOT" };
        //Achtung: die AufGwID hier einzugeben ist nur für die Markierung in den Listen. "Setzen" sollte man die Aufgabenverwaltung!

        #region this must be hardcoded, else placeholder doesn't work:

        public static string eeAufGwPlaceholder = "@AufGwID"; //this must be the name of the DB-Reference of the fist table !!
                                                              //this is NOT the @ID_DbTek or the t.ID_DbTek!!!!!

        public static string eeTableNameUserDescription = null;
        /// <summary>
        /// Like eeTableNameUserDescription, this starts as null, so any reader of either field has
        /// to cope with null until something assigns a value.
        /// </summary>
        public static string eeColumnDefinition = null;

        #endregion





        /// <summary>
        /// mit dieser Funktion erhält man immer den aktuellsten SQL_Query, vorbereiet für den Einsatz.
        /// </summary>
        /// <returns></returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The empty start is always overwritten below. There is no early return, so callers
            // never receive this empty string.
            string fktResult = "";

            // Building the definition inside the method ties the select to the block list in
            // fktGetTableDef. A column added there shows up in the next query without any other
            // change.
            DataSet dsDef = fktGetTableDef();
            // Fallback list. If the definition has no "Col" table, the query becomes "Select
            // tblBimBauTeW.* from tblBimBauTeW ".
            List<string> listColumns = new List<string>() { "*" };
            // An existing but empty "Col" table does not fall back to "*". The loop adds nothing,
            // string.Join over an empty list yields "", and the text becomes "Select tblBimBauTeW.
            // from tblBimBauTeW ".
            if (dsDef.Tables.Contains("Col")) // if the column-Def is missing, all columns will be used: select * from
            {
                // Replacing the list, rather than clearing it, removes the "*" fallback entry so
                // it never sits beside named columns.
                listColumns = new List<string>();
                // Rows are read by index in the order fktGetTableDef added them. With the current
                // definition that is 44 rows: the key and 43 text columns.
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    // A row whose ColumnName is DBNull becomes an empty string here, since
                    // DBNull.ToString returns "". That empty name would still be joined into the
                    // select.
                    var colname = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated ColumnName is added only once, at its first position. Query
                    // column order therefore follows the order in which fktGetTableDef adds rows,
                    // with the primary key first.
                    if (!listColumns.Contains(colname)) listColumns.Add(colname);
                }
            }

            //------- query erzeugen

            fktResult = "Select tblBimBauTeW." + string.Join(", tblBimBauTeW.", listColumns);

            fktResult = fktResult ?? "";
            // The leading space separates the last column name from "from". The trailing space
            // lets further text be appended without running words together.
            fktResult += " from tblBimBauTeW ";
            fktResult = fktResult ?? "";

            // Worked result: "Select tblBimBauTeW.ID_tblBimBauTeW, tblBimBauTeW.Wanddurchbruch,
            // ... , tblBimBauTeW.WDVSTyp from tblBimBauTeW ". No WHERE or ORDER BY is produced, so
            // any filter has to be appended to this text by the caller.
            return fktResult;
        }



        /// <summary>
        /// Builds its column list the same way as fktGetSqlQuery and returns the same select text
        /// for this table.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Same initial value as in fktGetSqlQuery. It is replaced by the assembled select
            // before the method returns.
            string fktResult = "";

            // Gets its own fresh definition rather than sharing one with fktGetSqlQuery, so
            // neither method can see changes the other makes to its DataSet.
            DataSet dsDef = fktGetTableDef();
            // The "*" entry survives only when the definition has no "Col" table. The result then
            // reads "Select tblBimBauTeW.* from tblBimBauTeW ".
            List<string> listColumns = new List<string>() { "*" };
            // Same fallback as above. A missing "Col" table yields a select of all columns.
            if (dsDef.Tables.Contains("Col")) // if the column-Def is missing, all columns will be used: select * from
            {
                // From here on, the list holds only names read from the definition.
                listColumns = new List<string>();
                // Walks the "Col" rows by index, first row first, so the key column leads the
                // select just as in fktGetSqlQuery.
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    // ColumnName is read as text, and a DBNull cell becomes an empty name.
                    var colname = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // List.Contains compares strings with ordinal, case-sensitive equality, so
                    // names that differ only in case, such as "Rund" and "rund", would both be
                    // kept. Each check scans the whole list, which stays cheap for a few dozen
                    // columns.
                    if (!listColumns.Contains(colname)) listColumns.Add(colname);
                }
            }

            //------- query erzeugen

            fktResult = "Select tblBimBauTeW." + string.Join(", tblBimBauTeW.", listColumns);


            fktResult = fktResult ?? "";
            // The table name here is typed separately from the prefix above and from TableName in
            // fktGetTableDef. Renaming the table means changing all of these places, in this
            // method and in fktGetSqlQuery.
            fktResult += " from tblBimBauTeW ";
            fktResult = fktResult ?? "";

            // Returns text identical to fktGetSqlQuery as long as both methods keep the same
            // steps. Editing only one of them makes their output diverge.
            return fktResult;
        }


        /// <summary>
        /// Returns the layout of tblBimBauTeW. There is one "Tab" row for the table, then one "Col"
        /// row per column, in the order the select lists them. Adding, removing or reordering a
        /// block here changes the generated query directly.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The returned set has to provide tables named "Tab" and "Col". Looking up a missing
            // name through Tables[...] gives null, and the NewRow calls below would then throw a
            // NullReferenceException.
            var retDs     = new zClassDsEmptyTableDef();

            // The table row is added before any column row. Each column then copies its ID_Tables
            // value into Tables_ID, which links every column to this table row.
            var row    = retDs.Tables["Tab"].NewRow();
            // This name matches the prefix hardcoded in both query methods. Those methods do not
            // read it from here.
            row["TableName"] = "tblBimBauTeW";
            // The table row joins its table before any column row reads row["ID_Tables"]. Each
            // column takes whatever value that field holds at that point.
            retDs.Tables["Tab"].Rows.Add(row);

            {	//--------------

                // Primary key column. It is an INT and not nullable, with identity values starting
                // at 913000000 and step 1. Example: the first record gets 913000000 and the second
                // 913000001. The other table in this set starts at 914000000, so the two ID ranges
                // stay apart for the first 1,000,000 records.
                var rowCol    = retDs.Tables["Col"].NewRow();
                // The key name follows the pattern ID_ plus the table name, and the constraint
                // name below uses PK_ plus the table name. tblBimBauTeWB uses the same pattern.
                rowCol["ColumnName"]     = "ID_tblBimBauTeW";
                // Flags such as isPK and isNullable are written as the strings "True" and "False",
                // not as booleans. Keep that spelling when adding columns.
                rowCol["isPK"]       = "True";
                // isPK and PKname are set only on this row. Text columns leave them at whatever
                // the empty definition provides.
                rowCol["PKname"]     = "PK_tblBimBauTeW";
                // The column type is plain text such as "INT" or "VARCHAR". No length is written
                // into it; the length goes into ColumnLength.
                rowCol["ColumnType"]     = "INT";
                rowCol["Tables_ID"]    = row["ID_Tables"];
                // ColumnLength 10 on an INT matches the ten decimal digits an int can hold.
                rowCol["ColumnLength"]   = 10;
                // The key is the only column marked "False" for isNullable. Every other row below
                // sets "True".
                rowCol["isNullable"]     = "False";
                rowCol["AutoIncStart"]    = 913000000;
                // With step 1 and the int maximum of 2147483647, the key can grow by 1234483647
                // values before it overflows, since 2147483647 minus 913000000 gives that number.
                rowCol["AutoInc"]    = 1;
                // Added before any text column, so ID_tblBimBauTeW is the first name in the select
                // list.
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                // Every column after the key follows the same pattern. Each is VARCHAR(50),
                // nullable, with the default written as the text "(NULL)". Values are therefore
                // stored as text up to 50 characters, even where the name suggests a measure, such
                // as a strength, height or length.
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "Wanddurchbruch";
                // Text columns set no isPK, PKname, AutoIncStart or AutoInc. Only the key row
                // fills those fields.
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                // Every text column is nullable, so a record needs no value in any of them. Only
                // the key column is required.
                rowCol["isNullable"] = "True";
                // "(NULL)" is a text default in SQL Server's parenthesised default form, not a
                // DBNull value in the DataRow.
                rowCol["DefaultValue"] = "(NULL)";
                // Row order in "Col" is the select order, so this block gives the second name in
                // the query, right after the key.
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Names with characters such as ß go into the select unbracketed and unchanged, so
                // the database has to accept them as plain identifiers.
                rowCol["ColumnName"] = "Wanddurchbruchverschließen";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Each block sets its own full set of fields. A block that left out Tables_ID
                // would keep the empty definition's default there instead of this table's
                // ID_Tables.
                rowCol["ColumnName"] = "Wandschlitz";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "Wandschlitzverschließen";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Umlauts such as ü stay in the name. The query methods pass the name through
                // without quoting.
                rowCol["ColumnName"] = "Betongüteklasse";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "BewehrungMattenstahl";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "BewehrungRundstahl";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Names are joined exactly as written here, so the spelling must match the
                // database column letter for letter, including ö.
                rowCol["ColumnName"] = "HöhehydrophobiertePlatten";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // A text column like the rest. Numeric input is kept as entered, up to 50
                // characters.
                rowCol["ColumnName"] = "Dämmungsstärke";
                // ColumnType and ColumnLength together describe a text field of at most 50
                // characters. A longer value does not fit this definition.
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "WaagerechteAbdichtung";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Each ColumnName must be unique in this method. A repeated name would add a
                // second "Col" row, yet the query methods list it only once.
                rowCol["ColumnName"] = "Perimeterdämmungstyp";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Short names are used as written. The select prefixes each one with
                // "tblBimBauTeW.", so every name is qualified by the table.
                rowCol["ColumnName"] = "WDLage";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Moving a block changes only its place in the select list, not the other columns,
                // because every block reads just row and retDs.
                rowCol["ColumnName"] = "Rund";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "Giebelgurt";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // The Giebelgurt blocks are not grouped together. The select lists them in this
                // interleaved order, with other columns in between.
                rowCol["ColumnName"] = "GiebelgurtDämmungseitlich";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "GiebelgurtDämmungoben";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "GiebelgurtBewehrungsgrad";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "KalksandsteinTyp";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Each block has its own braces, so the local rowCol can be declared again in the
                // next block.
                rowCol["ColumnName"] = "Maueranschlussschienen";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "Sichtmauerwerk";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "GiebelgurtSchalung";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "GiebelgurtBetongüteklasse";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "RinggurtBetongüteklasse";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // This name and the one with the Typ suffix further down are different strings, so
                // both survive the repeat check in the query methods.
                rowCol["ColumnName"] = "GiebelgurtBewehrungMattenstahl";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "GiebelgurtBewehrungRundstahl";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "GiebelgurtBewehrungMattenstahlTyp";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "GiebelgurtBewehrungRundstahlTyp";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Ringgurt comes after RinggurtBetongüteklasse in this list, so the select does
                // not keep related names in alphabetical order.
                rowCol["ColumnName"] = "Ringgurt";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // The length is stored as text.
                rowCol["ColumnName"] = "Ringgurtlängewennmanuell";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Type-like columns are text as well. Nothing here restricts which values they may
                // hold.
                rowCol["ColumnName"] = "GiebelgurtTyp";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "RinggurtTyp";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "GiebelgurtRinggurtDämmungTyp";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // The height is stored as text.
                rowCol["ColumnName"] = "GiebelgurtRinggurtHöhe";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Text column like the others. Nothing in this definition fills it.
                rowCol["ColumnName"] = "PutzautomatischfürEnergieausweis";
                // Same VARCHAR of length 50 as every other text column. ColumnLength is written as
                // an integer, not as text like the flags.
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "Fugenband";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Bewehrungsgrad and GiebelgurtBewehrungsgrad are separate columns. Their shared
                // ending does not merge them in the repeat check.
                rowCol["ColumnName"] = "Bewehrungsgrad";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "WUBeton";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "BewehrungMattenstahlTyp";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "BewehrungRundstahlTyp";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Schalung and GiebelgurtSchalung are two separate columns with distinct names and
                // their own positions in the select.
                rowCol["ColumnName"] = "Schalung";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // Dämmungstyp differs from Perimeterdämmungstyp and GiebelgurtRinggurtDämmungTyp
                // in its prefix, and in case from Perimeterdämmungstyp. Each keeps its own row and
                // position.
                rowCol["ColumnName"] = "Dämmungstyp";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                rowCol["ColumnName"] = "DampfbremseTyp";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                retDs.Tables["Col"].Rows.Add(rowCol);
            }
            {
                var rowCol = retDs.Tables["Col"].NewRow();
                // This is the last column block, so WDVSTyp is the final name before " from
                // tblBimBauTeW " in the generated select.
                rowCol["ColumnName"] = "WDVSTyp";
                rowCol["ColumnType"] = "VARCHAR";
                rowCol["Tables_ID"] = row["ID_Tables"];
                rowCol["ColumnLength"] = 50;
                rowCol["isNullable"] = "True";
                rowCol["DefaultValue"] = "(NULL)";
                // Adding this row completes the definition. A new column block appended after it
                // would appear at the end of the select list.
                retDs.Tables["Col"].Rows.Add(rowCol);
            }


            //-------------------------------

            return retDs;
        }




    }




}
