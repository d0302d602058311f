/*
 * Describes tblBimRechnungen as a schema DataSet and builds a select over that table's own
 * columns. fktGetTableDef returns a new definition on each call, holding the table row, its column
 * rows and foreign-key rows to tblAuftrGwerk and tblFirma. Both query builders read the column
 * names back from that definition to form the select list. The resulting text has no join and no
 * where clause.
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
    public static class chk_tblBimRechnungen
    {
        // **************** used by GetSqlQuery **************************
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblFirma" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


        // ********************** function GetSqlQuery **********************
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string retWert = "";
            // The select list comes from the Col rows, with one entry per distinct ColumnName,
            // each prefixed with tblBimRechnungen.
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
            // With the columns defined below, the text starts "Select
            // tblBimRechnungen.ID_BimRechnungen, tblBimRechnungen.Firma_ID,
            // tblBimRechnungen.Nummer" and continues in definition order.
            retWert = "Select tblBimRechnungen." + string.Join(", tblBimRechnungen.",
                selectedColumn); //#################################################### einzelne Angabe von gewünschten Feldern aus Tabelle
            retWert = retWert ?? "";

            // No where clause is appended, whatever addAufGwWhere is. AufGw_ID is a column of this
            // table itself, so a caller that needs that filter has to append it.
            retWert += " from tblBimRechnungen ";
            retWert = retWert ?? "";
     
            return retWert;
        }

        // ********************** function GetAlternateSqlQuery **********************
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string retWert = "";
            // Builds the same text as fktGetSqlQuery from the same definition.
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
            retWert = "Select tblBimRechnungen." + string.Join(", tblBimRechnungen.",
                selectedColumn); //#################################################### einzelne Angabe von gewünschten Feldern aus Tabelle
            retWert = retWert ?? "";

            retWert += " from tblBimRechnungen ";
            retWert = retWert ?? "";
       
            return retWert;
        }

        // ********************** function fktGetTableDef **********************
        public static System.Data.DataSet fktGetTableDef()
        {
            // Each call returns its own DataSet, so changes to one result do not reach the next
            // caller.
            System.Data.DataSet dstDef = new zClassDsEmptyTableDef();

            // table name
            System.Data.DataRow tabRow = dstDef.Tables["Tab"].NewRow();
            tabRow["TableName"] = "tblBimRechnungen";
            dstDef.Tables["Tab"].Rows.Add(tabRow);

            // columns
            AppendPrimaryKeyDef(dstDef, tabRow, "ID_BimRechnungen", "True", "PK_tblBimRechnungen", "INT", 10, "False", 915000000, 1);
            AppendColumnDef(dstDef, tabRow, "Firma_ID", "INT", 10, "False");
            AppendColumnDef(dstDef, tabRow, "Nummer", "VARCHAR", 100, "False");
            AppendColumnDef(dstDef, tabRow, "Datum", "DATETIME", 0, "True");
            AppendColumnDef(dstDef, tabRow, "Bemerkung", "VARCHAR", 500, "True");
            AppendColumnDef(dstDef, tabRow, "AufGw_ID", "INT", 10, "False");
            // Fertig is the only column with a DefaultValue, stored as the text ((0)).
            AppendColumnDef(dstDef, tabRow, "Fertig", "BIT", 0, "False", "((0))");

            // referenced tables
            AppendRefTabDef(dstDef, tabRow, "FK_tblBimRechnungen_tblAuftrGwerk", "AufGw_ID", "tblAuftrGwerk", "ID_AufGw");
            AppendRefTabDef(dstDef, tabRow, "FK_tblBimRechnungen_tblFirma", "Firma_ID", "tblFirma", "ID_Firma");

            return dstDef;
        }

        // ********************** function NewColumnRow **********************
        private static System.Data.DataRow NewColumnRow(System.Data.DataSet dstDef, System.Data.DataRow tabRow, string columnName, string columnType, int columnLength, string isNullable)
        {
            // Sets name, type, length, nullability and the Tables_ID link to the table row, then
            // returns the row without adding it.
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
            // The key flag, constraint name and auto-increment values are written only on this
            // row.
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
            // Skipping the assignment for a null default leaves DefaultValue at the Col table's
            // own default.
            if (defaultValue != null)
            {
                colRow["DefaultValue"] = defaultValue;
            }
            dstDef.Tables["Col"].Rows.Add(colRow);
        }

        // ********************** function AppendRefTabDef **********************
        private static void AppendRefTabDef(System.Data.DataSet dstDef, System.Data.DataRow tabRow, string constraintName, string columnName, string refTableName, string refColumnName)
        {
            // Each Ref row is tied to the table row through Tables_ID, just like the column rows.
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
