/*
 * Describes the table tblChats and turns that description into SELECT text. The table holds a GUID
 * key, a sender, an optional person or group recipient, a VARCHAR text with ColumnLength 1000, two
 * BIT flags, a creation time, an AufGw_ID link and a sort number. fktGetSqlQuery and
 * fktGetAlternateSqlQuery each call fktGetTableDef, collect the distinct ColumnName values in row
 * order, qualify them with the table name and add a FROM clause with no filter, so both return
 * every row. Three Ref rows map foreign keys to tblPerso and tblAuftrGwerk.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
    /// <summary>SQL STAMENT FOR TABLE tblChats</summary>
    public static class chk_tblChats
    {
        /// <summary>
        /// The statement filters nothing: AufGw_ID appears only as one of the selected fields.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlStatement = "";
            DataSet dsTableDef = fktGetTableDef();


            // * is kept only if no Col table exists; otherwise the list holds the ten column
            // names, with ID_Chats first and SortNr last.
            List<string> ColList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                ColList = new List<string>();

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string s = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Row order becomes column order in the SELECT, so moving a column row below
                    // changes the order of the result columns.
                    if (!ColList.Contains(s)) ColList.Add(s);
                }

            }

            // Text is qualified as tblChats.Text like every other column, so the output begins
            // 'Select tblChats.ID_Chats, tblChats.Perso_ID_Sender, tblChats.ChGru_ID_Empf,
            // tblChats.Text'.
            sqlStatement = "Select tblChats." + string.Join(", tblChats.", ColList);


            sqlStatement = sqlStatement ?? "";
            sqlStatement += " from tblChats ";
            sqlStatement = sqlStatement ?? "";

            return sqlStatement;
        }


        /// <summary>
        /// This returns the same text as fktGetSqlQuery; the two bodies are separate copies, so a
        /// change to one does not reach the other.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlStatement = "";
            DataSet dsTableDef = fktGetTableDef();


            List<string> ColList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                ColList = new List<string>();

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string s = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!ColList.Contains(s)) ColList.Add(s);
                }

            }


            sqlStatement = "Select tblChats." + string.Join(", tblChats.", ColList);
            sqlStatement = sqlStatement ?? "";
            sqlStatement += " from tblChats ";
            sqlStatement = sqlStatement ?? "";
            return sqlStatement;
        }

        /// <summary>TableDefinition for TABLE tblChats</summary>
        public static DataSet fktGetTableDef()
        {
            // Each call allocates a new DataSet, so a caller may change the returned rows without
            // affecting later calls.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblChats";
            ds.Tables["Tab"].Rows.Add(drTab);

            // The GUID key carries no AutoIncStart or AutoInc; in this table only SortNr has
            // increment settings.
            DataRow drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_Chats";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblChats";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_Sender";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);

            // The group recipient is nullable, like Perso_ID_Empf. Unlike Perso_ID_Empf, it has no
            // Ref row below, so no foreign key is described for it.
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ChGru_ID_Empf";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Text";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 1000;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            // The flags deleted and gelesen are both non-nullable with the default expression
            // ((0)), so a row written without them stores 0 for each.
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "deleted";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "gelesen";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drCol);

            // DatumErstellt is a non-nullable SMALLDATETIME with no DefaultValue, so under this
            // definition every insert must supply it.
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "DatumErstellt";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_Empf";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            // SortNr, not the GUID key, carries the increment settings, starting at 1 with step 1.
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SortNr";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drCol);


            // Two Ref rows point at tblPerso.ID_Perso and are told apart by constraint name: this
            // one is for the sender column, and the next is for the person recipient.
            DataRow drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblChats_tblPerso";
            drRef["ColumnName"] = "Perso_ID_Sender";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblChats_tblPerso1";
            drRef["ColumnName"] = "Perso_ID_Empf";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(drRef);

            // This constraint links AufGw_ID to ID_AufGw in tblAuftrGwerk.
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblChats_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(drRef);

            return ds;
        }

        /// <summary>
        /// tblPerso appears once even though two Ref rows target it, because the list names each
        /// referenced table rather than each constraint.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPerso", "tblAuftrGwerk" };

        /// <summary>
        /// No query built in this class contains this placeholder.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Both descriptive fields below start as null and are public and writable.
        /// </summary>
        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;

    }

}
