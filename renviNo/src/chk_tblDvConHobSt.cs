/*
 * Describes tblDvConHobSt, which links a DvCon_ID to six optional IDs (HBaut_ID, HBaAb_ID,
 * HEtag_ID, HNutz_ID, HRaum_ID, HFlch_ID) and an isPrioPlan flag, and builds select text for it.
 * fktGetTableDef returns a fresh DataSet with one Tab row, ten Col rows and seven Ref rows. Both
 * query builders list the Col names, add AufGw_ID through a left join to tblDvCon, and can filter
 * on the eeAufGwPlaceholder parameter. The two builders differ only in whitespace, so they return
 * the same rows.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblDvConHobSt
    {

        #region fktGetSqlQuery
        /// <summary>
        /// The ten Col rows give 'Select tblDvConHobSt.ID_DcHSt, tblDvConHobSt.DvCon_ID, …,
        /// tblDvConHobSt.rowguid', in the order they are added in fktGetTableDef. A repeated name
        /// would be skipped.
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
            strSqlCreate = "Select tblDvConHobSt." + string.Join(", tblDvConHobSt.", lstColumns);
            // AufGw_ID is unqualified. The tblDvConHobSt definition has no column by that name, so
            // the joined tblDvCon has to provide it.
            strSqlCreate += " ,AufGw_ID ";
            strSqlCreate += " from tblDvConHobSt ";
            // A left outer join keeps link rows that have no matching tblDvCon row, with AufGw_ID
            // NULL for them.
            strSqlCreate += " left outer join tblDvCon on ID_DvCon = DvCon_ID ";
            // With the filter on, rows whose tblDvCon row is missing or has a NULL AufGw_ID drop
            // out, since NULL never equals the parameter. The caller must bind a parameter named
            // by the value eeAufGwPlaceholder holds when the text is built, '@AufGwID' unless
            // reassigned.
            if (addAufGwWhere) strSqlCreate += " where AufGw_ID = " + eeAufGwPlaceholder;
            return strSqlCreate;
        }
        #endregion fktGetSqlQuery
        //alternate Sql-Statement, für altdaten-Abruf (ohne Berechnete Felder und Referenzen)

        #region fktGetAlternateSqlQuery
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same column list, AufGw_ID field, join and optional filter as
            // fktGetSqlQuery. Only the spacing before AufGw_ID and before the join differs.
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
            strSqlCreate = "Select tblDvConHobSt." + string.Join(", tblDvConHobSt.", lstColumns);
            strSqlCreate += ",AufGw_ID ";
            strSqlCreate += " from tblDvConHobSt ";
            strSqlCreate += "  left outer join tblDvCon on ID_DvCon = DvCon_ID ";
            // The same filter as in fktGetSqlQuery, so addAufGwWhere has the same effect in both
            // builders.
            if (addAufGwWhere) strSqlCreate += " where AufGw_ID = " + eeAufGwPlaceholder;
            return strSqlCreate;
        }
        #endregion fktGetSQlQuery

        #region eeListReferenceTables
        /// <summary>
        /// Lists the seven tables the Ref rows point to, in the same order as those rows. It is one
        /// shared, mutable instance, so changes by any caller are seen everywhere.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
    "tblHobFlche"
    ,"tblHobRaume"
    ,"tblHobNutzE"
    ,"tblHobEtage"
    ,"tblHobBaAbs"
    ,"tblHobBaute"
    ,"tblDvCon"
  };
        #endregion eeListReferenceTables

        #region eeAufGwPlaceholder

        /// <summary>
        /// Read each time a query is built, so reassigning it changes the parameter name in all
        /// later query text.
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
            // Creates a new DataSet on every call. Each of the ten Col rows and seven Ref rows
            // copies the Tab row's ID_Tables value.
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow drTable = ds.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblDvConHobSt";
            ds.Tables["Tab"].Rows.Add(drTable);
            DataRow drColumn;
            //Columns: ID_DcHSt, DvCon_ID, HBaut_ID, HBaAb_ID, HEtag_ID, HNutz_ID, HRaum_ID, HFlch_ID, isPrioPlan, rowguid
            //Col:-------------------------------------------------ID_DcHSt---------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_DcHSt";
            drColumn["isPK"] = "TRUE";
            drColumn["PKname"] = "PK_tblDvConHobSt";
            // ID_DcHSt is a GUID key whose default '(newid())' supplies a value when an insert
            // omits it. Its ColumnLength is -1, as is DvCon_ID's, while rowguid, also a GUID, uses
            // 0.
            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = -1;
            drColumn["isNullable"] = "FALSE";
            drColumn["DefaultValue"] = "(newid())";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:------------------------------------------------DvCon_ID----------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "DvCon_ID";
            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = -1;
            drColumn["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:-------------------------------------------------HBaut_ID---------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            // The six IDs from HBaut_ID to HFlch_ID are all nullable INT columns, each with its
            // own Ref row below. A row may therefore hold any subset of them, including none.
            drColumn["ColumnName"] = "HBaut_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:-------------------------------------------------HBaAb_ID---------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "HBaAb_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:-------------------------------------------------HEtag_ID---------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "HEtag_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:-------------------------------------------------HNutz_ID---------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "HNutz_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:-------------------------------------------------HRaum_ID---------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "HRaum_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:-------------------------------------------------HFlch_ID---------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "HFlch_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:-----------------------------------------------isPrioPlan----------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "isPrioPlan";
            drColumn["ColumnType"] = "BIT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "False";
            // isPrioPlan is a non-nullable BIT that defaults to 0. The doubled parentheses are
            // part of the stored default text.
            drColumn["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Col:----------------------------------------------rowguid-----------------------------------------------------
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "rowguid";
            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "False";
            // rowguid gets a sequential GUID from its SQL Server default when an insert leaves it
            // out.
            drColumn["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(drColumn);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            DataRow drRef;
            // Each of the seven Ref rows maps one column here to the ID column of the named table.
            // Only DvCon_ID among them is non-nullable, so it is the one link every row must
            // satisfy.
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblHobFlche_tblDvConHobSt";
            drRef["ColumnName"] = "HFlch_ID";
            drRef["RefTableName"] = "tblHobFlche";
            drRef["RefColumnName"] = "ID_HFlch";
            ds.Tables["Ref"].Rows.Add(drRef);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblHobRaume_tblDvConHobSt";
            drRef["ColumnName"] = "HRaum_ID";
            drRef["RefTableName"] = "tblHobRaume";
            drRef["RefColumnName"] = "ID_HRaum";
            ds.Tables["Ref"].Rows.Add(drRef);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblHobNutzE_tblDvConHobSt";
            drRef["ColumnName"] = "HNutz_ID";
            drRef["RefTableName"] = "tblHobNutzE";
            drRef["RefColumnName"] = "ID_HNutz";
            ds.Tables["Ref"].Rows.Add(drRef);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblHobEtage_tblDvConHobSt";
            drRef["ColumnName"] = "HEtag_ID";
            drRef["RefTableName"] = "tblHobEtage";
            drRef["RefColumnName"] = "ID_HEtag";
            ds.Tables["Ref"].Rows.Add(drRef);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblHobBaAbs_tblDvConHobSt";
            drRef["ColumnName"] = "HBaAb_ID";
            drRef["RefTableName"] = "tblHobBaAbs";
            drRef["RefColumnName"] = "ID_HBaAb";
            ds.Tables["Ref"].Rows.Add(drRef);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblHobBaute_tblDvConHobSt";
            drRef["ColumnName"] = "HBaut_ID";
            drRef["RefTableName"] = "tblHobBaute";
            drRef["RefColumnName"] = "ID_Hbaut";
            ds.Tables["Ref"].Rows.Add(drRef);
            //Ref: -----------------------------------------------------------------------------------------------------------------
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvCon_tblDvConHobSt";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            ds.Tables["Ref"].Rows.Add(drRef);
            return ds;
        }
        #endregion fktGetTableDef
    }
}
