/*
 * Describes the table tblSchNaTypen in memory, with a key column and a required text column, and
 * builds a plain SELECT over both. fktGetTableDef adds the Tab row and two Col rows and no Ref
 * rows, while tblSchNaArten points here through its SNTyp_ID column. The two query methods rebuild
 * the definition on each call and return the same text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblSchNaTypen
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
                    if (!eeListColumnsSelect.Contains(colName)) { eeListColumnsSelect.Add(colName); }

                }
            }
            // This gives "Select tblSchNaTypen.ID_SNTyp, tblSchNaTypen.Bezeichnung from
            // tblSchNaTypen ", with no where clause.
            eeSql = "Select tblSchNaTypen." + String.Join(", tblSchNaTypen.", eeListColumnsSelect);
            eeSql = eeSql ?? "";
            eeSql += " from tblSchNaTypen ";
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
            eeSql = "Select tblSchNaTypen." + String.Join(", tblSchNaTypen.", eeListColumnsSelect);
            eeSql = eeSql ?? "";
            eeSql += " from tblSchNaTypen ";
            eeSql = eeSql ?? "";

            return eeSql;
        }

        /// <summary>
        /// Holds one empty string rather than no entries, while fktGetTableDef adds no Ref rows;
        /// code counting this list sees one entry.
        /// </summary>
        public static List<String> eeListReferenceTables = new List<String>() { "" };
        public static String eeAufGwPlaceholder         = "@AufGwID";
        public static String eeTableNameUserDescription = null;
        public static String eeColumnDefinition = null;

        public static DataSet fktGetTableDef()
        {
            DataSet eeDs = new zClassDsEmptyTableDef();

            DataRow eeNewRow = eeDs.Tables["Tab"].NewRow();
            eeNewRow["TableName"] = "tblSchNaTypen";
            // The Tab row is added before its ID_Tables is read, so the Col rows copy the value
            // that row holds once it is in the table.
            eeDs.Tables["Tab"].Rows.Add(eeNewRow);

            DataRow eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "ID_SNTyp";
            eeNewRow2["isPK"] = "True";
            eeNewRow2["PKname"] = "PK_tblSchNaTypen";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            eeNewRow2["isNullable"] = "False";
            // Key column with an auto-increment starting at 49000000 and stepping by 1.
            eeNewRow2["AutoIncStart"] = 49000000;
            eeNewRow2["AutoInc"] = 1;
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Bezeichnung";
            eeNewRow2["ColumnType"] = "VARCHAR";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 100;
            // Unlike most descriptive columns in the sibling tables, Bezeichnung here is marked
            // not nullable.
            eeNewRow2["isNullable"] = "False";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            return eeDs;
        }
    }
}
