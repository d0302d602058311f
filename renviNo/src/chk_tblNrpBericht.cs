/*
 * Describes the table tblNrpBericht as rows in the Tab, Col and Ref tables of a
 * zClassDsEmptyTableDef DataSet, and builds SELECT text from that description. Both query methods
 * call fktGetTableDef on every call. They turn its Col rows into a list of qualified column names,
 * add the creator's and finisher's names through two joins to tblPerso, and can add a work order
 * filter on the shared placeholder. The public static fields give callers the referenced table
 * names, the placeholder text and a description string. None of them is changed by this class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Schema;

namespace renviNo
{
    /// <summary>
    /// Static description of tblNrpBericht, the inspection reports, each tied to one work order.
    /// </summary>
    public static class chk_tblNrpBericht
    {
        /// <summary>
        /// The param argument is unused; only addAufGwWhere changes the result.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string cmd = "";

            // A fresh description is built on each call, so the selected columns always follow the
            // Col rows written in fktGetTableDef, in the order they are added there.
            DataSet zTableDef = fktGetTableDef();
            // fktGetTableDef writes into Tables["Col"] directly, so reaching this line means the
            // Col table exists and this "*" fallback is always replaced below.
            List<string> columns = new List<string>() { "*" };


            if (zTableDef.Tables.Contains("Col"))
            {
                columns = new List<string>();

                for (int i = 0; i < zTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string v = zTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // The Contains check drops a repeated name and keeps its first position; the
                    // twelve distinct columns defined below give a twelve-entry list.
                    if (!columns.Contains(v)) columns.Add(v);
                }
            }



            // The first name takes its prefix from the literal and Join adds it before every later
            // one, giving "Select tblNrpBericht.ID_Bericht, tblNrpBericht.Perso_ID_Ersteller, ..."
            // with no trailing comma.
            cmd = $"Select tblNrpBericht.{string.Join(", tblNrpBericht.", columns)}";
            // Two aliases of tblPerso give the creator's and finisher's names; FinalePerson is
            // null while Perso_ID_Final is null.
            cmd += " \t,peE.Name + ', ' + peE.Vorname as ErstellerPerson ,peF.Name + ', ' + peF.Vorname as FinalePerson ";
            // The leading tab and spaces in these fragments keep each appended clause separated
            // from the previous one; dropping them would fuse keywords with names.
            cmd += " from tblNrpBericht ";
            // Left joins keep reports with no final person; an inner join would drop them.
            cmd += " left outer join tblPerso peE on peE.ID_Perso = Perso_ID_Ersteller  left outer join tblPerso peF on peF.ID_Perso = Perso_ID_Final";


            // Adds the work order filter using the placeholder, so the caller must bind a value to
            // "@AufGwID" before running the text; false returns reports of all work orders.
            if (addAufGwWhere) cmd += " where AufGw_ID = " + eeAufGwPlaceholder;
            // The text has no trailing space, so a caller appending further clauses must start
            // them with a space.
            return cmd;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery; keep both in step.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string cmd = "";

            DataSet zTableDef = fktGetTableDef();
            // Built the same way as in fktGetSqlQuery, so both methods list the same twelve
            // columns in the same order.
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



            cmd = $"Select tblNrpBericht.{string.Join(", tblNrpBericht.", columns)}";
            cmd += " \t,peE.Name + ', ' + peE.Vorname as ErstellerPerson ,peF.Name + ', ' + peF.Vorname as FinalePerson ";
            cmd += " from tblNrpBericht ";
            cmd += " left outer join tblPerso peE on peE.ID_Perso = Perso_ID_Ersteller  left outer join tblPerso peF on peF.ID_Perso = Perso_ID_Final";


            // For equal addAufGwWhere values this text is identical to fktGetSqlQuery's,
            // placeholder included.
            if (addAufGwWhere) cmd += " where AufGw_ID = " + eeAufGwPlaceholder;
            return cmd;
        }

        /// <summary>
        /// The key is a UNIQUEIDENTIFIER with no AutoInc entries, unlike the integer keys of the
        /// notes tables.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The Tab row is added first, and every Col and Ref row below copies its ID_Tables
            // value to tie itself to this table.
            DataSet zTableDef = new zClassDsEmptyTableDef();
            DataRow rowTab = zTableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblNrpBericht";
            zTableDef.Tables["Tab"].Rows.Add(rowTab);
            DataRow rowRef;
            DataRow rowCol;

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_Bericht";
            // Written as "TRUE" here and "True" in the notes tables; any reader of isPK must
            // compare the two spellings alike.
            rowCol["isPK"] = "TRUE";
            rowCol["PKname"] = "PK_tblNrpBericht";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            // ColumnLength follows a fixed pattern here: 0 for UNIQUEIDENTIFIER and SMALLDATETIME,
            // 10 for INT, -1 for the VARCHAR columns.
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Perso_ID_Ersteller";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            // Perso_ID_Ersteller is required, yet the query still reaches the creator by a left
            // join, so ErstellerPerson is null when no tblPerso row matches.
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Datum_Ersteller";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Titel";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "DataTemplate_ID";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            // AufGw_ID is required, so every report belongs to exactly one work order, and this is
            // the column the query's where clause compares with "@AufGwID".
            rowCol["ColumnName"] = "AufGw_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "InterneBerichtsNr";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "TRUE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Revision";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            // Revision is not nullable and starts at "0" when no value is given.
            rowCol["DefaultValue"] = "0";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            // Perso_ID_Final and Datum_Final are both nullable, so a report can exist without a
            // final person or date. This is the case the left join to peF keeps.
            rowCol["ColumnName"] = "Perso_ID_Final";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Datum_Final";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Event_ID";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Claim_ID";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            // Six Ref rows follow, one per foreign key column, two of them pointing to tblPerso.
            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblEvent_tblNrpBericht";
            rowRef["ColumnName"] = "Event_ID";
            rowRef["RefTableName"] = "tblEvent";
            rowRef["RefColumnName"] = "ID_Event";
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblPerso_tblNrpBericht1";
            rowRef["ColumnName"] = "Perso_ID_Final";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            // This is the key that the peF alias in the query follows.
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblPerso_tblNrpBericht";
            rowRef["ColumnName"] = "Perso_ID_Ersteller";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            // This is the key that the peE alias in the query follows.
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblAuftrGwerk_tblNrpBericht";
            rowRef["ColumnName"] = "AufGw_ID";
            rowRef["RefTableName"] = "tblAuftrGwerk";
            rowRef["RefColumnName"] = "ID_AufGw";
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblNrpDataTemplate_tblNrpBericht";
            rowRef["ColumnName"] = "DataTemplate_ID";
            rowRef["RefTableName"] = "tblNrpDataTemplate";
            rowRef["RefColumnName"] = "ID_DataTemplate";
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            // This constraint name is kept exactly as written, as it names the key as it exists in
            // the database.
            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK__tblNrpBer__Claim__1242E220";
            rowRef["ColumnName"] = "Claim_ID";
            rowRef["RefTableName"] = "tblClaim";
            rowRef["RefColumnName"] = "ID_Claim";
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            return zTableDef;

        }


        /// <summary>
        /// Matches the five reference rows above, one entry per target table even where two rows
        /// point to tblPerso.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>()
        {
            {"tblEvent"},
            {"tblPerso"},
            {"tblAuftrGwerk"},
            {"tblNrpDataTemplate"},
            {"tblClaim"},
        };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// This string differs from the SQL table name, and this class only stores it.
        /// </summary>
        public static string eeTableNameUserDescription = "SQL_Table_NaplaBericht";
        public static string eeColumnDefinition;
    }
}
