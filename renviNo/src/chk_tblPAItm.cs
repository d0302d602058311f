/*
 * Describes table tblPAItm as rows of a table-definition DataSet (one table row, column rows,
 * foreign-key rows) and turns that description into a SELECT text. fktGetTableDef is the single
 * source: both query builders call it anew on every call and take the column names in the order
 * the Col rows were added. A column added there therefore appears in both queries. The static
 * fields at the end are shared mutable state: the referenced table names, the AufGw parameter name
 * and two descriptive slots.
 */
namespace renviNo
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    public static class chk_tblPAItm
    {
        /// <summary>
        /// Builds "Select tblPAItm.&lt;col&gt;, tblPAItm.&lt;col&gt;… from tblPAItm" from a fresh
        /// definition. With the nine Col rows below it begins "Select tblPAItm.ID_PAItm,
        /// tblPAItm.PAnot_ID, tblPAItm.Key" and ends "tblPAItm.AufGw_ID from tblPAItm" plus
        /// trailing spaces.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet tempds = fktGetTableDef();

            // Starting from "*" means a definition without a Col table still yields "Select
            // tblPAItm.*" instead of a select with no columns.
            List<string> columns = new List<string> { "*" };
            if (tempds.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < tempds.Tables["Col"].Rows.Count; i++)
                {
                    string tmpColName = tempds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // List.Contains compares ordinally and case-sensitively, so only an
                    // identically spelled repeat is dropped; the first occurrence keeps its
                    // position.
                    if (!columns.Contains(tmpColName))
                        columns.Add(tmpColName);
                }
            }

            // String.Join places the prefix between names and the leading literal supplies it for
            // the first name, so every column comes out qualified with the table.
            strSql = "Select tblPAItm." + String.Join(", tblPAItm.", columns);

            strSql += "";
            strSql += " from tblPAItm ";
            strSql += " ";

            return strSql;
        }

        /// <summary>
        /// Produces the same select as fktGetSqlQuery; the two texts differ only in whitespace
        /// after the table name.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
                DataSet tempds = fktGetTableDef();

            List<string> columns = new List<string> { "*" };
            if (tempds.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < tempds.Tables["Col"].Rows.Count; i++)
                {
                    string tmpColName = tempds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(tmpColName))
                        columns.Add(tmpColName);
                }
            }

            strSql = "Select tblPAItm." + String.Join(", tblPAItm.", columns);

            strSql += "";
            strSql += " from tblPAItm ";
            strSql += "";

            return strSql;
        }

        /// <summary>
        /// Returns a new DataSet on every call: one Tab row, nine Col rows in select order and
        /// three Ref rows. Nothing is cached, so a caller may modify its copy.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow drTable;
            DataRow drNewTableCol;

            // The Tab row is added before any child row because its ID_Tables is read afterwards.
            // Each Col and Ref row copies whatever that field holds once the row is in the table.
            drTable = ds.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblPAItm";
            ds.Tables["Tab"].Rows.Add(drTable);

            // Only the key column carries isPK, PKname, AutoIncStart and AutoInc. Flags are stored
            // as the strings "True"/"False", and fields left unset keep the Col table's default
            // for a new row.
            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "ID_PAItm";
            drNewTableCol["isPK"] = "True";
            drNewTableCol["PKname"] = "PK_tblPAItm";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "False";
            drNewTableCol["AutoIncStart"] = (Int32)500000000;
            drNewTableCol["AutoInc"] = (Int32)1;
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "PAnot_ID";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "Key";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)100;
            drNewTableCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "Value";
            drNewTableCol["ColumnType"] = "NVARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)0;
            drNewTableCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "Perso_ID";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "AddDate";
            drNewTableCol["ColumnType"] = "DATETIME";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)0;
            drNewTableCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "ItmType";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)100;
            drNewTableCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "isDeleted";
            drNewTableCol["ColumnType"] = "BIT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)0;
            drNewTableCol["isNullable"] = "False";
            // isDeleted is the only column here with a DefaultValue, stored as the SQL text
            // "((0))".
            drNewTableCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "AufGw_ID";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            // AufGw_ID is the only nullable column, so a row may exist without pointing at
            // tblAuftrGwerk through the foreign key below.
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            // The three RefTableName values are the same names, in the same order, as
            // eeListReferenceTables.
            DataRow drNewTableRef = ds.Tables["Ref"].NewRow();
            drNewTableRef["Tables_ID"] = drTable["ID_Tables"];
            drNewTableRef["ConstraintName"] = "FK_tblPAItm_tblAuftrGwerk";
            drNewTableRef["ColumnName"] = "AufGw_ID";
            drNewTableRef["RefTableName"] = "tblAuftrGwerk";
            drNewTableRef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(drNewTableRef);

            drNewTableRef = ds.Tables["Ref"].NewRow();
            drNewTableRef["Tables_ID"] = drTable["ID_Tables"];
            drNewTableRef["ConstraintName"] = "FK_tblPAItm_tblPAnot";
            drNewTableRef["ColumnName"] = "PAnot_ID";
            drNewTableRef["RefTableName"] = "tblPAnot";
            drNewTableRef["RefColumnName"] = "ID_PAnot";
            ds.Tables["Ref"].Rows.Add(drNewTableRef);

            drNewTableRef = ds.Tables["Ref"].NewRow();
            drNewTableRef["Tables_ID"] = drTable["ID_Tables"];
            drNewTableRef["ConstraintName"] = "FK_tblPAItm_tblPerso";
            drNewTableRef["ColumnName"] = "Perso_ID";
            drNewTableRef["RefTableName"] = "tblPerso";
            drNewTableRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(drNewTableRef);

            return ds;
        }

        /// <summary>
        /// Nothing ties this list to the Ref rows, so a foreign key added in fktGetTableDef must be
        /// added here as well.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblPAnot", "tblPerso" };
        /// <summary>
        /// Each table class shown here sets the same value.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
