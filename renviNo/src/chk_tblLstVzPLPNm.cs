/*
 * Describes the table tblLstVzPLPNm, which has three INT columns and two foreign keys, as a
 * DataSet of definition rows, and builds SELECT statements from it. Both query builders take the
 * column list from fktGetTableDef, add number and name columns from tblNorm and tblNormList under
 * aliases, and join through tblLstVzPLPos to tblLstVzPrjLv. The two queries differ only in that
 * fktGetSqlQuery also returns tblNormList.Kürzel as EintragKürzel. When addAufGwWhere is true,
 * each query ends in an AufGw_ID filter using the placeholder, which the caller supplies.
 */
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblLstVzPLPNm
    {
        /// <summary>
        /// tblLstVzPLPos and tblNormList are the tables referenced by the foreign keys in this
        /// definition; tblNorm is reached through tblNormList in the queries.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblLstVzPLPos", "tblNorm", "tblNormList"};
        /// <summary>
        /// Appended verbatim after "where AufGw_ID = ", so the query carries this parameter name
        /// rather than a value.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// The result starts "Select tblLstVzPLPNm.ID_LvPPN, tblLstVzPLPNm.NrmLi_ID,
        /// tblLstVzPLPNm.LvPPo_ID" and then the aliased columns.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string queryString = "";

            System.Data.DataSet dsTableDef = chk_tblLstVzPLPNm.fktGetTableDef();
            // enlist the columns in a table definition string
            List<string> customTableDef = new List<string>() { "*" };
            // Without a "Col" table the list would stay "*", selecting every column of
            // tblLstVzPLPNm.
            if (dsTableDef.Tables.Contains("Col"))
            {
                customTableDef = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    var ColNamesCrr = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!customTableDef.Contains(ColNamesCrr))
                        customTableDef.Add(ColNamesCrr);
                }
            }
            queryString = "Select tblLstVzPLPNm." + string.Join(", tblLstVzPLPNm.", customTableDef);

            // Both tblNorm and tblNormList have a Nummer column, so the aliases Norm and
            // EintragNummer keep them apart in the result.
            queryString += " , tblNorm.Nummer As Norm, tblNormList.Nummer as EintragNummer,  tblNormList.Bezeichnung as EintragBezeichnung, tblNormList.Kürzel as EintragKürzel ";

            queryString += " from tblLstVzPLPNm ";
            // Norm_ID and LvPLv_ID are not columns of this table, so those joins take them from
            // tables joined earlier in the chain.
            queryString += " join tblNormList on ID_NrmLi = NrmLi_ID  join tblNorm on ID_Norm = Norm_ID  join tblLstVzPLPos on ID_LvPPo = LvPPo_ID  join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID";
            if (addAufGwWhere)
                queryString += " where AufGw_ID = " + eeAufGwPlaceholder;

            return queryString;
        }
        /// <summary>
        /// Builds the same query as fktGetSqlQuery but without the EintragKürzel column.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string queryString = "";

            System.Data.DataSet dsTableDef = chk_tblLstVzPLPNm.fktGetTableDef();
            // enlist the columns in a table definition string
            List<string> customTableDef = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                customTableDef = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    var ColNamesCrr = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!customTableDef.Contains(ColNamesCrr))
                        customTableDef.Add(ColNamesCrr);
                }
            }
            queryString = "Select tblLstVzPLPNm." + string.Join(", tblLstVzPLPNm.", customTableDef);

            queryString += " , tblNorm.Nummer As Norm, tblNormList.Nummer as EintragNummer, tblNormList.Bezeichnung as EintragBezeichnung ";

            queryString += " from tblLstVzPLPNm ";
            queryString += " join tblNormList on ID_NrmLi = NrmLi_ID  join tblNorm on ID_Norm = Norm_ID  join tblLstVzPLPos on ID_LvPPo = LvPPo_ID  join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID";
            if (addAufGwWhere)
                queryString += " where AufGw_ID = " + eeAufGwPlaceholder;

            return queryString;
        }
        /// <summary>
        /// The result of this function is a DataSet, containing a table Tab and thus the table definition
        /// of this file / Tab.
        /// </summary>
        /// <returns>Tabellendefinition</returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            // The Tab, Col and Ref tables filled below are expected to exist on this empty
            // definition set; rows are only added to them.
            System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();

            System.Data.DataRow drTable;
            drTable = dsTableDef.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblLstVzPLPNm";
            dsTableDef.Tables["Tab"].Rows.Add(drTable);

            System.Data.DataRow drColumn;
            drColumn = dsTableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_LvPPN";
            drColumn["isPK"] = "TRUE";
            drColumn["PKname"] = "PK_tblLstVzPLPNm";
            drColumn["ColumnType"] = "INT";
            // Each column and reference row is tied to the table row by copying its ID_Tables
            // value.
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            // The primary key is given an identity seed in AutoIncStart and a step of 1.
            drColumn["AutoIncStart"] = (int)1990000000;
            drColumn["AutoInc"] = (int)1;
            dsTableDef.Tables["Col"].Rows.Add(drColumn);

            drColumn = dsTableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "NrmLi_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            dsTableDef.Tables["Col"].Rows.Add(drColumn);

            drColumn = dsTableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "LvPPo_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            dsTableDef.Tables["Col"].Rows.Add(drColumn);


            System.Data.DataRow drRef;
            // The two foreign keys, LvPPo_ID to tblLstVzPLPos and NrmLi_ID to tblNormList, match
            // the join conditions the queries use for those tables.
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblLstVzPLPos_tblLstVzPLPNm";
            drRef["ColumnName"] = "LvPPo_ID";
            drRef["RefTableName"] = "tblLstVzPLPos";
            drRef["RefColumnName"] = "ID_LvPPo";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblNrmLi_tblLstVzPLPNm";
            drRef["ColumnName"] = "NrmLi_ID";
            drRef["RefTableName"] = "tblNormList";
            drRef["RefColumnName"] = "ID_NrmLi";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

            return dsTableDef;
        }

    }
}
