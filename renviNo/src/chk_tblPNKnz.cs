/*
 * Describes table tblPNKnz, whose rows pair a tblPNStr row with a tblKenZi entry, and builds
 * SELECTs over it. Both query methods rebuild the definition from fktGetTableDef and list its
 * three columns explicitly. Only the main query can add a WHERE clause; the alternate one returns
 * the bare SELECT whatever flag it is given.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblPNKnz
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
                    // Duplicate names are skipped, so each column appears once in the select list.
                    if (!l.Contains(column)) l.Add(column);
                }
            }

            sqlQuery = "Select tblPNKnz." + String.Join(", tblPNKnz.", l);

            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPNKnz ";
            sqlQuery = sqlQuery ?? "";

            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }
        /// <summary>
        /// The entries match the RefTableName values of the two Ref rows in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblKenZi", "tblPNStr" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// addAufGwWhere is never read here, so true and false both give the unfiltered "Select …
        /// from tblPNKnz ".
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

            sqlQuery = "Select tblPNKnz." + String.Join(", tblPNKnz.", l);
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPNKnz ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }



        /// <summary>
        /// Three column rows in SELECT order: the identity key, PNStr_ID as INT, and KenZi_ID typed
        /// VARCHAR with length 10 rather than INT. None of the three is nullable.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow dr = tableDef.Tables["Tab"].NewRow();
            dr["TableName"] = "tblPNKnz";
            tableDef.Tables["Tab"].Rows.Add(dr);
            DataRow drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "ID_PNKnz";
            drc["isPK"] = "TRUE";
            drc["PKname"] = "PK_tblPNKnz";
            drc["ColumnType"] = "INT";
            // Tables_ID on each column and Ref row is copied from the Tab row after it was added.
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "FALSE";
            drc["AutoIncStart"] = 1;
            drc["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "PNStr_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "KenZi_ID";
            drc["ColumnType"] = "VARCHAR";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(drc);

            // Two foreign keys: KenZi_ID to tblKenZi.ID_KenZi and PNStr_ID to tblPNStr.ID_PNStr.
            // Both columns are not nullable, so each row has to name both targets.
            DataRow drr = tableDef.Tables["Ref"].NewRow();
            drr["Tables_ID"] = dr["ID_Tables"];
            drr["ConstraintName"] = "FK_tblKenZi_tblPNKnz";
            drr["ColumnName"] = "KenZi_ID";
            drr["RefTableName"] = "tblKenZi";
            drr["RefColumnName"] = "ID_KenZi";
            tableDef.Tables["Ref"].Rows.Add(drr);
            drr = tableDef.Tables["Ref"].NewRow();
            drr["Tables_ID"] = dr["ID_Tables"];
            drr["ConstraintName"] = "FK_tblPNStr_tblPNKnz";
            drr["ColumnName"] = "PNStr_ID";
            drr["RefTableName"] = "tblPNStr";
            drr["RefColumnName"] = "ID_PNStr";
            tableDef.Tables["Ref"].Rows.Add(drr);

            return tableDef;
        }
    }
}
