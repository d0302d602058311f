/*
 * Describes the tblDvConEinTe link table, which pairs a container GUID with an EinTe row and an
 * optional link status, and derives an unfiltered SELECT over its four columns. fktGetTableDef
 * fills a new zClassDsEmptyTableDef with one Tab row, four Col rows and three Ref rows. Both query
 * methods read the Col names from it in insertion order and qualify each with tblDvConEinTe.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
namespace renviNo
{
    /// <summary>
    /// Holds no instance state, and each call rebuilds its DataSet.
    /// </summary>
    public static class chk_tblDvConEinTe
    {
        /*
              `DvCon_ID` char(36) NOT NULL COMMENT 'FK(tblDvCon)',
              `EinTe_ID` int(11) NOT NULL COMMENT 'FK(tblEinTe)',
              `rowguid` uniqueidentifier NOT NULL DEFAULT (newsequentialid()),
              `LnSta_ID` int(11) DEFAULT NULL COMMENT 'FK(tblDvLnkStatu)',
        */
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The result is "Select tblDvConEinTe.DvCon_ID, tblDvConEinTe.EinTe_ID,
            // tblDvConEinTe.rowguid, tblDvConEinTe.LnSta_ID from tblDvConEinTe ".
            string sListCols = "";
            DataSet dDs = fktGetTableDef();
            // "*" remains only if the set has no Col table, which would give "Select
            // tblDvConEinTe.*".
            List<string> listCols = new List<string>() { "*" };
            if (dDs.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int idx = 0; idx < dDs.Tables["Col"].Rows.Count; idx++)
                {
                    string name = dDs.Tables["Col"].Rows[idx]["ColumnName"].ToString();
                    // A duplicated name in Col is selected once.
                    if (!listCols.Contains(name)) listCols.Add(name);
                }
            }
            sListCols = "Select tblDvConEinTe." + string.Join(", tblDvConEinTe.", listCols);
            sListCols = sListCols == null ? "" : sListCols;

            sListCols += " from tblDvConEinTe ";

            sListCols = sListCols == null ? "" : sListCols;
            return sListCols;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sListCols = "";
            DataSet dDs = fktGetTableDef();
            List<string> listCols = new List<string>() { "*" };
            if (dDs.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int idx = 0; idx < dDs.Tables["Col"].Rows.Count; idx++)
                {
                    string name = dDs.Tables["Col"].Rows[idx]["ColumnName"].ToString();
                    if (!listCols.Contains(name)) listCols.Add(name);
                }
            }
            sListCols = "Select tblDvConEinTe." + string.Join(", tblDvConEinTe.", listCols);
            sListCols = sListCols == null ? "" : sListCols;

            sListCols += " from tblDvConEinTe ";

            sListCols = sListCols == null ? "" : sListCols;
            return sListCols;
        }

        public static DataSet fktGetTableDef()
        {
            DataSet dVgl = new zClassDsEmptyTableDef();

            var dataRow = dVgl.Tables["Tab"].NewRow();
            dataRow["TableName"] = "tblDvConEinTe";
            // The Tab row is added before its ID_Tables is copied into each Col and Ref row.
            dVgl.Tables["Tab"].Rows.Add(dataRow);

            var dataRowCol = dVgl.Tables["Col"].NewRow();
            dataRowCol["ColumnName"] = "DvCon_ID";
            // Einfügen in Spaltendefinition

            dataRowCol["isPK"] = "True";
            // DvCon_ID and EinTe_ID share this PKname, so the pair is the key. A container can
            // link to many EinTe rows, but to each one only once.
            dataRowCol["PKname"] = "PK_tblDvConEinTe";
            dataRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 0;
            dataRowCol["isNullable"] = "False";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            dataRowCol = dVgl.Tables["Col"].NewRow();
            dataRowCol["ColumnName"] = "EinTe_ID";
            dataRowCol["isPK"] = "True";
            dataRowCol["PKname"] = "PK_tblDvConEinTe";
            dataRowCol["ColumnType"] = "INT";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 10;
            dataRowCol["isNullable"] = "False";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            dataRowCol = dVgl.Tables["Col"].NewRow();
            // rowguid is a non-nullable GUID with the stored default "(newsequentialid())". It is
            // not part of the key and has no Ref row.
            dataRowCol["ColumnName"] = "rowguid";
            dataRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 0;
            dataRowCol["isNullable"] = "False";
            dataRowCol["DefaultValue"] = "(newsequentialid())";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            dataRowCol = dVgl.Tables["Col"].NewRow();
            // LnSta_ID is the only nullable column, so a link may carry no status.
            dataRowCol["ColumnName"] = "LnSta_ID";
            dataRowCol["ColumnType"] = "INT";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 10;
            dataRowCol["isNullable"] = "True";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            // Three Ref rows follow, matching eeListReferenceTables in order: tblDvCon, tblEinTe,
            // tblDvLnkStatu.
            var drRef = dVgl.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvConEinTe_tblDvCon";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            dVgl.Tables["Ref"].Rows.Add(drRef);

            drRef = dVgl.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvConEinTe_tblEinTe";
            drRef["ColumnName"] = "EinTe_ID";
            drRef["RefTableName"] = "tblEinTe";
            drRef["RefColumnName"] = "ID_EinTe";
            dVgl.Tables["Ref"].Rows.Add(drRef);

            drRef = dVgl.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvConEinTe_tblDvLnkStatu";
            drRef["ColumnName"] = "LnSta_ID";
            drRef["RefTableName"] = "tblDvLnkStatu";
            drRef["RefColumnName"] = "ID_LnSta";
            dVgl.Tables["Ref"].Rows.Add(drRef);



            return dVgl;
        }

        public static List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblEinTe", "tblDvLnkStatu" };
        /// <summary>
        /// Neither query here adds a WHERE clause, so this name does not appear in their text.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
