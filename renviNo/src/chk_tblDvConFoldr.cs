/*
 * Describes the link table tblDvConFoldr, which ties tblDvCon rows to tblFoldr rows, and turns
 * that description into SQL select text. fktGetTableDef fills a fresh DataSet with one Tab row,
 * five Col rows and three Ref rows. Both query builders call it and read only the Col rows to get
 * the selected columns. fktGetSqlQuery adds fields from the joined tblFoldr and tblDvCon, while
 * fktGetAlternateSqlQuery joins only tblFoldr. Both can end in a where clause on the
 * eeAufGwPlaceholder parameter, which the caller must bind before running the text.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblDvConFoldr
    {
        #region fktGetSqlQuery
        /// <summary>
        /// Takes the column names from the Col rows in definition order and skips any name already
        /// seen. The five defined columns give 'Select tblDvConFoldr.ID_DcFld,
        /// tblDvConFoldr.DvCon_ID, tblDvConFoldr.Foldr_ID, tblDvConFoldr.Foldr_ID_Archiv,
        /// tblDvConFoldr.rowguid'. If the DataSet had no Col table, the list would stay as the
        /// single item "*", giving 'tblDvConFoldr.*'.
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
                    if (!lstColumns.Contains(strColumnName)) lstColumns.Add(strColumnName);
                }
            }
            // create select
            strSqlCreate = "Select tblDvConFoldr." + string.Join(", tblDvConFoldr.", lstColumns);
            // Each extra field is qualified with its table, so the select stays valid even if a
            // joined table shares a column name with another. AufGw_ID is taken from tblFoldr and
            // is the column the optional filter tests.
            strSqlCreate += " ,tblDvCon.AktivCont, tblDvCon.Bezeichnung, tblDvCon.Revision, tblFoldr.AufGw_ID ";
            strSqlCreate += " from tblDvConFoldr ";
            // Left outer joins keep every tblDvConFoldr row even when no matching tblFoldr or
            // tblDvCon row exists, and the joined fields then come back as NULL. The join columns
            // are unqualified, so each of these names must exist in only one of the joined tables.
            strSqlCreate += " left outer join tblFoldr on ID_Foldr = Foldr_ID ";
            strSqlCreate += " left outer join tblDvCon on ID_DvCon = DvCon_ID ";
            // With addAufGwWhere true, the text ends in 'where tblFoldr.AufGw_ID = @AufGwID',
            // using the current value of eeAufGwPlaceholder. The caller must supply a parameter of
            // that name. Rows without a folder then drop out, since NULL never equals the
            // parameter.
            if (addAufGwWhere) strSqlCreate += " where tblFoldr.AufGw_ID = " + eeAufGwPlaceholder;
            return strSqlCreate;
        }
        #endregion fktGetSqlQuery
        //alternate Sql-Statement, für altdaten-Abruf (ohne Berechnete Felder und Referenzen)
        #region fktGetAlternateSqlQuery
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same column list as fktGetSqlQuery, but adds no extra fields and no
            // tblDvCon join, so only the five tblDvConFoldr columns are returned.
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
            strSqlCreate = "Select tblDvConFoldr." + string.Join(", tblDvConFoldr.", lstColumns);
            strSqlCreate = strSqlCreate??"";
            strSqlCreate += " from tblDvConFoldr ";
            strSqlCreate += "  left outer join tblFoldr on ID_Foldr = Foldr_ID ";
            // AufGw_ID is unqualified here. The tblDvConFoldr definition has no column by that
            // name, so it resolves to the joined tblFoldr.
            if (addAufGwWhere) strSqlCreate += " where AufGw_ID = " + eeAufGwPlaceholder;
            return strSqlCreate;
        }
        #endregion fktGetSQlQuery
        #region eeListReferenceTables
        /// <summary>
        /// Names each table that the Ref rows below point to, once each, although tblFoldr is the
        /// target of two foreign keys. This is a single shared, mutable list, so a change made by
        /// any caller is seen by all of them.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
    "tblFoldr"
    ,"tblDvCon"
  };
        #endregion eeListReferenceTables

        #region eeAufGwPlaceholder

        /// <summary>
        /// This value is read each time a query is built, so reassigning it changes the parameter
        /// name in every later query text.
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
            // Creates a new DataSet on every call, so a caller may change the returned rows
            // without affecting later calls. Every Col and Ref row copies the Tab row's ID_Tables
            // value, so all of them carry the same table identifier.
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow drTable = ds.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblDvConFoldr";
            ds.Tables["Tab"].Rows.Add(drTable);
            DataRow drColumn;
            //Columns: ID_DcFld, DvCon_ID, Foldr_ID, Foldr_ID_Archiv, rowguid
            //Col:-------------------------------------------------ID_DcFld---------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_DcFld";
            // Flags are stored as text, and the casing varies between rows: 'TRUE' here, 'False'
            // for rowguid.
            drColumn["isPK"] = "TRUE";
            drColumn["PKname"] = "PK_tblDvConFoldr";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            // ID_DcFld is the only key column and is marked auto-incrementing, starting at 1 with
            // a step of 1.
            drColumn["AutoIncStart"] = 1;
            drColumn["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:------------------------------------------------DvCon_ID----------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "DvCon_ID";
            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:-------------------------------------------------Foldr_ID---------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Foldr_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:-----------------------------------------------Foldr_ID_Archiv-----------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            // Foldr_ID_Archiv is the only nullable column. It is a second link to tblFoldr and has
            // its own Ref row below.
            drColumn["ColumnName"] = "Foldr_ID_Archiv";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:----------------------------------------------rowguid-----------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "rowguid";
            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "False";
            // The default is a SQL Server expression kept as text, with its parentheses included.
            drColumn["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            DataRow drRef;
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblFoldr_tblDvConFoldr";
            drRef["ColumnName"] = "Foldr_ID";
            drRef["RefTableName"] = "tblFoldr";
            drRef["RefColumnName"] = "ID_Foldr";
            ds.Tables["Ref"].Rows.Add(drRef);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvCon_tblDvConFoldr";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            ds.Tables["Ref"].Rows.Add(drRef);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            // This is the second reference to tblFoldr.ID_Foldr, so it needs a constraint name
            // distinct from the one on Foldr_ID.
            drRef["ConstraintName"] = "FK_tblFoldr_tblDvConFoldr_Archiv";
            drRef["ColumnName"] = "Foldr_ID_Archiv";
            drRef["RefTableName"] = "tblFoldr";
            drRef["RefColumnName"] = "ID_Foldr";
            ds.Tables["Ref"].Rows.Add(drRef);
            return ds;
        }
        #endregion fktGetTableDef
    }
}
