/*
 * Describes tblDvConGaeb, a link table keyed by the pair DvCon_ID and GaebBase_ID with an optional
 * LnSta_ID, and builds select text for it. fktGetTableDef returns a fresh DataSet with one Tab
 * row, three Col rows and three Ref rows. Both query builders read the column names back from its
 * Col rows. Both yield the same unfiltered select of the three columns from this table alone.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblDvConGaeb
    {

        #region fktGetSqlQuery
        /// <summary>
        /// Trace: the Col rows give DvCon_ID, GaebBase_ID and LnSta_ID, so the result is 'Select
        /// tblDvConGaeb.DvCon_ID, tblDvConGaeb.GaebBase_ID, tblDvConGaeb.LnSta_ID from tblDvConGaeb
        /// '. No join or where clause is added for any argument values.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSqlCreate = "";

            // find all columns
            DataSet dsColumnDef = fktGetTableDef();
            List<string> lstColumns = new List<string>() { "*" };
            if (dsColumnDef.Tables.Contains("Col"))
            {
                lstColumns = new List<string>();
                for (int i = 0; i < dsColumnDef.Tables["Col"].Rows.Count; i++)
                {
                    string strColumnName = dsColumnDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skipping names already present keeps the select free of duplicates if a Col
                    // row is ever repeated.
                    if (!lstColumns.Contains(strColumnName)) lstColumns.Add(strColumnName);
                }
            }
            // create select
            strSqlCreate = "Select tblDvConGaeb." + string.Join(", tblDvConGaeb.", lstColumns);
            strSqlCreate = strSqlCreate??"";
            strSqlCreate += " from tblDvConGaeb ";
            strSqlCreate = strSqlCreate??"";
            return strSqlCreate;
        }
        #endregion fktGetSqlQuery
        //alternate Sql-Statement, für altdaten-Abruf (ohne Berechnete Felder und Referenzen)

        #region fktGetAlternateSqlQuery
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same column list in the same way and returns the same string as
            // fktGetSqlQuery.
            string strSqlCreate = "";

            // find all columns
            DataSet dsColumnDef = fktGetTableDef();
            List<string> lstColumns = new List<string>() { "*" };
            if (dsColumnDef.Tables.Contains("Col"))
            {
                lstColumns = new List<string>();
                for (int i = 0; i < dsColumnDef.Tables["Col"].Rows.Count; i++)
                {
                    string strColumnName = dsColumnDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstColumns.Contains(strColumnName)) lstColumns.Add(strColumnName);
                }
            }
            // create select
            strSqlCreate = "Select tblDvConGaeb." + string.Join(", tblDvConGaeb.", lstColumns);
            strSqlCreate = strSqlCreate??"";
            strSqlCreate += " from tblDvConGaeb ";
            strSqlCreate = strSqlCreate??"";
            return strSqlCreate;
        }
        #endregion fktGetSQlQuery

        #region eeListReferenceTables
        /// <summary>
        /// A shared, mutable list of two table names in this order. Any caller that changes it
        /// changes it for all.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
    "tblGaebBase"
    ,"tblDvCon"
  };
        #endregion eeListReferenceTables

        #region eeAufGwPlaceholder

        /// <summary>
        /// Public and mutable, so an assignment changes the parameter text for every later reader.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        #endregion eeAufGwPlaceholder

        #region eeTableNameUserDescription

        /// <summary>
        /// Null here, so a reader gets null unless something assigns it first.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        #endregion eeTableNameUserDescription

        #region eeColumnDefinition

        /// <summary>
        /// Also null here and only set by assignment elsewhere.
        /// </summary>
        public static string eeColumnDefinition = null;
        #endregion eeColumnDefinition

        //dataset for tableDefinition
        #region fktGetTableDef()
        public static DataSet fktGetTableDef()
        {
            // Creates a new DataSet on every call, and each Col and Ref row copies the Tab row's
            // ID_Tables value.
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow drTable = ds.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblDvConGaeb";
            ds.Tables["Tab"].Rows.Add(drTable);
            DataRow drColumn;
            //Columns: DvCon_ID, GaebBase_ID, LnSta_ID
            //Col:-------------------------------------------------DvCon_ID---------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "DvCon_ID";
            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            // Both DvCon_ID and GaebBase_ID carry isPK with the same PKname, so together they form
            // one composite key. For example, DvCon_ID X may appear with GaebBase_ID 1 and with
            // GaebBase_ID 2, but the pair (X, 1) may appear only once. The flag text here is
            // 'True', while isNullable uses 'FALSE'.
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblDvConGaeb";
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:--------------------------------------------GaebBase_ID-----------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "GaebBase_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblDvConGaeb";
            drColumn["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:-------------------------------------------------LnSta_ID---------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            // LnSta_ID is the only nullable column, so a row may exist without a LnSta_ID value.
            drColumn["ColumnName"] = "LnSta_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            DataRow drRef;
            // Each Ref row maps one column here to the ID column of the table it names. Both key
            // columns are also foreign keys.
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblGaebBase_tblDvConGaeb";
            drRef["ColumnName"] = "GaebBase_ID";
            drRef["RefTableName"] = "tblGaebBase";
            drRef["RefColumnName"] = "ID_GaebBase";
            ds.Tables["Ref"].Rows.Add(drRef);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvCon_tblDvConGaeb";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            ds.Tables["Ref"].Rows.Add(drRef);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvLnkStatu_tblDvConGaeb";
            drRef["ColumnName"] = "LnSta_ID";
            drRef["RefTableName"] = "tblDvLnkStatu";
            drRef["RefColumnName"] = "ID_LnSta";
            ds.Tables["Ref"].Rows.Add(drRef);
            return ds;
        }
        #endregion fktGetTableDef
    }
}
