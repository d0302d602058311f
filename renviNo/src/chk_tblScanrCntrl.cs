/*
 * Describes the table tblScanrCntrl in memory and builds SELECT text from that description.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row and five Col rows, and adds no
 * Ref rows, so no foreign keys are recorded. Both query methods call fktGetTableDef again on every
 * use and read only the ColumnName of each Col row, in row order. The order in which Col rows are
 * added is therefore the column order of the SELECT.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblScanrCntrl
    {
        public static String fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String eeSql = "";
            DataSet eeTableDef = new DataSet();

            eeTableDef = fktGetTableDef();
            // "*" survives only when the definition has no Col table; otherwise the list is
            // rebuilt from the Col rows.
            List<String> eeListColumnsSelect = new List<string>() { "*" };
            if (eeTableDef.Tables.Contains("Col"))
            {
                eeListColumnsSelect = new List<string>();
                for (int i = 0; i < eeTableDef.Tables["Col"].Rows.Count; i++)
                {
                    String colName = eeTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name already in the list is skipped, so each column is selected once;
                    // List.Contains compares case-sensitively, so names differing only in case
                    // would both stay.
                    if (!eeListColumnsSelect.Contains(colName)) { eeListColumnsSelect.Add(colName); }

                }
            }
            // With the five Col rows below this yields "Select tblScanrCntrl.ID_ScCtl,
            // tblScanrCntrl.Barcode, tblScanrCntrl.Beschreibung, tblScanrCntrl.ID,
            // tblScanrCntrl.rowguid from tblScanrCntrl ", ending in a space and with no where
            // clause.
            eeSql = "Select tblScanrCntrl." + String.Join(", tblScanrCntrl.", eeListColumnsSelect);
            eeSql = eeSql ?? "";
            eeSql += " from tblScanrCntrl ";
            eeSql = eeSql ?? "";

            return eeSql;
        }
        /// <summary>
        /// Produces the same text as fktGetSqlQuery, by identical steps.
        /// </summary>
        public static String fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String eeSql = "";
            DataSet eeTableDef = new DataSet();

            eeTableDef = fktGetTableDef();
            List<String> eeListColumnsSelect = new List<string>() { "*" };
            if (eeTableDef.Tables.Contains("Col"))
            {
                eeListColumnsSelect = new List<string>();
                for (int i = 0; i < eeTableDef.Tables["Col"].Rows.Count; i++)
                {
                    String colName = eeTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!eeListColumnsSelect.Contains(colName)) { eeListColumnsSelect.Add(colName); }

                }
            }
            eeSql = "Select tblScanrCntrl." + String.Join(", tblScanrCntrl.", eeListColumnsSelect);
            eeSql = eeSql ?? "";
            eeSql += " from tblScanrCntrl ";
            eeSql = eeSql ?? "";

            return eeSql;
        }

        /// <summary>
        /// Holds one empty string rather than no entries, while fktGetTableDef adds no Ref rows for
        /// this table; code counting this list sees one entry.
        /// </summary>
        public static List<String> eeListReferenceTables = new List<String>() { "" };
        public static String eeAufGwPlaceholder         = "@AufGwID";
        public static String eeTableNameUserDescription = null;
        public static String eeColumnDefinition = null;

        public static DataSet fktGetTableDef()
        {
            // The Tab and Col tables must exist in zClassDsEmptyTableDef; if one were missing,
            // Tables[name] would return null and NewRow would throw.
            DataSet eeDs = new zClassDsEmptyTableDef();

            DataRow eeNewRow = eeDs.Tables["Tab"].NewRow();
            eeNewRow["TableName"] = "tblScanrCntrl";
            // The Tab row is added before its ID_Tables is read below, so every Col row copies the
            // value that row holds once it is in the table.
            eeDs.Tables["Tab"].Rows.Add(eeNewRow);

            DataRow eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "ID_ScCtl";
            // Only the key column gets isPK, a PK name and an auto-increment that starts at
            // 190000000 and steps by 1. The flags are written as the text "True" and "False".
            eeNewRow2["isPK"] = "True";
            eeNewRow2["PKname"] = "PK_tblScanrCntrl";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            eeNewRow2["isNullable"] = "False";
            eeNewRow2["AutoIncStart"] = 190000000;
            eeNewRow2["AutoInc"] = 1;
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Barcode";
            eeNewRow2["ColumnType"] = "VARCHAR";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 50;
            eeNewRow2["isNullable"] = "False";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Beschreibung";
            eeNewRow2["ColumnType"] = "VARCHAR";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 500;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "ID";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            eeNewRow2["isNullable"] = "False";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "rowguid";
            eeNewRow2["ColumnType"] = "UNIQUEIDENTIFIER";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            // Only the INT and VARCHAR columns in this definition carry a nonzero length.
            eeNewRow2["ColumnLength"] = 0;
            eeNewRow2["isNullable"] = "False";
            // The default is stored as SQL Server expression text, newsequentialid() with its
            // surrounding parentheses.
            eeNewRow2["DefaultValue"] = "(newsequentialid())";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            return eeDs;
        }
    }
}
