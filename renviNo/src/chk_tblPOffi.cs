/*
 * Describes table tblPOffi and builds SELECTs over its four columns. Both query methods rebuild
 * the definition through fktGetTableDef and read its Col rows to list the columns. Only the main
 * query can append the AufGw_ID filter with the shared @AufGwID placeholder; the alternate one
 * always returns the bare SELECT.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
    public static class chk_tblPOffi
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet ts = fktGetTableDef();
            List<string> l = new List<string>() { "*" };
            if (ts.Tables.Contains("Col"))
            {
                l = new List<string>();
                for (int i = 0; i < ts.Tables["Col"].Rows.Count; i++)
                {
                    string column = ts.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names are added once, in the position of their first row.
                    if (!l.Contains(column)) l.Add(column);
                }
            }

            sqlQuery = "Select tblPOffi." + String.Join(", tblPOffi.", l);

            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPOffi ";
            sqlQuery = sqlQuery ?? "";

            // AufGw_ID is nullable for this table, and in SQL a comparison with NULL is not true,
            // so rows with no AufGw_ID never pass this filter.
            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }
        /// <summary>
        /// The single entry matches the RefTableName of the only Ref row.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// addAufGwWhere is never read here, so every call returns "Select … from tblPOffi " with
        /// rows for all AufGw_ID values, NULL included.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet ts = fktGetTableDef();
            List<string> l = new List<string>() { "*" };
            if (ts.Tables.Contains("Col"))
            {
                l = new List<string>();
                for (int i = 0; i < ts.Tables["Col"].Rows.Count; i++)
                {
                    string column = ts.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!l.Contains(column)) l.Add(column);
                }
            }

            sqlQuery = "Select tblPOffi." + String.Join(", tblPOffi.", l);
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPOffi ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }



        /// <summary>
        /// Column rows in SELECT order: the identity key, a required Description of length 50, an
        /// isDefault bit defaulting to 0, and the optional AufGw_ID.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow dr = tableDef.Tables["Tab"].NewRow();
            dr["TableName"] = "tblPOffi";
            tableDef.Tables["Tab"].Rows.Add(dr);
            DataRow drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "ID_POffi";
            drc["isPK"] = "True";
            drc["PKname"] = "PK_tblPOffi";
            drc["ColumnType"] = "INT";
            // Tables_ID is copied from the Tab row after it was added, as for every column and Ref
            // row here.
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "False";
            // Identity values start at 990000000 and step by 1, so the first row gets 990000000.
            drc["AutoIncStart"] = 990000000;
            drc["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "Description";
            drc["ColumnType"] = "VARCHAR";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 50;
            drc["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "isDefault";
            drc["ColumnType"] = "BIT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 0;
            drc["isNullable"] = "False";
            drc["DefaultValue"] = "((0))";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "AufGw_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drc);

            // The single foreign key ties AufGw_ID to tblAuftrGwerk.ID_AufGw. Because the column
            // is nullable, a row may also have no target.
            DataRow drr = tableDef.Tables["Ref"].NewRow();
            drr["Tables_ID"] = dr["ID_Tables"];
            drr["ConstraintName"] = "FK_tblPOffi_tblAuftrGwerk";
            drr["ColumnName"] = "AufGw_ID";
            drr["RefTableName"] = "tblAuftrGwerk";
            drr["RefColumnName"] = "ID_AufGw";
            tableDef.Tables["Ref"].Rows.Add(drr);


            return tableDef;
        }
    }
}
