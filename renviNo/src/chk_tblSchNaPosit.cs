/*
 * Describes the table tblSchNaPosit in memory, with twelve columns and five foreign keys, and
 * builds SELECT text over them. Unlike the sibling descriptions, both query methods here append a
 * filter on AufGw_ID when addAufGwWhere is true, which is the default. The filter uses the
 * eeAufGwPlaceholder field as read at the time of the call. fktGetTableDef adds one Tab row, Col
 * rows in SELECT order, and Ref rows, two of which point to the same table, tblEinTe. The query
 * methods rebuild the definition on every call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace renviNo
{
    public static class chk_tblSchNaPosit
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
            // The column list runs from tblSchNaPosit.ID_SNPos to tblSchNaPosit.Anzeige2, in Col
            // row order.
            eeSql = "Select tblSchNaPosit." + String.Join(", tblSchNaPosit.", eeListColumnsSelect);
            eeSql = eeSql ?? "";
            eeSql += " from tblSchNaPosit ";
            eeSql = eeSql ?? "";
            // With the default true this gives "… from tblSchNaPosit  where AufGw_ID = @AufGwID",
            // with two spaces before where because the from part ends in one. The placeholder
            // stays as text, so a command running this SQL needs a parameter bound to that name.
            // With false, no filter is added and all rows are selected.
            if (addAufGwWhere) { eeSql = eeSql + " where AufGw_ID = " + eeAufGwPlaceholder; }

            return eeSql;
        }
        /// <summary>
        /// Produces the same text as fktGetSqlQuery, including the AufGw_ID filter, by identical
        /// steps.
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
            eeSql = "Select tblSchNaPosit." + String.Join(", tblSchNaPosit.", eeListColumnsSelect);
            eeSql = eeSql ?? "";
            eeSql += " from tblSchNaPosit ";
            eeSql = eeSql ?? "";
            if (addAufGwWhere) { eeSql = eeSql + " where AufGw_ID = " + eeAufGwPlaceholder; }

            return eeSql;
        }


        /// <summary>
        /// Four names for five Ref rows: the two foreign keys on EinTe_ID_1 and EinTe_ID_2 both
        /// point to tblEinTe, which appears once.
        /// </summary>
        public static List<String> eeListReferenceTables = new List<String>() { "tblAuftrGwerk", "tblEinTe", "tblSchNaArten", "tblWkstoPrüfB" };
        /// <summary>
        /// Read by both query methods each time they run, so assigning a new value here changes the
        /// filter text of every later query from this class.
        /// </summary>
        public static String eeAufGwPlaceholder         = "@AufGwID";
        public static String eeTableNameUserDescription = null;
        public static String eeColumnDefinition         = null;

        public static DataSet fktGetTableDef()
        {
            DataSet eeDs = new zClassDsEmptyTableDef();

            DataRow eeNewRow = eeDs.Tables["Tab"].NewRow();
            eeNewRow["TableName"] = "tblSchNaPosit";
            // The Tab row is added before its ID_Tables is read, so every Col and Ref row copies
            // the value that row holds once it is in the table.
            eeDs.Tables["Tab"].Rows.Add(eeNewRow);

            DataRow eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "ID_SNPos";
            eeNewRow2["isPK"] = "True";
            eeNewRow2["PKname"] = "PK_tblSchNaPosit";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            eeNewRow2["isNullable"] = "False";
            // Key column with an auto-increment starting at 72000000 and stepping by 1. The flags
            // are stored as the text "True" and "False".
            eeNewRow2["AutoIncStart"] = 72000000;
            eeNewRow2["AutoInc"] = 1;
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "AufGw_ID";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            // Apart from the key, this is the only column marked not nullable. It is also the
            // column the where clause above filters on, and the first Ref row ties it to
            // tblAuftrGwerk.ID_AufGw.
            eeNewRow2["isNullable"] = "False";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "EinTe_ID_1";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            eeNewRow2["isNullable"] = "True";
            // EinTe_ID_1 and EinTe_ID_2 are separate nullable links to tblEinTe.ID_EinTe, each
            // with its own Ref row below.
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "EinTe_ID_2";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Bezeichnung";
            eeNewRow2["ColumnType"] = "VARCHAR";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 50;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Anzahl";
            eeNewRow2["ColumnType"] = "SMALLINT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            // SMALLINT gets length 0; only INT and VARCHAR columns here carry a nonzero length.
            eeNewRow2["ColumnLength"] = 0;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "SNArt_ID";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            // The name contains ü and is copied unbracketed into the SELECT text. A Ref row ties
            // it to tblWkstoPrüfB.ID_PrüfB.
            eeNewRow2["ColumnName"] = "PrüfB_ID";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "EinTe1_Bezeichnung";
            eeNewRow2["ColumnType"] = "VARCHAR";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            // Plain VARCHAR(100) text. No Ref row mentions EinTe1_Bezeichnung or
            // EinTe2_Bezeichnung.
            eeNewRow2["ColumnLength"] = 100;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "EinTe2_Bezeichnung";
            eeNewRow2["ColumnType"] = "VARCHAR";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 100;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Anzeige1";
            eeNewRow2["ColumnType"] = "VARCHAR";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 50;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Anzeige2";
            eeNewRow2["ColumnType"] = "VARCHAR";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 50;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            DataRow eeNewRowRef;

            eeNewRowRef = eeDs.Tables["Ref"].NewRow();
            eeNewRowRef["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRowRef["ConstraintName"] = "FK_tblSchNaPosit_tblAuftrGwerk";
            eeNewRowRef["ColumnName"] = "AufGw_ID";
            eeNewRowRef["RefTableName"] = "tblAuftrGwerk";
            eeNewRowRef["RefColumnName"] = "ID_AufGw";
            eeDs.Tables["Ref"].Rows.Add(eeNewRowRef);

            eeNewRowRef = eeDs.Tables["Ref"].NewRow();
            eeNewRowRef["Tables_ID"] = eeNewRow["ID_Tables"];
            // The unsuffixed constraint FK_tblSchNaPosit_tblEinTe covers EinTe_ID_2, while
            // FK_tblSchNaPosit_tblEinTe1 below covers EinTe_ID_1, so the suffix does not follow
            // the column number.
            eeNewRowRef["ConstraintName"] = "FK_tblSchNaPosit_tblEinTe";
            eeNewRowRef["ColumnName"] = "EinTe_ID_2";
            eeNewRowRef["RefTableName"] = "tblEinTe";
            eeNewRowRef["RefColumnName"] = "ID_EinTe";
            eeDs.Tables["Ref"].Rows.Add(eeNewRowRef);

            eeNewRowRef = eeDs.Tables["Ref"].NewRow();
            eeNewRowRef["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRowRef["ConstraintName"] = "FK_tblSchNaPosit_tblEinTe1";
            eeNewRowRef["ColumnName"] = "EinTe_ID_1";
            eeNewRowRef["RefTableName"] = "tblEinTe";
            eeNewRowRef["RefColumnName"] = "ID_EinTe";
            eeDs.Tables["Ref"].Rows.Add(eeNewRowRef);

            eeNewRowRef = eeDs.Tables["Ref"].NewRow();
            eeNewRowRef["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRowRef["ConstraintName"] = "FK_tblSchNaPosit_tblSchNaArten";
            eeNewRowRef["ColumnName"] = "SNArt_ID";
            eeNewRowRef["RefTableName"] = "tblSchNaArten";
            // Points SNArt_ID at the key of tblSchNaArten, which has its own description in
            // chk_tblSchNaArten.
            eeNewRowRef["RefColumnName"] = "ID_SNArt";
            eeDs.Tables["Ref"].Rows.Add(eeNewRowRef);

            eeNewRowRef = eeDs.Tables["Ref"].NewRow();
            eeNewRowRef["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRowRef["ConstraintName"] = "FK_tblSchNaPosit_tblWkstoPrüfB";
            eeNewRowRef["ColumnName"] = "PrüfB_ID";
            eeNewRowRef["RefTableName"] = "tblWkstoPrüfB";
            // The last of the five Ref rows; every link column except none is covered: AufGw_ID,
            // EinTe_ID_1, EinTe_ID_2, SNArt_ID and PrüfB_ID.
            eeNewRowRef["RefColumnName"] = "ID_PrüfB";
            eeDs.Tables["Ref"].Rows.Add(eeNewRowRef);


            return eeDs;
        }
    }
}
