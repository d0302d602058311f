/*
 * Describes the tblDvConBim link table in memory and derives a SELECT statement from that
 * description. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, four Col rows
 * and three Ref rows. Both query methods call it, read the ColumnName values from Col in the order
 * they were added, and join them into a column list qualified with the table name. Both methods
 * produce the same text and add no WHERE clause, so the query returns every row of the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
namespace renviNo
{
    /// <summary>
    /// Holds no instance state, and each call to fktGetTableDef builds a new set. Changes a caller
    /// makes to a returned set therefore never reach later calls.
    /// </summary>
    public static class chk_tblDvConBim
    {
        /*
              `ID_DvConBim` int(11) NOT NULL AUTO_INCREMENT COMMENT 'PK',
              `DvCon_ID` char(36)  NOT NULL COMMENT 'FK(tblDvCon)',
              `tblBimRchng_ID` int(11) DEFAULT NULL COMMENT 'FK(tblBimRchng)',
              `BGwrk_ID` int(11) DEFAULT NULL COMMENT 'FK(tblBimGwerk)',
        */
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // For this definition the result is "Select tblDvConBim.ID_DvConBim,
            // tblDvConBim.DvCon_ID, tblDvConBim.tblBimRchng_ID, tblDvConBim.BGwrk_ID from
            // tblDvConBim ", ending in a space.
            string sListCols = "";
            DataSet dDs = fktGetTableDef();
            // Starts as "*", so a set without a Col table would give "Select tblDvConBim.*". Once
            // Col is present, the list is replaced by the column names.
            List<string> listCols = new List<string>() { "*" };
            if (dDs.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int idx = 0; idx < dDs.Tables["Col"].Rows.Count; idx++)
                {
                    string name = dDs.Tables["Col"].Rows[idx]["ColumnName"].ToString();
                    // A name listed twice in Col is selected only once, and the order of first
                    // appearance is kept.
                    if (!listCols.Contains(name)) listCols.Add(name);
                }
            }
            sListCols = "Select tblDvConBim." + string.Join(", tblDvConBim.", listCols);
            sListCols = sListCols == null ? "" : sListCols;

            sListCols += " from tblDvConBim ";

            sListCols = sListCols == null ? "" : sListCols;
            return sListCols;
        }

        /// <summary>
        /// Builds exactly the text of fktGetSqlQuery, so the two stay equal only if both are edited
        /// together.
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
            sListCols = "Select tblDvConBim." + string.Join(", tblDvConBim.", listCols);
            sListCols = sListCols == null ? "" : sListCols;

            sListCols += " from tblDvConBim ";

            sListCols = sListCols == null ? "" : sListCols;
            return sListCols;
        }

        public static DataSet fktGetTableDef()
        {
            // Tab, Col and Ref are looked up by name on this set, so zClassDsEmptyTableDef must
            // provide them with the columns written below.
            DataSet dVgl = new zClassDsEmptyTableDef();

            var dataRow = dVgl.Tables["Tab"].NewRow();
            dataRow["TableName"] = "tblDvConBim";
            // The Tab row is added before its ID_Tables is read. Every Col and Ref row below then
            // copies the value that row holds after the add.
            dVgl.Tables["Tab"].Rows.Add(dataRow);

            var dataRowCol = dVgl.Tables["Col"].NewRow();
            dataRowCol["ColumnName"] = "ID_DvConBim";
            // Einfügen in Spaltendefinition

            dataRowCol["isPK"] = "TRUE";
            dataRowCol["PKname"] = "PK_tblDvConBim";
            dataRowCol["ColumnType"] = "INT";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 10;
            dataRowCol["isNullable"] = "FALSE";
            // The start value 990000000 and step 1 are stored only for the key column; the other
            // three Col rows leave both fields unset.
            dataRowCol["AutoIncStart"] = 990000000;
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
            dataRowCol["ColumnName"] = "tblBimRchng_ID";
            dataRowCol["ColumnType"] = "INT";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 10;
            dataRowCol["isNullable"] = "TRUE";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            dataRowCol = dVgl.Tables["Col"].NewRow();
            dataRowCol["ColumnName"] = "BGwrk_ID";
            dataRowCol["ColumnType"] = "INT";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 10;
            dataRowCol["isNullable"] = "TRUE";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            // tblBimRchng, tblDvCon and tblBimGwerk appear in eeListReferenceTables, matching the
            // foreign keys added here.
            var drRef = dVgl.Tables["Ref"].NewRow();
            // Each Ref row names a column already added to Col and the key column it points to in
            // another table.
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimRchng_tblDvConBim";
            drRef["ColumnName"] = "tblBimRchng_ID";
            drRef["RefTableName"] = "tblBimRchng";
            drRef["RefColumnName"] = "ID_tblBimRchng";
            dVgl.Tables["Ref"].Rows.Add(drRef);

            drRef = dVgl.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvCon_tblDvConBim";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            dVgl.Tables["Ref"].Rows.Add(drRef);

            drRef = dVgl.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimGwerk_tblDvConBim";
            drRef["ColumnName"] = "BGwrk_ID";
            drRef["RefTableName"] = "tblBimGwerk";
            drRef["RefColumnName"] = "ID_BGwrk";
            dVgl.Tables["Ref"].Rows.Add(drRef);



            return dVgl;
        }

        public static List<string> eeListReferenceTables = new List<string>() { "tblBimRchng", "tblDvCon", "tblBimGwerk" };
        /// <summary>
        /// Parameter name for the AufGw filter; neither query in this class writes it into its
        /// text.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Both stay null for this table.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
