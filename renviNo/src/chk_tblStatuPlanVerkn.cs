/*
 * Describes the tblStatuPlanVerkn table as metadata rows in a DataSet and turns that description
 * into a plain select statement. fktGetTableDef fills one Tab row, eight Col rows and five Ref
 * rows in a fresh zClassDsEmptyTableDef. Both query builders call it each time they run and read
 * only the ColumnName values from Col, so the generated column list follows the order and set of
 * columns in the definition. The two builders produce identical text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblStatuPlanVerkn
    {
        /// <summary>
        /// Builds the select by putting the table name before every defined column. With the
        /// current definition it returns "Select tblStatuPlanVerkn.ID_StaVk,
        /// tblStatuPlanVerkn.StaPl_ID, … tblStatuPlanVerkn.rowguid from tblStatuPlanVerkn ". The
        /// text ends with a space, so a clause appended directly stays separated.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string SqlStatement = "";

            DataSet ds = fktGetTableDef();

            // Starts as a single "*", so without a Col table the statement becomes "Select
            // tblStatuPlanVerkn.*".
            List<string> selectCols = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                // Replaces the wildcard with the column names in definition order. The Contains
                // check keeps only the first occurrence of a repeated name, so a duplicate Col row
                // adds no second select column.
                selectCols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!(selectCols.Contains(colName))) { selectCols.Add(colName); }
                }
            }

            // The separator carries the table prefix, so two columns join to "ID_StaVk,
            // tblStatuPlanVerkn.StaPl_ID". The leading literal supplies the prefix for the first
            // column.
            SqlStatement = "Select tblStatuPlanVerkn." + string.Join(", tblStatuPlanVerkn.", selectCols);
            SqlStatement = SqlStatement ?? "";

            SqlStatement += " from tblStatuPlanVerkn ";

            SqlStatement = SqlStatement ?? "";

            return SqlStatement;
        }


        /// <summary>
        /// Runs the same steps as fktGetSqlQuery and returns the same statement, so a change meant
        /// for both has to be made in each.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string SqlStatement = "";

            DataSet ds = fktGetTableDef();

            List<string> selectCols = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                selectCols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!(selectCols.Contains(colName))) { selectCols.Add(colName); }
                }
            }

            SqlStatement = "Select tblStatuPlanVerkn." + string.Join(", tblStatuPlanVerkn.", selectCols);
            SqlStatement = SqlStatement ?? "";

            SqlStatement += " from tblStatuPlanVerkn ";

            SqlStatement = SqlStatement ?? "";

            return SqlStatement;
        }


        /// <summary>
        /// Returns a newly built DataSet on every call, so a caller can modify it without affecting
        /// later calls. The Tab, Col and Ref tables are looked up by name without a check; a
        /// missing one returns null and makes the NewRow call fail.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            // The Tab row is added first. Every Col and Ref row below then copies its ID_Tables,
            // and that copied value is what ties them to this table inside the DataSet.
            var dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblStatuPlanVerkn";
            ds.Tables["Tab"].Rows.Add(dr);

            // Primary key column. Flags are stored as the strings "True" and "False" rather than
            // booleans, and AutoIncStart and AutoInc record a start of 220000000 with step 1.
            var drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "ID_StaVk";
            drc["isPK"] = "True";
            drc["PKname"] = "PK_tblStatuPlanVerkn";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "False";
            drc["AutoIncStart"] = 220000000;
            drc["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "StaPl_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            // Proje_ID is nullable. Unlike StaPl_ID, AufGw_ID, StkLs_ID, HauTe_ID and EinTe_ID, it
            // gets no Ref row below.
            drc["ColumnName"] = "Proje_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "AufGw_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "StkLs_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "HauTe_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "EinTe_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "rowguid";
            drc["ColumnType"] = "UNIQUEIDENTIFIER";
            drc["Tables_ID"] = dr["ID_Tables"];
            // ColumnLength 0 is used for the fixed-size UNIQUEIDENTIFIER type. The default is kept
            // as SQL Server expression text, including its parentheses.
            drc["ColumnLength"] = 0;
            drc["isNullable"] = "False";
            drc["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(drc);

            // Each Ref row holds a constraint name, the local column, and the referenced table and
            // key. The five RefTableName values appear in eeListReferenceTables in the same order.
            var drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuPlanVerkn_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuPlanVerkn_tblStatuPlan";
            drRef["ColumnName"] = "StaPl_ID";
            drRef["RefTableName"] = "tblStatuPlan";
            drRef["RefColumnName"] = "ID_StaPl";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuPlanVerkn_tblStkLs";
            drRef["ColumnName"] = "StkLs_ID";
            drRef["RefTableName"] = "tblStkLs";
            drRef["RefColumnName"] = "ID_StkLs";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuPlanVerkn_tblHauTe";
            drRef["ColumnName"] = "HauTe_ID";
            drRef["RefTableName"] = "tblHauTe";
            drRef["RefColumnName"] = "ID_HauTe";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuPlanVerkn_tblEinTe";
            drRef["ColumnName"] = "EinTe_ID";
            drRef["RefTableName"] = "tblEinTe";
            drRef["RefColumnName"] = "ID_EinTe";
            ds.Tables["Ref"].Rows.Add(drRef);

            return ds;
        }

        /// <summary>
        /// Liste der Tabellen-/Entitätsnamen, die als Referenz-Daten betrachtet werden.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk", "tblStatuPlan", "tblStkLs", "tblHauTe", "tblEinTe" };

        /// <summary>
        /// Platzhalter
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// A user understandable name of 'tblStatuPlanVerkn'
        /// </summary>
        public static string eeTableNameUserDescription = null;

                /// <summary>
        /// Statement to create table 'tblStatuPlanVerkn'
        /// </summary>
        public static string eeColumnDefinition = null;
    }
}
