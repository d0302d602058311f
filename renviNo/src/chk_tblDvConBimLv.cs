/*
 * Describes the tblDvConBimLv table in memory and builds a joined SELECT statement from that
 * description. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, five Col rows
 * and four Ref rows. Both query methods read the Col names from it and qualify each with
 * tblDvConBimLv. They then add columns from tblDvConDcArt, tblDcArt, tblPrdkt and tblDvCon through
 * left outer joins. A WHERE clause then filters on the joined document type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
namespace renviNo
{
    /// <summary>
    /// Holds no instance state, and each call to fktGetTableDef makes a new DataSet.
    /// </summary>
    public static class chk_tblDvConBimLv
    {
        /*
              `ID_DcBLv` int(11) NOT NULL AUTO_INCREMENT COMMENT 'PK',
              `DvCon_ID` char(36)  NOT NULL COMMENT 'FK(tblDvCon)',
              `tblBimLv_ID` int(11) NOT NULL COMMENT 'FK(tblBimLv)',
              `Prdkt_ID` int(11) DEFAULT NULL COMMENT 'FK(tblPrdkt)',
              `LnSta_ID` int(11) DEFAULT NULL COMMENT 'FK(tblDvLnkStatu)',
        */
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The output begins "Select tblDvConBimLv.ID_DcBLv, tblDvConBimLv.DvCon_ID,
            // tblDvConBimLv.tblBimLv_ID, tblDvConBimLv.Prdkt_ID, tblDvConBimLv.LnSta_ID", followed
            // by the joined columns below.
            string sListCols = "";
            DataSet dDs = fktGetTableDef();
            List<string> listCols = new List<string>() { "*" };
            if (dDs.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int idx = 0; idx < dDs.Tables["Col"].Rows.Count; idx++)
                {
                    string name = dDs.Tables["Col"].Rows[idx]["ColumnName"].ToString();
                    // Repeated names are dropped, so each column appears once, in the order it was
                    // first added.
                    if (!listCols.Contains(name)) listCols.Add(name);
                }
            }
            sListCols = "Select tblDvConBimLv." + string.Join(", tblDvConBimLv.", listCols);
            // The leading comma attaches these after the last table column. Two Bezeichnung
            // columns are renamed DcArt and Prdkt, while tblDvCon.Bezeichnung keeps its own name,
            // so the result carries three distinct names.
            sListCols += " ,tblDvConDcArt.DcArt_ID,tblDcArt.Bezeichnung as DcArt, tblPrdkt.Bezeichnung as Prdkt, tblDvCon.Bezeichnung ";

            sListCols += " from tblDvConBimLv ";
            // Left outer joins keep every tblDvConBimLv row even when no container, document type
            // or product matches, and the missing side gives NULL columns. A container with two
            // tblDvConDcArt rows yields two result rows for one link row.
            sListCols += "left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                " left outer join tblDvConDcArt on ID_DvCon = tblDvConDcArt.DvCon_ID " +
                " left outer join tblDcArt on ID_DcArt = DcArt_ID " +
                " left outer join tblPrdkt on ID_Prdkt = Prdkt_ID ";
            // Tests the joined tblDcArt row. A link whose container has no document type gets NULL
            // from the left join and passes. A link whose type carries any AufGw_ID value is
            // dropped.
            sListCols += " where tblDcArt.AufGw_ID is null ";

            return sListCols;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery, joins and filter included; editing one without
        /// the other makes them differ.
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
            sListCols = "Select tblDvConBimLv." + string.Join(", tblDvConBimLv.", listCols);
            sListCols += " ,tblDvConDcArt.DcArt_ID,tblDcArt.Bezeichnung as DcArt, tblPrdkt.Bezeichnung as Prdkt, tblDvCon.Bezeichnung ";

            sListCols += " from tblDvConBimLv ";
            sListCols += "left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                " left outer join tblDvConDcArt on ID_DvCon = tblDvConDcArt.DvCon_ID " +
                " left outer join tblDcArt on ID_DcArt = DcArt_ID " +
                " left outer join tblPrdkt on ID_Prdkt = Prdkt_ID ";
            sListCols += " where tblDcArt.AufGw_ID is null ";

            return sListCols;
        }

        public static DataSet fktGetTableDef()
        {
            // Tab, Col and Ref are looked up on this set by name, and the Tab row below is added
            // before its ID_Tables is copied into the other rows.
            DataSet dVgl = new zClassDsEmptyTableDef();

            var dataRow = dVgl.Tables["Tab"].NewRow();
            dataRow["TableName"] = "tblDvConBimLv";
            dVgl.Tables["Tab"].Rows.Add(dataRow);

            var dataRowCol = dVgl.Tables["Col"].NewRow();
            dataRowCol["ColumnName"] = "ID_DcBLv";
            // Einfügen in Spaltendefinition

            dataRowCol["isPK"] = "TRUE";
            dataRowCol["PKname"] = "PK_tblDvConBimLv";
            dataRowCol["ColumnType"] = "INT";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 10;
            dataRowCol["isNullable"] = "FALSE";
            // The start value 1 and step 1 are stored only for the key column.
            dataRowCol["AutoIncStart"] = 1;
            dataRowCol["AutoInc"] = 1;
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            dataRowCol = dVgl.Tables["Col"].NewRow();
            dataRowCol["ColumnName"] = "DvCon_ID";
            dataRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 0;
            dataRowCol["isNullable"] = "FALSE";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            dataRowCol = dVgl.Tables["Col"].NewRow();
            // tblBimLv_ID is the only INT reference here marked not nullable; Prdkt_ID and
            // LnSta_ID below accept NULL.
            dataRowCol["ColumnName"] = "tblBimLv_ID";
            dataRowCol["ColumnType"] = "INT";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 10;
            dataRowCol["isNullable"] = "FALSE";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            dataRowCol = dVgl.Tables["Col"].NewRow();
            dataRowCol["ColumnName"] = "Prdkt_ID";
            dataRowCol["ColumnType"] = "INT";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 10;
            dataRowCol["isNullable"] = "TRUE";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            dataRowCol = dVgl.Tables["Col"].NewRow();
            dataRowCol["ColumnName"] = "LnSta_ID";
            dataRowCol["ColumnType"] = "INT";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 10;
            dataRowCol["isNullable"] = "TRUE";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            // Four Ref rows follow, one for each entry of eeListReferenceTables and in the same
            // order: tblDvCon, tblPrdkt, tblBimLv, tblDvLnkStatu.
            var drRef = dVgl.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvCon_tblDvConBimLv";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            dVgl.Tables["Ref"].Rows.Add(drRef);

            drRef = dVgl.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPrdkt_tblDvConBimLv";
            drRef["ColumnName"] = "Prdkt_ID";
            drRef["RefTableName"] = "tblPrdkt";
            drRef["RefColumnName"] = "ID_Prdkt";
            dVgl.Tables["Ref"].Rows.Add(drRef);

            drRef = dVgl.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimLv_tblDvConBimLv";
            drRef["ColumnName"] = "tblBimLv_ID";
            drRef["RefTableName"] = "tblBimLv";
            drRef["RefColumnName"] = "ID_tblBimLv";
            dVgl.Tables["Ref"].Rows.Add(drRef);

            drRef = dVgl.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvLnkStatu_tblDvConBimLv";
            drRef["ColumnName"] = "LnSta_ID";
            drRef["RefTableName"] = "tblDvLnkStatu";
            drRef["RefColumnName"] = "ID_LnSta";
            dVgl.Tables["Ref"].Rows.Add(drRef);


            return dVgl;
        }

        public static List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblPrdkt", "tblBimLv", "tblDvLnkStatu" };
        /// <summary>
        /// Parameter name for the AufGw filter. The WHERE clause above tests AufGw_ID for NULL and
        /// does not use this name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
