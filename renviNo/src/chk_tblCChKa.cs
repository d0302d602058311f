/*
 * Describes the table tblCChKa as an in-memory DataSet of table, column and foreign-key rows, and
 * builds SELECT text from that description. Both query methods call fktGetTableDef, read the
 * ColumnName of each Col row in order, drop repeats, and join the names into a table-qualified
 * column list. fktGetSqlQuery then adds a left outer join to tblCheck and a filter on AufGw_ID
 * bound to a parameter, while fktGetAlternateSqlQuery stops after the FROM clause. The static
 * fields next to the methods hold the referenced table names and the parameter placeholder text.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
    /// <summary>SQL STAMENT FOR TABLE tblCChKa</summary>
    public static class chk_tblCChKa
    {
        /// <summary>
        /// Builds the SELECT by reading the column list back out of fktGetTableDef, so adding or
        /// renaming a column row there changes this query with no other edit.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlStatement = "";
            DataSet dsTableDef = fktGetTableDef();


            // Starts with * so the query still selects every column if the definition has no Col
            // table; once Col exists, the list is rebuilt from its rows.
            List<string> ColList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                ColList = new List<string>();

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string s = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps the first occurrence of each name, so a column row added twice appears
                    // once, and row order sets column order.
                    if (!ColList.Contains(s)) ColList.Add(s);
                }

            }

            // Join puts ', tblCChKa.' between names and the leading 'Select tblCChKa.' qualifies
            // the first, giving 'Select tblCChKa.ID_CChKa, tblCChKa.Check_ID, tblCChKa.ChkKa_ID'.
            sqlStatement = "Select tblCChKa." + string.Join(", tblCChKa.", ColList);
            sqlStatement += " from tblCCHKa ";
            // A left outer join keeps tblCChKa rows whose Check_ID finds no tblCheck row; ID_Check
            // and Check_ID are unqualified here, and only tblCChKa columns are selected.
            sqlStatement += "  left outer join tblCheck on ID_Check = Check_ID ";
            // AufGw_ID is not one of the three columns fktGetTableDef lists, so this filter relies
            // on the joined tblCheck to supply it; a value must be bound to @AufGwId before the
            // statement runs.
            sqlStatement += "  where AufGw_ID = @AufGwId ";

            sqlStatement = sqlStatement ?? "";
            return sqlStatement;
        }


        /// <summary>
        /// Uses the same column list as fktGetSqlQuery but has no join and no AufGw_ID filter, so
        /// it selects every row of the table.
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


            sqlStatement = "Select tblCChKa." + string.Join(", tblCChKa.", ColList);
            sqlStatement = sqlStatement ?? "";
            sqlStatement += " from tblCCHKa ";
            sqlStatement = sqlStatement ?? "";
            return sqlStatement;
        }

        /// <summary>TableDefinition for TABLE tblCChKa</summary>
        public static DataSet fktGetTableDef()
        {
            // zClassDsEmptyTableDef must already hold the Tab, Col and Ref tables, because each is
            // indexed by name below; a missing one gives null and the NewRow call on it throws.
            DataSet ds = new zClassDsEmptyTableDef();

            // Each Col and Ref row copies this row's ID_Tables value into Tables_ID, and that
            // value is read only after this row has been added.
            DataRow drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblCChKa";
            ds.Tables["Tab"].Rows.Add(drTab);

            DataRow drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_CChKa";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblCChKa";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // Key values start at 1,500,000,000 and step by 1, which leaves 647,483,647 values
            // before the INT maximum of 2,147,483,647.
            drCol["AutoIncStart"] = 1500000000;
            drCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Check_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ChkKa_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);



            // Each Ref row records a foreign key as the local ColumnName, the target RefTableName
            // and RefColumnName, and a constraint name; Check_ID is also the column the SQL join
            // uses.
            DataRow drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblCheck_tblCCHKa";
            drRef["ColumnName"] = "Check_ID";
            drRef["RefTableName"] = "tblCheck";
            drRef["RefColumnName"] = "ID_Check";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblChkKa_tblCCHKa";
            drRef["ColumnName"] = "ChkKa_ID";
            drRef["RefTableName"] = "tblChkKa";
            drRef["RefColumnName"] = "ID_ChkKa";
            ds.Tables["Ref"].Rows.Add(drRef);

            return ds;
        }

        /// <summary>
        /// Holds the RefTableName of each Ref row above, in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblCheck", "tblChkKa" };

        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Both descriptive fields start as null; they are public and not readonly, so code outside
        /// the class can assign them.
        /// </summary>
        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;

    }

}
