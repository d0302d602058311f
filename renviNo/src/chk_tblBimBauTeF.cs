/*
 * Describes the table tblBimBauTeF in memory and turns that description into SELECT text.
 * fktGetTableDef builds a new DataSet holding one "Tab" row that names the table and one "Col" row
 * per column: an INT key followed by nullable VARCHAR columns of length 50. fktGetSqlQuery and
 * fktGetAlternateSqlQuery each call fktGetTableDef, collect the distinct column names in row order
 * and join them into a table-qualified column list followed by a FROM clause. No database
 * connection is opened here; the result is SQL text only. The public static fields are shared,
 * mutable settings that any caller can overwrite.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Data.SqlClient;

namespace renviNo {
    /// <summary>
    /// Static class with no instance state, so each member below is one process-wide value shared
    /// by every caller.
    /// </summary>
    static public class chk_tblBimBauTeF {
        /// <summary>
        /// The list starts with exactly one element, so its Count is 1 rather than 0, and any loop
        /// over it runs once.
        /// </summary>
        static public List<string> eeListReferenceTables = new List<string> { "" };
        /// <summary>
        /// Text written in the @-prefixed form that SqlClient uses for command parameter names;
        /// since the field is public, static and not readonly, an assignment anywhere changes it
        /// for every later reader.
        /// </summary>
        static public string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Both fields start as null and are only assigned from outside this class, so any reader
        /// must cope with null until then.
        /// </summary>
        static public string eeTableNameUserDescription = null;
        static public string eeColumnDefinition = null;

        /// <summary>
        /// Builds the SELECT text from the column definitions. Example: with Col rows
        /// ID_tblBimBauTeF and Einbruchhemmung, the result is "Select tblBimBauTeF.ID_tblBimBauTeF,
        /// tblBimBauTeF.Einbruchhemmung from tblBimBauTeF ", including the trailing space.
        /// </summary>
        static public string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string SqlString = "";
            // A fresh definition is built on every call, so the column list always matches the
            // hard-coded rows in fktGetTableDef, and each query rebuilds all of those rows.
            DataSet dsT = fktGetTableDef();
            List<string> sFields = new List<string> { "*" };
            // "*" is only the fallback for a DataSet without a Col table. fktGetTableDef writes
            // into Col itself, so whenever it returns, this check passes and the fallback is
            // replaced.
            if (dsT.Tables.Contains("Col")) {
                sFields = new List<string> { };
                // Rows are read in index order, so the SELECT column order is the order in which
                // fktGetTableDef added them; moving a column block there moves that column in the
                // query.
                for (int i = 0; i < dsT.Tables["Col"].Rows.Count; i++) {
                    string strField = dsT.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // List.Contains compares with ordinal, case-sensitive string equality. An
                    // exact repeat is therefore dropped and the first position is kept, but two
                    // names that differ only in case, such as MATERIAL and Material, would both
                    // stay.
                    if (!sFields.Contains(strField)) sFields.Add(strField);
                }
            }

            // string.Join puts the separator only between items, so the prefix written before the
            // first name gives that name its table qualifier. With an empty list, Join returns an
            // empty string and only the prefix remains.
            SqlString = "Select tblBimBauTeF." + string.Join(", tblBimBauTeF.", sFields);
            SqlString = SqlString ?? "";
            // The leading space keeps the table qualifier apart from FROM. The trailing space
            // means text appended directly to the result is still separated from the table name.
            SqlString += " from tblBimBauTeF ";
            SqlString = SqlString ?? "";

            return SqlString;
        }




        /// <summary>
        /// Repeats the steps of fktGetSqlQuery line for line and returns the same text for the same
        /// definitions, so a change meant for both queries has to be made in both bodies.
        /// </summary>
        static public string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string SqlString = "";
            DataSet dsT = fktGetTableDef();
            List<string> sFields = new List<string> { "*" };
            if (dsT.Tables.Contains("Col")) {
                sFields = new List<string> { };
                for (int i = 0; i < dsT.Tables["Col"].Rows.Count; i++) {
                    string strField = dsT.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!sFields.Contains(strField)) sFields.Add(strField);
                }
            }

            // As in fktGetSqlQuery, each collected name is qualified with the table name, and the
            // order of the names follows the Col rows.
            SqlString = "Select tblBimBauTeF." + string.Join(", tblBimBauTeF.", sFields);
            SqlString = SqlString ?? "";
            SqlString += " from tblBimBauTeF ";
            SqlString = SqlString ?? "";

            return SqlString;
        }




        /// <summary>
        /// Builds the full in-memory description: first the single Tab row, then one Col row per
        /// column. The zClassDsEmptyTableDef instance must supply Tab and Col tables with every
        /// column written below. A missing table name makes the indexer return null, so NewRow
        /// throws, and an unknown column name makes the row setter throw.
        /// </summary>
        static public DataSet fktGetTableDef() {
            DataSet oEmptyTables = new zClassDsEmptyTableDef();



            // add Table entry into List
            DataRow drT = oEmptyTables.Tables["Tab"].NewRow();
            // The Tab row is added before any Col row is created and only TableName is set here;
            // its other fields keep whatever NewRow gave them, including the ID_Tables value the
            // Col rows copy below.
            drT["TableName"] = "tblBimBauTeF";
            oEmptyTables.Tables["Tab"].Rows.Add(drT);

            // add Column entries into List
            DataRow drC;
            // Key column. isPK and isNullable are assigned the strings "True" and "False" rather
            // than bool values, and PKname is the only place a constraint name is given.
            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "ID_tblBimBauTeF";
            drC["isPK"] = "True";
            drC["PKname"] = "PK_tblBimBauTeF";
            drC["ColumnType"] = "INT";
            // Tables_ID takes the Tab row's ID_Tables value, linking this column row to the table
            // row; every block below does the same, so all Col rows carry one shared value.
            drC["Tables_ID"] = drT["ID_Tables"];
            // A length of 10 is recorded for the INT key, while every VARCHAR column below records
            // 50.
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "False";
            // AutoIncStart and AutoInc are set only on this key row and stored as numbers:
            // 905000000 and 1.
            drC["AutoIncStart"] = 905000000;
            drC["AutoInc"] = 1;
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            // From here every block follows one pattern: VARCHAR, length 50, isNullable "True" and
            // DefaultValue "(NULL)", with isPK, PKname and the AutoInc fields not set. Adding a
            // column means copying a whole block; leaving out its Rows.Add call drops it from both
            // the definition and the SELECT list.
            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Einbruchhemmung";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            // DefaultValue holds the literal text "(NULL)" with parentheses, not DBNull.Value, so
            // code that reads it gets that string back.
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Sicherheitsglas";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "UwWert";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            // Names containing ü, ä or other non-ASCII letters go into the SELECT text exactly as
            // written here, without brackets or quotes.
            drC["ColumnName"] = "AnzDrehtüren";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Fensterolivedavonabschliessbar";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "FensteroliveTyp";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Ornamentverglasung";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Schallschutzverglasung";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "AnzDrehkippflügel";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            // MATERIAL and ANZHAUPTFLÜGEL are all capitals unlike their neighbours; because
            // duplicate removal is case-sensitive, only an exact match with another name would
            // remove one of them.
            drC["ColumnName"] = "MATERIAL";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "AnzFestverglasungen";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "AnzKämpfer";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "ANZHAUPTFLÜGEL";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "AnzHebeschiebetür";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            // PosNr has the same VARCHAR(50) nullable definition as the counting columns around
            // it, so nothing in this definition marks it apart from them.
            drC["ColumnName"] = "PosNr";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Eckausbildung";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            // The four Rahmenverbreiterung columns differ only in their suffix, so all four names
            // are distinct and all four appear in the query.
            drC["ColumnName"] = "Rahmenverbreiterungoben";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Rahmenverbreiterungunten";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Rahmenverbreiterunglinks";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Rahmenverbreiterungrechts";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Sprossen";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "SprossenAnzGlasfelder";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Zuluftelement";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Wetterschutzschiene";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Fensterbankaussen";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "FensterbankaussenNiederhalter";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            // The Fensterolive columns are not next to each other in this definition, so they are
            // not adjacent in the SELECT list either, since the query follows this row order.
            drC["ColumnName"] = "FensterolivePreiskategorie";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "AnzDrehflügel";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "AnzKippflügel";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "AnzDrehkipptüren";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "AnzPSKTür";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "ZulageSchrägausbildung";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "FensteroliveAnzahl";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Fenstersimsinnen";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "SchwelleAbdichtung";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "SicherheitsglasAnteil";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "Sturz";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "AnzReedkontakte";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            drC["ColumnName"] = "AnzRiegelkontakte";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);

            drC = oEmptyTables.Tables["Col"].NewRow();
            // Last Col row, so this name ends the SELECT column list directly before " from
            // tblBimBauTeF ".
            drC["ColumnName"] = "Mengenermittlungfür";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "(NULL)";
            oEmptyTables.Tables["Col"].Rows.Add(drC);



            // Returns the DataSet with all rows added. A new instance is made on each call, so
            // changes a caller makes to it never reach other callers or later calls.
            return oEmptyTables;
        }




    }

}
