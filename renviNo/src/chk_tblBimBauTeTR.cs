/*
 * Describes the table tblBimBauTeTR as an in-memory DataSet and turns that description into a
 * SELECT statement. fktGetTableDef builds the description: one row in the "Tab" table naming the
 * table, and one row per column in the "Col" table with type, length, nullability and key
 * settings. fktGetSqlQuery and fktGetAlternateSqlQuery each call fktGetTableDef afresh. They read
 * the column names from "Col" in the order they were added and join them into a select list in
 * which each name is prefixed with the table name.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblBimBauTeTR
    {

        /// <summary>
        /// Public, static and mutable, so this one list instance is shared by all code in the
        /// process; it starts with a single entry, an empty string.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>()
        {
			""
        };
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Both start as null; code reading them must handle null until something assigns a value.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Builds the SELECT text for tblBimBauTeTR from the column list of fktGetTableDef; the
        /// result has no WHERE clause and ends with a space after the table name. With the shown
        /// definition it returns "Select tblBimBauTeTR.ID_tblBimBauTeTR,
        /// tblBimBauTeTR.TRITTSTUFEMATERIAL, … , tblBimBauTeTR.GeländerinnenTyp from tblBimBauTeTR
        /// ".
        /// </summary>
        public static string fktGetSqlQuery(
              bool addAufGwWhere = true
            , sqlQueryParameter param = null)
        {
            string sqlquery = "";
            // default definition of columns to be used from the table tblBimBauTeTR
            DataSet dataSetOfTableTblBimBauTeTR = fktGetTableDef();
            // Fallback list: if the DataSet has no "Col" table, the join below yields "Select
            // tblBimBauTeTR.*", selecting every column.
            List<string> columnListAll = new List<string>() {
                    "*"   // * instead of the column names means "ALL"
            };
            // check if a definition is given and if so use it
            if (dataSetOfTableTblBimBauTeTR.Tables.Contains("Col")) //If a proper table definition is found in dataset
            {
                // The wildcard is dropped so that only the defined names appear in the select
                // list.
                columnListAll = new List<string>();
                // Walks the column rows in insertion order, so the select list follows the order
                // in which fktGetTableDef adds them, starting with the key column.
                for (int i = 0; i < dataSetOfTableTblBimBauTeTR.Tables["Col"].Rows.Count; ++i)
                {
                    // ToString on a DBNull value gives an empty string, so a row without a
                    // ColumnName would add an empty entry and leave a bare "tblBimBauTeTR." in the
                    // list.
                    string colName = dataSetOfTableTblBimBauTeTR.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated name keeps only its first occurrence. The check is an exact,
                    // case-sensitive string match, so names that differ only in letter case are
                    // both kept. With the 36 distinct names defined below, all 36 are listed.
                    if (!columnListAll.Contains(colName)) columnListAll.Add(colName);
                }
            }


            // string.Join puts the separator only between items, so the first name gets its
            // "tblBimBauTeTR." prefix from the literal. With one column "A" this gives "Select
            // tblBimBauTeTR.A", and with "A" and "B" it gives "Select tblBimBauTeTR.A,
            // tblBimBauTeTR.B". Names go in verbatim, without brackets or quotes.
            sqlquery =
                    "Select tblBimBauTeTR." + string.Join(", tblBimBauTeTR.", columnListAll);

            sqlquery = sqlquery ?? "";

            // The leading space separates the table name from the select list; the trailing one
            // separates it from any text later appended to the returned string.
            sqlquery = sqlquery + " from tblBimBauTeTR ";

            sqlquery = sqlquery ?? "";

            return (sqlquery);
        } // public static string fktGetSqlQuery(
        /// <summary>
        /// Builds exactly the same text as fktGetSqlQuery, through the same steps and with the same
        /// parameters. A change to the column handling in one method must be repeated in the other
        /// if both are to keep returning equal queries.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
              bool addAufGwWhere = true
            , sqlQueryParameter param = null)
        {
            string sqlquery = "";
            // default definition of columns to be used from the table tblBimBauTeTR
            DataSet dataSetOfTableTblBimBauTeTR = fktGetTableDef();
            List<string> columnListAll = new List<string>() {
                    "*"   // * instead of the column names means "ALL"
            };
            // check if a definition is given and if so use it
            if (dataSetOfTableTblBimBauTeTR.Tables.Contains("Col")) //If a proper table definition is found in dataset
            {
                columnListAll = new List<string>();
                for (int i = 0; i < dataSetOfTableTblBimBauTeTR.Tables["Col"].Rows.Count; ++i)
                {
                    string colName = dataSetOfTableTblBimBauTeTR.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnListAll.Contains(colName)) columnListAll.Add(colName);
                }
            }


            sqlquery =
                    "Select tblBimBauTeTR." + string.Join(", tblBimBauTeTR.", columnListAll);

            sqlquery = sqlquery ?? "";

            sqlquery = sqlquery + " from tblBimBauTeTR ";

            sqlquery = sqlquery ?? "";
            return (sqlquery);
        } // public static string fktGetAlternateSqlQuery(

        /// <summary>
        /// Returns a newly built DataSet on every call, so one caller's changes to it do not reach
        /// other callers. Both query builders rely on its "Col" rows carrying a "ColumnName" value.
        /// The flags isPK and isNullable are stored as the text "True" or "False", not as bool
        /// values.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // zClassDsEmptyTableDef must supply the "Tab" and "Col" tables with the columns
            // written below. A missing table makes the Tables[...] lookup return null, and the
            // NewRow call that follows then throws.
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            // The table row is created and added before any column row, so its ID_Tables value is
            // available to copy into each column's Tables_ID.
            DataRow iRow = dsTableDef.Tables["Tab"].NewRow();
            iRow["TableName"] = "tblBimBauTeTR";
            dsTableDef.Tables["Tab"].Rows.Add(iRow);

            DataRow cRow;


            // The first column row is the primary key: INT, length 10, not nullable, with the key
            // name PK_tblBimBauTeTR.
            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "ID_tblBimBauTeTR";
            cRow["isPK"] = "True";
            cRow["PKname"] = "PK_tblBimBauTeTR";
            cRow["ColumnType"] = "INT";
            // Links this column to the table row. Every column row below repeats the same
            // assignment, and any new column must do so too to stay tied to tblBimBauTeTR.
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "False";
            // The start value and step are stored exactly as given; the tblBimBauTeUZ definition
            // gives its key column a different start value.
            cRow["AutoIncStart"] = 911000000;
            cRow["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            // From here every column follows one pattern: VARCHAR, length 50, nullable, with
            // DefaultValue set to the text "(NULL)". The blocks differ only in ColumnName, so a
            // new column can be added by copying one of them and changing the name.
            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "TRITTSTUFEMATERIAL";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            // DefaultValue is the literal string "(NULL)", parentheses included, not a DBNull
            // value.
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "TRITTSTUFEPREISKATEGORIE";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "TrittstufeTyp";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "KonstruktionMaterial";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "KonstruktionLaufbreite";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "KonstruktionLaufdicke";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "AnzTronsolen";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "AnzAustrittstufe";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "Anzgewendelt";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "TrittstufeLaufbreite";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "StellstufeMaterial";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "Sockel";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "TrittstufeBodenfliesenKantenschiene";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "SockelMaterial";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "GeländerinnenMaterial";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "Geländerinnen";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "GeländeraussenMaterial";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "Geländeraussen";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "BewehrungMattenstahl";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "BewehrungMattenstahlTyp";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "BewehrungRundstahl";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "BewehrungRundstahlTyp";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "Bewehrungsgrad";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "UnterseiteBekleidungPutz";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "UnterseiteBekleidungAnstrich";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "UnterseiteBekleidungTapete";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "UnterseiteBekleidungAnstrichTapete";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "SeitenwangeBekleidungPutz";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "SeitenwangeBekleidungAnstrich";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "SeitenwangeBekleidungTapete";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "SeitenwangeBekleidungAnstrTapete";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            // This name and ABRECHNUNGÜBER contain Ü. Like the other names with umlauts, they
            // reach the generated SELECT unchanged.
            cRow["ColumnName"] = "MENGENERMITTLUNGFÜR";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "ABRECHNUNGÜBER";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            // These last two rows are added after the other columns, so they also come last in the
            // select list built by fktGetSqlQuery.
            cRow["ColumnName"] = "GeländeraussenTyp";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "GeländerinnenTyp";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            // The returned set holds one "Tab" row and 36 "Col" rows: the key plus 35 VARCHAR
            // columns.
            return (dsTableDef);
        } // public static DataSet fktGetTableDef ()

    } // public static class chk_tblBimBauTeTR
} // namespace renviNo
