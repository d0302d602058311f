/*
 * Describes the table tblSchNa in memory, with eleven columns and four foreign keys, and builds
 * SELECT text over all its columns. fktGetTableDef adds one Tab row, then Col rows in the order
 * the SELECT will list them, then Ref rows. Each Ref row names a local column, the table and
 * column it points to, and a constraint name. Both query methods rebuild the definition on every
 * call, so a Col row added or removed changes the query text with no other edit. The Ref rows do
 * not feed the query; they point at the tables that eeListReferenceTables names by hand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace renviNo
{
    public static class chk_tblSchNa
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
            // This gives "Select tblSchNa.ID_SchNa, tblSchNa.AufGw_ID, … , tblSchNa.Anzeige2 from
            // tblSchNa ", following the Col row order. No where clause is appended, so the text
            // selects every row of the table.
            eeSql = "Select tblSchNa." + String.Join(", tblSchNa.", eeListColumnsSelect);
            eeSql = eeSql ?? "";
            eeSql += " from tblSchNa ";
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
            eeSql = "Select tblSchNa." + String.Join(", tblSchNa.", eeListColumnsSelect);
            eeSql = eeSql ?? "";
            eeSql += " from tblSchNa ";
            eeSql = eeSql ?? "";

            return eeSql;
        }


        /// <summary>
        /// Names the four tables that the Ref rows below point to, in the same order. This is a
        /// fixed literal, so a Ref row added or removed in fktGetTableDef is not reflected here
        /// unless this list is edited too.
        /// </summary>
        public static List<String> eeListReferenceTables = new List<String>() { "tblAuftrGwerk", "tblPerso", "tblScanr", "tblSchNaPosit" };
        public static String eeAufGwPlaceholder         = "@AufGwID";
        public static String eeTableNameUserDescription = null;
        public static String eeColumnDefinition         = null;

        public static DataSet fktGetTableDef()
        {
            DataSet eeDs = new zClassDsEmptyTableDef();

            DataRow eeNewRow = eeDs.Tables["Tab"].NewRow();
            eeNewRow["TableName"] = "tblSchNa";
            // The Tab row is added before its ID_Tables is read, so every Col and Ref row below
            // copies the value that row holds once it is in the table.
            eeDs.Tables["Tab"].Rows.Add(eeNewRow);

            DataRow eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "ID_SchNa";
            // Only the key column gets isPK, a PK name and an auto-increment, here starting at
            // 81000000 and stepping by 1. The flags are stored as the text "True" and "False".
            eeNewRow2["isPK"] = "True";
            eeNewRow2["PKname"] = "PK_tblSchNa";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            eeNewRow2["isNullable"] = "False";
            eeNewRow2["AutoIncStart"] = 81000000;
            eeNewRow2["AutoInc"] = 1;
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "AufGw_ID";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            // Apart from the key, this is the only column marked not nullable. The first Ref row
            // ties it to tblAuftrGwerk.ID_AufGw.
            eeNewRow2["isNullable"] = "False";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "SNPos_ID";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            // Nullable link to tblSchNaPosit.ID_SNPos, recorded by the Ref row
            // FK_tblSchNa_tblSchNaPosit.
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "LfdNr";
            eeNewRow2["ColumnType"] = "SMALLINT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            // SMALLINT, TINYINT and SMALLDATETIME columns get length 0; only INT and VARCHAR
            // columns here carry a nonzero length.
            eeNewRow2["ColumnLength"] = 0;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Barcode";
            eeNewRow2["ColumnType"] = "VARCHAR";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 50;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "AnzahlGedruckt";
            eeNewRow2["ColumnType"] = "TINYINT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 0;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Zeitwert";
            eeNewRow2["ColumnType"] = "SMALLDATETIME";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 0;
            eeNewRow2["isNullable"] = "True";
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Perso_ID";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
            eeNewRow2["isNullable"] = "True";
            // Perso_ID and Scanr_ID each get a Ref row below, pointing to tblPerso.ID_Perso and
            // tblScanr.ID_Scanr.
            eeDs.Tables["Col"].Rows.Add(eeNewRow2);

            eeNewRow2 = eeDs.Tables["Col"].NewRow();
            eeNewRow2["ColumnName"] = "Scanr_ID";
            eeNewRow2["ColumnType"] = "INT";
            eeNewRow2["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRow2["ColumnLength"] = 10;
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
            // Ref rows carry the same Tables_ID as the Col rows, so all of them hang off the
            // single Tab row.
            eeNewRowRef["Tables_ID"] = eeNewRow["ID_Tables"];
            // ColumnName is the column in tblSchNa and RefColumnName the column in the table named
            // by RefTableName. The constraint names follow the form FK_, then this table, then the
            // referenced table.
            eeNewRowRef["ConstraintName"] = "FK_tblSchNa_tblAuftrGwerk";
            eeNewRowRef["ColumnName"] = "AufGw_ID";
            eeNewRowRef["RefTableName"] = "tblAuftrGwerk";
            eeNewRowRef["RefColumnName"] = "ID_AufGw";
            eeDs.Tables["Ref"].Rows.Add(eeNewRowRef);

            eeNewRowRef = eeDs.Tables["Ref"].NewRow();
            eeNewRowRef["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRowRef["ConstraintName"] = "FK_tblSchNa_tblPerso";
            eeNewRowRef["ColumnName"] = "Perso_ID";
            eeNewRowRef["RefTableName"] = "tblPerso";
            eeNewRowRef["RefColumnName"] = "ID_Perso";
            eeDs.Tables["Ref"].Rows.Add(eeNewRowRef);

            eeNewRowRef = eeDs.Tables["Ref"].NewRow();
            eeNewRowRef["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRowRef["ConstraintName"] = "FK_tblSchNa_tblScanr";
            eeNewRowRef["ColumnName"] = "Scanr_ID";
            eeNewRowRef["RefTableName"] = "tblScanr";
            eeNewRowRef["RefColumnName"] = "ID_Scanr";
            eeDs.Tables["Ref"].Rows.Add(eeNewRowRef);

            eeNewRowRef = eeDs.Tables["Ref"].NewRow();
            eeNewRowRef["Tables_ID"] = eeNewRow["ID_Tables"];
            eeNewRowRef["ConstraintName"] = "FK_tblSchNa_tblSchNaPosit";
            eeNewRowRef["ColumnName"] = "SNPos_ID";
            eeNewRowRef["RefTableName"] = "tblSchNaPosit";
            // The last of four Ref rows, one for each nullable or non-nullable link column:
            // AufGw_ID, Perso_ID, Scanr_ID and SNPos_ID.
            eeNewRowRef["RefColumnName"] = "ID_SNPos";
            eeDs.Tables["Ref"].Rows.Add(eeNewRowRef);


            return eeDs;
        }
    }
}
