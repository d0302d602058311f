/*
 * Describes the table tblDvConFoldrHst, whose rows hold a DvCon_ID, a Foldr_ID, a Datum timestamp
 * and a remove flag, and builds select text for it. fktGetTableDef returns a fresh DataSet with
 * one Tab row, five Col rows and two Ref rows. Both query builders call it and take the column
 * names from the Col rows. Both produce the same text: a plain select of the defined columns from
 * this table alone, with no join and no filter.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblDvConFoldrHst
    {

        #region fktGetSqlQuery
        /// <summary>
        /// Trace: the Col rows give ID_ConFH, DvCon_ID, Foldr_ID, Datum and remove, so the result
        /// is 'Select tblDvConFoldrHst.ID_ConFH, tblDvConFoldrHst.DvCon_ID,
        /// tblDvConFoldrHst.Foldr_ID, tblDvConFoldrHst.Datum, tblDvConFoldrHst.remove from
        /// tblDvConFoldrHst '. The text gets no where clause for any argument values, so it selects
        /// every row of the table.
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
                    // A name already in the list is skipped, so a repeated Col row would not
                    // produce a duplicate select item.
                    if (!lstColumns.Contains(strColumnName)) lstColumns.Add(strColumnName);
                }
            }
            // create select
            strSqlCreate = "Select tblDvConFoldrHst." + string.Join(", tblDvConFoldrHst.", lstColumns);
            strSqlCreate = strSqlCreate??"";
            strSqlCreate += " from tblDvConFoldrHst ";
            strSqlCreate = strSqlCreate??"";
            return strSqlCreate;
        }
        #endregion fktGetSqlQuery
        //alternate Sql-Statement, für altdaten-Abruf (ohne Berechnete Felder und Referenzen)

        #region fktGetAlternateSqlQuery
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Uses the same steps as fktGetSqlQuery and yields exactly the same string.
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
            strSqlCreate = "Select tblDvConFoldrHst." + string.Join(", tblDvConFoldrHst.", lstColumns);
            strSqlCreate = strSqlCreate??"";
            strSqlCreate += " from tblDvConFoldrHst ";
            strSqlCreate = strSqlCreate??"";
            return strSqlCreate;
        }
        #endregion fktGetSQlQuery

        #region eeListReferenceTables
        /// <summary>
        /// Names the two tables that the Ref rows point to. This is one shared, mutable list, so a
        /// change by any caller is visible to all.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
    "tblDvCon"
    ,"tblFoldr"
  };
        #endregion eeListReferenceTables

        #region eeAufGwPlaceholder

        /// <summary>
        /// Holds the same parameter text as the other classes. It is public and mutable, so an
        /// assignment changes it for every later reader.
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
            // Creates a new DataSet on every call. The Tab row's ID_Tables value is copied into
            // each Col and Ref row, so all of them refer to the same table row.
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow drTable = ds.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblDvConFoldrHst";
            ds.Tables["Tab"].Rows.Add(drTable);
            DataRow drColumn;
            //Columns: ID_ConFH, DvCon_ID, Foldr_ID, Datum, remove
            //Col:-------------------------------------------------ID_ConFH---------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_ConFH";
            drColumn["isPK"] = "TRUE";
            drColumn["PKname"] = "PK__tblDvCon__6F0D44EF9199716F";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            // ID_ConFH is the single key column and is marked auto-incrementing, starting at 1
            // with a step of 1.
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
            //Col:--------------------------------------------------Datum------------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            // Datum is a non-nullable DATETIME with no default in this definition, so each
            // inserted row has to provide it.
            drColumn["ColumnName"] = "Datum";
            drColumn["ColumnType"] = "DATETIME";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:--------------------------------------------------remove-----------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "remove";
            drColumn["ColumnType"] = "BIT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "FALSE";
            // remove is a non-nullable BIT. Its default text '(0)' makes it 0 when an insert
            // leaves it out.
            drColumn["DefaultValue"] = "(0)";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            DataRow drRef;
            // The two foreign keys link to the same pair of tables as tblDvConFoldr does: DvCon_ID
            // to tblDvCon and Foldr_ID to tblFoldr.
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvConFoldrHst_tblDvCon";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            ds.Tables["Ref"].Rows.Add(drRef);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvConFoldrHst_tblFoldr";
            drRef["ColumnName"] = "Foldr_ID";
            drRef["RefTableName"] = "tblFoldr";
            drRef["RefColumnName"] = "ID_Foldr";
            ds.Tables["Ref"].Rows.Add(drRef);
            return ds;
        }
        #endregion fktGetTableDef
    }
}
