/*
 * Describes the table tblChatsGrPer, which links a row of tblChatsGrupp to a row of tblPerso under
 * a GUID key and carries an ausgetreten flag, and builds SELECT text from that description.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, four Col rows and two Ref
 * rows. Both query methods read the Col rows, keep each name once, qualify the names with
 * tblChatsGrPer and add an unfiltered FROM clause, so they return the same text.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
    /// <summary>SQL STAMENT FOR TABLE tblChatsGrPer</summary>
    public static class chk_tblChatsGrPer
    {
        /// <summary>
        /// Result for the four column rows: 'Select tblChatsGrPer.ID_ChGrP, tblChatsGrPer.ChGru_ID,
        /// tblChatsGrPer.Perso_ID, tblChatsGrPer.ausgetreten from tblChatsGrPer '.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlStatement = "";
            DataSet dsTableDef = fktGetTableDef();


            // If a Col table is present but empty, Join returns an empty string and the text
            // becomes 'Select tblChatsGrPer.' followed by the FROM clause.
            List<string> ColList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                ColList = new List<string>();

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string s = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Each name is added once, in row order.
                    if (!ColList.Contains(s)) ColList.Add(s);
                }

            }

            sqlStatement = "Select tblChatsGrPer." + string.Join(", tblChatsGrPer.", ColList);


            sqlStatement = sqlStatement ?? "";
            sqlStatement += " from tblChatsGrPer ";
            sqlStatement = sqlStatement ?? "";

            return sqlStatement;
        }


        /// <summary>
        /// This has the same body as fktGetSqlQuery, so a change to one is not reflected in the
        /// other.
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


            sqlStatement = "Select tblChatsGrPer." + string.Join(", tblChatsGrPer.", ColList);
            sqlStatement = sqlStatement ?? "";
            sqlStatement += " from tblChatsGrPer ";
            sqlStatement = sqlStatement ?? "";
            return sqlStatement;
        }

        /// <summary>TableDefinition for TABLE tblChatsGrPer</summary>
        public static DataSet fktGetTableDef()
        {
            // Rows are added to tables that the base DataSet supplies; indexing a table name it
            // lacks gives null, and the NewRow call would then throw.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblChatsGrPer";
            ds.Tables["Tab"].Rows.Add(drTab);

            // The GUID key has no AutoIncStart, so the definition describes no generated sequence
            // for it.
            DataRow drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_ChGrP";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblChatsGrPer";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ChGru_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);

            // Both link columns are non-nullable, so every row ties one group to one person.
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);

            // ausgetreten defaults to ((0)), so a row added without it starts as 0 and cannot be
            // null.
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ausgetreten";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drCol);


            // There are two Ref rows, one per link column, and their target tables match
            // eeListReferenceTables in order.
            DataRow drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblChatsGrPer_tblChatsGrupp";
            drRef["ColumnName"] = "ChGru_ID";
            drRef["RefTableName"] = "tblChatsGrupp";
            drRef["RefColumnName"] = "ID_ChGru";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblChatsGrPer_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(drRef);

            return ds;
        }

        public static List<string> eeListReferenceTables = new List<string>() { "tblChatsGrupp", "tblPerso" };

        /// <summary>
        /// Neither query in this class contains this placeholder; like the two null fields below,
        /// it is public and writable data.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;

    }

}
