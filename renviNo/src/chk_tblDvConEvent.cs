/*
 * Describes the tblDvConEvent link table, which pairs a container GUID with an event GUID, and
 * derives an unfiltered SELECT over its two columns. fktGetTableDef fills a new
 * zClassDsEmptyTableDef with one Tab row, two Col rows and two Ref rows. Both query methods read
 * the Col names from it and return "Select tblDvConEvent.DvCon_ID, tblDvConEvent.Event_ID from
 * tblDvConEvent ".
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
    public static class chk_tblDvConEvent
    {
        /*
              `DvCon_ID` char(36)  NOT NULL COMMENT 'FK(tblDvCon)',
              `Event_ID` char(36)  NOT NULL COMMENT 'FK(tblEvent)',
        */
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sListCols = "";
            DataSet dDs = fktGetTableDef();
            // "*" is used only when the set has no Col table, which would give "Select
            // tblDvConEvent.*".
            List<string> listCols = new List<string>() { "*" };
            if (dDs.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int idx = 0; idx < dDs.Tables["Col"].Rows.Count; idx++)
                {
                    string name = dDs.Tables["Col"].Rows[idx]["ColumnName"].ToString();
                    // Skips a name already collected, so each column is selected once.
                    if (!listCols.Contains(name)) listCols.Add(name);
                }
            }
            sListCols = "Select tblDvConEvent." + string.Join(", tblDvConEvent.", listCols);
            sListCols = sListCols == null ? "" : sListCols;

            sListCols += " from tblDvConEvent ";

            sListCols = sListCols == null ? "" : sListCols;
            return sListCols;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery.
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
            sListCols = "Select tblDvConEvent." + string.Join(", tblDvConEvent.", listCols);
            sListCols = sListCols == null ? "" : sListCols;

            sListCols += " from tblDvConEvent ";

            sListCols = sListCols == null ? "" : sListCols;
            return sListCols;
        }

        public static DataSet fktGetTableDef()
        {
            DataSet dVgl = new zClassDsEmptyTableDef();

            var dataRow = dVgl.Tables["Tab"].NewRow();
            dataRow["TableName"] = "tblDvConEvent";
            // The Tab row is added before its ID_Tables is copied into each Col and Ref row below.
            dVgl.Tables["Tab"].Rows.Add(dataRow);

            var dataRowCol = dVgl.Tables["Col"].NewRow();
            dataRowCol["ColumnName"] = "DvCon_ID";
            // Einfügen in Spaltendefinition

            dataRowCol["isPK"] = "TRUE";
            // Both columns carry isPK and this same PKname, forming one composite key, so each
            // container and event pair appears once.
            dataRowCol["PKname"] = "PK_tblDvConEvent_tblDvCon";
            dataRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 0;
            dataRowCol["isNullable"] = "FALSE";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            dataRowCol = dVgl.Tables["Col"].NewRow();
            dataRowCol["ColumnName"] = "Event_ID";
            dataRowCol["isPK"] = "TRUE";
            dataRowCol["PKname"] = "PK_tblDvConEvent_tblDvCon";
            dataRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 0;
            dataRowCol["isNullable"] = "FALSE";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            // Each key column is also a foreign key, with one Ref row per referenced table.
            var drRef = dVgl.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvConEvent_tblDvCon";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            dVgl.Tables["Ref"].Rows.Add(drRef);

            drRef = dVgl.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvConEvent_tblEvent";
            drRef["ColumnName"] = "Event_ID";
            drRef["RefTableName"] = "tblEvent";
            drRef["RefColumnName"] = "ID_Event";
            dVgl.Tables["Ref"].Rows.Add(drRef);



            return dVgl;
        }

        /// <summary>
        /// Lists the same tables, in the same order, as the RefTableName values above; the
        /// placeholder below is not used by either query.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblEvent" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
