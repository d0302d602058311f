/*
 * Describes tblPAnotAnbTe, a three-column table whose rows pair a tblPAnot row with a tblAnbTe
 * row, and derives a SELECT from that description. Both query builders rebuild the definition on
 * each call. Each returns "Select tblPAnotAnbTe.ID_PAnAt, tblPAnotAnbTe.PAnot_ID,
 * tblPAnotAnbTe.AnbTe_ID from tblPAnotAnbTe ", with no where clause.
 */
namespace renviNo
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    public static class chk_tblPAnotAnbTe
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet tempds = fktGetTableDef();

            // Falls back to "*" if the definition has no Col table.
            List<string> columns = new List<string> { "*" };
            if (tempds.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < tempds.Tables["Col"].Rows.Count; i++)
                {
                    string tmpColName = tempds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated, identically spelled column name is listed once.
                    if (!columns.Contains(tmpColName))
                        columns.Add(tmpColName);
                }
            }

            strSql = "Select tblPAnotAnbTe." + String.Join(", tblPAnotAnbTe.", columns);

            strSql += "";
            strSql += " from tblPAnotAnbTe ";
            strSql += "";

            return strSql;
        }

        /// <summary>
        /// Yields exactly the same text as fktGetSqlQuery.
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

            strSql = "Select tblPAnotAnbTe." + String.Join(", tblPAnotAnbTe.", columns);

            strSql += "";
            strSql += " from tblPAnotAnbTe ";
            strSql += "";

            return strSql;
        }

        /// <summary>
        /// Returns a new DataSet per call: one Tab row, three Col rows and two Ref rows.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow drTable;
            DataRow drNewTableCol;

            // Added first so that the child rows can copy its ID_Tables value.
            drTable = ds.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblPAnotAnbTe";
            ds.Tables["Tab"].Rows.Add(drTable);

            // Only the key column carries the primary-key and auto-increment fields.
            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "ID_PAnAt";
            drNewTableCol["isPK"] = "True";
            drNewTableCol["PKname"] = "PK_tblPAnotAnbTe";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "False";
            drNewTableCol["AutoIncStart"] = (Int32)1120000000;
            drNewTableCol["AutoInc"] = (Int32)1;
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            // Both link columns are non-nullable, so every row names one tblPAnot and one tblAnbTe
            // row. The definition declares no key over the pair.
            drNewTableCol["ColumnName"] = "PAnot_ID";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "AnbTe_ID";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            // The Ref rows name the same tables, in the same order, as eeListReferenceTables.
            DataRow drNewTableRef = ds.Tables["Ref"].NewRow();
            drNewTableRef["Tables_ID"] = drTable["ID_Tables"];
            drNewTableRef["ConstraintName"] = "FK_tblPAnotAnbTe_tblAnbTe";
            drNewTableRef["ColumnName"] = "AnbTe_ID";
            drNewTableRef["RefTableName"] = "tblAnbTe";
            drNewTableRef["RefColumnName"] = "ID_AnbTe";
            ds.Tables["Ref"].Rows.Add(drNewTableRef);

            drNewTableRef = ds.Tables["Ref"].NewRow();
            drNewTableRef["Tables_ID"] = drTable["ID_Tables"];
            drNewTableRef["ConstraintName"] = "FK_tblPAnotAnbTe_tblPAnot";
            drNewTableRef["ColumnName"] = "PAnot_ID";
            drNewTableRef["RefTableName"] = "tblPAnot";
            drNewTableRef["RefColumnName"] = "ID_PAnot";
            ds.Tables["Ref"].Rows.Add(drNewTableRef);

            return ds;
        }

        /// <summary>
        /// Must be kept in step with the Ref rows above.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAnbTe", "tblPAnot" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
