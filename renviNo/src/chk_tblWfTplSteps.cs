/*
 * Describes tblWfTplSteps as a DataSet of table, column and foreign-key rows and derives a SELECT
 * statement from it. fktGetTableDef builds a fresh zClassDsEmptyTableDef on every call. It adds
 * one Tab row, seven Col rows and four Ref rows, and each of them carries the Tab row's ID_Tables.
 * fktGetSqlQuery and fktGetAlternateSqlQuery call it and read only the Col names, so the Ref rows
 * have no effect on the query text. eeListReferenceTables repeats the referenced table names as a
 * plain list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;



namespace renviNo
{
    public static class chk_tblWfTplSteps
    {

        /// <summary>
        /// Collects distinct Col names in row order, or uses "*" when the DataSet has no Col table,
        /// and joins them behind the table prefix. Example: the seven columns give "Select
        /// tblWfTplSteps.ID_WtStp, tblWfTplSteps.WfTpl_ID, tblWfTplSteps.WtSFo_ID,
        /// tblWfTplSteps.FiKat_ID, tblWfTplSteps.IppAk_ID, tblWfTplSteps.Endbedingung,
        /// tblWfTplSteps.Timeout from tblWfTplSteps ".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmp = "";
            DataSet dsxml = fktGetTableDef();

            List<string> listCols = new List<string>() { "*" };
            if (dsxml.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int i = 0; i < dsxml.Tables["Col"].Rows.Count; i++)
                {
                    string currCol = dsxml.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name already in the list is skipped, so a repeated Col row adds no second
                    // select column.
                    if (!listCols.Contains(currCol))
                        listCols.Add(currCol);
                }
            }

            // Column names are not quoted, so each one must be usable as a bare identifier.
            tmp = "Select tblWfTplSteps." + string.Join(", tblWfTplSteps.", listCols); ;
            tmp = tmp ?? "";
            tmp = tmp + " from tblWfTplSteps ";
            tmp = tmp ?? "";
            return tmp;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery for this table.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmp = "";
            DataSet dsxml = fktGetTableDef();

            List<string> listCols = new List<string>() { "*" };
            if (dsxml.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int i = 0; i < dsxml.Tables["Col"].Rows.Count; i++)
                {
                    string currCol = dsxml.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listCols.Contains(currCol))
                        listCols.Add(currCol);
                }
            }

            tmp = "Select tblWfTplSteps." + string.Join(", tblWfTplSteps.", listCols); ;
            tmp = tmp ?? "";
            tmp = tmp + " from tblWfTplSteps ";
            tmp = tmp ?? "";
            return tmp;
        }

        /// <summary>
        /// Ermittelt die Definition der Tabelle </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsEmptyStructur = new zClassDsEmptyTableDef();
            DataRow dr1;

            // The Tab row is added first; every Col and Ref row below copies its ID_Tables into
            // Tables_ID.
            dr1 = dsEmptyStructur.Tables["Tab"].NewRow();
            dr1["TableName"] = "tblWfTplSteps";
            dsEmptyStructur.Tables["Tab"].Rows.Add(dr1);

            DataRow dr;
            // Single-column primary key PK_tblWfTplSteps, not nullable, with AutoIncStart 56000000
            // and AutoInc 1.
            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_WtStp";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblWfTplSteps";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dr["AutoIncStart"] = 56000000;
            dr["AutoInc"] = 1;
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            // The four *_ID columns that follow are the ones the Ref rows name as local columns,
            // and all of them are nullable.
            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "WfTpl_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "WtSFo_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "FiKat_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            // Unlike the other three link columns, which are INT, IppAk_ID is VARCHAR with length
            // 10.
            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "IppAk_ID";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);


            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "Endbedingung";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "Timeout";
            dr["ColumnType"] = "SMALLINT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);


            DataRow dr2;

            // Each Ref row records one foreign key: constraint name, local column, and the
            // referenced table and column. The rows come in the same order as the tables in
            // eeListReferenceTables.
            dr2 = dsEmptyStructur.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblWfTplSteps_tblFiKat";
            dr2["ColumnName"] = "FiKat_ID";
            dr2["RefTableName"] = "tblFiKat";
            dr2["RefColumnName"] = "ID_FiKat";
            dsEmptyStructur.Tables["Ref"].Rows.Add(dr2);

            dr2 = dsEmptyStructur.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblWfTplSteps_tblWfTpl";
            dr2["ColumnName"] = "WfTpl_ID";
            dr2["RefTableName"] = "tblWfTpl";
            dr2["RefColumnName"] = "ID_WfTpl";
            dsEmptyStructur.Tables["Ref"].Rows.Add(dr2);

            dr2 = dsEmptyStructur.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblWfTplSteps_tblWfTplStFol";
            dr2["ColumnName"] = "WtSFo_ID";
            dr2["RefTableName"] = "tblWfTplStFol";
            dr2["RefColumnName"] = "ID_WtSFo";
            dsEmptyStructur.Tables["Ref"].Rows.Add(dr2);

            dr2 = dsEmptyStructur.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblWfTplSteps_tblIppAk";
            dr2["ColumnName"] = "IppAk_ID";
            dr2["RefTableName"] = "tblIppAk";
            dr2["RefColumnName"] = "ID_IppAk";
            dsEmptyStructur.Tables["Ref"].Rows.Add(dr2);


            return dsEmptyStructur;
        }

        /// <summary>
        /// Names the same four tables as the Ref rows, in the same order. The list is written out
        /// by hand and not derived from those rows, so adding or removing a Ref row does not change
        /// it.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblFiKat", "tblWfTpl", "tblWfTplStFol", "tblIppAk" };
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;



    }
}
