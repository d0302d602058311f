/*
 * Defines table tblBTBucData as DataSet rows and builds a SELECT over all of its columns from that
 * definition. fktGetTableDef adds one Tab row, twelve Col rows and a single Ref row to a new
 * zClassDsEmptyTableDef. fktGetSqlQuery and fktGetAlternateSqlQuery each rebuild that DataSet and
 * turn its ColumnName values, in order, into a select list. Rows of this table link to tblBTBuc
 * through BTBuc_ID, a non-nullable UNIQUEIDENTIFIER that matches the type of ID_BTBuc in
 * chk_tblBTBuc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblBTBucData
    {
        /// <summary>
        /// Reads the definition, collects each distinct ColumnName and writes "Select
        /// tblBTBucData.ID_BTBucData, tblBTBucData.BTBuc_ID, ..., tblBTBucData.Pictr from
        /// tblBTBucData ", one prefixed item per Col row.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            System.Data.DataSet ds = chk_tblBTBucData.fktGetTableDef();


            // Stays "*" only when the DataSet lacks a Col table; otherwise it is replaced by the
            // names read below.
            List<string> lstCols = new List<string>() { "*" };

            if (ds.Tables.Contains("Col"))
            {
                lstCols = new List<string>();

                // Walks the rows by index, so the select order equals the order in which
                // fktGetTableDef added the Col rows.
                for (int row = 0; row < ds.Tables["Col"].Rows.Count; row++)
                {
                    var curColumnName = ds.Tables["Col"].Rows[row]["ColumnName"].ToString();

                    // Drops duplicate names. The comparison is case-sensitive, so "Dokum" and
                    // "dokum" would both be kept.
                    if (!lstCols.Contains(curColumnName))
                    {
                        lstCols.Add(curColumnName);
                    }
                }
            }


            // The table name appears once as the literal prefix and again inside every separator.
            // Renaming the table means changing both places, plus the FROM clause.
            sqlQuery = "Select tblBTBucData." + string.Join(", tblBTBucData.", lstCols);
            sqlQuery = sqlQuery ?? "";

            sqlQuery += " from tblBTBucData ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }


        /// <summary>
        /// Returns the same text as fktGetSqlQuery. Each method reads the definition on its own.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";



            var ds = chk_tblBTBucData.fktGetTableDef();


            List<string> lstCols = new List<string>() { "*" };

            if (ds.Tables.Contains("Col"))
            {
                lstCols = new List<string>();

                for (int row = 0; row < ds.Tables["Col"].Rows.Count; row++)
                {
                    var curColumnName = ds.Tables["Col"].Rows[row]["ColumnName"].ToString();

                    if (!lstCols.Contains(curColumnName))
                    {
                        lstCols.Add(curColumnName);
                    }
                }
            }


            sqlQuery = "Select tblBTBucData." + string.Join(", tblBTBucData.", lstCols);
            sqlQuery = sqlQuery ?? "";

            sqlQuery += " from tblBTBucData ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }



        /// <summary>
        /// Returns a new, fully populated DataSet per call; the caller owns it.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet ds = new zClassDsEmptyTableDef();



            System.Data.DataRow drTable;

            drTable = ds.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblBTBucData";



            // The Tab row is added first, so the Col and Ref rows below copy ID_Tables from a row
            // already in the Tab table.
            ds.Tables["Tab"].Rows.Add(drTable);

            System.Data.DataRow drColumn;
            System.Data.DataRow drRef;
            
            
            
            
            
            

            
            // Primary key: a non-nullable UNIQUEIDENTIFIER whose key constraint is named
            // PK_tblBTBucData.
            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "ID_BTBucData";

            drColumn["isPK"] = "TRUE";

            drColumn["PKname"] = "PK_tblBTBucData";

            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            // BTBuc_ID is the column the single Ref row below points at tblBTBuc.
            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "BTBuc_ID";

            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            // The ten columns from ProjeBtlgt to Pictr share one pattern: VARCHAR, ColumnLength 0,
            // not nullable and no DefaultValue.
            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "ProjeBtlgt";

            drColumn["ColumnType"] = "VARCHAR";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "AnwsdRead";

            drColumn["ColumnType"] = "VARCHAR";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "AnwsdWrite";

            drColumn["ColumnType"] = "VARCHAR";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "Dokum";

            drColumn["ColumnType"] = "VARCHAR";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "LogLS";

            drColumn["ColumnType"] = "VARCHAR";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "Proto";

            drColumn["ColumnType"] = "VARCHAR";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "Wettr";

            drColumn["ColumnType"] = "VARCHAR";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "Tcket";

            drColumn["ColumnType"] = "VARCHAR";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "Beghg";

            drColumn["ColumnType"] = "VARCHAR";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "Pictr";

            drColumn["ColumnType"] = "VARCHAR";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

             

            
             
            // This is the only foreign key: BTBuc_ID references tblBTBuc.ID_BTBuc, and
            // eeListReferenceTables names the same table.
            drRef = ds.Tables["Ref"].NewRow();

            drRef["Tables_ID"] = drTable["ID_Tables"];

            drRef["ConstraintName"] = "FK_tblBTBucData_tblBTBuc";

            drRef["ColumnName"] = "BTBuc_ID";

            drRef["RefTableName"] = "tblBTBuc";

            drRef["RefColumnName"] = "ID_BTBuc";

            ds.Tables["Ref"].Rows.Add(drRef);

             



            return ds;
        }


        /// <summary>
        /// Liste der indirekt abhängigen "übergeordneten" Tabellen.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblBTBuc" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// This field and the next start as null until some caller assigns them.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
