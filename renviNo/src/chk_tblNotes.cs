/*
 * Describes the tblNotes table as a DataSet of Tab, Col and Ref rows and builds a select statement
 * over it. fktGetTableDef fills an empty definition set with one Tab row, nine Col rows and three
 * Ref rows. The two query builders call it, list the distinct Col names prefixed with tblNotes.,
 * and add two computed 0 or 1 flags. No joins are made, so the query reads no column from the
 * referenced tables. The static fields hold related names, including a list of referenced tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Schema;

namespace renviNo
{
    public static class chk_tblNotes
    {
        /// <summary>
        /// Returns select text only. With the nine Col rows it starts Select tblNotes.ID_Notes,
        /// tblNotes.NoKat_ID, tblNotes.AufGw_ID and ends with tblNotes.WinFrGUID_ID, followed by
        /// the two flags and from tblNotes, with no where clause.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string cmd = "";

            DataSet zTableDef = fktGetTableDef();
            // The star is kept only if the definition has no Col table; otherwise the explicit
            // column list replaces it.
            List<string> columns = new List<string>() { "*" };


            if (zTableDef.Tables.Contains("Col"))
            {
                columns = new List<string>();

                for (int i = 0; i < zTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string v = zTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name already in the list is skipped, so each column appears once, in the
                    // order of its first Col row.
                    if (!columns.Contains(v)) columns.Add(v);
                }
            }



            cmd = $"Select tblNotes.{string.Join(", tblNotes.", columns)}";
            // forAufGw is 1 when AufGw_ID holds a value and 0 when it is null; forFrontEnd does
            // the same for WinFrGUID_ID. A row with AufGw_ID 7 and no WinFrGUID_ID gets the flags
            // 1 and 0.
            cmd += ", case when (AufGw_ID is null) then 0 else 1 end as forAufGw  , case when (WinFrGUID_ID is null) then 0 else 1 end as forFrontEnd   ";
            cmd += " from tblNotes ";
            cmd = cmd ?? ""; // Ausgabe 
            return cmd;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery, step for step.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string cmd = "";

            DataSet zTableDef = fktGetTableDef();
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



            cmd = $"Select tblNotes.{string.Join(", tblNotes.", columns)}";
            cmd += ", case when (AufGw_ID is null) then 0 else 1 end as forAufGw  , case when (WinFrGUID_ID is null) then 0 else 1 end as forFrontEnd   ";
            cmd += " from tblNotes ";
            cmd = cmd ?? ""; // Ausgabe 
            return cmd;
        }

        /// <summary>
        /// Builds a new set on every call, so a caller can change the returned rows without
        /// affecting later calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet zTableDef = new zClassDsEmptyTableDef();
            DataRow rowTab = zTableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblNotes";
            zTableDef.Tables["Tab"].Rows.Add(rowTab);
            DataRow rowRef;
            DataRow rowCol;

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_Notes";
            // Only the key column gets isPK, PKname and the AutoIncStart and AutoInc pair, both
            // set to 1.
            rowCol["isPK"] = "True";
            rowCol["PKname"] = "PK_tblNotes";
            rowCol["ColumnType"] = "INT";
            // Tables_ID is read from the Tab row after that row was added, so each Col and Ref row
            // carries whatever ID_Tables the Tab row holds at that point.
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            rowCol["AutoIncStart"] = 1;
            rowCol["AutoInc"] = 1;
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "NoKat_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            // NoKat_ID and Perso_ID are required, while AufGw_ID, AblaufDatum and WinFrGUID_ID may
            // be null. The query's two flags test two of those nullable columns.
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "AufGw_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Bezeichnung";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            // ColumnLength varies by type here: 10 for INT, 200 for Bezeichnung, 0 for the
            // DATETIME columns and -1 for Notiz and WinFrGUID_ID. Code reading these rows must
            // handle the zero and negative values.
            rowCol["ColumnLength"] = 200;
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Notiz";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Datum";
            rowCol["ColumnType"] = "DATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Perso_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "AblaufDatum";
            rowCol["ColumnType"] = "DATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            // This UNIQUEIDENTIFIER column is the one the query turns into the forFrontEnd flag.
            rowCol["ColumnName"] = "WinFrGUID_ID";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "TRUE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            // Three Ref rows cover Perso_ID, AufGw_ID and NoKat_ID; WinFrGUID_ID gets no Ref row.
            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblPerso_tblNotes";
            rowRef["ColumnName"] = "Perso_ID";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblAuftrGwerk_tblNotes";
            rowRef["ColumnName"] = "AufGw_ID";
            rowRef["RefTableName"] = "tblAuftrGwerk";
            rowRef["RefColumnName"] = "ID_AufGw";
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblNoKat_tblNotes";
            rowRef["ColumnName"] = "NoKat_ID";
            rowRef["RefTableName"] = "tblNoKat";
            rowRef["RefColumnName"] = "ID_NoKat";
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            return zTableDef;

        }


        /// <summary>
        /// Lists four tables: the three Ref targets plus tblWinClFront, which has no Ref row in
        /// fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>()
        {
            {"tblPerso"},
            {"tblAuftrGwerk"},
            {"tblNoKat"},
            {"tblWinClFront"},
        };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Differs from the value in chk_tblNoUsr only by that class's _user suffix.
        /// </summary>
        public static string eeTableNameUserDescription = "SQL_Table_Notizen";
        public static string eeColumnDefinition;
    }
}
