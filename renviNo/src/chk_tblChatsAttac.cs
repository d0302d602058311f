/*
 * Describes the table tblChatsAttac and builds plain SELECT text from that description. The table
 * has a GUID key, a required link to a tblChats row and three optional GUID links. Both query
 * methods call fktGetTableDef for a new DataSet, take each distinct ColumnName in row order,
 * prefix it with the table name and append a FROM clause with no filter. Four Ref rows, one per
 * link column, describe the foreign keys.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
    /// <summary>SQL STAMENT FOR TABLE tblChatsAttac</summary>
    public static class chk_tblChatsAttac
    {
        /// <summary>
        /// Output for this definition: 'Select tblChatsAttac.ID_ChAtt, tblChatsAttac.Chats_ID,
        /// tblChatsAttac.Mngel_ID, tblChatsAttac.VerLs_ID, tblChatsAttac.DvCon_ID from
        /// tblChatsAttac '.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlStatement = "";
            DataSet dsTableDef = fktGetTableDef();


            // The list falls back to * only when there is no Col table, in which case the prefix
            // makes the text 'Select tblChatsAttac.*'.
            List<string> ColList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                ColList = new List<string>();

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string s = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // The Contains check scans the list on each add, so repeated names are dropped
                    // and the first position of each name is kept.
                    if (!ColList.Contains(s)) ColList.Add(s);
                }

            }

            sqlStatement = "Select tblChatsAttac." + string.Join(", tblChatsAttac.", ColList);


            sqlStatement = sqlStatement ?? "";
            // The leading space separates FROM from the last column name, and the trailing space
            // stays in the returned string.
            sqlStatement += " from tblChatsAttac ";
            sqlStatement = sqlStatement ?? "";

            return sqlStatement;
        }


        /// <summary>
        /// For this table this gives the same result as fktGetSqlQuery.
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


            sqlStatement = "Select tblChatsAttac." + string.Join(", tblChatsAttac.", ColList);
            sqlStatement = sqlStatement ?? "";
            sqlStatement += " from tblChatsAttac ";
            sqlStatement = sqlStatement ?? "";
            return sqlStatement;
        }

        /// <summary>TableDefinition for TABLE tblChatsAttac</summary>
        public static DataSet fktGetTableDef()
        {
            // The DataSet is filled in order: the Tab row comes first so that its ID_Tables can be
            // copied into every later Col and Ref row.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblChatsAttac";
            ds.Tables["Tab"].Rows.Add(drTab);

            // The key and Chats_ID are non-nullable, while Mngel_ID, VerLs_ID and DvCon_ID are
            // nullable, so besides its key a row needs only its chat link.
            DataRow drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_ChAtt";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblChatsAttac";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Chats_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Mngel_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "VerLs_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "DvCon_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);


            // The Ref rows list VerLs before Mngel, the reverse of the column rows, and
            // eeListReferenceTables follows the Ref order.
            DataRow drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblChatsAttac_tblChats";
            drRef["ColumnName"] = "Chats_ID";
            drRef["RefTableName"] = "tblChats";
            drRef["RefColumnName"] = "ID_Chats";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblChatsAttac_tblVerLs";
            drRef["ColumnName"] = "VerLs_ID";
            drRef["RefTableName"] = "tblVerLs";
            drRef["RefColumnName"] = "ID_VerLs";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblChatsAttac_tblMngel";
            drRef["ColumnName"] = "Mngel_ID";
            drRef["RefTableName"] = "tblMngel";
            drRef["RefColumnName"] = "ID_Mngel";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblChatsAttac_tblDvCon";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            ds.Tables["Ref"].Rows.Add(drRef);

            return ds;
        }

        /// <summary>
        /// This list names all four tables that tblChatsAttac references: tblChats, tblVerLs,
        /// tblMngel and tblDvCon.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblChats", "tblVerLs", "tblMngel", "tblDvCon" };

        /// <summary>
        /// No query built in this class contains this placeholder.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Both descriptive fields start as null and are public and writable.
        /// </summary>
        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;

    }

}
