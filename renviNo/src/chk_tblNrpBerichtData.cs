/*
 * Describes the table tblNrpBerichtData, whose rows each point to one report in tblNrpBericht, in
 * the same Tab, Col and Ref description, and builds SELECT text from it. Both query methods
 * rebuild the description on every call and select only this table's eight columns, qualified by
 * its name. They join the parent report only so that the optional work order filter can reach
 * AufGw_ID through the shared placeholder. The static fields expose the referenced tables, the
 * placeholder and a description string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Schema;

namespace renviNo
{
    /// <summary>
    /// Static description of tblNrpBerichtData, the entries of a report.
    /// </summary>
    public static class chk_tblNrpBerichtData
    {
        /// <summary>
        /// This table has no work order column itself, so the filter works only through the join to
        /// tblNrpBericht.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string cmd = "";

            // Rebuilt on each call, so the eight Col rows added in fktGetTableDef decide the
            // selected columns and their order.
            DataSet zTableDef = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };


            if (zTableDef.Tables.Contains("Col"))
            {
                columns = new List<string>();

                for (int i = 0; i < zTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string v = zTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Repeated names are skipped and the first position is kept; all eight names
                    // below are distinct, so the list has eight entries.
                    if (!columns.Contains(v)) columns.Add(v);
                }
            }



            // Only columns of this table are selected; nothing from the joined report is returned.
            cmd = $"Select tblNrpBerichtData.{string.Join(", tblNrpBerichtData.", columns)}";
            cmd = cmd ?? ""; // Ausgabe 
            // The join must stay in the text whenever addAufGwWhere is true, since AufGw_ID exists
            // only on tblNrpBericht.
            cmd += " from tblNrpBerichtData ";
            // ID_Bericht and Bericht_ID are unqualified, which works while each name exists in
            // only one of the two tables. Adding a column with either name to the other table
            // would make the join ambiguous.
            cmd += " left outer join tblNrpBericht on ID_Bericht = Bericht_ID ";
            // The caller must bind "@AufGwID"; with the filter, entries whose report is missing
            // are dropped because AufGw_ID is null for them.
            if (addAufGwWhere) cmd += " where AufGw_ID = " + eeAufGwPlaceholder;

            // With the filter the text ends "... on ID_Bericht = Bericht_ID  where AufGw_ID =
            // @AufGwID"; without it the text ends with the join and a trailing space.
            return cmd;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery; keep both in step.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string cmd = "";

            DataSet zTableDef = fktGetTableDef();
            // Built like fktGetSqlQuery, so both methods select the same eight columns.
            List<string> columns = new List<string>() { "*" };


            if (zTableDef.Tables.Contains("Col"))
            {
                columns = new List<string>();

                for (int i = 0; i < zTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string v = zTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(v)) columns.Add(v);
                }
            }



            cmd = $"Select tblNrpBerichtData.{string.Join(", tblNrpBerichtData.", columns)}";
            cmd = cmd ?? ""; // Ausgabe 
            cmd += " from tblNrpBerichtData ";
            cmd += " left outer join tblNrpBericht on ID_Bericht = Bericht_ID ";
            // The filter and join match fktGetSqlQuery, so both texts are equal for equal
            // addAufGwWhere values.
            if (addAufGwWhere) cmd += " where AufGw_ID = " + eeAufGwPlaceholder;




            return cmd;
        }


        /// <summary>
        /// Rows carry add and delete dates and persons, the delete pair being nullable so a row
        /// stays unset until deleted.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The Tab row is added first, and each Col and Ref row copies its ID_Tables value.
            DataSet zTableDef = new zClassDsEmptyTableDef();
            DataRow rowTab = zTableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblNrpBerichtData";
            zTableDef.Tables["Tab"].Rows.Add(rowTab);
            DataRow rowRef;
            DataRow rowCol;

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_BerichtData";
            rowCol["isPK"] = "TRUE";
            rowCol["PKname"] = "PK_tblNrpBerichtData";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Bericht_ID";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            // Bericht_ID is required, so every entry names a report. This is the column the
            // query's join compares with ID_Bericht.
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Entry_ID";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            // Entry_ID is required but has no Ref row, so the description links it to no other
            // table.
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ZeileIndex";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            // ZeileIndex is nullable and has no default, so entries may carry no row index.
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "DatumAdd";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Perso_ID_Add";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "DatumDel";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Perso_ID_Del";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            // Three Ref rows follow: two to tblPerso for the delete and add persons, and one to
            // the parent report.
            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblPerso_tblNrpBerichtData1";
            rowRef["ColumnName"] = "Perso_ID_Del";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblPerso_tblNrpBerichtData";
            rowRef["ColumnName"] = "Perso_ID_Add";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblNrpBericht_tblNrpBerichtData";
            rowRef["ColumnName"] = "Bericht_ID";
            rowRef["RefTableName"] = "tblNrpBericht";
            rowRef["RefColumnName"] = "ID_Bericht";
            // This is the only reference to tblNrpBericht and matches the join used by the query
            // methods.
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            return zTableDef;

        }


        /// <summary>
        /// Matches the reference rows: tblPerso for add and delete persons, and tblNrpBericht for
        /// the parent report.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>()
        {
            {"tblPerso"},
            {"tblNrpBericht"},
        };
        /// <summary>
        /// This is the same placeholder as in tblNrpBericht's description, so a single bound value
        /// filters reports and their entries alike.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = "SQL_Table_NaplaBerichtData";
        public static string eeColumnDefinition;
    }
}
