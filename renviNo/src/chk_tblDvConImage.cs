/*
 * Describes tblDvConImage, which pairs a DvCon_ID key with an optional second DvCon_ID_Image, and
 * builds select text for it. fktGetTableDef returns a fresh DataSet with one Tab row, two Col rows
 * and two Ref rows, both Ref rows pointing at tblDvCon.ID_DvCon. Both query builders read the
 * column names from the Col rows and return the same unfiltered select of this one table.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblDvConImage
    {

        #region fktGetSqlQuery
        /// <summary>
        /// Trace: the two Col rows give 'Select tblDvConImage.DvCon_ID,
        /// tblDvConImage.DvCon_ID_Image from tblDvConImage '. No join or where clause is added for
        /// any argument values.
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
            strSqlCreate = "Select tblDvConImage." + string.Join(", tblDvConImage.", lstColumns);
            strSqlCreate = strSqlCreate??"";
            strSqlCreate += " from tblDvConImage ";
            strSqlCreate = strSqlCreate??"";
            return strSqlCreate;
        }
        #endregion fktGetSqlQuery
        //alternate Sql-Statement, für altdaten-Abruf (ohne Berechnete Felder und Referenzen)

        #region fktGetAlternateSqlQuery
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Follows the same steps as fktGetSqlQuery and returns the same string.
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
            strSqlCreate = "Select tblDvConImage." + string.Join(", tblDvConImage.", lstColumns);
            strSqlCreate = strSqlCreate??"";
            strSqlCreate += " from tblDvConImage ";
            strSqlCreate = strSqlCreate??"";
            return strSqlCreate;
        }
        #endregion fktGetSQlQuery

        #region eeListReferenceTables
        /// <summary>
        /// Holds a single name, because both references target tblDvCon, which is listed only once.
        /// It is a shared, mutable list.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
    "tblDvCon"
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
            // Creates a new DataSet on every call. Both Col rows and both Ref rows copy the Tab
            // row's ID_Tables value.
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow drTable = ds.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblDvConImage";
            ds.Tables["Tab"].Rows.Add(drTable);
            DataRow drColumn;
            //Columns: DvCon_ID, DvCon_ID_Image
            //Col:-------------------------------------------------DvCon_ID---------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "DvCon_ID";
            // DvCon_ID alone is the primary key and is also a foreign key to tblDvCon, so each
            // tblDvCon row can have at most one row here.
            drColumn["isPK"] = "TRUE";
            drColumn["PKname"] = "PK_tblDvConImage";
            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:-----------------------------------------------DvCon_ID_Image------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "DvCon_ID_Image";
            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            // DvCon_ID_Image may be NULL. When it is set, the constraint below requires it to
            // match an existing tblDvCon row.
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            DataRow drRef;
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            // The two foreign keys point at the same table and column, so they need distinct
            // constraint names. The trailing '1' keeps this one apart from
            // FK_tblDvCon_tblDvConImage.
            drRef["ConstraintName"] = "FK_tblDvCon_tblDvConImage1";
            drRef["ColumnName"] = "DvCon_ID_Image";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            ds.Tables["Ref"].Rows.Add(drRef);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvCon_tblDvConImage";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            ds.Tables["Ref"].Rows.Add(drRef);
            return ds;
        }
        #endregion fktGetTableDef
    }
}
