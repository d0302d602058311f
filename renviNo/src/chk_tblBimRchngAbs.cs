/*
 * Describes the tblBimRchngAbs table as a schema DataSet and builds SQL select text from that
 * description. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, a Col row per
 * column and a Ref row per foreign key. Both query builders call fktGetTableDef on every use and
 * read the ColumnName values back to form the select list. The text joins tblBimRchng and
 * tblLstVzPLAbs. It can end with a filter on the eeAufGwPlaceholder parameter name, which the
 * caller then has to bind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using renviNo;

namespace renviNo
{
    public static class chk_tblBimRchngAbs
    {
        // **************** used by GetSqlQuery **************************
        public static List<string> eeListReferenceTables = new List<string>() { "tblBimRchng" };
        /// <summary>
        /// Appended verbatim to the where clause, so the SQL carries a parameter name rather than a
        /// value. This is a public static field, so changing it changes the filter of every later
        /// query from this class.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


        // ********************** function GetSqlQuery **********************
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The select list is derived from the column definitions, so a column added in
            // fktGetTableDef is selected without editing this method.
            string retWert = "";
            System.Data.DataSet dstDef = fktGetTableDef();
            // The select falls back to tblBimRchngAbs.* only if the definition has no Col table;
            // otherwise the list is rebuilt from the Col rows.
            List<string> selectedColumn = new List<string>() { "*" };
            if (dstDef.Tables.Contains("Col"))
            {
                selectedColumn = new List<string>();
                for (int i = 0; i < dstDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dstDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips a name that is already collected, so a repeated column definition
                    // cannot put the same column into the select twice.
                    if (!selectedColumn.Contains(colName))
                    {
                        selectedColumn.Add(colName);
                    }
                }
            }
            // Prefixes every name with the table, because the joined tables are in scope too. For
            // example, columns ID_tblBimRchngAbs and tblBimRchng_ID give "Select
            // tblBimRchngAbs.ID_tblBimRchngAbs, tblBimRchngAbs.tblBimRchng_ID".
            retWert = "Select tblBimRchngAbs." + string.Join(", tblBimRchngAbs.",
                selectedColumn);
            // Exposes LvPLv_ID under two aliases and adds isLvAbs. isLvAbs is 1 when the row's own
            // LvPAb_ID is set and 0 when it is null, whether or not the left join found a match.
            retWert += ",tblLstVzPLAbs.LvPLv_ID as ZuAbLv_ID, tblLstVzPLAbs.LvPLv_ID as LvPLv_ID, case when (LvPAb_ID is not null) then 1 else 0 end as isLvAbs ";
            retWert += " from tblBimRchngAbs ";
            // This is an inner join, so a row whose tblBimRchng_ID has no matching tblBimRchng row
            // is dropped.
            retWert += " join tblBimRchng on ID_tblBimRchng =tblBimRchng_ID ";
            // The left join keeps rows with no matching tblLstVzPLAbs entry; their two LvPLv_ID
            // aliases come back null.
            retWert += " left join tblLstVzPLAbs on ID_LvPAb = LvPAb_ID ";



            // AufGw_ID is not among this table's defined columns, so the filter resolves to a
            // column of a joined table.
            if (addAufGwWhere)  retWert = retWert + " where AufGw_ID = " + chk_tblBimRchngAbs.eeAufGwPlaceholder;

            return retWert;
        }

        // ********************** function GetAlternateSqlQuery **********************
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string retWert = "";
            // Uses the same column list and joins as fktGetSqlQuery but adds only the ZuAbLv_ID
            // alias. Consumers of this text get neither the LvPLv_ID alias nor isLvAbs.
            System.Data.DataSet dstDef = fktGetTableDef();
            List<string> selectedColumn = new List<string>() { "*" };
            if (dstDef.Tables.Contains("Col"))
            {
                selectedColumn = new List<string>();
                for (int i = 0; i < dstDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dstDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!selectedColumn.Contains(colName))
                    {
                        selectedColumn.Add(colName);
                    }
                }
            }
            retWert = "Select tblBimRchngAbs." + string.Join(", tblBimRchngAbs.",
                selectedColumn);
            retWert += ", tblLstVzPLAbs.LvPLv_ID as ZuAbLv_ID ";
            retWert += " from tblBimRchngAbs ";
            retWert += " join tblBimRchng on ID_tblBimRchng =tblBimRchng_ID ";
            retWert += " left join tblLstVzPLAbs on ID_LvPAb = LvPAb_ID ";

            if (addAufGwWhere)  retWert = retWert + " where AufGw_ID = " + chk_tblBimRchngAbs.eeAufGwPlaceholder;

            return retWert;
        }

        // ********************** function fktGetTableDef **********************
        public static System.Data.DataSet fktGetTableDef()
        {
            // A new DataSet is built on each call, so one caller's changes to the returned
            // definition do not reach another caller.
            System.Data.DataSet dstDef = new zClassDsEmptyTableDef();

            // table name
            System.Data.DataRow tabRow = dstDef.Tables["Tab"].NewRow();
            tabRow["TableName"] = "tblBimRchngAbs";
            // The table row is added first. Every column and reference row copies its ID_Tables
            // value into Tables_ID to tie itself to this table.
            dstDef.Tables["Tab"].Rows.Add(tabRow);

            // columns
            AppendPrimaryKeyDef(dstDef, tabRow, "ID_tblBimRchngAbs", "TRUE", "PK_tblBimRchngAbs", "INT", 10, "FALSE", 942000000, 1);
            AppendColumnDef(dstDef, tabRow, "tblBimRchng_ID", "INT", 10, "FALSE");
            AppendColumnDef(dstDef, tabRow, "Bezeichnung", "VARCHAR", -1, "TRUE");
            AppendColumnDef(dstDef, tabRow, "WertNetto", "FLOAT", 0, "FALSE");
            AppendColumnDef(dstDef, tabRow, "ProzentWert", "FLOAT", 0, "TRUE");
            // istAufschlag is the only column here given a DefaultValue; the text ((0)) is stored
            // unchanged.
            AppendColumnDef(dstDef, tabRow, "istAufschlag", "BIT", 0, "False", "((0))");
            AppendColumnDef(dstDef, tabRow, "LvPAb_ID", "INT", 10, "true");

            // referenced tables
            AppendRefTabDef(dstDef, tabRow, "FK_tblBimRchng_tblBimRchngAbs", "tblBimRchng_ID", "tblBimRchng", "ID_tblBimRchng");
            // Each Ref row maps a local column to a target table and column. For example, LvPAb_ID
            // maps to tblLstVzPLAbs.ID_LvPAb, the same pair that the left join in the queries
            // uses.
            AppendRefTabDef(dstDef, tabRow, "FK_tblBimRchng_tblLstVzPLAbs", "LvPAb_ID", "tblLstVzPLAbs", "ID_LvPAb");

            return dstDef;
        }

        // ********************** function NewColumnRow **********************
        private static System.Data.DataRow NewColumnRow(System.Data.DataSet dstDef, System.Data.DataRow tabRow, string columnName, string columnType, int columnLength, string isNullable)
        {
            // Sets only the fields shared by key and ordinary columns and returns the row
            // unattached. The caller adds its extra fields and then inserts it into Col.
            System.Data.DataRow colRow = dstDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = columnName;
            colRow["ColumnType"] = columnType;
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = columnLength;
            colRow["isNullable"] = isNullable;
            return colRow;
        }

        // ********************** function AppendPrimaryKeyDef **********************
        private static void AppendPrimaryKeyDef(System.Data.DataSet dstDef, System.Data.DataRow tabRow, string columnName, string isPK, string pkName, string columnType, int columnLength, string isNullable, int autoIncStart, int autoInc)
        {
            System.Data.DataRow colRow = NewColumnRow(dstDef, tabRow, columnName, columnType, columnLength, isNullable);
            colRow["isPK"] = isPK;
            colRow["PKname"] = pkName;
            colRow["AutoIncStart"] = autoIncStart;
            colRow["AutoInc"] = autoInc;
            dstDef.Tables["Col"].Rows.Add(colRow);
        }

        // ********************** function AppendColumnDef **********************
        private static void AppendColumnDef(System.Data.DataSet dstDef, System.Data.DataRow tabRow, string columnName, string columnType, int columnLength, string isNullable, string defaultValue = null)
        {
            System.Data.DataRow colRow = NewColumnRow(dstDef, tabRow, columnName, columnType, columnLength, isNullable);
            // When no default text is passed, DefaultValue keeps whatever default the Col table
            // gives new rows.
            if (defaultValue != null)
            {
                colRow["DefaultValue"] = defaultValue;
            }
            dstDef.Tables["Col"].Rows.Add(colRow);
        }

        // ********************** function AppendRefTabDef **********************
        private static void AppendRefTabDef(System.Data.DataSet dstDef, System.Data.DataRow tabRow, string constraintName, string columnName, string refTableName, string refColumnName)
        {
            System.Data.DataRow refRow = dstDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tabRow["ID_Tables"];
            refRow["ConstraintName"] = constraintName;
            refRow["ColumnName"] = columnName;
            refRow["RefTableName"] = refTableName;
            refRow["RefColumnName"] = refColumnName;
            dstDef.Tables["Ref"].Rows.Add(refRow);
        }
    }
}
