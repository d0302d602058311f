/*
 * Describes the table tblSchNaArten in memory, with five columns and one foreign key to
 * tblSchNaTypen, and builds SELECT text over those columns. fktGetTableDef adds the Tab row, the
 * Col rows in SELECT order, and one Ref row. The two query methods call fktGetTableDef on every
 * use and join the ColumnName values into a plain SELECT with no where clause. tblSchNaTypen, the
 * referenced table, has its own description in chk_tblSchNaTypen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace renviNo
{
    public static class chk_tblSchNaArten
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
                    // Repeated names are skipped by a case-sensitive check, so each column is
                    // selected once.
                    if (!eeListColumnsSelect.Contains(colName)) { eeListColumnsSelect.Add(colName); }

                }
            }
            // This gives "Select tblSchNaArten.ID_SNArt, tblSchNaArten.SNTyp_ID,
            // tblSchNaArten.Nahtdicke, tblSchNaArten.Schweisslänge, tblSchNaArten.Unterbrlänge
            // from tblSchNaArten ". Names are copied unbracketed, including the ones containing ä.
            eeSql = "Select tblSchNaArten." + String.Join(", tblSchNaArten.", eeListColumnsSelect);
            eeSql = eeSql ?? "";
            eeSql += " from tblSchNaArten ";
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
            eeSql = "Select tblSchNaArten." + String.Join(", tblSchNaArten.", eeListColumnsSelect);
            eeSql = eeSql ?? "";
            eeSql += " from tblSchNaArten ";
            eeSql = eeSql ?? "";

            return eeSql;
        }

        /// <summary>
        /// Names the one table that the single Ref row below points to.
        /// </summary>
        public static List<String> eeListReferenceTables = new List<String>() { "tblSchNaTypen" };
        public static String eeAufGwPlaceholder         = "@AufGwID";
        public static String eeTableNameUserDescription = null;
        public static String eeColumnDefinition         = null;

        public static DataSet fktGetTableDef()
        {
            DataSet eeDs = new zClassDsEmptyTableDef();

            DataRow eeNewRow = eeDs.Tables["Tab"].NewRow();
            eeNewRow["TableName"] = "tblSchNaArten";
            // The Tab row is added before its ID_Tables is read, so the Col and Ref rows copy the
            // value that row holds once it is in the table.
            eeDs.Tables["Tab"].Rows.Add(eeNewRow);

            DataRow eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "ID_SNArt";
            eeNewRow2["isPK"] = "True";
            eeNewRow2["PKname"] = "PK_tblSchNaArten";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            eeNewRow2["isNullable"] = "False";
            // Key column with an auto-increment starting at 48000000 and stepping by 1. Only this
            // column is marked not nullable in this table.
            eeNewRow2["AutoIncStart"] = 48000000;
            eeNewRow2["AutoInc"] = 1;
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "SNTyp_ID";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            // Nullable link that the Ref row below ties to tblSchNaTypen.ID_SNTyp.
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Nahtdicke";
            eeNewRow2["ColumnType"] = "FLOAT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            // FLOAT and SMALLINT columns get length 0; only the INT column here carries a length.
            eeNewRow2["ColumnLength"] = 0;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Schweisslänge";
            eeNewRow2["ColumnType"] = "SMALLINT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 0;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Unterbrlänge";
            eeNewRow2["ColumnType"] = "SMALLINT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 0;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            DataRow eeNewRowRef;

            eeNewRowRef = eeDs.Tables["Ref"].NewRow();
            eeNewRowRef["Tables_ID"] = eeNewRow["ID_Tables"];
            // The constraint name is FK_, then this table, then the referenced table. ColumnName
            // is the local column and RefColumnName the key of tblSchNaTypen.
            eeNewRowRef["ConstraintName"] = "FK_tblSchNaArten_tblSchNaTypen";
            eeNewRowRef["ColumnName"] = "SNTyp_ID";
            eeNewRowRef["RefTableName"] = "tblSchNaTypen";
            eeNewRowRef["RefColumnName"] = "ID_SNTyp";
            eeDs.Tables["Ref"].Rows.Add(eeNewRowRef);


            return eeDs;
        }
    }
}
