/*
 * Describes the tblCalHonor table as an in-memory DataSet and turns that description into a SELECT
 * statement. fktGetTableDef builds a new DataSet on every call and fills it with one Tab row, one
 * Col row per column and one Ref row for the foreign key. Both query methods call it, read the
 * ColumnName values in row order and join them into a list qualified with the table name. The
 * public static fields at the end are shared, writable settings kept alongside the definition.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblCalHonor
    {
        /// <summary>
        /// The statement is built from the Col rows, so adding, removing or reordering a column in
        /// fktGetTableDef changes the selected list. For this table the result starts "Select
        /// tblCalHonor.ID_CHono, tblCalHonor.CAftr_ID, tblCalHonor.AnrechenbareKosten", runs
        /// through all fifteen columns and ends "tblCalHonor.DatumErstellt from tblCalHonor ",
        /// including the trailing space.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet dsTableDef = fktGetTableDef();
            // Starts as a single "*", so a definition without a Col table would give "Select
            // tblCalHonor.* from tblCalHonor ". fktGetTableDef always fills Col, so the list is
            // replaced below.
            List<string> cols = new List<string> { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps the first occurrence of a repeated name and otherwise keeps row order.
                    // Contains is case-sensitive, so two names that differ only in case both stay.
                    if (!cols.Contains(colName)) cols.Add(colName);
                }
            }

            // The prefix is written once before the first name, and string.Join repeats it as part
            // of the separator, so every name comes out qualified. For example, names A and B give
            // "Select tblCalHonor.A, tblCalHonor.B".
            strSql = "Select " + "tblCalHonor." + string.Join(", tblCalHonor.", cols);

            strSql = strSql ?? "";
            strSql = strSql + " from tblCalHonor ";

            strSql = strSql ?? "";
            return strSql;
        }
        /// <summary>
        /// Builds the same string as fktGetSqlQuery through identical steps. A change to one does
        /// not reach the other, so keeping them in step means editing both.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> cols = new List<string> { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(colName)) cols.Add(colName);
                }
            }
            
            strSql = "Select " + "tblCalHonor." + string.Join(", tblCalHonor.", cols);

            strSql = strSql ?? "";
            strSql = strSql + " from tblCalHonor ";

            strSql = strSql ?? "";
            return strSql;
        }
        /// <summary>
        /// A Tables indexer returns null for a missing name, so the Tab, Col and Ref tables must
        /// exist in zClassDsEmptyTableDef or the first NewRow on a missing table throws. A fresh
        /// set is returned each time, so callers may change it without affecting later calls.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            
            // The Tab row's ID_Tables value is copied into every Col and Ref row below, which ties
            // them to it. This row must therefore exist before them.
            System.Data.DataRow dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblCalHonor";
            ds.Tables["Tab"].Rows.Add(dr);

            // Only the key column carries isPK, PKname and the identity settings. Flags are stored
            // as the strings TRUE and FALSE, not as booleans, and ColumnLength is 10 only for the
            // INT columns and 0 for every other type.
            System.Data.DataRow drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_CHono";
            drColumn["isPK"] = "TRUE";
            drColumn["PKname"] = "PK_tblCalHonor";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            // Key values start at 396000000 and rise by 1. The other two definitions in this
            // document start at 397000000 and 394000000.
            drColumn["AutoIncStart"] = 396000000;
            drColumn["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "CAftr_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "AnrechenbareKosten";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Zone1von";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Zone1bis";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Zone2von";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Zone2bis";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Zone3von";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Zone3bis";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Zone4von";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Zone4bis";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Zone5von";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Zone5bis";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "IsTGA";
            drColumn["ColumnType"] = "BIT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "FALSE";
            // The default is kept as the expression text ((0)), not as a number. It pairs with
            // isNullable FALSE on this BIT column.
            drColumn["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "DatumErstellt";
            drColumn["ColumnType"] = "DATE";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);

            // This single Ref row records that CAftr_ID points at tblCalAuftr.ID_CAftr under the
            // constraint name given here.
            System.Data.DataRow drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblCalAuftr_tblCalHonor";
            drRef["ColumnName"] = "CAftr_ID";
            drRef["RefTableName"] = "tblCalAuftr";
            drRef["RefColumnName"] = "ID_CAftr";
            ds.Tables["Ref"].Rows.Add(drRef);
            
            return ds;
        }
        /// <summary>
        /// Names the same referenced table as the Ref row above, so both need changing together if
        /// the foreign key changes.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblCalAuftr" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Null means no user description or column definition is set for this table.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
